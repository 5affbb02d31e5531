/*
 * All state is static and shared with callers: StartSearch resets the flags, replaces both result
 * lists with new ones and starts the search thread, while Stop only raises a flag that both phases
 * of the search check. Callers poll SearchFinished and then read the lists and flags. The
 * listening phase and the identification phase each catch their own exceptions, so addresses
 * gathered before a failure are still identified and SearchFinished is still set at the end.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using log4net;

namespace teste
{
    /// <summary>
    /// Searches a network for printers: one SNMP request to the broadcast address, then each
    /// address that answers is identified. The search runs on its own thread; SearchFinished
    /// tells when its results are ready.
    /// </summary>
    public static class FindNetworkPrintersManager
    {
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.NetClientService);
        /// <summary>
        /// Resolved once, the first time the class is used, from the default application context.
        /// </summary>
        private static ILocalAdminService _localAdminService = (ILocalAdminService)ApplicationManager.Instance.GetObject(ApplicationManager.LocalAdminService);

        private const int SnmpPort = 161;
        /// <summary>
        /// Total listening time after the broadcast; each receive blocks at most one second, so the
        /// stop flag and this deadline are checked about once a second.
        /// </summary>
        private static readonly TimeSpan AnswersWaitTime = TimeSpan.FromSeconds(10);
        /// <summary>
        /// Written by the caller's thread and read by the search thread.
        /// </summary>
        private static volatile bool _stop;

        /// <summary>
        /// True before any search, so a caller sees a finished search with empty lists.
        /// </summary>
        public static bool SearchFinished { get; private set; } = true;
        public static bool RaisedException { get; private set; }
        public static bool FoundAtLeastOneAddress { get; private set; }
        public static List<LocalPrinterVO> PrintersFound { get; private set; } = new List<LocalPrinterVO>();
        public static List<LocalPrinterVO> PrintersFoundButAreAlreadyInTheBase { get; private set; } = new List<LocalPrinterVO>();

        public static void StartSearch(FullAddressVO fullAddress, SnmpCredentialVO snmpCredential)
        {
            _stop = false;
            SearchFinished = false;
            RaisedException = false;
            FoundAtLeastOneAddress = false;
            PrintersFound = new List<LocalPrinterVO>();
            PrintersFoundButAreAlreadyInTheBase = new List<LocalPrinterVO>();

            // A background thread does not keep the process alive when the service stops.
            new Thread(() => Search(fullAddress, snmpCredential)) { Name = "TFNP", IsBackground = true }.Start();
        }

        public static void Stop()
        {
            _stop = true;
        }

        /// <summary>
        /// The printer at the address, identified as a new record is, or null when no approved
        /// printer answers there. A printer whose MAC address is already saved is returned too,
        /// so the caller can find its record.
        /// </summary>
        public static LocalPrinterVO GetIpAddressPrinter(string ip, SnmpCredentialVO snmpCredential)
        {
            var printer = new LocalPrinterVO { IPAddress = ip, SnmpCredential = snmpCredential, Type = PrinterType.Network };
            printer.LastCommunicationStatus = PrinterHelper.TestConnection(printer, printer, _log);

            if (printer.LastCommunicationStatus == PrinterCommunicationStatus.PrinterAvailable ||
                printer.LastCommunicationStatus == PrinterCommunicationStatus.ThereAnotherPrinterWithTheSameMacAddress)
                return printer;
            return null;
        }

        private static void Search(FullAddressVO fullAddress, SnmpCredentialVO snmpCredential)
        {
            var addresses = new List<string>();
            try
            {
                using (var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp) { EnableBroadcast = true, ReceiveTimeout = 1000 })
                {
                    // Port 0 lets the system pick the local port; binding to the given address
                    // sends the broadcast out through that address's interface.
                    socket.Bind(new IPEndPoint(IPAddress.Parse(fullAddress.IPAddress), 0));
                    var request = new SnmpPacket(snmpCredential.Version, snmpCredential.Community, SnmpAsnType.GetPDU, 1, PrinterHelper.OID_Manufacturer);
                    socket.SendTo(request.Encode(), new IPEndPoint(IPAddress.Parse(fullAddress.BroadcastAddress), SnmpPort));

                    var buffer = new byte[65535];
                    var until = DateTime.Now.Add(AnswersWaitTime);
                    while (!_stop && DateTime.Now < until)
                    {
                        EndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                        try
                        {
                            socket.ReceiveFrom(buffer, ref sender);
                            // The decoded packet is discarded: any datagram that parses as SNMP
                            // counts as an answer, whatever it holds, and devices that are not
                            // printers are left out later by GetIpAddressPrinter.
                            SnmpPacket.Decode(buffer);
                        }
                        catch (Exception)
                        {
                            // A receive that timed out, or an answer that is not SNMP.
                            continue;
                        }

                        var ip = ((IPEndPoint)sender).Address.ToString();
                        // A device that answers more than once is listed once, so it is identified
                        // once.
                        if (!addresses.Contains(ip))
                            addresses.Add(ip);
                    }
                }
            }
            catch (Exception e)
            {
                RaisedException = true;
                _log.ErrorFormat("Erro na busca de impressoras no endereço broadcast {0}. Detalhes: {1}", fullAddress.BroadcastAddress, e.GetDetailedMessage());
            }

            // Set from the answers alone, before any identification, so it is true even when none
            // of the addresses turns out to be a printer.
            FoundAtLeastOneAddress = addresses.Count > 0;

            try
            {
                var currentPrinters = _localAdminService.FindAllPrinters();
                foreach (var ip in addresses)
                {
                    if (_stop)
                        break;

                    var printer = GetIpAddressPrinter(ip, snmpCredential);
                    if (printer == null)
                        continue;

                    // A printer that is already saved is reported through its saved record, not
                    // through the newly read one.
                    var currentPrinter = PrinterHelper.FindPrinterInCurrentPrinters(currentPrinters, printer);
                    if (currentPrinter == null)
                        PrintersFound.Add(printer);
                    else
                        PrintersFoundButAreAlreadyInTheBase.Add(currentPrinter);
                }
            }
            catch (Exception e)
            {
                RaisedException = true;
                _log.ErrorFormat("Erro identificando as impressoras encontradas no endereço broadcast {0}. Detalhes: {1}", fullAddress.BroadcastAddress, e.GetDetailedMessage());
            }

            SearchFinished = true;
        }
    }
}
