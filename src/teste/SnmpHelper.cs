using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using log4net;

namespace teste
{
    /// <summary>
    /// Reads a network printer over SNMP v1/v2c (UDP port 161) with the printer's community,
    /// version, timeout and retries. A null credential means community "public" on v2c. Values
    /// come back as plain .NET objects (int, uint, ulong, string; octet strings that are not text
    /// as hex bytes); a missing object or an agent that does not answer gives null.
    /// </summary>
    public class SnmpHelper
    {
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.SNMP);
        private static int _lastRequestId = Environment.TickCount & 0xFFFF;

        private const int SnmpPort = 161;
        private const string OID_SysDescr = ".1.3.6.1.2.1.1.1.0";

        private readonly LocalPrinterVO _printer;

        public SnmpHelper(LocalPrinterVO printer)
        {
            _printer = printer;
        }

        /// <summary>
        /// GET of one OID. With asByteArray an octet string comes back as its raw bytes.
        /// </summary>
        public object ReadOID(string oid, bool asByteArray)
        {
            SnmpPacket response = Request(SnmpAsnType.GetPDU, oid);
            if (response == null || response.ErrorStatus != 0)
                return null;
            AsnType value = response.Pdu.VarBinds[0].Value;
            if (asByteArray && value is SnmpAsnOctetString)
                return ((SnmpAsnOctetString)value).Bytes;
            return value.Value;
        }

        /// <summary>
        /// GETNEXT: returns the value after oid and sets oid to the OID returned (leading dot). At
        /// the end of the agent's tree, or when the agent does not answer, oid becomes empty and
        /// null is returned.
        /// </summary>
        public object GetNextResponse(ref string oid)
        {
            SnmpPacket response = Request(SnmpAsnType.GetNextPDU, oid);
            if (response == null || response.ErrorStatus != 0 || response.Pdu.VarBinds[0].Value is SnmpAsnEndOfMibView)
            {
                oid = string.Empty;
                return null;
            }
            oid = (string)response.Pdu.VarBinds[0].Key.Value;
            return response.Pdu.VarBinds[0].Value.Value;
        }

        public static object ReadOID(LocalPrinterVO printer, string oid)
        {
            return new SnmpHelper(printer).ReadOID(oid, false);
        }

        /// <summary>
        /// GETNEXT from startOid until the first OID that is not below endOid. Keys are the OIDs
        /// without the leading dot.
        /// </summary>
        public static IDictionary<string, string> Walk(LocalPrinterVO printer, string startOid, string endOid)
        {
            SnmpHelper snmpHelper = new SnmpHelper(printer);
            Dictionary<string, string> result = new Dictionary<string, string>();
            string oid = startOid;
            while (true)
            {
                object value = snmpHelper.GetNextResponse(ref oid);
                if (string.IsNullOrEmpty(oid) || SnmpAsnOid.Compare(oid, endOid) >= 0)
                    break;
                result[oid.Substring(1)] = Convert.ToString(value);
            }
            return result;
        }

        /// <summary>
        /// True when the agent answers a GET of sysDescr with the printer's credential.
        /// </summary>
        public static bool SnmpConnectionOK(LocalPrinterVO printer)
        {
            return new SnmpHelper(printer).Request(SnmpAsnType.GetPDU, OID_SysDescr) != null;
        }

        /// <summary>
        /// Sends the request, waiting SNMPTimeout ms for the answer, up to SNMPRetries more times.
        /// Answers to other requests are skipped. Null when nothing answers.
        /// </summary>
        private SnmpPacket Request(SnmpAsnType pduType, string oid)
        {
            SnmpCredentialVO credential = _printer.SnmpCredential;
            string community = credential != null ? credential.Community : "public";
            SnmpVersion version = credential != null ? credential.Version : SnmpVersion.Ver2;
            try
            {
                IPAddress address;
                if (!IPAddress.TryParse(_printer.IPAddress, out address))
                    address = Dns.GetHostAddresses(_printer.IPAddress).First(a => a.AddressFamily == AddressFamily.InterNetwork);
                IPEndPoint agent = new IPEndPoint(address, SnmpPort);

                using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    socket.ReceiveTimeout = _printer.SNMPTimeout;
                    byte[] buffer = new byte[ushort.MaxValue];
                    for (int attempt = 0; attempt <= _printer.SNMPRetries; attempt++)
                    {
                        int requestId = Interlocked.Increment(ref _lastRequestId) & int.MaxValue;
                        socket.SendTo(new SnmpPacket(version, community, pduType, requestId, oid).Encode(), agent);
                        try
                        {
                            while (true)
                            {
                                socket.Receive(buffer);
                                SnmpPacket response = SnmpPacket.Decode(buffer);
                                if (response.RequestId == requestId)
                                    return response;
                            }
                        }
                        catch (SocketException)
                        {
                            // Timeout: try again.
                        }
                    }
                }
                _log.DebugFormat("Sem resposta SNMP do endereço {0} para o OID {1}", _printer.IPAddress, oid);
            }
            catch (Exception e)
            {
                _log.DebugFormat("Erro na consulta SNMP ao endereço {0} para o OID {1}. Detalhes: {2}", _printer.IPAddress, oid, e.Message);
            }
            return null;
        }
    }
}
