/*
 * Business front for the monitoring engine's stored data. Most methods pass straight through to
 * the ILocalAdminDAO held in LocalAdminDAO. The Check methods validate a VO before it is saved and
 * return true with an empty message, or false with the first problem found. The CanRemove
 * overloads allow a credential's removal only when no printer refers to it. The list versions of
 * UpdateAlerts and SetAllSuppliesSent call the DAO once per printer.
 */
using System.Collections.Generic;

namespace teste
{
    /// <summary>
    /// Printers, credentials, configurations, alerts and supplies of the monitoring engine. It
    /// checks records before they are saved and hands everything else on to LocalAdminDAO.
    /// </summary>
    public class LocalAdminService : ILocalAdminService
    {
        /// <summary>
        /// Set before use; each method dereferences it.
        /// </summary>
        public ILocalAdminDAO LocalAdminDAO { get; set; }

        #region HTTP credentials

        public HTTPCredentialVO SaveHTTPCredential(HTTPCredentialVO httpCredential)
        {
            return LocalAdminDAO.SaveHTTPCredential(httpCredential);
        }

        public List<HTTPCredentialVO> FindAllHttpCredentials()
        {
            return LocalAdminDAO.FindAllHttpCredentials();
        }

        public HTTPCredentialVO FindHttpCredentialByID(long httpCredentialID)
        {
            return LocalAdminDAO.FindHttpCredentialByID(httpCredentialID);
        }

        /// <summary>
        /// Description and user name are required; the password is not checked and may be empty.
        /// </summary>
        public bool CheckHTTPCredential(HTTPCredentialVO httpCredential, out string checkMessage)
        {
            if (string.IsNullOrWhiteSpace(httpCredential.Description))
                checkMessage = "Informe a descrição da credencial HTTP.";
            else if (string.IsNullOrWhiteSpace(httpCredential.UserName))
                checkMessage = "Informe o usuário da credencial HTTP.";
            else
                checkMessage = string.Empty;

            // The result is true exactly when no rule set a message.
            return checkMessage == string.Empty;
        }

        /// <summary>
        /// A credential can be removed only when no printer uses it.
        /// </summary>
        public bool CanRemove(HTTPCredentialVO httpCredential)
        {
            // Example: two printers point at the credential, so the count is 2 and this is false.
            return LocalAdminDAO.FindTotalRelatedPrintersWithHttpCredential(httpCredential) == 0;
        }

        public void RemoveHTTPCredential(HTTPCredentialVO httpCredential)
        {
            LocalAdminDAO.RemoveHTTPCredential(httpCredential);
        }

        #endregion

        #region SNMP credentials

        public SnmpCredentialVO SaveSnmpCredential(SnmpCredentialVO snmpCredential)
        {
            return LocalAdminDAO.SaveSnmpCredential(snmpCredential);
        }

        public List<SnmpCredentialVO> FindAllSnmpCredentials()
        {
            return LocalAdminDAO.FindAllSnmpCredentials();
        }

        public SnmpCredentialVO FindSnmpCredentialByID(long snmpCredentialID)
        {
            return LocalAdminDAO.FindSnmpCredentialByID(snmpCredentialID);
        }

        /// <summary>
        /// Description and community are required; the version is not checked.
        /// </summary>
        public bool CheckSNMPCredential(SnmpCredentialVO snmpCredential, out string checkMessage)
        {
            if (string.IsNullOrWhiteSpace(snmpCredential.Description))
                checkMessage = "Informe a descrição da credencial SNMP.";
            else if (string.IsNullOrWhiteSpace(snmpCredential.Community))
                checkMessage = "Informe a comunidade da credencial SNMP.";
            else
                checkMessage = string.Empty;

            return checkMessage == string.Empty;
        }

        public bool CanRemove(SnmpCredentialVO snmpCredential)
        {
            // True only when no printer's SNMPCREDENTIALID points at this credential.
            return LocalAdminDAO.FindTotalRelatedPrintersWithSnmpCredential(snmpCredential) == 0;
        }

        public void RemoveSNMPCredential(SnmpCredentialVO snmpCredential)
        {
            LocalAdminDAO.RemoveSNMPCredential(snmpCredential);
        }

        #endregion

        #region Printers

        public LocalPrinterVO SavePrinter(LocalPrinterVO printer)
        {
            return LocalAdminDAO.SavePrinter(printer);
        }

        public List<LocalPrinterVO> FindAllPrinters()
        {
            return LocalAdminDAO.FindAllPrinters();
        }

