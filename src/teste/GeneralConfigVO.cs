/*
 * Holds the general settings as public fields; the constructor sets the inherited Type to General,
 * so every instance is stored under that configuration type.
 */
using System.Collections.Generic;

namespace teste
{
    /// <summary>
    /// The general configuration of the monitoring service. SearchPrintersInterval is in hours.
    /// </summary>
    public class GeneralConfigVO : ConfigurationVO
    {
        public string CompanyKey;
        public string LinkServiceAddress;
        public int MinutesToSendAlert;
        public long SNMPCredentialID;
        public bool SearchNewPrinters;
        public int SearchPrintersInterval;
        /// <summary>
        /// Starts as an empty list, never null, so callers can add ranges directly.
        /// </summary>
        public List<IPRangeVO> SearchPrintersIPRanges = new List<IPRangeVO>();
        public bool PrintersFirstSearchCompleted;
        public bool USBPrintersFirstSearchCompleted;
        public bool SearchUSBPrintersUntilFindAndStartMonitoring;

        public GeneralConfigVO()
        {
            Type = ConfigType.General;
        }
    }
}
