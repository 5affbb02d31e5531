namespace teste
{
    /// <summary>
    /// BER tags of the values and messages SNMP v1/v2c uses: the universal ASN.1 types, the SNMP
    /// application types, the v2c exception values and the PDU kinds.
    /// </summary>
    public enum SnmpAsnType : byte
    {
        Integer = 0x02,
        OctetString = 0x04,
        Null = 0x05,
        ObjectIdentifier = 0x06,
        Sequence = 0x30,
        IPAddress = 0x40,
        Counter32 = 0x41,
        Gauge32 = 0x42,
        TimerTicks = 0x43,
        Opaque = 0x44,
        NSAP = 0x45,
        Counter64 = 0x46,
        UnsignedInteger = 0x47,
        NoSuchObject = 0x80,
        NoSuchInstance = 0x81,
        EndOfMib = 0x82,
        GetPDU = 0xA0,
        GetNextPDU = 0xA1,
        ResponsePDU = 0xA2,
        SetPDU = 0xA3,
        TrapVersion1PDU = 0xA4,
        GetBulkPDU = 0xA5,
        InformPDU = 0xA6,
        TrapVersion2PDU = 0xA7,
        ReportPDU = 0xA8
    }
}
