/*
 * Calls SnmpHelper and PrinterHelper.GetManufacturer directly against SNMP agents on loopback
 * addresses, covering single reads, GETNEXT steps, bounded walks and the connection check. No test
 * touches the database.
 */
using System.Collections.Generic;
using System.Linq;
using teste;
using Xunit;

namespace tests
{
    /// <summary>
    /// Reads the stand-in printers the test run starts: snmpd with stubs/printers/hp.conf on
    /// 127.0.0.2 and stubs/printers/lexmark.conf on 127.0.0.3.
    /// </summary>
    public class SnmpTests
    {
        /// <summary>
        /// Defaults to version 2 and the public community, which the version 1 and wrong-community
        /// cases override.
        /// </summary>
        private static LocalPrinterVO Printer(string ip, SnmpVersion version = SnmpVersion.Ver2, string community = "public")
        {
            return new LocalPrinterVO
            {
                IPAddress = ip,
                SnmpCredential = new SnmpCredentialVO { Community = community, Version = version },
                SNMPTimeout = 300
            };
        }

        [Theory]
        [InlineData("127.0.0.2", "HP")]
        [InlineData("127.0.0.3", "Lexmark")]
        public void GetManufacturer_ReadsTheStandInPrinter(string ip, string manufacturer)
        {
            Assert.Equal(manufacturer, PrinterHelper.GetManufacturer(Printer(ip)));
        }

        [Theory]
        [InlineData(SnmpVersion.Ver1)]
        [InlineData(SnmpVersion.Ver2)]
        public void ReadOID_GivesPlainValues_AndNullPastTheAgentsObjects(SnmpVersion version)
        {
            SnmpHelper snmp = new SnmpHelper(Printer("127.0.0.2", version));

            // Given without a leading dot here and with one below, so ReadOID accepts both forms.
            Assert.Equal(48213, int.Parse(snmp.ReadOID("1.3.6.1.2.1.43.10.2.1.4.1.1", false).ToString()));
            // With false, an octet string comes back as space-separated hex pairs; with true, it
            // comes back as raw bytes.
            Assert.Equal("00 1B A9 12 34 56", snmp.ReadOID(".1.3.6.1.2.1.2.2.1.6.1", false));
            Assert.Equal(new byte[] { 0x00, 0x1B, 0xA9, 0x12, 0x34, 0x56 }, snmp.ReadOID(".1.3.6.1.2.1.2.2.1.6.1", true));
            Assert.Null(snmp.ReadOID(".1.3.6.1.2.1.43.99.1.0", false));

            // This OID sorts after every object the agent holds. GETNEXT then returns null and
            // clears the ref argument to an empty string, which a caller's loop can test.
            string oid = ".1.4";
            Assert.Null(snmp.GetNextResponse(ref oid));
            Assert.Equal(string.Empty, oid);
        }

        [Fact]
        public void GetNextResponse_WalksTheAlertTableColumnByColumn()
        {
            SnmpHelper snmp = new SnmpHelper(Printer("127.0.0.3"));
            string oid = ".1.3.6.1.2.1.43.18.1.1.2.1";
            List<string> read = new List<string>();
            // The loop stops as soon as GETNEXT leaves the .1.3.6.1.2.1.43.18. subtree.
            for (object value = snmp.GetNextResponse(ref oid); oid.StartsWith(".1.3.6.1.2.1.43.18."); value = snmp.GetNextResponse(ref oid))
                read.Add(oid.Substring(23) + "=" + value);

            Assert.Equal(new[] { "2.1.1=3", "3.1.1=3", "4.1.1=8", "5.1.1=1", "6.1.1=0", "7.1.1=808", "8.1.1=Load Tray 1 Letter Plain Paper" }, read);
        }

        [Fact]
        public void Walk_StopsAtTheEndOid_WithKeysWithoutLeadingDot()
        {
            // Walk returns keys without the leading dot and stops before the end OID, here leaving
            // 14 values from the start subtree.
            IDictionary<string, string> supplies = SnmpHelper.Walk(Printer("127.0.0.3"), "1.3.6.1.2.1.43.11.1.1", "1.3.6.1.2.1.43.12");

            Assert.Equal(14, supplies.Count);
            Assert.True(supplies.Keys.All(k => k.StartsWith("1.3.6.1.2.1.43.11.1.1.")));
            Assert.Equal("Imaging Unit", supplies["1.3.6.1.2.1.43.11.1.1.6.1.2"]);
        }

        [Theory]
        [InlineData("127.0.0.2", "public", true)]
        [InlineData("127.0.0.2", "wrong", false)]
        [InlineData("127.0.0.9", "public", false)]
        public void SnmpConnectionOK_OnlyWhenTheAgentAnswersTheCommunity(string ip, string community, bool expected)
        {
            // A wrong community and an address with no agent both give false.
            Assert.Equal(expected, SnmpHelper.SnmpConnectionOK(Printer(ip, community: community)));
        }
    }
}
