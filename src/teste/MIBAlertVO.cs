/*
 * Holds one printer alert and serializes it to JSON under the keys "0" to "7", so the wire form
 * depends on those numbers and not on the field names. Sent and Details are left out of the JSON.
 */
using System;
using Newtonsoft.Json;

namespace teste
{
    /// <summary>
    /// One row of the Printer MIB alert table. An alert is identified by Code and Location.
    /// </summary>
    public class MIBAlertVO
    {
        [JsonProperty("0")]
        public SeverityLevel Severity;
        [JsonProperty("1")]
        public TrainingLevel Training;
        [JsonProperty("2")]
        public Subunit Subunit;
        [JsonProperty("3")]
        public int Location;
        [JsonProperty("4")]
        public MIBAlertCode Code;
        [JsonProperty("5")]
        public string Description;
        [JsonProperty("6")]
        public bool Occurring = true;
        [JsonProperty("7")]
        public DateTime CaptureDate = DateTime.Now;

        [JsonIgnore()]
        public bool Sent;

        [JsonIgnore()]
        public string Details
        {
            get
            {
                return String.Format("Código: {0}, local: {1}, severidade: {2}, subunidade: {3}, descrição: {4}",
                                     Code.GetHashCode(), Location, Severity, Subunit, Description);
            }
        }
    }
}
