/*
 * Checks how USBPrintersManager turns the spooler's printer list into printer objects, matches
 * them to known records, sets apart printers that give no answer and turns status changes into
 * alerts. xUnit builds a new instance per test, so each test gets its own list file, which Dispose
 * deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using teste;
using Xunit;

namespace tests
{
    /// <summary>
    /// GetUsbPrinters against the spooler stand-in (stubs/winspool). Each test writes the
    /// stand-in's printers to a file and names it in WINSPOOL_PRINTERS, which the stand-in reads
    /// on every call.
    /// </summary>
    public class USBTests : IDisposable
    {
        private readonly string _printersFile = Path.GetTempFileName();

        private void UsePrinters(params string[] lines)
        {
            File.WriteAllLines(_printersFile, lines);
            // The variable is process-wide and points at whichever file was written last.
            Environment.SetEnvironmentVariable("WINSPOOL_PRINTERS", _printersFile);
        }

        public void Dispose()
        {
            File.Delete(_printersFile);
        }

        [Fact]
        public void GetUsbPrinters_ReadsTheAnsweringUsbPrintersAndSetsTheSilentOneApart()
        {
            // Fields separated by | are description, port, model, serial, counter and a flag set
            // to 1 for the printer that gives no answer. The last line's port is not a USB port,
            // so that printer is left out of the result.
            UsePrinters("HP LaserJet P2055dn|USB001|HP LaserJet P2055dn|CNB1234567|15230|0",
                        "Brother HL-L2360D series|USB002|Brother HL-L2360D series|E73456K1N123456|8841|0",
                        "Samsung M2020 Series|USB003|Samsung M2020 Series|ZD2BB8KD12345|300|1",
                        "Office laser|IP_10.0.0.5|HP LaserJet M401|VNB3K12345|10|0");
            // Matches the second line by serial, so that line fills this object instead of a new
            // one.
            var known = new LocalPrinterVO { PrinterID = 7, Type = PrinterType.USB, SerialNumber = "E73456K1N123456", Model = "HL" };

            var found = USBPrintersManager.GetUsbPrinters(new List<LocalPrinterVO> { known }, out var silent);

            // The first word of the model field becomes the manufacturer, and a trailing series
            // word is dropped from the model.
            Assert.Equal(new[] { "USB HP LaserJet P2055dn CNB1234567 15230 USB001 True", "USB Brother HL-L2360D E73456K1N123456 8841 USB002 True" },
                found.ConvertAll(p => $"{p.Type} {p.Manufacturer} {p.Model} {p.SerialNumber} {p.Counters[0].TotalCount} {p.UsbPath} {p.HadUSBResponse}"));
            Assert.Same(known, found[1]);
            var samsung = Assert.Single(silent);
            Assert.Equal("Samsung M2020 Series USB003 False", $"{samsung.UsbDescription} {samsung.UsbPath} {samsung.HadUSBResponse}");
        }

        [Fact]
        public void GetUsbPrinters_MatchesAPrinterWithoutSerialByItsPortAmongRecordsWithoutSerial()
        {
            UsePrinters("EPSON L355 Series|USB004|EPSON L355 Series||2048|0",
                        "HP LaserJet P2055dn|USB001|HP LaserJet P2055dn|CNB1234567|15230|0");
            // With the serial field empty, this record without a serial is matched by port and
            // description.
            var known = new LocalPrinterVO { PrinterID = 9, UsbPath = "USB004", UsbDescription = "EPSON L355 Series" };

            var found = USBPrintersManager.GetUsbPrinters(new List<LocalPrinterVO> { known }, out _);

            Assert.Same(known, found[0]);
            // The empty serial leaves two spaces.
            Assert.Equal("EPSON L355  2048", $"{known.Manufacturer} {known.Model} {known.SerialNumber} {known.Counters[0].TotalCount}");
            Assert.NotSame(known, found[1]);
        }

        [Fact]
        public void RefreshUSBAlerts_TakesAStatusOutsideTheReadyGroupAsAnAlertWhileItLasts()
        {
            var printer = new LocalPrinterVO { Type = PrinterType.USB, UsbDescription = "Brother HL-L2360D series" };
            // Two extra fields carry a status code and its text, and a status outside the ready
            // group becomes an alert.
            UsePrinters("Brother HL-L2360D series|USB002|Brother HL-L2360D series|E73456K1N123456|8841|0|40038|TONER LOW");
            Assert.True(USBPrintersManager.RefreshUSBAlerts(printer));

            UsePrinters("Brother HL-L2360D series|USB002|Brother HL-L2360D series|E73456K1N123456|8841|0|10001|READY");
            // The later ready status keeps the alert but marks it as no longer occurring.
            Assert.True(USBPrintersManager.RefreshUSBAlerts(printer));

            var alert = Assert.Single(printer.USBAlerts);
            Assert.Equal("40038 TONER LOW False", $"{alert.Code} {alert.Description} {alert.Occurring}");
        }
    }
}
