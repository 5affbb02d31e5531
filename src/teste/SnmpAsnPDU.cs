/*
 * Encodes and decodes one SNMP PDU in a fixed order: three INTEGERs, then a SEQUENCE holding one
 * SEQUENCE per binding. Encoding builds each nested part in a separate MutableByte, because a
 * header needs its content's length first. Decoding walks the same order, moving a shared position
 * forward through AsnApplication.Parse.
 */
using System.Collections.Generic;

namespace teste
{
    /// <summary>
    /// An SNMP v1/v2c PDU: request id, error status, error index and the variable bindings (OID
    /// and value). Every PDU kind below shares this layout and differs only by tag; in a GetBulk
    /// PDU the two error fields hold non-repeaters and max-repetitions. The v1 trap layout is not
    /// decoded.
    /// </summary>
    internal class SnmpAsnPDU : AsnType
    {
        public int RequestId;
        public int ErrorStatus;
        public int ErrorIndex;
        /// <summary>
        /// Bindings keep their order in both encoding and decoding.
        /// </summary>
        public List<KeyValuePair<SnmpAsnOid, AsnType>> VarBinds = new List<KeyValuePair<SnmpAsnOid, AsnType>>();

        protected SnmpAsnPDU(SnmpAsnType tag)
        {
            _tag = tag;
        }

        /// <summary>
        /// A PDU is a message, not a value.
        /// </summary>
        public override object Value
        {
            get { return null; }
        }

        protected override void EncodeContent(MutableByte content)
        {
            new SnmpAsnInteger32(RequestId).Encode(content);
            new SnmpAsnInteger32(ErrorStatus).Encode(content);
            new SnmpAsnInteger32(ErrorIndex).Encode(content);
            MutableByte list = new MutableByte();
            foreach (KeyValuePair<SnmpAsnOid, AsnType> varBind in VarBinds)
            {
                // Example: an OID with 8 content bytes takes 10 bytes with its header, and a NULL
                // takes 2. The pair is therefore 12 bytes, and a Sequence header of length 12 is
                // written before it.
                MutableByte pair = new MutableByte();
                varBind.Key.Encode(pair);
                varBind.Value.Encode(pair);
                EncodeHeader(list, SnmpAsnType.Sequence, pair.Length);
                list.Append(pair.Value);
            }
            // The outer list's length is known only after every binding is encoded, so its header
            // is written last.
            EncodeHeader(content, SnmpAsnType.Sequence, list.Length);
            content.Append(list.Value);
        }

        public override void DecodeContent(AsnApplication application, byte[] data, int offset, int length)
        {
            int position = offset;
            // Each cast requires the element to decode to a boxed int; any other value throws
            // InvalidCastException.
            RequestId = (int)application.Parse(data, ref position).Value;
            ErrorStatus = (int)application.Parse(data, ref position).Value;
            ErrorIndex = (int)application.Parse(data, ref position).Value;
            int listLength;
            // listLength marks where the bindings end, so parsing stops there and not at the end
            // of the data.
            ReadHeader(data, ref position, out listLength);
            int end = position + listLength;
            while (position < end)
            {
                int pairLength;
                // The pair length is read only to step past the header. Parse then advances
                // position through the OID and the value.
                ReadHeader(data, ref position, out pairLength);
                // The first element of each pair must decode to an SnmpAsnOid, or the cast throws.
                SnmpAsnOid oid = (SnmpAsnOid)application.Parse(data, ref position);
                VarBinds.Add(new KeyValuePair<SnmpAsnOid, AsnType>(oid, application.Parse(data, ref position)));
            }
        }
    }

    internal class SnmpAsnGetPDU : SnmpAsnPDU
    {
        public SnmpAsnGetPDU()
            : base(SnmpAsnType.GetPDU)
        {
        }
    }

    internal class SnmpAsnGetNextPDU : SnmpAsnPDU
    {
        public SnmpAsnGetNextPDU()
            : base(SnmpAsnType.GetNextPDU)
        {
        }
    }

    internal class SnmpAsnGetBulkPDU : SnmpAsnPDU
    {
        public SnmpAsnGetBulkPDU()
            : base(SnmpAsnType.GetBulkPDU)
        {
        }
    }

    internal class SnmpAsnResponsePDU : SnmpAsnPDU
    {
        public SnmpAsnResponsePDU()
            : base(SnmpAsnType.ResponsePDU)
        {
        }
    }

    internal class SnmpAsnSetPDU : SnmpAsnPDU
    {
        public SnmpAsnSetPDU()
            : base(SnmpAsnType.SetPDU)
        {
        }
    }

    internal class SnmpAsnInformPDU : SnmpAsnPDU
    {
        public SnmpAsnInformPDU()
            : base(SnmpAsnType.InformPDU)
        {
        }
    }

    internal class SnmpAsnTrapVersion1PDU : SnmpAsnPDU
    {
        public SnmpAsnTrapVersion1PDU()
            : base(SnmpAsnType.TrapVersion1PDU)
        {
        }
    }

    internal class SnmpAsnTrapVersion2PDU : SnmpAsnPDU
    {
        public SnmpAsnTrapVersion2PDU()
            : base(SnmpAsnType.TrapVersion2PDU)
        {
        }
    }

    internal class SnmpAsnReportPDU : SnmpAsnPDU
    {
        public SnmpAsnReportPDU()
            : base(SnmpAsnType.ReportPDU)
        {
        }
    }
}
