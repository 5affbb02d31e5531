/*
 * Holds a 64-bit unsigned SNMP counter. Decoding reads the content bytes as an unsigned number,
 * and encoding writes the value back through the base class's unsigned helper.
 */
namespace teste
{
    /// <summary>
    /// SNMP Counter64 (v2c only); its value is a ulong.
    /// </summary>
    internal class SnmpAsnCounter64 : AsnType
    {
        /// <summary>
        /// Stays 0 until DecodeContent runs, because no constructor sets it.
        /// </summary>
        private ulong _value;

        public SnmpAsnCounter64()
        {
            _tag = SnmpAsnType.Counter64;
        }

        public override object Value
        {
            get { return _value; }
        }

        protected override void EncodeContent(MutableByte content)
        {
            content.Append(UnsignedBytes(_value, true));
        }

        public override void DecodeContent(AsnApplication application, byte[] data, int offset, int length)
        {
            _value = ReadUnsigned(data, offset, length);
        }
    }
}
