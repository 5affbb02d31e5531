/*
 * Identifies the product that wrote a print log, with the JSON keys "0" to "3" standing in for the
 * field names.
 */
using System;
using Newtonsoft.Json;

namespace teste
{
    public class ProductLog
    {
        [JsonProperty("0")]
        public string CompanyID;
        [JsonProperty("1")]
        public DateTime CreateDate;
        [JsonProperty("2")]
        public string ProductName;
        [JsonProperty("3")]
        public string ProductVersion;
    }
}
