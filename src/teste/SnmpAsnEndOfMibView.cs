namespace teste
{
    /// <summary>
    /// Represents an SNMP end-of-MIB view object.
    /// </summary>
    internal class SnmpAsnEndOfMibView : SnmpAsnExceptionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SnmpAsnEndOfMibView"/> class.
        /// </summary>
        public SnmpAsnEndOfMibView()
        {
            // The tag alone marks the end of the view; this class adds no value of its own.
            _tag = SnmpAsnType.EndOfMib;
        }
    }
}
