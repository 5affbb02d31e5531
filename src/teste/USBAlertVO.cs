using System;
using Newtonsoft.Json;

namespace teste
{
    /// <summary>
    /// A PJL status (@PJL INFO STATUS) of a USB printer: its CODE and DISPLAY.
    /// </summary>
    public class USBAlertVO
    {
        [JsonProperty("0")]
        public int Code;
        [JsonProperty("1")]
        public string Description;
        [JsonProperty("2")]
        public bool Occurring = true;
        [JsonProperty("3")]
        public DateTime CaptureDate = DateTime.Now;

        [JsonIgnore()]
        public bool Sent;

        [JsonIgnore()]
        public string Details
        {
            get
            {
                return String.Format("Código: {0}, descrição: {1}", Code, Description);
            }
        }
    }
}
