using System;
using log4net;

namespace teste
{
    public sealed class PrinterUSBHelper
    {
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.USB);

        /// <summary>
        /// Adds to the outgoing list the USB alerts that have occurred for MinutesToSendAlert
        /// minutes, and the sent ones that stopped occurring, as PrinterMIBHelper does for MIB
        /// alerts.
        /// </summary>
        public static void SetAlertsToSent(LocalPrinterVO printer)
        {
            printer.USBAlerts.ForEach(alert =>
            {
                if (!alert.Sent && alert.Occurring && DateTime.Now.Subtract(alert.CaptureDate).TotalMinutes >= NetClientGeneralProcessor.GeneralConfig.MinutesToSendAlert)
                {
                    _log.InfoFormat("Um alerta da impressora {0} chegou ao limite de tempo e será enviado ao servidor. Alerta: {1}", printer.FullName, alert.Details);
                    printer.USBAlertsToSent.Add(alert);
                }

                if (alert.Sent && !alert.Occurring)
                {
                    _log.InfoFormat("Um alerta da impressora {0} deixou de ocorrer e será enviado ao servidor. Alerta: {1}", printer.FullName, alert.Details);
                    printer.USBAlertsToSent.Add(alert);
                }
            });
        }
    }
}
