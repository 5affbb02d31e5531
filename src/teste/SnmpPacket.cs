using System.Collections.Generic;
using System.Text;

namespace teste
{
    /// <summary>
    /// An SNMP v1/v2c message: version, community and one PDU. Builds the bytes of a request and
    /// reads a received datagram.
    /// </summary>
    public class SnmpPacket
    {
        private static readonly AsnApplication _application = new SnmpAsnApplication();

        public SnmpVersion Version;
        public string Community;
        internal SnmpAsnPDU Pdu;

        private SnmpPacket()
        {
        }

        /// <summary>
        /// A request of kind pduType (GetPDU, GetNextPDU...) asking for oids (dotted, with or
        /// without the leading dot), each bound to NULL.
        /// </summary>
        public SnmpPacket(SnmpVersion version, string community, SnmpAsnType pduType, int requestId, params string[] oids)
        {
            Version = version;
            Community = community;
            Pdu = (SnmpAsnPDU)_application.Create(pduType);
            Pdu.RequestId = requestId;
            foreach (string oid in oids)
                Pdu.VarBinds.Add(new KeyValuePair<SnmpAsnOid, AsnType>(new SnmpAsnOid(oid), new SnmpAsnNull()));
        }

        public int RequestId
        {
            get { return Pdu.RequestId; }
        }

        /// <summary>
        /// 0 when the agent found no error; 2 (noSuchName) is a v1 agent's answer for a missing
        /// OID or the end of its tree.
        /// </summary>
        public int ErrorStatus
        {
            get { return Pdu.ErrorStatus; }
        }

        public byte[] Encode()
        {
            MutableByte content = new MutableByte();
            new SnmpAsnInteger32((int)Version).Encode(content);
            new SnmpAsnOctetString(Encoding.ASCII.GetBytes(Community)).Encode(content);
            Pdu.Encode(content);
            MutableByte message = new MutableByte();
            AsnType.EncodeHeader(message, SnmpAsnType.Sequence, content.Length);
            message.Append(content.Value);
            return message.Value;
        }

        /// <summary>
        /// Reads a received datagram. Bytes after the message are ignored, so a whole receive
        /// buffer may be passed. Throws when the data is not an SNMP v1/v2c message.
        /// </summary>
        public static SnmpPacket Decode(byte[] datagram)
        {
            int offset = 0;
            int length;
            AsnType.ReadHeader(datagram, ref offset, out length);
            SnmpPacket packet = new SnmpPacket();
            packet.Version = (SnmpVersion)(int)_application.Parse(datagram, ref offset).Value;
            packet.Community = Encoding.ASCII.GetString(((SnmpAsnOctetString)_application.Parse(datagram, ref offset)).Bytes);
            packet.Pdu = (SnmpAsnPDU)_application.Parse(datagram, ref offset);
            return packet;
        }
    }
}
