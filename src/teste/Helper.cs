using System;
using System.IO;
using System.Linq;
using log4net;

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

        /// <summary>
        /// "1A2B" gives 6699.
        /// </summary>
        public static long HexToDecimal(this string hex)
        {
            return Convert.ToInt64(hex, 16);
        }

        /// <summary>
        /// The code of each char as hex pairs separated by spaces, e.g. "AB" gives "41 42".
        /// </summary>
        public static string StringToHex(this string text)
        {
            return string.Join(" ", text.Select(c => ((int)c).ToString("X2")));
        }

        /// <summary>
        /// Writes the print log as JSON into the LinkService folder that the address names. Returns
        /// false, and logs why, when the file cannot be written.
        /// </summary>
        public static bool WritePrintLogFile(ILog log, PLogFileVO pLogFile, string linkServiceAddress)
        {
            try
            {
                var fileName = Path.Combine(linkServiceAddress, string.Format("{0}_{1:yyyyMMddHHmmssfff}.plog", pLogFile.InstallationPointKey, pLogFile.Product.CreateDate));
                File.WriteAllText(fileName, pLogFile.ToJson());
                log.InfoFormat("Arquivo de log de impressão {0} criado com {1} impressoras", fileName, pLogFile.Printers.Count);
                return true;
            }
            catch (Exception e)
            {
                log.ErrorFormat("Não foi possível criar o arquivo de log de impressão na pasta {0}. Detalhes: {1}", linkServiceAddress, e.GetDetailedMessage());
                return false;
            }
        }
    }
}
