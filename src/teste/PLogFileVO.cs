using System.Collections.Generic;
using Newtonsoft.Json;

namespace teste
{
    /// <summary>
    /// The print log file: the product that wrote it and the printers with data to send.
    /// </summary>
    public class PLogFileVO
    {
        [JsonProperty("0")]
        public string InstallationPointKey;
        [JsonProperty("1")]
        public ProductLog Product;
        [JsonProperty("2")]
        public List<LocalPrinterVO> Printers = new List<LocalPrinterVO>();
    }
}
