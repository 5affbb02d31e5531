using System;
using log4net;

namespace teste
{
    /// <summary>
    /// Reads the alerts of the monitored printers every five minutes: the Printer MIB's alert
    /// table of a network printer, the PJL status of a USB printer.
    /// </summary>
    public static class GetAlertsProcessor
    {
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.NetClientService);

        private static readonly PrintersReadingQueue _queue = new PrintersReadingQueue("TGAP", TimeSpan.FromMinutes(5), ReadAlerts,
                                                                                       (printer, inTheSlowPool) => printer.InTheAlertsSlowPool = inTheSlowPool);

        public static void Start()
        {
            _queue.Start();
        }

        public static void EnqueueInSlowPool(LocalPrinterVO printer)
        {
            _queue.EnqueueInSlowPool(printer);
        }

        private static void ReadAlerts(LocalPrinterVO printer)
        {
            if (printer.Type == PrinterType.USB)
            {
                if (PrinterHelper.AllowGetUSBAlertsForThisPrinterModel(printer) && !USBPrintersManager.RefreshUSBAlerts(printer))
                {
                    _log.WarnFormat("A impressora USB {0} não respondeu à leitura de alertas", printer.FullName);
                    NetClientGeneralProcessor.AddPrinterWithFail(printer);
                }
                return;
            }

            // Models without SNMP have no alert table to read.
            if (PrinterHelper.IsPrinterModelWithoutSNMP(printer))
                return;

            if (!PrinterHelper.PrinterIsAvailable(printer))
            {
                _log.WarnFormat("A impressora {0} não está disponível para a leitura de alertas: {1}", printer.FullName, printer.LastCommunicationStatus);
                NetClientGeneralProcessor.AddPrinterWithFail(printer);
                return;
            }

            PrinterMIBHelper.GetAlerts(printer);
        }
    }
}
