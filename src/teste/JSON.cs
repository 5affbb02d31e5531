/*
 * Thin wrapper that serializes any object to JSON with Json.NET defaults.
 */
using Newtonsoft.Json;

namespace teste
{
    public static class JSON
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}
