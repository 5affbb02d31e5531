using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace teste
{
    public enum RegexType
    {
        /// <summary>
        /// Six hex pairs joined by hyphens, e.g. 00-1B-A9-12-34-56, found anywhere in the text.
        /// </summary>
        MacAddress
    }

    public static class RegexHelper
    {
        private static readonly Dictionary<RegexType, Regex> _patterns = new Dictionary<RegexType, Regex>
        {
            { RegexType.MacAddress, new Regex("([0-9A-Fa-f]{2}-){5}[0-9A-Fa-f]{2}") }
        };

        public static bool IsMatch(string input, RegexType type)
        {
            return !string.IsNullOrEmpty(input) && _patterns[type].IsMatch(input);
        }
    }
}
