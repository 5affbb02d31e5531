/*
 * Checks how PrinterHelper identifies a network printer over SNMP and how PrinterMIBHelper fills
 * supplies and alerts, against agents on loopback addresses that answer the public community.
 * Printers are stored through the shared service from StoreFixture, and tests that save one remove
 * it at the end.
 */
using System;
using System.Linq;
using teste;
using Xunit;

namespace tests
{
    /// <summary>
    /// Identifies and reads the stand-in printers (snmpd): HP LaserJet P2055dn on 127.0.0.2,
    /// Lexmark MS610de on 127.0.0.3 and an HP LaserJet 1020, a model the mapping lacks, on
    /// 127.0.0.4.
    /// </summary>
    public class MappingTests
    {
        private static readonly ILocalAdminService _service = StoreFixture.Service;

        /// <summary>
        /// Builds an unsaved network printer with the public community, leaving the SNMP version
        /// and timeout at their defaults.
        /// </summary>
        private static LocalPrinterVO Printer(string ip)
        {
            return new LocalPrinterVO { IPAddress = ip, Type = PrinterType.Network, SnmpCredential = new SnmpCredentialVO { Community = "public" } };
        }

        [Fact]
        public void TestConnection_IdentifiesAMappedPrinter()
        {
            // Starts with no stored printers, so records left by other tests play no part in the
            // result.
            _service.ExecuteSQLCommand("DELETE FROM PRINTER");
            var printer = Printer("127.0.0.2");

            // The same object is passed as both arguments, so the identity read from the agent
            // lands on the printer checked below.
            Assert.Equal(PrinterCommunicationStatus.PrinterAvailable, PrinterHelper.TestConnection(printer, printer));
            Assert.Equal("HP", printer.Manufacturer);
            Assert.Equal("LaserJet P2055dn", printer.Model);
            Assert.Equal("CNB9K12345", printer.SerialNumber);
            Assert.Equal("00-1B-A9-12-34-56", printer.MacAddress);
            Assert.Equal(".1.3.6.1.2.1.43.10.2.1.4.1.1", printer.CounterOIDs.Single().OID);
        }

        [Fact]
        public void TestConnection_StoresThatAnOfflinePrinterIsOnlineAgain()
        {
            var printer = Printer("127.0.0.2");
            printer.Manufacturer = "HP";
            printer.Model = "LaserJet P2055dn";
            printer.SerialNumber = "CNB9K12345";
            printer.MacAddress = "00-1B-A9-12-34-56";
            printer.Online = false;
            printer.LastCommunication = DateTime.Now.AddHours(-1);
            _service.SavePrinter(printer);

            // The saved record goes in first and a fresh object second. The result is then read
            // back from the store by ID, so this passes only if TestConnection writes the online
            // state to the database.
            PrinterHelper.TestConnection(printer, Printer("127.0.0.2"));

            Assert.True(_service.FindPrinterByID(printer.PrinterID).Online);
            _service.RemovePrinter(printer);
        }

        [Fact]
        public void TestConnection_RefusesAModelTheMappingLacks()
        {
            var printer = Printer("127.0.0.4");

            Assert.Equal(PrinterCommunicationStatus.PrinterModelIsNotImplemented, PrinterHelper.TestConnection(printer, Printer("127.0.0.4")));
        }

        [Fact]
        public void GetSupplies_AddsNewSuppliesOnce()
        {
            var printer = Printer("127.0.0.3");
            printer.Manufacturer = "Lexmark";
            printer.Model = "MS610de";
            _service.SavePrinter(printer);

            // Called twice: the two-item lists below show that the second read adds nothing
            // already present to either Supplies or SuppliesToSent.
            PrinterMIBHelper.GetSupplies(printer);
            PrinterMIBHelper.GetSupplies(printer);

            Assert.Equal(new[] { "Black Toner", "Imaging Unit" }, printer.Supplies.Select(s => s.Description));
            Assert.Equal(2, printer.SuppliesToSent.Count);
            Assert.Equal(SupplyUnit.Percent, printer.Supplies[0].Unit);
            _service.RemovePrinter(printer);
        }

        [Theory]
        [InlineData("127.0.0.2", "HP", MIBAlertCode.MarkerTonerAlmostEmpty)]
        [InlineData("127.0.0.3", "Lexmark", MIBAlertCode.InputMediaSupplyEmpty)]
        public void GetAlerts_AddsTheAlertOfTheTable(string ip, string manufacturer, MIBAlertCode code)
        {
            var printer = Printer(ip);
            printer.Manufacturer = manufacturer;

            // The printer is never saved, so GetAlerts works on the in-memory object alone.
            PrinterMIBHelper.GetAlerts(printer);

            Assert.Equal(code, printer.MIBAlerts.Single().Code);
            Assert.True(printer.MIBAlerts[0].Occurring);
        }
    }
}
