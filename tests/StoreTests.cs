/*
 * Round-trips printers, SNMP credentials, general configurations, alerts and supplies through
 * ILocalAdminService on a named context of its own. The service is built once in a static field,
 * and each test creates its records through NewPrinter or SaveConfiguration and checks what the
 * store gives back.
 */
using System;
using System.Collections.Generic;
using teste;
using Xunit;

namespace tests
{
    /// <summary>
    /// LocalAdminService and LocalAdminDAO on the Firebird store that .ci/firebird.sh creates,
    /// reached through the application context (GARNETEC_DB overrides the connection string).
    /// Each test makes its own records, with unique serials and addresses.
    /// </summary>
    public class StoreTests
    {
        /// <summary>
        /// Kept apart from the context StoreFixture creates, so this class reads its service from
        /// the named context.
        /// </summary>
        private const string ContextName = "StoreTests";
        private static readonly ILocalAdminService _service = CreateService();

        private static ILocalAdminService CreateService()
        {
            // Runs once, when the static field is first initialized.
            ApplicationManager.Instance.CreateNewContext(ContextName, StoreFixture.ConnectionString, DBProvider.Firebird2_1);
            return (ILocalAdminService)ApplicationManager.Instance.GetObject(ContextName, ApplicationManager.LocalAdminService);
        }

        private static LocalPrinterVO NewPrinter(SnmpCredentialVO credential = null)
        {
            // Format N gives 32 hex digits without hyphens, and the first 10 make the serial and
            // MAC distinct per call.
            var unique = Guid.NewGuid().ToString("N").Substring(0, 10);
            // Next(256) yields 0 to 255 and Next(1, 255) yields 1 to 254, since the upper bound is
            // exclusive.
            var random = new Random();
            // Tests use the returned record, which carries the PrinterID the lookups need.
            return _service.SavePrinter(new LocalPrinterVO
            {
                Type = PrinterType.Network, Manufacturer = "HP", Model = "LaserJet M402", SerialNumber = "SN" + unique,
                MacAddress = "MAC" + unique, IPAddress = string.Format("127.1.{0}.{1}", random.Next(256), random.Next(1, 255)),
                SnmpCredential = credential, Monitored = true, LastCommunication = new DateTime(2024, 5, 6, 7, 8, 9)
            });
        }

        [Fact]
        public void Printer_IsSavedFoundByIDKeyValuesAndIPThenRemoved()
        {
            var credential = _service.SaveSnmpCredential(new SnmpCredentialVO { Description = "Rede", Community = "public" });
            var printer = NewPrinter(credential);

            var byID = _service.FindPrinterByID(printer.PrinterID);
            // Only the serial is set, so the record must be found from the serial alone.
            var byKeys = _service.FindPrinterByKeyValues(new LocalPrinterVO { SerialNumber = printer.SerialNumber });

            Assert.Equal(printer.FullName, byID.FullName);
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), byID.LastCommunication);
            Assert.Null(byID.IsHomologated);
            Assert.Equal("public", byID.SnmpCredential.Community);
            Assert.Equal(printer.PrinterID, byKeys.PrinterID);
            Assert.True(_service.PrinterExists(printer.IPAddress));

            _service.RemovePrinter(printer);

