using System;
using System.Collections.Generic;

namespace teste
{
    /// <summary>
    /// Table from BER tag to the class that decodes values of that tag. The universal types are
    /// registered here; subclasses register their own.
    /// </summary>
    internal class AsnApplication
    {
        private readonly Dictionary<SnmpAsnType, Type> _types = new Dictionary<SnmpAsnType, Type>();

        public AsnApplication()
        {
            RegisterAsnType(SnmpAsnType.Integer, typeof(SnmpAsnInteger32));
            RegisterAsnType(SnmpAsnType.OctetString, typeof(SnmpAsnOctetString));
            RegisterAsnType(SnmpAsnType.Null, typeof(SnmpAsnNull));
            RegisterAsnType(SnmpAsnType.ObjectIdentifier, typeof(SnmpAsnOid));
        }

        public void RegisterAsnType(SnmpAsnType tag, Type type)
        {
            _types[tag] = type;
        }

        /// <summary>
        /// A new, empty instance of the class registered for tag.
        /// </summary>
        public AsnType Create(SnmpAsnType tag)
        {
            Type type;
            if (!_types.TryGetValue(tag, out type))
                throw new FormatException(string.Format("Tipo ASN.1 desconhecido: 0x{0:X2}", (byte)tag));
            return (AsnType)Activator.CreateInstance(type);
        }

        /// <summary>
        /// Decodes the value at offset with the class registered for its tag, and moves offset past
        /// it.
        /// </summary>
        public AsnType Parse(byte[] data, ref int offset)
        {
            int length;
            SnmpAsnType tag = AsnType.ReadHeader(data, ref offset, out length);
            AsnType value = Create(tag);
            value.DecodeContent(this, data, offset, length);
            offset += length;
            return value;
        }
    }
}
