using System;
using System.Text;

namespace teste
{
    /// <summary>
    /// ASN.1 OCTET STRING. Its value is text when the bytes read as text, otherwise the bytes as
    /// uppercase hex pairs separated by single spaces ("01 04 0A").
    /// </summary>
    internal class SnmpAsnOctetString : AsnType
    {
        private static readonly Encoding _strictUtf8 = new UTF8Encoding(false, true);
        private static readonly Encoding _latin1 = Encoding.GetEncoding(28591);

        protected byte[] _value = new byte[0];

        public SnmpAsnOctetString()
        {
            _tag = SnmpAsnType.OctetString;
        }

        public SnmpAsnOctetString(byte[] value)
            : this()
        {
            _value = value;
        }

        /// <summary>
        /// The raw bytes, as a MAC address or a status block needs them.
        /// </summary>
        public byte[] Bytes
        {
            get { return _value; }
        }

        public override object Value
        {
            get
            {
                // Trailing NULs are kept in the text (callers strip them); any other control
                // byte marks binary data.
                int end = _value.Length;
                while (end > 0 && _value[end - 1] == 0)
                    end--;
                for (int i = 0; i < end; i++)
                {
                    if (_value[i] < 0x20 && _value[i] != '\t' && _value[i] != '\r' && _value[i] != '\n')
                        return BitConverter.ToString(_value).Replace("-", " ");
                }
                // Text that is not valid UTF-8 is read as Latin-1, one char per byte.
                try
                {
                    return _strictUtf8.GetString(_value);
                }
                catch (DecoderFallbackException)
                {
                    return _latin1.GetString(_value);
                }
            }
        }

        protected override void EncodeContent(MutableByte content)
        {
            content.Append(_value);
        }

        public override void DecodeContent(AsnApplication application, byte[] data, int offset, int length)
        {
            _value = new byte[length];
            Array.Copy(data, offset, _value, 0, length);
        }
    }

    /// <summary>
    /// SNMP Opaque: an arbitrary encoding wrapped as an octet string.
    /// </summary>
    internal class SnmpAsnOpaque : SnmpAsnOctetString
    {
        public SnmpAsnOpaque()
        {
            _tag = SnmpAsnType.Opaque;
        }
    }

    /// <summary>
    /// SNMP NsapAddress, kept as an octet string.
    /// </summary>
    internal class SnmpAsnNSAP : SnmpAsnOctetString
    {
        public SnmpAsnNSAP()
        {
            _tag = SnmpAsnType.NSAP;
        }
    }

    /// <summary>
    /// SNMP IpAddress: four bytes; its value is the dotted form.
    /// </summary>
    internal class SnmpAsnIPAddress : SnmpAsnOctetString
    {
        public SnmpAsnIPAddress()
        {
            _tag = SnmpAsnType.IPAddress;
        }

        public override object Value
        {
            get { return string.Join(".", _value); }
        }
    }
}