            // After removal, the lookup by ID yields null, and PrinterExists no longer sees the
            // address.
            Assert.Null(_service.FindPrinterByID(printer.PrinterID));
            Assert.False(_service.PrinterExists(printer.IPAddress));
        }

        [Fact]
        public void Credential_UsedByAPrinter_CannotBeRemoved()
        {
            var credential = _service.SaveSnmpCredential(new SnmpCredentialVO { Description = "Em uso", Community = "private" });
            var printer = NewPrinter(credential);

            // CanRemove refuses while a stored printer refers to the credential and allows removal
            // once that printer is gone.
            Assert.False(_service.CanRemove(credential));
            _service.RemovePrinter(printer);
            Assert.True(_service.CanRemove(credential));
        }

        [Fact]
        public void SameMacAndSerial_AreDuplicatesOnlyOfAnotherPrinter()
        {
            var printer = NewPrinter();
            var other = new LocalPrinterVO { MacAddress = printer.MacAddress, SerialNumber = printer.SerialNumber };

            // The saved printer is not its own duplicate, while a never-saved object with the same
            // MAC and serial is.
            Assert.False(_service.IsThereAPrinterWithTheSameMacAddress(printer));
            Assert.False(_service.IsThereAPrinterWithTheSameSerialNumber(printer));
            Assert.True(_service.IsThereAPrinterWithTheSameMacAddress(other));
            Assert.True(_service.IsThereAPrinterWithTheSameSerialNumber(other));
        }

        /// <summary>
        /// The empty address leaves two spaces because the address is placed into the message. The
        /// value saved is replaced by the saved printer's address, and only that message has a {0}
        /// for string.Format to fill.
        /// </summary>
        [Theory]
        [InlineData("", true, "O endereço IP  da impressora não é válido.")]
        [InlineData("127.1.300.1", true, "O endereço IP 127.1.300.1 da impressora não é válido.")]
        [InlineData("127.2.0.9", false, "Informe a credencial SNMP da impressora.")]
        [InlineData("saved", true, "Já existe uma impressora cadastrada com o endereço IP {0}.")]
        public void CheckPrinter_SaysWhyANetworkPrinterCannotBeSaved(string ipAddress, bool withCredential, string message)
        {
            var saved = NewPrinter(new SnmpCredentialVO());
            var printer = new LocalPrinterVO
            {
                Type = PrinterType.Network, IPAddress = ipAddress == "saved" ? saved.IPAddress : ipAddress,
                SnmpCredential = withCredential ? new SnmpCredentialVO() : null
            };

            Assert.False(_service.CheckPrinter(printer, out var checkMessage));
            Assert.Equal(string.Format(message, saved.IPAddress), checkMessage);
            // The saved printer passes its own check, so the duplicate-address test skips the
            // printer itself.
            Assert.True(_service.CheckPrinter(saved, out checkMessage));
        }

        [Fact]
        public void SetInUse_SwitchesTheGeneralConfigurationInUse()
        {
            var first = new GeneralConfigVO { CompanyKey = "first", InUse = true };
            var second = new GeneralConfigVO { CompanyKey = "second", MinutesToSendAlert = 15 };
            second.SearchPrintersIPRanges.Add(new IPRangeVO { StartIP = "127.0.0.2", EndIP = "127.0.0.9" });
            _service.SaveConfiguration(first);
            _service.SaveConfiguration(second);

            // The asserts show that this call also turns off the first configuration, which was
            // saved as in use.
            _service.SetInUse(second.ConfigurationID, true);

            // The configuration comes back with its alert minutes and IP range list, so both are
            // stored with it.
            var inUse = (GeneralConfigVO)_service.FindInUseConfigurationByType(ConfigType.General);
            Assert.Equal(second.ConfigurationID, inUse.ConfigurationID);
            Assert.Equal(15, inUse.MinutesToSendAlert);
            Assert.Equal("127.0.0.9", inUse.SearchPrintersIPRanges[0].EndIP);
            Assert.False(_service.FindAllConfigurationsByType(ConfigType.General).Find(c => c.ConfigurationID == first.ConfigurationID).InUse);
        }

        [Fact]
        public void AlertsAndSupplies_AreSavedWithTheirSentStateAndFilledBack()
        {
            var printer = NewPrinter();
            var queued = new MIBAlertVO { Code = MIBAlertCode.CoverOpen, Location = 1, Description = "aberta" };
            var ended = new MIBAlertVO { Code = MIBAlertCode.CoverClosed, Location = 2, Description = "fim", Sent = true, Occurring = false };
            var waiting = new MIBAlertVO { Code = MIBAlertCode.Other, Location = 3, Description = "espera" };
            // queued is in both lists; ended is in both but no longer occurring; waiting is only
            // in MIBAlerts.
            printer.MIBAlerts.AddRange(new[] { queued, ended, waiting });
            printer.MIBAlertsToSent.AddRange(new[] { queued, ended });
            printer.Supplies.Add(new LocalSupplyVO { MIBId = 1, Description = "black", Level = 40, MaxCapacity = 100 });

            _service.UpdateAlerts(new List<LocalPrinterVO> { printer });
            _service.UpdateSupplies(printer);
            _service.SetAllSuppliesSent(new List<LocalPrinterVO> { printer });

            var loaded = _service.FindAllPrinters().Find(p => p.PrinterID == printer.PrinterID);
            // queued reads back as sent because it was in MIBAlertsToSent, waiting stays unsent,
            // and ended, which had stopped occurring, is not loaded back.
            Assert.Equal(new[] { "aberta True", "espera False" }, loaded.MIBAlerts.ConvertAll(a => a.Description + " " + a.Sent));
            Assert.Equal("black 40 True", loaded.Supplies[0].Description + " " + loaded.Supplies[0].Level + " " + loaded.Supplies[0].Sent);
        }
    }
}
