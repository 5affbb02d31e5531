/*
 * Service-level contract for local administration that mirrors most ILocalAdminDAO operations and
 * holds its DAO in a settable LocalAdminDAO property, so the DAO can be assigned from outside.
 * Beyond the DAO, it adds Check methods for HTTP credentials, SNMP credentials and printers, each
 * returning a result plus an explanatory message through an out parameter. It also adds CanRemove
 * overloads for both credential types. UpdateAlerts and SetAllSuppliesSent take printer lists
 * here, where the DAO takes one printer per call. The DAO's related-printer counts and Fill
 * methods are not exposed.
 */
using System.Collections.Generic;

namespace teste
{
    public interface ILocalAdminService
    {
        ILocalAdminDAO LocalAdminDAO { get; set; }

        HTTPCredentialVO SaveHTTPCredential(HTTPCredentialVO httpCredential);
        List<HTTPCredentialVO> FindAllHttpCredentials();
        HTTPCredentialVO FindHttpCredentialByID(long httpCredentialID);
        bool CheckHTTPCredential(HTTPCredentialVO httpCredential, out string checkMessage);
        /// <summary>
        /// CanRemove is overloaded by credential type, so the argument's static type picks which
        /// check runs.
        /// </summary>
        bool CanRemove(HTTPCredentialVO httpCredential);
        void RemoveHTTPCredential(HTTPCredentialVO httpCredential); 

        SnmpCredentialVO SaveSnmpCredential(SnmpCredentialVO snmpCredential);
        List<SnmpCredentialVO> FindAllSnmpCredentials();
        SnmpCredentialVO FindSnmpCredentialByID(long snmpCredentialID);
        bool CheckSNMPCredential(SnmpCredentialVO snmpCredential, out string checkMessage);
        bool CanRemove(SnmpCredentialVO snmpCredential);
        void RemoveSNMPCredential(SnmpCredentialVO snmpCredential);

        LocalPrinterVO SavePrinter(LocalPrinterVO printer);
        List<LocalPrinterVO> FindAllPrinters();
        LocalPrinterVO FindPrinterByID(long printerID);
        bool CheckPrinter(LocalPrinterVO printer, out string checkMessage);
        void RemovePrinter(LocalPrinterVO printer);
        bool PrinterExists(string ipAddress);
        LocalPrinterVO FindPrinterByKeyValues(LocalPrinterVO printer);
        void SaveConfiguration(ConfigurationVO configuration);
        ConfigurationVO FindInUseConfigurationByType(ConfigType type);
        List<ConfigurationVO> FindAllConfigurationsByType(ConfigType type);
        void RemoveConfiguration(ConfigurationVO configuration);
        void SetInUse(long configurationID, bool inUse);
        void UpdateAlerts(List<LocalPrinterVO> printers);
        void ExecuteSQLCommand(string command);
        void UpdateSupplies(LocalPrinterVO printer);
        void SetAllSuppliesSent(List<LocalPrinterVO> printers);
        bool IsThereAPrinterWithTheSameMacAddress(LocalPrinterVO printer);
        bool IsThereAPrinterWithTheSameSerialNumber(LocalPrinterVO printer);
    }
}
