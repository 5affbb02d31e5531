using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using log4net;
using UpUSB;

namespace teste
{
    /// <summary>
    /// Finds the printers on this computer's USB ports through the spooler and reads their model,
    /// serial number and page count with PJL.
    /// </summary>
    public static class USBPrintersManager
    {
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.USB);

        private const string InfoId = "@PJL INFO ID";
        private const string InfoPageCount = "@PJL INFO PAGECOUNT";
        private const string InfoStatus = "@PJL INFO STATUS";

        /// <summary>
        /// INQUIRE reports the value in effect. The serial number is read-only, so it has no
        /// separate default for DINQUIRE to report, and INQUIRE is the plain form to ask for it.
        /// </summary>
        private const string InquireSerialNumber = "@PJL INQUIRE SERIALNUMBER";

        /// <summary>
        /// The three queries in one PJL job, opened and closed by the UEL (ESC%-12345X).
        /// </summary>
        private static readonly string _query = "\u001B%-12345X@PJL\r\n" + InfoId + "\r\n" + InfoPageCount + "\r\n" + InquireSerialNumber + "\r\n\u001B%-12345X";

        /// <summary>
        /// Returns the USB printers that answered PJL. A printer already in currentPrinters comes
        /// back as its own record, updated with the new readings. Those that answered nothing go
        /// to possibleToHomologate.
        /// </summary>
        public static List<LocalPrinterVO> GetUsbPrinters(List<LocalPrinterVO> currentPrinters, out List<LocalPrinterVO> possibleToHomologate)
        {
            var foundPrinters = new List<LocalPrinterVO>();
            possibleToHomologate = new List<LocalPrinterVO>();

            foreach (var spooled in WinSpool.GetPrinters())
            {
                // The spooler's USB monitor names its ports USB001, USB002...
                if (!spooled.Value.StartsWith("USB", StringComparison.OrdinalIgnoreCase))
                    continue;

                var reading = new LocalPrinterVO { Type = PrinterType.USB, UsbPath = spooled.Value, UsbDescription = spooled.Key };
                var atThisPort = currentPrinters.Find(p => p.UsbPath == reading.UsbPath && p.UsbDescription == reading.UsbDescription);

                string response;
                // The record last seen on this port is locked so no other PJL exchange runs with it.
                lock (atThisPort != null ? atThisPort.LockPJLCommands : reading.LockPJLCommands)
                    reading.HadUSBResponse = WinSpool.SendPjl(reading.UsbDescription, _query, out response);

                if (!reading.HadUSBResponse)
                {
                    _log.WarnFormat("A impressora {0} na porta {1} não respondeu aos comandos PJL", reading.UsbDescription, reading.UsbPath);
                    possibleToHomologate.Add(reading);
                    continue;
                }

                ReadPjlResponse(response, reading);

                // Records with no serial are left out of the serial match, whose dotted-serial check
                // does not take a null.
                var printer = string.IsNullOrEmpty(reading.SerialNumber)
                    ? atThisPort
                    : PrinterHelper.FindPrinterInCurrentPrinters(currentPrinters.FindAll(p => p.SerialNumber != null), reading);
                if (printer == null)
                {
                    printer = reading;
                }
                else
                {
                    printer.Manufacturer = reading.Manufacturer;
                    printer.Model = reading.Model;
                    printer.SerialNumber = reading.SerialNumber ?? printer.SerialNumber;
                    printer.UsbPath = reading.UsbPath;
                    printer.UsbDescription = reading.UsbDescription;
                    printer.HadUSBResponse = true;
                    printer.Counters = reading.Counters;
                }

                _log.InfoFormat("Impressora USB encontrada na porta {0}: {1} {2} Nº de série: {3} Contador: {4}", printer.UsbPath, printer.Manufacturer, printer.Model,
                    printer.SerialNumber, printer.Counters.Count > 0 ? printer.Counters[0].TotalCount.ToString() : "não informado");
                foundPrinters.Add(printer);
            }

            return foundPrinters;
        }

        /// <summary>
        /// Reads the printer's PJL status into its USB alerts. A status outside the ready group
        /// (10xxx) is an alert while it lasts. False when the printer does not answer.
        /// </summary>
        public static bool RefreshUSBAlerts(LocalPrinterVO printer)
        {
            string response;
            bool answered;
            lock (printer.LockPJLCommands)
                answered = WinSpool.SendPjl(printer.UsbDescription, "\u001B%-12345X@PJL\r\n" + InfoStatus + "\r\n\u001B%-12345X", out response);

            if (!answered)
                return false;

            var code = int.Parse(Regex.Match(response, @"CODE=(\d+)").Groups[1].Value);
            var display = Regex.Match(response, "DISPLAY=\"([^\"]*)\"").Groups[1].Value;

            lock (printer.LockAlerts)
            {
                printer.USBAlerts.ForEach(alert => alert.Occurring = alert.Code == code);
                if (code / 1000 != 10 && !printer.USBAlerts.Exists(alert => alert.Code == code))
                {
                    _log.InfoFormat("Adicionando um novo alerta para a impressora USB {0}: {1} {2}", printer.FullName, code, display);
                    printer.USBAlerts.Add(new USBAlertVO { Code = code, Description = display });
                }
            }

            return true;
        }

        /// <summary>
        /// Each answer is the echoed command, its value and a form feed, e.g.
        /// "@PJL INFO ID\r\n\"HP LaserJet P2055dn\"\r\n\f". A value of "?" is one the printer does
        /// not have.
        /// </summary>
        private static void ReadPjlResponse(string response, LocalPrinterVO printer)
        {
            foreach (var answer in response.Split('\f'))
            {
                var lines = answer.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (lines.Length < 2)
                    continue;

                var command = lines[0].Trim();
                var value = lines[1].Trim().Trim('"');
                if (value == "?")
                    continue;

                if (command.Equals(InfoId, StringComparison.OrdinalIgnoreCase))
                {
                    // "HP LaserJet P2055dn": the first word is the manufacturer, the rest the model.
                    var space = value.IndexOf(' ');
                    printer.Manufacturer = space < 0 ? value : value.Substring(0, space);
                    printer.Model = PrinterHelper.CleanModelName(space < 0 ? string.Empty : value.Substring(space + 1), printer.Manufacturer);
                }
                else if (command.Equals(InquireSerialNumber, StringComparison.OrdinalIgnoreCase))
                {
                    printer.SerialNumber = value;
                }
                else if (command.Equals(InfoPageCount, StringComparison.OrdinalIgnoreCase) && long.TryParse(value, out var pages))
                {
                    printer.Counters = new List<CounterVO> { new CounterVO { Type = CounterType.General, TotalCount = pages } };
                }
            }
        }
    }
}
