namespace teste
{
    /// <summary>
    /// ASN.1 NULL, the value of every variable in a request.
    /// </summary>
    internal class SnmpAsnNull : AsnType
    {
        public SnmpAsnNull()
        {
            _tag = SnmpAsnType.Null;
        }

        public override object Value
        {
            get { return null; }
        }

        protected override void EncodeContent(MutableByte content)
        {
        }

        public override void DecodeContent(AsnApplication application, byte[] data, int offset, int length)
        {
        }
    }

    /// <summary>
    /// Base of the SNMP v2c exception values an agent puts in place of a missing variable. They
    /// carry no content, so their value is null.
    /// </summary>
    internal abstract class SnmpAsnExceptionBase : SnmpAsnNull
    {
    }

    internal class SnmpAsnNoSuchObject : SnmpAsnExceptionBase
    {
        public SnmpAsnNoSuchObject()
        {
            _tag = SnmpAsnType.NoSuchObject;
        }
    }

    internal class SnmpAsnNoSuchInstance : SnmpAsnExceptionBase
    {
        public SnmpAsnNoSuchInstance()
        {
            _tag = SnmpAsnType.NoSuchInstance;
        }
    }
}
