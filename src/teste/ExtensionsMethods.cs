using Spring.Data.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Management;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Routing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Globalization;

namespace teste
{
    public static class ExtensionsMethods
    {
        #region String
        public static string PutColon(this string str)
        {
            return str + ":";
        }

        public static string PutEllipsis(this string str)
        {
            return str + "...";
        }

        public static string PutQuestion(this string str)
        {
            return str + "?";
        }

        public static string PutExclamation(this string str)
        {
            return str + "!";
        }

        public static string PutSingleQuotes(this string str)
        {
            return "'" + str + "'";
        }

        public static string PutQuotes(this string str)
        {
            return "\"" + str + "\"";
        }

        public static string PutFormat0Index(this string str)
        {
            return "{0:" + str + "}";
        }

        public static string PutHyphen(this string str)
        {
            return "- " + str;
        }

        public static string PutComma(this string str)
        {
            return str + ",";
        }

        /// <summary>
        /// Obtém somente os caracteres numéricos de uma string
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string OnlyNumerics(this string source)
        {
            // All digits joined: "12-34" gives "1234". A source with no digit gives an empty
            // string, and a null source throws.
            return Regex.Replace(source, @"\D", "");
        }
        /// <summary>
        /// Obtém somente os caracteres numéricos de uma string, e permitindo , ou . na string de retorno
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string OnlyNumericsAndDecimal(this string source)
        {
            // Chooses the decimal separator by whichever of ',' or '.' appears last; the other one
            // is treated as a thousands separator and removed. Example: "1.234,5" keeps ',' and
            // yields "1234,5"; "1,234.5" yields "1234.5".
            var lastCommaIndex = source.LastIndexOf(",");
            var lastDotIndex = source.LastIndexOf(".");
            //Se não tiver caracteres númericos de decimal
            if (lastCommaIndex == -1 && lastDotIndex == -1)
                return Regex.Match(source, @"\d+").Value;
            //Se último caractere numérico de decimal for a vírgula
            else if (lastCommaIndex > lastDotIndex)
            {
                source = source.Replace(".", "");
                // Only the first run of digits followed by the separator is returned, so text
                // after it is dropped. With ',' last but no digit before it, as in "abc,", the
                // match is empty and "" is returned.
                return Regex.Match(source, @"\d+,\d*").Value;
            }
            //Se último caractere numérico de decimal for o ponto
            else
            {
                source = source.Replace(",", "");
                return Regex.Match(source, @"\d+\.\d*").Value;
            }
        }

        /// <summary>
        /// Obtém somente os caracteres alphanuméricos de uma string
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string OnlyAlphanumerics(this string source)
        {
            return Regex.Replace(source, @"[^A-Za-z0-9]+", string.Empty);
        }

