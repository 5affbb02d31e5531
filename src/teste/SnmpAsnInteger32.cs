/*
 * Holds an ASN.1 INTEGER as an int. It is encoded through the base class's signed-bytes helper and
 * decoded by reading the content as a signed number.
 */
namespace teste
{
    /// <summary>
    /// ASN.1 INTEGER (SNMP Integer32); its value is an int.
    /// </summary>
    internal class SnmpAsnInteger32 : AsnType
    {
        private int _value;

        public SnmpAsnInteger32()
        {
            _tag = SnmpAsnType.Integer;
        }

        /// <summary>
        /// SnmpAsnPDU uses this constructor to write its request id, error status and error index.
        /// </summary>
        public SnmpAsnInteger32(int value)
            : this()
        {
            _value = value;
        }

        public override object Value
        {
            get { return _value; }
        }

        protected override void EncodeContent(MutableByte content)
        {
            content.Append(SignedBytes(_value));
        }

        public override void DecodeContent(AsnApplication application, byte[] data, int offset, int length)
        {
            // The cast narrows the decoded signed number to int.
            _value = (int)ReadSigned(data, offset, length);
        }
    }
}
