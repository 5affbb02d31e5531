/*
 * Carries one supply reading under numeric JSON keys: description, class, type, colour, unit,
 * capacity, level, serial number and capture time. SupplyId, Sent and ColorIndex are kept only
 * locally.
 */
using System;
using Newtonsoft.Json;

namespace teste
{
    public class LocalSupplyVO
    {
        [JsonProperty("0")]
        public int MIBId;
        [JsonProperty("1")]
        public string Description;
        [JsonProperty("2")]
        public SupplyClass Class;
        [JsonProperty("3")]
        public SupplyType Type;
        /// <summary>
        /// Details is not serialized, and no member uses key "4". Type is formatted through
        /// GetHashCode rather than by its name.
        /// </summary>
        [JsonIgnore()]
        public string Details
        {
            get
            {
                return String.Format("Tipo: {0}, descrição: {1}, cor: {2}, nível: {3}, serial: {4}",
                                         Type.GetHashCode(), Description, ColorDescription, Level, SerialNumber);
            }
        }
        [JsonProperty("5")]
        public string ColorDescription;
        [JsonProperty("6")]
        public SupplyUnit Unit;
        [JsonProperty("7")]
        public int MaxCapacity;
        [JsonProperty("8")]
        public int Level;
        /// <summary>
        /// Set when the object is constructed; deserializing key "9" replaces it.
        /// </summary>
        [JsonProperty("9")]
        public DateTime DateOfCapture = DateTime.Now;
        [JsonProperty("10")]
        public string SerialNumber;

        [JsonIgnore()]
        public long SupplyId;

        [JsonIgnore()]
        public bool Sent;

        [JsonIgnore()]
        public int ColorIndex;
    }
}