        public LocalPrinterVO FindPrinterByID(long printerID)
        {
            return LocalAdminDAO.FindPrinterByID(printerID);
        }

        /// <summary>
        /// A printer needs a type; a network printer also needs a valid IP address not taken by
        /// another saved printer, and an SNMP credential. No other saved printer may have its MAC
        /// address or serial number.
        /// </summary>
        public bool CheckPrinter(LocalPrinterVO printer, out string checkMessage)
        {
            // Starts empty; the else-if chain sets at most one message, the first rule that fails.
            checkMessage = string.Empty;

            // A type equal to the enum's zero value fails before anything else is checked.
            if (printer.Type == default(PrinterType))
                checkMessage = "Informe o tipo da impressora.";
            else if (printer.Type == PrinterType.Network && !NetHelper.IsValidIPFormat(printer.IPAddress))
                checkMessage = string.Format("O endereço IP {0} da impressora não é válido.", printer.IPAddress);
            else if (printer.Type == PrinterType.Network && printer.SnmpCredential == null)
                checkMessage = "Informe a credencial SNMP da impressora.";
            else if (printer.Type == PrinterType.Network && LocalAdminDAO.FindAllPrinters().Exists(p => p.PrinterID != printer.PrinterID && p.IPAddress == printer.IPAddress))
                checkMessage = string.Format("Já existe uma impressora cadastrada com o endereço IP {0}.", printer.IPAddress);
            else if (LocalAdminDAO.IsThereAPrinterWithTheSameMacAddress(printer))
                checkMessage = string.Format("Já existe uma impressora cadastrada com o endereço MAC {0}.", printer.MacAddress);
            else if (LocalAdminDAO.IsThereAPrinterWithTheSameSerialNumber(printer))
                checkMessage = string.Format("Já existe uma impressora cadastrada com o número de série {0}.", printer.SerialNumber);

            return checkMessage == string.Empty;
        }

        public void RemovePrinter(LocalPrinterVO printer)
        {
            LocalAdminDAO.RemovePrinter(printer);
        }

        public bool PrinterExists(string ipAddress)
        {
            return LocalAdminDAO.PrinterExists(ipAddress);
        }

        public LocalPrinterVO FindPrinterByKeyValues(LocalPrinterVO printer)
        {
            return LocalAdminDAO.FindPrinterByKeyValues(printer);
        }

        public bool IsThereAPrinterWithTheSameMacAddress(LocalPrinterVO printer)
        {
            return LocalAdminDAO.IsThereAPrinterWithTheSameMacAddress(printer);
        }

        public bool IsThereAPrinterWithTheSameSerialNumber(LocalPrinterVO printer)
        {
            return LocalAdminDAO.IsThereAPrinterWithTheSameSerialNumber(printer);
        }

        #endregion

        #region Configurations

        public void SaveConfiguration(ConfigurationVO configuration)
        {
            LocalAdminDAO.SaveConfiguration(configuration);
        }

        public ConfigurationVO FindInUseConfigurationByType(ConfigType type)
        {
            return LocalAdminDAO.FindInUseConfigurationByType(type);
        }

        public List<ConfigurationVO> FindAllConfigurationsByType(ConfigType type)
        {
            return LocalAdminDAO.FindAllConfigurationsByType(type);
        }

        public void RemoveConfiguration(ConfigurationVO configuration)
        {
            LocalAdminDAO.RemoveConfiguration(configuration);
        }

        public void SetInUse(long configurationID, bool inUse)
        {
            LocalAdminDAO.SetInUse(configurationID, inUse);
        }

        #endregion

        #region Alerts and supplies

        public void UpdateAlerts(List<LocalPrinterVO> printers)
        {
            // One DAO call, and one transaction, per printer. An exception stops the loop, leaving
            // earlier printers saved and later ones untouched.
            printers.ForEach(printer => LocalAdminDAO.UpdateAlerts(printer));
        }

        public void ExecuteSQLCommand(string command)
        {
            LocalAdminDAO.ExecuteSQLCommand(command);
        }

        public void UpdateSupplies(LocalPrinterVO printer)
        {
            LocalAdminDAO.UpdateSupplies(printer);
        }

        public void SetAllSuppliesSent(List<LocalPrinterVO> printers)
        {
            // Each printer's supplies are marked sent in a separate statement, in list order.
            printers.ForEach(printer => LocalAdminDAO.SetAllSuppliesSent(printer));
        }

        #endregion
    }
}
