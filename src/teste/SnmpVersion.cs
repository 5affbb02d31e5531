namespace teste
{
    /// <summary>
    /// SNMP version; the value is the one written in the message's version field.
    /// </summary>
    public enum SnmpVersion
    {
        Ver1 = 0,
        Ver2 = 1
    }
}
