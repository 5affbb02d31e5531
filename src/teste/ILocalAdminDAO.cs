/*
 * Persistence contract for local administration data: HTTP and SNMP credentials, printers,
 * configurations by type, and printer alerts and supplies. Save methods return the value object
 * while configuration saving returns nothing, and lookups take an ID or, for printers, an IP
 * address or another printer object used as a template. Credentials also expose a count of related
 * printers. Alerts, supplies and the all-supplies-sent mark work on one printer at a time, while
 * the Fill methods populate a whole printer list, with a flag controlling SQL filtering.
 */
using System.Collections.Generic;

namespace teste
{
    public interface ILocalAdminDAO
    {
        HTTPCredentialVO SaveHTTPCredential(HTTPCredentialVO httpCredential);
        List<HTTPCredentialVO> FindAllHttpCredentials();
        HTTPCredentialVO FindHttpCredentialByID(long httpCredentialID);
        int FindTotalRelatedPrintersWithHttpCredential(HTTPCredentialVO httpCredential);
        void RemoveHTTPCredential(HTTPCredentialVO httpCredential);

        SnmpCredentialVO SaveSnmpCredential(SnmpCredentialVO snmpCredential);
        List<SnmpCredentialVO> FindAllSnmpCredentials();
        SnmpCredentialVO FindSnmpCredentialByID(long snmpCredentialID);
        int FindTotalRelatedPrintersWithSnmpCredential(SnmpCredentialVO snmpCredential);
        void RemoveSNMPCredential(SnmpCredentialVO snmpCredential);

        /// <summary>
        /// Printer uniqueness is exposed as three separate checks: by IP address, by MAC address
        /// and by serial number.
        /// </summary>
        LocalPrinterVO SavePrinter(LocalPrinterVO printer);
        List<LocalPrinterVO> FindAllPrinters();
        LocalPrinterVO FindPrinterByID(long printerID);
        void RemovePrinter(LocalPrinterVO printer);
        bool PrinterExists(string ipAddress);
        LocalPrinterVO FindPrinterByKeyValues(LocalPrinterVO printer);
        bool IsThereAPrinterWithTheSameMacAddress(LocalPrinterVO printer);
        bool IsThereAPrinterWithTheSameSerialNumber(LocalPrinterVO printer);

        void SaveConfiguration(ConfigurationVO configuration);
        ConfigurationVO FindInUseConfigurationByType(ConfigType type);
        List<ConfigurationVO> FindAllConfigurationsByType(ConfigType type);
        void RemoveConfiguration(ConfigurationVO configuration);
        void SetInUse(long configurationID, bool inUse);

        void UpdateAlerts(LocalPrinterVO printer);
        void ExecuteSQLCommand(string command);
        void FillPrinterAlerts(List<LocalPrinterVO> printers, bool filterSql);
        void UpdateSupplies(LocalPrinterVO printer);
        void FillPrinterSupplies(List<LocalPrinterVO> printers, bool filterSql);
        void SetAllSuppliesSent(LocalPrinterVO printer);
    }
}
