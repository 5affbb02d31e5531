/*
 * Fixes, with set inputs and expected outputs, the string and number rules of the extension
 * methods and PrinterHelper, plus one check that LogFactory writes to disk. No case opens a
 * database connection: CreateDBParametersInList only asks the Firebird factory for parameter
 * objects. Only the logger test writes files, under ZalvoLinRegistry's work folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spring.Data.Common;
using teste;
using Xunit;

namespace tests
{
    /// <summary>
    /// The text rules the jobs rest on: ExtensionsMethods, PrinterHelper's model and serial rules,
    /// and the log files of LogFactory.
    /// </summary>
    public class LibraryTests
    {
        [Fact]
        public void DisplayName_ResolvesTheResourceKey_AndGivesEmptyForZero()
        {
            Assert.Equal(Language.GeneralBeW, CounterType.GeneralBlackAndWhite.DisplayName());
            Assert.Equal(Language.PaperJam, MIBAlertCode.Jam.DisplayName());
            // Zero gives an empty string, while an unknown nonzero value such as 999 falls back to
            // its number as text.
            Assert.Equal(string.Empty, ((CounterType)0).DisplayName());
            Assert.Equal("999", ((CounterType)999).DisplayName());
        }

        [Fact]
        public void ToSqlInFormat_WritesEnumsAsNumbers_AndEmptyForNoItems()
        {
            // Enum members are written as their numbers (General 1, Duplex 23), joined by ", "; an
            // empty list gives an empty string.
            Assert.Equal("1, 23", new[] { CounterType.General, CounterType.Duplex }.ToSqlInFormat());
            Assert.Equal("7, 9", new List<long> { 7, 9 }.ToSqlInFormat());
            Assert.Equal("", new List<int>().ToSqlInFormat());
        }

        [Fact]
        public void CreateDBParametersInList_NamesOneParameterPerValue()
        {
            // The DbProvider constructor only looks up the factory and keeps the string, so no
            // server is needed; an unknown provider name would throw NotSupportedException.
            var parameters = new DbParameters(new DbProvider("Firebird-2.1", "DataSource=localhost"));

            // Each value gets the prefix plus its position, so 5 becomes @id0 and 7 becomes @id1,
            // added in order; this is why parameters[1] holds 7.
            Assert.Equal("@id0,@id1", new List<long> { 5, 7 }.CreateDBParametersInList(parameters, "@id"));
            Assert.Equal(2, parameters.Count);
            Assert.Equal(7L, parameters[1].Value);
        }

        [Theory]
        [InlineData("1.234,5 páginas", "1234,5")]
        [InlineData("1,234.5", "1234.5")]
        [InlineData("R$ 12", "12")]
        [InlineData("abc,", "")]
        public void OnlyNumericsAndDecimal_KeepsTheLastSeparator(string source, string expected)
        {
            // For "1.234,5 páginas" the letters and the earlier dot go and the last comma stays,
            // giving "1234,5"; "abc," has no digits and gives an empty string.
            Assert.Equal(expected, source.OnlyNumericsAndDecimal());
        }

        [Fact]
        public void OnlyNumerics_JoinsEveryDigit()
        {
            Assert.Equal("12345678909", "123.456.789-09".OnlyNumerics());
        }

        [Fact]
        public void GetDetailedMessage_TellsTheInnerException()
        {
            var exception = new InvalidOperationException("externa", new IOException("interna"));

            var message = exception.GetDetailedMessage(false);

            Assert.Contains("MENSAGEM: externa", message);
            Assert.Contains("MENSAGEM: interna", message);
            Assert.DoesNotContain("STACKTRACE", message);
        }

        [Theory]
        [InlineData("HP HP LaserJet P2055dn Series, PCL 6", "HP", "LaserJet P2055dn")]
        [InlineData("KONICA MINOLTA bizhub C364;x", "KONICA", "bizhub C364")]
        [InlineData("Lexmark MS610de", null, "Lexmark MS610de")]
        public void CleanModelName_DropsManufacturerExtrasAndTail(string model, string manufacturer, string expected)
        {
            // The first row drops the repeated manufacturer and the text from " Series" on; the
            // second cuts at ';' and drops "MINOLTA" as well, though only "KONICA" is given; a
            // null manufacturer leaves the model as it is.
            Assert.Equal(expected, PrinterHelper.CleanModelName(model, manufacturer));
        }

        [Theory]
        [InlineData("  AB12 CD", "AB12")]
        [InlineData("000000", "")]
        [InlineData("XXXX", "")]
        [InlineData("EPSON1234", "")]
        [InlineData("A1B", "")]
        public void ClearSerialNumber_CutsAtInvalidCharsAndRejectsPlaceholders(string dirty, string expected)
        {
            // Leading spaces go and the value is cut at the first space; all zeros, all X,
            // "EPSON1234" and "A1B" all give an empty string.
            Assert.Equal(expected, PrinterHelper.ClearSerialNumber(dirty));
        }

        [Fact]
        public void EpsonStatus_GivesSerialAndCounterSum()
        {
            var bytes = new List<byte> { 0x40, 0x42 };
            bytes.AddRange(new byte[] { 255, 255, 255, 255, 255, 255, 255, 255, 1, 1, 0, 0, 2, 0, 0, 0, 3, 0, 0, 0 });

            Assert.Equal("UH61Y0020", PrinterHelper.GetSerialNumberFromEPSONBdcSt2String("@BDC ST2\r\n@UH61Y0020\r\n"));
            Assert.Equal(257 + 2 + 3, PrinterHelper.GetEPSONCounterFromBdcSt2Bytes(bytes.ToArray()));
            // A four-byte input gives 0 rather than throwing.
            Assert.Equal(0, PrinterHelper.GetEPSONCounterFromBdcSt2Bytes(new byte[] { 255, 255, 1, 2 }));
        }

        [Fact]
        public void LogFactoryLogger_WritesItsFileUnderTheWorkFolder()
        {
            LogFactory.Instance.GetLogger("LibraryTests").Info("teste de log");

            // The file sits at WorkFolderClient/log/<CurrentApplication>/<logger name>.log; the
            // file is read right after Info, so the test expects the line to be written before
            // Info returns.
            var file = Path.Combine(ZalvoLinRegistry.Instance.WorkFolderClient, "log", LogFactory.CurrentApplication.ToString(), "LibraryTests.log");
            Assert.Contains("teste de log", File.ReadAllText(file));
        }
    }
}
