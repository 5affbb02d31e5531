namespace teste
{
    /// <summary>
    /// The SNMP community and version (V1 or V2c) a printer is read with.
    /// </summary>
    public class SnmpCredentialVO
    {
        public long SnmpCredentialID;
        public string Description;
        public string Community;
        public SnmpVersion Version = SnmpVersion.Ver2;
    }
}
