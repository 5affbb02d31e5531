/*
 * Runs two background loops that stay alive while NetClientServiceManager.IsRunning is true. Start
 * launches both loops. Enqueue wakes the monitoring loop early, and EnqueueInSlowPool hands a
 * failing printer to the second loop. Each read goes through Read, which sends exceptions to
 * NetClientGeneralProcessor's failure list. That list in turn decides when a printer leaves the
 * slow pool.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using log4net;

namespace teste
{
    /// <summary>
    /// Reads printers on two threads while the service runs: one takes the monitored printers
    /// once a period and the enqueued ones at once; the other reads the slow pool, the printers
    /// of the failure list that answer slowly, with their longer SNMPTimeout.
    /// </summary>
    internal class PrintersReadingQueue
    {
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.NetClientService);

        private readonly string _name;
        private readonly TimeSpan _period;
        private readonly Action<LocalPrinterVO> _read;
        /// <summary>
        /// Called with true when a printer joins the slow pool and with false when it leaves, both
        /// times while _slowPool is locked.
        /// </summary>
        private readonly Action<LocalPrinterVO, bool> _setInTheSlowPool;
        private readonly ConcurrentQueue<LocalPrinterVO> _queue = new ConcurrentQueue<LocalPrinterVO>();
        private readonly List<LocalPrinterVO> _slowPool = new List<LocalPrinterVO>();
        /// <summary>
        /// Auto-reset, so one Set wakes the monitoring loop for a single pass, even if several
        /// printers were enqueued before it woke.
        /// </summary>
        private readonly AutoResetEvent _enqueued = new AutoResetEvent(false);

        public PrintersReadingQueue(string name, TimeSpan period, Action<LocalPrinterVO> read, Action<LocalPrinterVO, bool> setInTheSlowPool)
        {
            _name = name;
            _period = period;
            _read = read;
            _setInTheSlowPool = setInTheSlowPool;
        }

        public void Start()
        {
            // If IsRunning is still false at this point, both loops end at once. Being background
            // threads, they do not keep the process alive.
            new Thread(ProcessMonitoredPrinters) { Name = _name, IsBackground = true }.Start();
            new Thread(ProcessSlowPool) { Name = _name + "S", IsBackground = true }.Start();
        }

        public void Enqueue(LocalPrinterVO printer)
        {
            _queue.Enqueue(printer);
            _enqueued.Set();
        }

        public void EnqueueInSlowPool(LocalPrinterVO printer)
        {
            lock (_slowPool)
            {
                _setInTheSlowPool(printer, true);
                _slowPool.Add(printer);
            }
        }

        private void ProcessMonitoredPrinters()
        {
            // MinValue makes the first pass read every monitored printer.
            var lastCycle = DateTime.MinValue;

            while (NetClientServiceManager.IsRunning)
            {
                var printers = new List<LocalPrinterVO>();
                LocalPrinterVO printer;
                while (_queue.TryDequeue(out printer))
                    printers.Add(printer);

                // With a 5-minute period, enqueued printers are read on every wake, but the full
                // monitored list is added only once 5 minutes have passed since the last full
                // pass.
                if (DateTime.Now.Subtract(lastCycle) >= _period)
                {
                    lock (NetClientGeneralProcessor.LockPrintersList)
                        printers.AddRange(NetClientGeneralProcessor.PrintersToMonitor);
                    lastCycle = DateTime.Now;
                }

                // Distinct, using LocalPrinterVO's equality, reads a printer that was both
                // enqueued and monitored only once in a pass.
                printers.Distinct().ToList().ForEach(Read);

                // The wait lasts at most 10 seconds, so the period is checked about every 10
                // seconds plus the time the reads take.
                _enqueued.WaitOne(TimeSpan.FromSeconds(10));
            }
        }

        private void ProcessSlowPool()
        {
            while (NetClientServiceManager.IsRunning)
            {
                List<LocalPrinterVO> printers;
                // Locks are taken in the order _slowPool, then LockPrintersList.
                lock (_slowPool)
                {
                    // A printer leaves the slow pool once it is out of the failure list.
                    lock (NetClientGeneralProcessor.LockPrintersList)
                        _slowPool.FindAll(printer => !NetClientGeneralProcessor.PrintersWithFail.Contains(printer)).ForEach(printer =>
                        {
                            _setInTheSlowPool(printer, false);
                            _slowPool.Remove(printer);
                        });
                    // Copying lets the reads run outside the lock, so EnqueueInSlowPool is not
                    // blocked meanwhile.
                    printers = new List<LocalPrinterVO>(_slowPool);
                }

                printers.ForEach(Read);

                // Sleeps in 10-second steps so a stop is noticed within about 10 seconds. A
                // 1-minute period, for example, gives six sleeps.
                for (var waited = TimeSpan.Zero; waited < _period && NetClientServiceManager.IsRunning; waited += TimeSpan.FromSeconds(10))
                    Thread.Sleep(10000);
            }
        }

        private void Read(LocalPrinterVO printer)
        {
            // Checked before each printer, so a stop skips the rest of the batch.
            if (!NetClientServiceManager.IsRunning)
                return;

            try
            {
                _read(printer);
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Erro na leitura da impressora {0}. Detalhes: {1}", printer.FullName, e.GetDetailedMessage());
                // A failed read puts the printer on the failure list, and staying on that list
                // keeps it in the slow pool.
                NetClientGeneralProcessor.AddPrinterWithFail(printer);
            }
        }
    }
}