        /// <summary>
        /// Method used to remove accents inside string variables
        /// </summary>
        /// <param name="inputText">The text that be replaced</param>
        /// <returns>Words without accents</returns>
        public static string RemoveAccents(this string inputText)
        {
            if (string.IsNullOrWhiteSpace(inputText))
                return inputText;


            // FormD splits accented letters into a base letter plus combining marks, so dropping
            // the NonSpacingMark characters below leaves the base letter. Example: "ção" becomes
            // "cao".
            string stFormD = inputText.Normalize(NormalizationForm.FormD);
            var sb = new StringBuilder();

            for (int ich = 0; ich < stFormD.Length; ich++)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(stFormD[ich]) != UnicodeCategory.NonSpacingMark)
                    sb.Append(stFormD[ich]);
            }
            return (sb.ToString());
        }

        /// <summary>
        /// Method used to upper case first the first letter of each word.
        /// EX: room board tr --> Room Board Tr
        /// </summary>
        /// <param name="str">The word that will be upper cased.</param>
        /// <returns>The word upper cased</returns>
        public static string ToTitleCase(this string str)
        {
            // The input is lowered first because TextInfo.ToTitleCase leaves words that are
            // entirely upper case unchanged. The result depends on the current thread's culture.
            return Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(str.ToLower());
        }

        public static bool Contains(this string str, params string[] values)
        {
            for (int i = 0; i < values.Count(); i++)
                if (str.Contains(values[i]))
                    return true;

            return false;
        }

        /// <summary>
        /// Method used to remove all invalid file name characters ( '/ \\ * ? " ? |', etc.)
        /// </summary>
        /// <param name="fileName">The file name that has invalid characters</param>
        /// <returns>A string with no invalid characters.</returns>
        public static string RemoveInvalidFileNameChars(this string fileName)
        {
            return Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current.Replace(c.ToString(), string.Empty));
        }

        /// <summary>
        /// Method that replaces more than one spaces in a row with just one.
        /// EX: ASDF  FDSA  SD --> ASDF FDSA SD
        /// </summary>
        /// <param name="str">The string with muliple spaces.</param>
        /// <returns>The string with just one space.</returns>
        public static string ReplaceMultipleSpaces(this string str)
        {
            // A single Replace pass can leave double spaces behind when the run is odd in length,
            // so the loop repeats until none remain. Only the space character is collapsed, not
            // tabs or other whitespace.
            while (str.Contains("  "))
                str = str.Replace("  ", " ");
            return str;
        }

        /// <summary>
        /// Method that compares a string and a content and returns a list of string index of all equal contents
        /// found into string.
        /// </summary>
        /// <param name="str">The string that is going to be compared.</param>
        /// <param name="content">The string compared with.</param>
        /// <param name="caseSensitive">Boolean property that is checked to see if the comparisson is case-sensitive or not.
        /// If false string and content are converted to lower case</param>
        /// <returns>List of string indexes</returns>
        public static List<int> FindIndexesOfContent(this string str, string content, bool caseSensitive)
        {
            int start = 0;
            var indexList = new List<int>();
            if (!caseSensitive)
            {
                str = str.ToLower();
                content = content.ToLower();
            }

            do
            {
                // The search restarts one past each hit, so overlapping matches are counted: "aaa"
                // searched for "aa" gives 0 and 1. Lowering both strings makes the comparison
                // case-insensitive.
                int found = str.IndexOf(content, start, StringComparison.Ordinal);
                if (found > -1)
                {
                    start = found + 1;
                    indexList.Add(found);
                }
            } while ((str.IndexOf(content, start, StringComparison.Ordinal) > -1) && (start < str.Length));

            return indexList;
        }
        #endregion

        #region Enum

        /// <summary>
        /// Method that returns an enum value by Enum string.
        /// </summary>
        /// <typeparam name="T">Enum Type</typeparam>
        /// <param name="value">String representing the enum name.</param>
        /// <returns>Enum</returns>
        public static T ToEnum<T>(this string value)
        {
            // The name is matched ignoring case. A name that is not defined, or an empty value,
            // throws. A numeric string is parsed as the underlying value even when no member has
            // that value.
            return (T)Enum.Parse(typeof(T), value, true);
        }

        public static string ReplaceQuotesWithHTMLCodes(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
                return str;

            return str.Replace("'", "&apos;").Replace("\"", "&quot;");
        }

        public static bool IsNullOrWhiteSpace(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }

        public static string ReplaceJSONInvalidCharacters(this string str)
        {
            if (IsNullOrWhiteSpace(str))
                return str;

            return str.Replace(@"\", @"\\")
                .Replace("\"", "\\\"");
        }
        /// <summary>
        /// Method that returns the string that will be shown at the screen
        /// </summary>
        /// <param name="value">Enum value</param>
        /// <returns>String</returns>
        public static string DisplayName(this Enum value)
        {
            var enumType = value.GetType();
            var enumValue = Enum.GetName(enumType, value);
            // GetName returns null when the value belongs to no member, as with a value cast from
            // an int. A zero of that kind gives an empty string, and any other value gives its
            // number as text.
            if(enumValue == null)
            {
                var stringValue = value.ToString();
                //Se enum tiver 0 como valor então deve retornar string empty, pois foi colocado apenas para inicializar o enum como 0
                return (stringValue == "0") ? string.Empty : stringValue;
            }

            var member = enumType.GetMember(enumValue)[0];
            var attributes = member.GetCustomAttributes(typeof(DisplayAttribute), false);
            if (attributes.Length == 0)
                return value.ToString();

            var outString = ((DisplayAttribute)attributes[0]).Name;

            // With a ResourceType set, Name holds a resource key and GetName looks up the
            // localised text, so it replaces the raw Name.
            if (((DisplayAttribute)attributes[0]).ResourceType != null)
                outString = ((DisplayAttribute)attributes[0]).GetName();

            return outString;
        }

        /// <summary>
        /// Method that returns the Description attribute value for a enum object
        /// </summary>
        /// <param name="value">Enum value</param>
        /// <returns>Returns the description of this enum</returns>
        public static string GetDescription(this Enum value)
        {
            var enumType = value.GetType();
            // For a value with no member, or a combination of flags, ToString gives no field name,
            // GetField returns null, and the next line throws.
            var field = enumType.GetField(value.ToString());
            var attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attributes.Length == 0)
                return value.ToString();
            return attributes[0].Description;
        }

        /// <summary>
        /// Method that converts enum to int
        /// </summary>
        /// <param name="value">Enum value</param>
        /// <returns>Int</returns>
        public static int GetValue(this Enum value)
        {
            // Convert.ToInt32 throws OverflowException when the underlying value falls outside the
            // int range, as a large long or uint value can.
            return Convert.ToInt32(value);
        }
        #endregion

        #region Int
        /// <summary>
        /// Method that returns if a integer
        /// </summary>
        /// <param name="number">Number that will be checked if is odd</param>
        /// <returns>True or False</returns>
        public static bool IsOdd(this int number)
        {
            // Compared with != 0 instead of == 1 because a negative odd number gives -1 in C#.
            return number % 2 != 0;
        }
        #endregion

        #region Double
        /// <summary>
        /// Método que converte o valor do double em Formato Monetário em até 5 decimais, se estiver, evitando ter zeros à direita
        /// </summary>
        /// <param name="doubleValue">O valor double</param>
        /// <returns></returns>
        public static string ToMoneyFormatFrom2To5DecimalPlaces(this double doubleValue)
        {
            // The three trailing decimals of the n5 text decide the precision, from 5 down to 2.
            // Example: 1.23400 ends in "400", so C3 is used and gives 1.234 in the culture's
            // currency format. Two decimals are always kept.
            var strValue = doubleValue.ToString("n5");

            if (strValue[strValue.Length - 1] != '0')
            {
                return string.Format("{0:C5}", doubleValue);
            }
            else if (strValue[strValue.Length - 2] != '0')
            {
                return string.Format("{0:C4}", doubleValue);
            }
            else if (strValue[strValue.Length - 3] != '0')
            {
                return string.Format("{0:C3}", doubleValue);
            }
            else
            {
                return string.Format("{0:C2}", doubleValue);
            }
        }

        /// <summary>
        /// Método que converte o valor do double em Formato Numérico em até 5 decimais, se estiver, evitando ter zeros à direita
        /// </summary>
        /// <param name="doubleValue">O valor double</param>
        /// <returns></returns>
        public static string ToNumericFormatFrom2To5DecimalPlaces(this double doubleValue)
        {
            var strValue = doubleValue.ToString("n5");

            if (strValue[strValue.Length - 1] != '0')
            {
                return string.Format("{0:N5}", doubleValue);
            }
            else if (strValue[strValue.Length - 2] != '0')
            {
                return string.Format("{0:N4}", doubleValue);
            }
            else if (strValue[strValue.Length - 3] != '0')
            {
                return string.Format("{0:N3}", doubleValue);
            }
            else
            {
                return string.Format("{0:N2}", doubleValue);
            }
        }
        #endregion

        #region DateTime
        /// <summary>
        /// Método que obtém o valor do último horário do dia, ou seja, considera data inicial a 00:00 e final a 23:59:59
        /// </summary>
        /// <param name="date">Data para obter o maior horário</param>
        /// <returns></returns>
        public static DateTime ToLatestTimeOfDay(this DateTime date)
        {
            var tomorrow = date.Date;
            tomorrow = tomorrow.AddDays(1);
            // This gives 23:59:59 with no fraction of a second. A stored time later within that
            // last second will fall outside an inclusive range that ends here.
            return tomorrow.AddSeconds(-1);
        }

        /// <summary>
        /// Método que informa se dois DateTime possuem o mesmo mÊs e ano, independentemente do dia
        /// </summary>
        /// <param name="date1">Data para conferir mês</param>
        /// <param name="date2">Data para comparar</param>
        /// <returns></returns>
        public static bool SameMonth(this DateTime date1, DateTime date2)
        {
            // Both month and year are compared, so the same month in different years does not
            // count as the same month.
            return date1.Month == date2.Month && date1.Year == date2.Year;
        }

        public static DateTime January(this int day, int year)
        {
            // Throws ArgumentOutOfRangeException when the day does not exist in that month and
            // year, for example day 29 of February in a non-leap year.
            return new DateTime(year, 1, day);
        }

        public static DateTime February(this int day, int year)
        {
            return new DateTime(year, 2, day);
        }

        public static DateTime March(this int day, int year)
        {
            return new DateTime(year, 3, day);
        }

        public static DateTime April(this int day, int year)
        {
            return new DateTime(year, 4, day);
        }

        public static DateTime May(this int day, int year)
        {
            return new DateTime(year, 5, day);
        }

        public static DateTime June(this int day, int year)
        {
            return new DateTime(year, 6, day);
        }

        public static DateTime July(this int day, int year)
        {
            return new DateTime(year, 7, day);
        }

        public static DateTime August(this int day, int year)
        {
            return new DateTime(year, 8, day);
        }

        public static DateTime September(this int day, int year)
        {
            return new DateTime(year, 9, day);
        }

        public static DateTime October(this int day, int year)
        {
            return new DateTime(year, 10, day);
        }

        public static DateTime November(this int day, int year)
        {
            return new DateTime(year, 11, day);
        }

        public static DateTime December(this int day, int year)
        {
            return new DateTime(year, 12, day);
        }

        /// <summary>
        /// Método que remove os milisegundos do dateTime atual
        /// </summary>
        /// <param name="dateTime">Data para remover os milisegundos</param>
        /// <returns>Me retorna a data sem os milisegundos</returns>
        public static DateTime ResetMilliseconds(this DateTime dateTime)
        {
            // Sub-second ticks are dropped, and the Kind of the input is not carried over, so the
            // result always has DateTimeKind.Unspecified.
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);
        }
        #endregion

        #region List
        /// <summary>
        /// Método que converte todos os elementos de uma lista em uma string que será usada no 'SQL IN'.
        /// </summary>
        /// <typeparam name="T">Tipo dos elementos passados por parametro</typeparam>
        /// <param name="list">Esta lista deve ter todos os elementos a serem transformados na string</param>
        /// <returns>Estará no formato "1, 7, 10"</returns>
        public static string ToSqlInFormat<T>(this IEnumerable<T> list)
        {
            if (list != null && list.Count() > 0)
            {
                var str = new StringBuilder();
                foreach (var item in list)
                {
                    // For an enum, GetHashCode returns the underlying numeric value, so the list
                    // holds numbers and not member names. Other items are written with ToString
                    // and are not quoted.
                    var s = (item is Enum) ? item.GetHashCode().ToString() : item.ToString();
                    str.Append(s + ", ");
                }

                // Drops the trailing ", " after the last item. An empty or null list gives "",
                // which makes "IN ()" invalid SQL when it is joined into a query.
                str.Remove(str.Length - 2, 2);
                return str.ToString();
            }
            else
            {
                return "";
            }
        }

        public static string ToSqlInFormat<T>(this List<T> list, Func<T, object> expression)
        {
            if (list != null && list.Count > 0)
            {
                var str = new StringBuilder();
                foreach (var item in list)
                {
                    // A null returned by the expression throws here.
                    str.Append(expression(item).ToString() + ", ");
                }

                str.Remove(str.Length - 2, 2);
                return str.ToString();
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region Lista to Sql Parameters

        public static string CreateDBParametersInList<T>(this List<T> valuesList, IDbParameters parameters, string parameterName)
        {
            var stringToReturn = string.Empty;
            for (var i = 0; i < valuesList.Count; i++)
            {
                // Each value gets its own parameter, parameterName followed by the index, such as
                // @p0,@p1, and the returned text is the list that goes inside IN. Every call on
                // the same parameters needs a different parameterName, or the names will clash.
                stringToReturn += parameterName + i.ToString() + ",";
                parameters.AddWithValue(parameterName + i.ToString(), valuesList[i]);
            }
            // With an empty list the text is empty and Substring(0, -1) throws, so callers need at
            // least one value.
            return stringToReturn.Substring(0, stringToReturn.Length - 1);
        }
        #endregion

        #region Dictionary
        public static IEnumerable<T1> GetKeysByValue<T1, T2>(this Dictionary<T1, T2> dic, T2 value)
        {
            // Evaluation is deferred, so the dictionary is read when the result is enumerated.
            // Calling Equals on a null Value throws.
            return dic.Where(kvp => kvp.Value.Equals(value)).Select(kvp => kvp.Key);
        }
        #endregion

        #region Exception
        /// <summary>
        /// Método que retorna a mensagem detalhada da exception, incluso source, message, stack trace e inner exception.
        /// </summary>
        /// <param name="ex">The exception</param>
        /// <param name="showStackTrace">Show stack trace or not?</param>
        /// <returns>A string with the detailed exception</returns>
        public static string GetDetailedMessage(this Exception ex, bool showStackTrace = true)
        {
            var exceptionSource = string.Empty;
            try
            {
                // Reading Source can itself throw, so a failure here is swallowed and an empty
                // source is used, so the message is still built.
                exceptionSource = ex.Source;
            }
            catch { }

            var message = string.Format("MENSAGEM: {0}{1} SOURCE: {2}", ex.Message, Environment.NewLine, exceptionSource);

            if (showStackTrace)
                message += string.Format("{0} STACKTRACE: {1}", Environment.NewLine, ex.StackTrace);

            // Only the first inner exception is written; any deeper inner exceptions are not
            // included.
            if (ex.InnerException != null)
            {
                var innerExceptionSource = string.Empty;
                try
                {
                    innerExceptionSource = ex.InnerException.Source;
                }
                catch { }

                message += string.Format("{0}-------------- InnerException:{0}MENSAGEM: {1}{0} SOURCE: {2}", Environment.NewLine, ex.InnerException.Message, innerExceptionSource);
                if (showStackTrace)
                    message += string.Format("{0} STACKTRACE: {1}", Environment.NewLine, ex.InnerException.StackTrace);
            }

            return message;
        }
        #endregion

        #region Generics
        public static bool IsIn<T>(this T source, params T[] values)
        {
            // Uses the default equality for T. A null values array throws.
            return values.Contains(source);
        }
        #endregion

        #region Object
        public static ExpandoObject ToExpando(this object anonymousObject)
        {
            // RouteValueDictionary turns the public properties of the object into name and value
            // pairs, which are then copied into the expando one by one.
            RouteValueDictionary routeValues = new RouteValueDictionary(anonymousObject);
            IDictionary<string, object> anonymousDictionary = new ExpandoObject();
            foreach (var item in routeValues)
                anonymousDictionary.Add(item);
            return (ExpandoObject)anonymousDictionary;
        }
        #endregion

        #region Timer

        public static void Disable(this System.Threading.Timer timer)
        {
            // Timeout.Infinite stops the timer without disposing it, so Enable can start it again.
            timer.Change(Timeout.Infinite, Timeout.Infinite);
        }

        public static void Enable(this System.Threading.Timer timer, int interval)
        {
            // The first run comes after interval milliseconds and then repeats at the same
            // interval.
            timer.Change(interval, interval);
        }
        #endregion

        #region IDataReader Extensions

        public static bool HasField(this IDataReader reader, string fieldName)
        {
            // The schema lookup compares ColumnName case-sensitively, and GetSchemaTable is called
            // again on every check.
            return reader.GetSchemaTable().Rows.Cast<DataRow>().Any(row => row["ColumnName"].ToString() == fieldName);
        }

        #endregion

        #region object

        public static string ToJson(this object @object)
        {
            return JSON.SerializeObject(@object);
        }

        public static string ToXML(this object @object)
        {
            return XmlHelper.SerializeData(@object);
        }

        #endregion

        #region KeyValuePair

        public static IDictionary<TKey, TValue> ToDictionary<TKey, TValue>(this KeyValuePair<TKey, TValue> keyValuePair)
        {
            return new Dictionary<TKey, TValue>
            {
                [keyValuePair.Key] = keyValuePair.Value,
            };
        }
        #endregion
    }
}
