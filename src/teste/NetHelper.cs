using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace teste
{
    /// <summary>
    /// IPv4 network functions: ping, name lookup, this machine's addresses and address ranges.
    /// </summary>
    public static class NetHelper
    {
        private const int PingTimeout = 1000;

        public static bool Ping(string ip)
        {
            try
            {
                using (Ping ping = new Ping())
                {
                    return ping.Send(ip, PingTimeout).Status == IPStatus.Success;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The host name of an address, or the input when it cannot be resolved.
        /// </summary>
        public static string ResolveDNS(string ipOrName)
        {
            try
            {
                return Dns.GetHostEntry(ipOrName).HostName;
            }
            catch
            {
                return ipOrName;
            }
        }

        /// <summary>
        /// True for a dotted IPv4 address of four numbers from 0 to 255.
        /// </summary>
        public static bool IsValidIPFormat(string ip)
        {
            if (string.IsNullOrWhiteSpace(ip))
                return false;
            string[] parts = ip.Split('.');
            byte part;
            return parts.Length == 4 && parts.All(p => p.Length > 0 && p.All(char.IsDigit) && byte.TryParse(p, out part));
        }

        /// <summary>
        /// This machine's IPv4 addresses, without loopback, each with its network's broadcast
        /// address (the address with every host bit of the mask set).
        /// </summary>
        public static List<FullAddressVO> GetFullAddressList()
        {
            List<FullAddressVO> result = new List<FullAddressVO>();
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation unicast in networkInterface.GetIPProperties().UnicastAddresses)
                {
                    if (unicast.Address.AddressFamily != AddressFamily.InterNetwork || IPAddress.IsLoopback(unicast.Address))
                        continue;
                    byte[] address = unicast.Address.GetAddressBytes();
                    byte[] mask = unicast.IPv4Mask.GetAddressBytes();
                    byte[] broadcast = address.Select((b, i) => (byte)(b | ~mask[i])).ToArray();
                    result.Add(new FullAddressVO { IPAddress = unicast.Address.ToString(), BroadcastAddress = new IPAddress(broadcast).ToString() });
                }
            }
            return result;
        }

        /// <summary>
        /// Every IPv4 address from start to end, both included.
        /// </summary>
        public static List<string> GetAllIPsInRange(string start, string end)
        {
            List<string> result = new List<string>();
            for (long ip = ToNumber(start); ip <= ToNumber(end); ip++)
                result.Add(new IPAddress(new[] { (byte)(ip >> 24), (byte)(ip >> 16), (byte)(ip >> 8), (byte)ip }).ToString());
            return result;
        }

        private static long ToNumber(string ip)
        {
            return IPAddress.Parse(ip).GetAddressBytes().Aggregate(0L, (number, b) => (number << 8) | b);
        }
    }
}
