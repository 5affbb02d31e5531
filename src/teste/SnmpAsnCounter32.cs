namespace teste
{
    /// <summary>
    /// Represents a 32-bit SNMP counter object.
    /// </summary>
    internal class SnmpAsnCounter32 : SnmpAsnUnsignedInteger
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SnmpAsnCounter32"/> class.
        /// </summary>
        public SnmpAsnCounter32()
        {
            // Set after the base constructor runs, so the value encodes under the counter tag
            // rather than the unsigned integer tag it inherits.
            _tag = SnmpAsnType.Counter32;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SnmpAsnCounter32"/> class.
        /// </summary>
        /// <param name="count32">A <see cref="T:System.UInt32"/>.</param>
        public SnmpAsnCounter32(uint count32)
            : base(count32)
        {
            // The base constructor stores the value; this line then replaces the inherited tag so
            // the same number is written as a counter.
            _tag = SnmpAsnType.Counter32;
        }
    }
}
