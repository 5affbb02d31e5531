/*
 * Sets up an SNMP-specific ASN.1 application. Its constructor pairs twenty SnmpAsnType tag values
 * with the classes that represent them, using the RegisterAsnType method inherited from
 * AsnApplication.
 */
namespace teste
{
    /// <summary>
    /// Represents a custom Abstract Syntax Notation One (ASN.1) application that provides Simple Network Management Protocol (SNMP)-specific construction for ASN.1 data.
    /// </summary>
    internal class SnmpAsnApplication : AsnApplication
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SnmpAsnApplication"/> class.
        /// </summary>
        public SnmpAsnApplication()
        {
            // Scalar value types come first. SnmpAsnCounter32 and SnmpAsnEndOfMibView both set
            // their own _tag in their constructors, matching the tag they are registered under
            // here.
            RegisterAsnType(SnmpAsnType.UnsignedInteger, typeof(SnmpAsnUnsignedInteger));
            RegisterAsnType(SnmpAsnType.Gauge32, typeof(SnmpAsnGauge32));
            // SnmpAsnCounter32 extends SnmpAsnUnsignedInteger but replaces the inherited tag with
            // Counter32, so the two classes are paired with different tags.
            RegisterAsnType(SnmpAsnType.Counter32, typeof(SnmpAsnCounter32));
            RegisterAsnType(SnmpAsnType.TimerTicks, typeof(SnmpAsnTimerTicks));
            RegisterAsnType(SnmpAsnType.IPAddress, typeof(SnmpAsnIPAddress));
            // SnmpAsnEndOfMibView declares only a constructor that sets its EndOfMib tag.
            RegisterAsnType(SnmpAsnType.EndOfMib, typeof(SnmpAsnEndOfMibView));
            RegisterAsnType(SnmpAsnType.NoSuchInstance, typeof(SnmpAsnNoSuchInstance));
            RegisterAsnType(SnmpAsnType.NoSuchObject, typeof(SnmpAsnNoSuchObject));
            RegisterAsnType(SnmpAsnType.NSAP, typeof(SnmpAsnNSAP));
            RegisterAsnType(SnmpAsnType.Opaque, typeof(SnmpAsnOpaque));
            RegisterAsnType(SnmpAsnType.Counter64, typeof(SnmpAsnCounter64));
            // The remaining entries map protocol data unit tags.
            RegisterAsnType(SnmpAsnType.GetPDU, typeof(SnmpAsnGetPDU));
            RegisterAsnType(SnmpAsnType.GetBulkPDU, typeof(SnmpAsnGetBulkPDU));
            RegisterAsnType(SnmpAsnType.GetNextPDU, typeof(SnmpAsnGetNextPDU));
            RegisterAsnType(SnmpAsnType.InformPDU, typeof(SnmpAsnInformPDU));
            RegisterAsnType(SnmpAsnType.ResponsePDU, typeof(SnmpAsnResponsePDU));
            RegisterAsnType(SnmpAsnType.SetPDU, typeof(SnmpAsnSetPDU));
            RegisterAsnType(SnmpAsnType.TrapVersion1PDU, typeof(SnmpAsnTrapVersion1PDU));
            RegisterAsnType(SnmpAsnType.TrapVersion2PDU, typeof(SnmpAsnTrapVersion2PDU));
            RegisterAsnType(SnmpAsnType.ReportPDU, typeof(SnmpAsnReportPDU));
        }
    }
}
