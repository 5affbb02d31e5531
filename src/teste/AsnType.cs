using System;
using System.Collections.Generic;

namespace teste
{
    /// <summary>
    /// Base of every BER-encoded value: the tag, the tag-length-content framing and the integer
    /// encodings shared by the concrete types.
    /// </summary>
    internal abstract class AsnType
    {
        protected SnmpAsnType _tag;

        /// <summary>
        /// The value as a plain .NET object (int, uint, ulong, string), or null for types that
        /// carry no value.
        /// </summary>
        public abstract object Value { get; }

        /// <summary>
        /// Writes the content bytes, without tag and length.
        /// </summary>
        protected abstract void EncodeContent(MutableByte content);

        /// <summary>
        /// Reads the content bytes found at offset. The application resolves nested values.
        /// </summary>
        public abstract void DecodeContent(AsnApplication application, byte[] data, int offset, int length);

        public void Encode(MutableByte buffer)
        {
            MutableByte content = new MutableByte();
            EncodeContent(content);
            EncodeHeader(buffer, _tag, content.Length);
            buffer.Append(content.Value);
        }

        /// <summary>
        /// Writes a tag and a definite length (short form below 128, long form above).
        /// </summary>
        public static void EncodeHeader(MutableByte buffer, SnmpAsnType tag, int length)
        {
            buffer.Append((byte)tag);
            if (length < 0x80)
            {
                buffer.Append((byte)length);
                return;
            }
            byte[] lengthBytes = UnsignedBytes((ulong)length, false);
            buffer.Append((byte)(0x80 | lengthBytes.Length));
            buffer.Append(lengthBytes);
        }

        /// <summary>
        /// Reads a tag and its length, and moves offset to the first content byte.
        /// </summary>
        public static SnmpAsnType ReadHeader(byte[] data, ref int offset, out int length)
        {
            SnmpAsnType tag = (SnmpAsnType)data[offset++];
            length = data[offset++];
            if (length > 0x7F)
            {
                int count = length & 0x7F;
                length = (int)ReadUnsigned(data, offset, count);
                offset += count;
            }
            if (length < 0 || offset + length > data.Length)
                throw new FormatException("Comprimento BER inválido");
            return tag;
        }

        /// <summary>
        /// Big-endian bytes of value, shortest form; with asInteger a leading zero byte keeps a
        /// high first bit from reading as a negative INTEGER.
        /// </summary>
        protected static byte[] UnsignedBytes(ulong value, bool asInteger)
        {
            List<byte> bytes = new List<byte>();
            do
            {
                bytes.Insert(0, (byte)value);
                value >>= 8;
            } while (value != 0);
            if (asInteger && bytes[0] > 0x7F)
                bytes.Insert(0, 0);
            return bytes.ToArray();
        }

        /// <summary>
        /// Two's complement bytes of value, shortest form.
        /// </summary>
        protected static byte[] SignedBytes(long value)
        {
            List<byte> bytes = new List<byte>();
            bytes.Insert(0, (byte)value);
            // A byte is enough once the rest is only sign bits and the last byte has the same sign.
            while (!((value >> 7) == 0 || (value >> 7) == -1))
            {
                value >>= 8;
                bytes.Insert(0, (byte)value);
            }
            return bytes.ToArray();
        }

        protected static ulong ReadUnsigned(byte[] data, int offset, int length)
        {
            ulong value = 0;
            for (int i = 0; i < length; i++)
                value = (value << 8) | data[offset + i];
            return value;
        }

        protected static long ReadSigned(byte[] data, int offset, int length)
        {
            long value = length > 0 && data[offset] > 0x7F ? -1 : 0;
            for (int i = 0; i < length; i++)
                value = (value << 8) | data[offset + i];
            return value;
        }
    }
}
