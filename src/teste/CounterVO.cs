using Newtonsoft.Json;

namespace teste
{
    /// <summary>
    /// One counter reading of a printer, sent under numeric keys like the printer record.
    /// </summary>
    public class CounterVO
    {
        [JsonProperty("0")]
        public CounterType Type;
        [JsonProperty("1")]
        public long TotalCount;
    }
}
