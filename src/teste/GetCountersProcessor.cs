/*
 * Wraps a PrintersReadingQueue that calls ReadCounters for each printer it takes; the second
 * callback records on the printer whether it sits in the slow pool. USB printers are read through
 * USBPrintersManager and network printers through PrinterHelper, and a printer that does not
 * answer or is not available is passed to NetClientGeneralProcessor.AddPrinterWithFail instead of
 * being read.
 */
using System;
using System.Collections.Generic;
using log4net;

namespace teste
{
    /// <summary>
    /// Reads the counters and supplies of the monitored printers, once an hour and at once for
    /// the enqueued ones.
    /// </summary>
    public static class GetCountersProcessor
    {
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.NetClientService);

        private static readonly PrintersReadingQueue _queue = new PrintersReadingQueue("TGCP", TimeSpan.FromHours(1), ReadCounters,
                                                                                       (printer, inTheSlowPool) => printer.InTheCountersSlowPool = inTheSlowPool);

        public static void Start()
        {
            _queue.Start();
        }

        public static void Enqueue(LocalPrinterVO printer)
        {
            _queue.Enqueue(printer);
        }

        public static void EnqueueInSlowPool(LocalPrinterVO printer)
        {
            _queue.EnqueueInSlowPool(printer);
        }

        private static void ReadCounters(LocalPrinterVO printer)
        {
            if (printer.Type == PrinterType.USB)
            {
                List<LocalPrinterVO> notAnswered;
                // The call returns the printers that answered, so a printer missing from that list
                // did not answer; the list of unanswered ones is not used.
                if (!USBPrintersManager.GetUsbPrinters(new List<LocalPrinterVO> { printer }, out notAnswered).Contains(printer))
                {
                    _log.WarnFormat("A impressora USB {0} não respondeu à leitura de contadores", printer.FullName);
                    NetClientGeneralProcessor.AddPrinterWithFail(printer);
                }
                return;
            }

            if (!PrinterHelper.PrinterIsAvailable(printer))
            {
                _log.WarnFormat("A impressora {0} não está disponível para a leitura de contadores: {1}", printer.FullName, printer.LastCommunicationStatus);
                NetClientGeneralProcessor.AddPrinterWithFail(printer);
                return;
            }

            _log.InfoFormat("Lendo os contadores da impressora {0}", printer.FullName);
            printer.IsProcessingCounters = true;
            try
            {
                PrinterHelper.RefreshPrinterCounters(printer);
            }
            finally
            {
                // Cleared in finally, so a refresh that throws does not leave the printer marked
                // as processing counters.
                printer.IsProcessingCounters = false;
            }
        }
    }
}
