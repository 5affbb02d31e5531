namespace teste
{
    /// <summary>
    /// An OID of the mapping and the counter it reads.
    /// </summary>
    public class OIDVO
    {
        public string OID;
        public CounterType CounterType;
    }
}
