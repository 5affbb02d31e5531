using System.Linq;

namespace teste
{
    /// <summary>
    /// General helpers; the hex conversions are extension methods, so both Helper.X(s) and s.X()
    /// work.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Two-digit uppercase hex, e.g. 10 gives "0A".
        /// </summary>
        public static string DecimalToHex(this byte value)
        {
            return value.ToString("X2");
        }

        public static string DecimalToHex(this int value)
        {
            return value.ToString("X2");
        }

        /// <summary>
        /// "1A2B" gives 6699.
        /// </summary>
        public static long HexToDecimal(this string hex)
        {
            return System.Convert.ToInt64(hex, 16);
        }

        /// <summary>
        /// The code of each char as hex pairs separated by spaces, e.g. "AB" gives "41 42".
        /// </summary>
        public static string StringToHex(this string text)
        {
            return string.Join(" ", text.Select(c => DecimalToHex((int)c)));
        }
    }
}
