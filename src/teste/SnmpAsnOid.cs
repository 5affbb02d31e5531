using System;
using System.Collections.Generic;
using System.Linq;

namespace teste
{
    /// <summary>
    /// ASN.1 OBJECT IDENTIFIER; its value is the dotted form with a leading dot.
    /// </summary>
    internal class SnmpAsnOid : AsnType
    {
        private uint[] _value = new uint[0];

        public SnmpAsnOid()
        {
            _tag = SnmpAsnType.ObjectIdentifier;
        }

        /// <summary>
        /// Takes the dotted form, with or without the leading dot.
        /// </summary>
        public SnmpAsnOid(string oid)
            : this()
        {
            _value = Parse(oid);
        }

        public override object Value
        {
            get { return "." + string.Join(".", _value); }
        }

        public static uint[] Parse(string oid)
        {
            return oid.Trim().TrimStart('.').Split('.').Select(uint.Parse).ToArray();
        }

        /// <summary>
        /// Orders two dotted OIDs as an agent walks them: arc by arc, a prefix first.
        /// </summary>
        public static int Compare(string first, string second)
        {
            uint[] a = Parse(first);
            uint[] b = Parse(second);
            for (int i = 0; i < a.Length && i < b.Length; i++)
            {
                if (a[i] != b[i])
                    return a[i].CompareTo(b[i]);
            }
            return a.Length.CompareTo(b.Length);
        }

        protected override void EncodeContent(MutableByte content)
        {
            // The first two arcs share one sub-identifier; each sub-identifier is base 128, high
            // bit set on all bytes but the last.
            List<ulong> subIds = new List<ulong> { _value[0] * 40UL + _value[1] };
            subIds.AddRange(_value.Skip(2).Select(arc => (ulong)arc));
            foreach (ulong subId in subIds)
            {
                List<byte> bytes = new List<byte> { (byte)(subId & 0x7F) };
                for (ulong rest = subId >> 7; rest != 0; rest >>= 7)
                    bytes.Insert(0, (byte)(0x80 | (rest & 0x7F)));
                content.Append(bytes.ToArray());
            }
        }

        public override void DecodeContent(AsnApplication application, byte[] data, int offset, int length)
        {
            List<uint> arcs = new List<uint>();
            ulong subId = 0;
            for (int i = offset; i < offset + length; i++)
            {
                subId = (subId << 7) | (uint)(data[i] & 0x7F);
                if ((data[i] & 0x80) != 0)
                    continue;
                if (arcs.Count == 0)
                {
                    uint first = (uint)Math.Min(subId / 40, 2);
                    arcs.Add(first);
                    arcs.Add((uint)(subId - first * 40));
                }
                else
                    arcs.Add((uint)subId);
                subId = 0;
            }
            _value = arcs.ToArray();
        }
    }
}
