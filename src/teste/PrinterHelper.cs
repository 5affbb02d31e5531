/*
 * Probes network printers and classifies them for monitoring. TestConnection does the main work.
 * It reads manufacturer, model, MAC and serial from the device over SNMP, or takes them from the
 * stored record for the few models probed without SNMP. It compares these with the stored record,
 * returns a PrinterCommunicationStatus at the first failing check, and saves through a cached
 * ILocalAdminService. Per-manufacturer printer services are looked up by a name built from the
 * manufacturer plus "PrinterService". The other helpers clean model names and serial numbers,
 * decode vendor status bytes, and use manufacturer and model lists to decide which devices lack
 * SNMP, a MIB serial or USB alerts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace teste
{
    /// <summary>
    /// All members are static and the class holds no instance state; the shared state is the cached
    /// admin service and the static field values.
    /// </summary>
    public sealed class PrinterHelper
    {
        /// <summary>
        /// Read by GetManufacturer, where the text before the first space of the returned value
        /// selects the manufacturer name.
        /// </summary>
        public static string OID_Manufacturer = ".1.3.6.1.2.1.1.1.0";

        /// <summary>
        /// Composite format for ApplicationManager object names, with the manufacturer first and
        /// the service name second, so manufacturer "X" and PrinterService give "XPrinterService".
        /// </summary>
        public const string ObjectNameFormat = "{0}{1}";
        public const string PrinterService = "PrinterService";

        /// <summary>
        /// Backing cache for _LocalAdminServiceProperty, shared by every save, lookup and removal
        /// in this class.
        /// </summary>
        private static ILocalAdminService _localAdminService;
        private static ILocalAdminService _LocalAdminServiceProperty
        {
            get
            {
               // Resolves the service from ApplicationManager only while the cache is null; the
               // parenthesised assignment stores it and yields it in one expression, so later
               // reads skip the lookup.
               return _localAdminService ?? (_localAdminService = (ILocalAdminService)ApplicationManager.Instance.GetObject(ApplicationManager.LocalAdminService));
            }
        }

        #region Fields OID MAC
        /// <summary>
        /// The three OIDs are tried in this order by GetMacAddress, and the first one whose bytes
        /// pass MacOk is used.
        /// </summary>
        private static string OID_MacAddress_1 = ".1.3.6.1.2.1.2.2.1.6.1";
        private static string OID_MacAddress_2 = ".1.3.6.1.2.1.2.2.1.6.2";
        private static string OID_MacAddress_3 = ".1.3.6.1.2.1.2.2.1.6.3";
        #endregion

        #region Metodos Estaticos
        /// <summary>
        /// Builds a fresh VO holding only address, credentials and type, so every value
        /// TestConnection reads from the device lands in that copy while printer keeps the stored
        /// values to compare against. The status is stored on printer before the comparison, so
        /// callers can later read why it was unavailable.
        /// </summary>
        public static bool PrinterIsAvailable(LocalPrinterVO printer)
        {
            log4net.ILog log = LogFactory.Instance.GetLogger(LogFactory.NetClientService);
            var loadedPrinter = new LocalPrinterVO
            {
                IPAddress = printer.IPAddress,
                SnmpCredential = printer.SnmpCredential,
                HTTPCredential = printer.HTTPCredential,
                Type = printer.Type
            };
            printer.LastCommunicationStatus = TestConnection(printer, loadedPrinter, log);
            return printer.LastCommunicationStatus == PrinterCommunicationStatus.PrinterAvailable;
        }

        /// <summary>
        /// Same probe, but it logs through the LocalAdminTool logger, whereas PrinterIsAvailable
        /// uses the NetClientService logger.
        /// </summary>
        public static PrinterCommunicationStatus TestConnection(LocalPrinterVO printerInDB, LocalPrinterVO printerInAddress)
        {
            return PrinterHelper.TestConnection(printerInDB, printerInAddress, LogFactory.Instance.GetLogger(LogFactory.LocalAdminTool));
        }

        /// <summary>
        /// Repairs known mis-decoded Portuguese fragments, for example "N?o" becomes "Não" and "hŽ"
        /// becomes "há". The replacements run in this order and match anywhere in the text, not
        /// only whole words.
        /// </summary>
        public static string ResolveEncoding(string originalContent)
        {
            return originalContent.Replace("N?o", "Não")
                                  .Replace("h?", "há")
                                  .Replace("Nâo", "Não")
                                  .Replace("hŽ", "há")
                                  .Replace("hÄ", "há");
        }
        /// <summary>
        /// Probes the device at printerInDB's address, fills printerInAddress with what it finds,
        /// and returns at the first failed check. Only a full pass marks printerInDB online, copies
        /// mapping data onto it and saves it when something changed. printerInDB can also be saved
        /// earlier on offline recovery, and SaveNewPrinterInAddress can store the found device when
        /// the serial differs.
        /// </summary>
        public static PrinterCommunicationStatus TestConnection(LocalPrinterVO printerInDB, LocalPrinterVO printerInAddress,
                                                                log4net.ILog log)
        {
            // Set by any change that must reach storage; the final SavePrinter call runs only when
            // it is true.
            bool hasChanges = false;

            // Models listed in IsPrinterModelWithoutSNMP skip every SNMP read; identity comes from
            // the stored record and only reachability is tested.
            if (PrinterHelper.IsPrinterModelWithoutSNMP(printerInDB))
            {
                #region Printer without SNMP
                log.DebugFormat("Iniciando o teste de conexão no endereço: {0}", printerInDB.IPAddress);

                // Para atualizar a variável CounterOIDs que pode ter mudado
                MappingManager.Instance.PrinterModelIsApproved(printerInDB);

                // IsCommunicating accepts either a ping reply or an SNMP answer, so these models
                // only need to answer pings.
                if (!PrinterHelper.IsCommunicating(printerInDB))
                {
                    log.WarnFormat("Não foi possível realizar a comunicação no endereço: {0}. É possível que o endereço esteja indisponível no momento.",
                                   printerInDB.IPAddress);
                    return PrinterCommunicationStatus.InvalidIPAddress;
                }

                log.DebugFormat("O endereço: {0} está comunicando normalmente.", printerInDB.IPAddress);

                // The stored manufacturer is copied first because ManufacturerIsApproved takes it
                // by ref and can rewrite the copy on printerInAddress without touching
                // printerInDB.
                printerInAddress.Manufacturer = printerInDB.Manufacturer;
                if (!MappingManager.Instance.ManufacturerIsApproved(ref printerInAddress.Manufacturer))
                {
                    log.WarnFormat("O fabricante {0} da impressora no endereço {1} não está homologado.", printerInAddress.Manufacturer, printerInDB.IPAddress);
                    return PrinterCommunicationStatus.ManufacturerIsNotImplemented;
                }

                printerInAddress.Model = printerInDB.Model;
                if (!MappingManager.Instance.PrinterModelIsApproved(printerInAddress))
                {
                    log.WarnFormat("O modelo {0} da impressora no endereço {1} não está homologado.", printerInAddress.Model, printerInDB.IPAddress);
                    return PrinterCommunicationStatus.PrinterModelIsNotImplemented;
                }

                log.DebugFormat("Buscando o endereço físico da impressora no endereço: {0}", printerInDB.IPAddress);
                // The MAC is still read from the device, through the service named after the
                // manufacturer set above.
                printerInAddress.MacAddress = PrinterHelper.GetMacAddress(printerInAddress);

                log.DebugFormat("O endereço físico da impressora no endereço {0} é: {1}", printerInDB.IPAddress, printerInAddress.MacAddress);

                printerInAddress.SerialNumber = printerInDB.SerialNumber;
                #endregion
            }
            else
            {
                #region Printer with SNMP
                // Applies only to a printer seen before (LastCommunication above MinValue) that is
                // marked offline; such a recovery gets a longer timeout and extra logging.
                if (!printerInDB.Online && printerInDB.LastCommunication > DateTime.MinValue)
                {
                    // Raises the timeout to the tolerance minutes expressed in milliseconds once
                    // the business-hours stop exceeds its tolerance. The second test skips the
                    // assignment when the timeout already holds that value. With a two-minute
                    // tolerance the timeout becomes 120000 ms.
                    if(NetClientGeneralProcessor.GetBusinessHoursStopped(printerInDB.LastCommunication) > NetClientGeneralProcessor.CommunicationStopToleranceBusinessHours
                        && printerInDB.SNMPTimeout != (int)TimeSpan.FromMinutes(NetClientGeneralProcessor.ToleranceMinutesForCommunication).TotalMilliseconds)
                    {
                        log.InfoFormat("A impressora {0} está sem comunicar com o client há mais de 3 dias úteis e receberá um timeout maior para comunicação...",
                                       printerInDB.FullName);
                        printerInDB.SNMPTimeout = (int)TimeSpan.FromMinutes(NetClientGeneralProcessor.ToleranceMinutesForCommunication).TotalMilliseconds;
                    }
                    log.InfoFormat("Tentando restabelecer a comunicação a impressora {0} com timeout de {1} segundos",
                                   printerInDB.FullName, TimeSpan.FromMilliseconds(printerInDB.SNMPTimeout).TotalSeconds);
                }

                //Para calcular o tempo de resposta do SNMP na rede
                DateTime startSNMPTime = DateTime.Now;

                log.DebugFormat("Iniciando o teste de conexão no endereço: {0}", printerInDB.IPAddress);

                // Para atualizar a variável CounterOIDs que pode ter mudado
                MappingManager.Instance.PrinterModelIsApproved(printerInDB);

                // The time measured from startSNMPTime also covers the log and mapping call above.
                // A failure here returns before SNMPTimeout is recalculated, so a raised recovery
                // timeout is kept for the next attempt.
                if (!SnmpHelper.SnmpConnectionOK(printerInDB))
                {
                    log.WarnFormat("Não foi possível realizar a autenticação SNMP no endereço: {0}. É possível que o endereço esteja indisponível no momento.",
                                   printerInDB.IPAddress);
                    return PrinterCommunicationStatus.SnmpAuthenticationFailure;
                }

                // Sets the stored timeout to the measured response time plus 3 seconds. An 800 ms
                // reply gives 3800 ms. The recovery save below writes this value.
                printerInDB.SNMPTimeout = (int)DateTime.Now.Subtract(startSNMPTime).TotalMilliseconds + 3000;

                // The offline-to-online recovery is saved right away, with the printer online,
                // because the final save further down only runs when hasChanges is set.
                if (!printerInDB.Online && printerInDB.LastCommunication > DateTime.MinValue)
                {
                    printerInDB.LastCommunication = DateTime.Now;
                    printerInDB.Online = true;
                    _LocalAdminServiceProperty.SavePrinter(printerInDB);
                    log.InfoFormat("A impressora {0} voltou a comunicar com o tempo de resposta de {1} segundos...",
                        printerInDB.FullName, TimeSpan.FromMilliseconds(printerInDB.SNMPTimeout).TotalSeconds);
                }

                log.DebugFormat("O endereço: {0} está comunicando normalmente.", printerInDB.IPAddress);

                log.DebugFormat("Buscando o nome do fabricante no endereço: {0}", printerInDB.IPAddress);
                // The manufacturer is read fresh from the device. An empty result means nothing
                // was read, or the description had no space (see GetManufacturer).
                printerInAddress.Manufacturer = GetManufacturer(printerInDB);

                log.DebugFormat("O nome do fabricante encontrado no endereço: {0} é: {1}", printerInDB.IPAddress, printerInAddress.Manufacturer);

                if (string.IsNullOrWhiteSpace(printerInAddress.Manufacturer))
                {
                    log.WarnFormat("Não foi possível buscar o nome do fabricante no endereço: {0}. É possível que o endereço esteja indisponível no momento.",
                                   printerInDB.IPAddress);
                    return PrinterCommunicationStatus.ManufacturerIsEmpty;
                }

                if (!MappingManager.Instance.ManufacturerIsApproved(ref printerInAddress.Manufacturer))
                {
                    log.WarnFormat("O fabricante {0} encontrado no endereço {1} não está homologado.", printerInAddress.Manufacturer, printerInDB.IPAddress);
                    return PrinterCommunicationStatus.ManufacturerIsNotImplemented;
                }

                // A change of manufacturer is flagged only for printers that have communicated
                // before, and the comparison ignores case. printerInDB.Manufacturer must be
                // non-null here.
                if (printerInDB.LastCommunication > DateTime.MinValue && printerInDB.Manufacturer.ToLower() != printerInAddress.Manufacturer.ToLower())
                {
                    log.WarnFormat("No endereço {0} onde havia um equipamento do fabricante {1} encontra-se outro fabricante no momento: {2}",
                                   printerInAddress.IPAddress, printerInDB.Manufacturer, printerInAddress.Manufacturer);
                    return PrinterCommunicationStatus.ExistsDifferentPrinterAtAddress;
                }

                // The service is chosen by the manufacturer read from the device, in the form left
                // by ManufacturerIsApproved.
                var printerService = PrinterHelper.GetPrinterService(printerInAddress);


                log.DebugFormat("Buscando o nome do modelo no endereço: {0}", printerInDB.IPAddress);
                printerInAddress.Model = printerService.GetModel();

                log.DebugFormat("O nome do modelo encontrado no endereço: {0} é: {1}", printerInDB.IPAddress, printerInAddress.Model);

                if (string.IsNullOrWhiteSpace(printerInAddress.Model))
                {
                    log.WarnFormat("Não foi possível buscar o nome do modelo no endereço: {0}. É possível que o endereço esteja indisponível no momento.",
                                    printerInDB.IPAddress);
                    return PrinterCommunicationStatus.ModelIsEmpty;
                }

                // This model comparison is case-sensitive. For a printer never seen before
                // (MinValue) the model is not compared, so a first probe accepts whatever it
                // finds.
                if (printerInDB.LastCommunication > DateTime.MinValue && printerInDB.Model != printerInAddress.Model)
                {
                    log.WarnFormat("No endereço {0} onde havia um equipamento do modelo {1} encontra-se outro modelo no momento: {2}",
                                    printerInAddress.IPAddress, printerInDB.Model, printerInAddress.Model);
                    return PrinterCommunicationStatus.ExistsDifferentPrinterAtAddress;
                }

                // Approval is checked only after the mismatch test, so a different model at a
                // known address is reported as ExistsDifferentPrinterAtAddress even when it is
                // also unapproved.
                if (!MappingManager.Instance.PrinterModelIsApproved(printerInAddress))
                {
                    log.WarnFormat("O modelo {0} encontrado no endereço {1} não está homologado.", printerInAddress.Model, printerInDB.IPAddress);
                    return PrinterCommunicationStatus.PrinterModelIsNotImplemented;
                }

                log.DebugFormat("Buscando o endereço físico do modelo no endereço: {0}", printerInDB.IPAddress);
                printerInAddress.MacAddress = PrinterHelper.GetMacAddress(printerInAddress);

                log.DebugFormat("O endereço físico do modelo encontrado no endereço: {0} é: {1}", printerInDB.IPAddress, printerInAddress.MacAddress);

                log.DebugFormat("Buscando o número de série no endereço: {0}", printerInDB.IPAddress);
                // Trim needs GetSerialNumber to return non-null. An empty serial can still be
                // filled from the stored record by the next call.
                printerInAddress.SerialNumber = printerService.GetSerialNumber().Trim();

                //Alguns modelos não tem o serial number implementado no MIB , passo a pesquisa do serial in memory para não corromper os dados.
                PrinterHelper.VerifySerialNumberForModelsWithoutSerialOnMIB(printerInAddress, printerInDB);

                log.DebugFormat("O número de série encontrado no endereço {0} é {1}", printerInDB.IPAddress, printerInAddress.SerialNumber);

                // This check runs after the stored-serial fallback, so models without a MIB serial
                // pass as long as their MAC matches the stored one.
                if (string.IsNullOrWhiteSpace(printerInAddress.SerialNumber))
                {
                    log.WarnFormat("Não foi possível buscar o numero de serie no endereço: {0}. É possível que o endereço esteja indisponível no momento.",
                                    printerInDB.IPAddress);
                    return PrinterCommunicationStatus.SerialNumberIsEmpty;
                }

                // A serial mismatch at a known address is resolved in order. The rule in
                // CheckIfIsNecessaryUpdateSerialNumberEPSON may accept the new serial. A stored
                // serial that equals the new one once its dots are removed is also accepted.
                // Anything else counts as another device. For example, stored "AB.12.34" and found
                // "AB1234" take the second path and set hasChanges.
                if (printerInDB.LastCommunication > DateTime.MinValue && printerInDB.SerialNumber != printerInAddress.SerialNumber)
                {
                    // The check can itself overwrite printerInDB.SerialNumber and remove a record
                    // through the admin service before it returns.
                    if (CheckIfIsNecessaryUpdateSerialNumberEPSON(_LocalAdminServiceProperty, printerInDB, printerInAddress))
                    {
                        printerInDB.SerialNumber = printerInAddress.SerialNumber;
                        hasChanges = true;
                    }
                    else if (PrinterHelper.CheckIfIsSameSerialNumber(printerInDB.SerialNumber, printerInAddress.SerialNumber))
                    {
                        printerInDB.SerialNumber = printerInAddress.SerialNumber;
                        hasChanges = true;
                    }
                    else
                    {
                        log.WarnFormat("No endereço {0} onde havia um equipamento com número de série {1} encontra-se outro número de série no momento: {2}",
                            printerInAddress.IPAddress, printerInDB.SerialNumber, printerInAddress.SerialNumber);

                        // The found device is stored as a new printer unless the admin service
                        // already has one with its MAC or serial.
                        PrinterHelper.SaveNewPrinterInAddress(printerInAddress, log);

                        return PrinterCommunicationStatus.ExistsDifferentPrinterAtAddress;
                    }
                }

                // PrinterID is copied in only for the duplicate-MAC query and reset to 0 after it
                // on both outcomes.
                printerInAddress.PrinterID = printerInDB.PrinterID;
                if (_LocalAdminServiceProperty.IsThereAPrinterWithTheSameMacAddress(printerInAddress))
                {
                    log.WarnFormat("No endereço {0} encontrava-se um equipamento com o endereço MAC {1}, e agora há o endereço {2} que pertence a um outro equipamento já cadastrado.",
                        printerInAddress.IPAddress, printerInDB.MacAddress, printerInAddress.MacAddress);

                    printerInAddress.PrinterID = 0;

                    return PrinterCommunicationStatus.ThereAnotherPrinterWithTheSameMacAddress;
                }
                printerInAddress.PrinterID = 0;
                #endregion
            }
            // Reached by both branches. The mapping data (counter OIDs, HTML, JSON and XML
            // definitions, model ID) comes from printerInAddress, the object passed to the model
            // approval check. It is copied on every pass but does not set hasChanges by itself.
            printerInDB.CounterOIDs = printerInAddress.CounterOIDs;
            printerInDB.HTMLs = printerInAddress.HTMLs;
            printerInDB.JSONs = printerInAddress.JSONs;
            printerInDB.XMLs = printerInAddress.XMLs;
            printerInDB.ModelID = printerInAddress.ModelID;
            // Stored identity values are filled here only when empty, so an existing manufacturer
            // is kept.
            if (String.IsNullOrWhiteSpace(printerInDB.Manufacturer))
            {
                printerInDB.Manufacturer = printerInAddress.Manufacturer;
                hasChanges = true;
            }
            // The MAC is also replaced when it holds the fixed value compared here, which is
            // handled the same way as a missing address.
            if (String.IsNullOrWhiteSpace(printerInDB.MacAddress) || printerInDB.MacAddress=="02-01-06-01-04-00")
            {
                printerInDB.MacAddress = printerInAddress.MacAddress;
                hasChanges = true;
            }
            // Forces a save at least once a day so the stored LastCommunication stays current. A
            // printer last seen 30 hours ago gives 1.25 days and is saved, and MinValue always
            // qualifies.
            if (DateTime.Now.Subtract(printerInDB.LastCommunication).TotalDays >= 1)
                hasChanges = true;
            // These are set after the day check, so that check still sees the previous
            // communication time.
            printerInDB.LastCommunication = DateTime.Now;
            printerInDB.Online = true;
            if (hasChanges)
                _LocalAdminServiceProperty.SavePrinter(printerInDB);

            log.DebugFormat("A impressora {0} está disponível para monitoramento.", printerInDB.FullName);
            return PrinterCommunicationStatus.PrinterAvailable;
        }

        /// <summary>
        /// Same as GetApproved(printer, true), which refreshes the serial from the device when the
        /// printer is approved.
        /// </summary>
        public static string GetApproved(LocalPrinterVO printer)
        {
            return PrinterHelper.GetApproved(printer, true);
        }

        /// <summary>
        /// Returns Language.Yes or Language.No, and USB printers always get Yes. The manufacturer
        /// is passed by ref, so the approval call can rewrite printer.Manufacturer before the model
        /// check and the service lookup use it.
        /// </summary>
        public static string GetApproved(LocalPrinterVO printer, bool replaceSN)
        {
            if (printer.Type == PrinterType.USB) return Language.Yes;
            else if (!MappingManager.Instance.ManufacturerIsApproved(ref printer.Manufacturer) || !MappingManager.Instance.PrinterModelIsApproved(printer))
                return Language.No;
            else
            {
                // Queries the device for its serial. SetPrinterSerialNumber keeps the old serial
                // when none comes back and the model is known to lack a MIB serial.
                if (replaceSN)
                    SetPrinterSerialNumber(printer, PrinterHelper.GetPrinterService(printer).GetSerialNumber());
                return Language.Yes;
            }
        }

        public static bool IsCommunicating(LocalPrinterVO printer)
        {
            // Ping is tried first, and SNMP is attempted only when the ping fails.
            return NetHelper.Ping(printer.IPAddress) || SnmpHelper.SnmpConnectionOK(printer);
        }

        /// <summary>
        /// Fills serial, MAC and counters from the device and marks it available without any
        /// approval check. The manufacturer must therefore already name a registered service. An
        /// empty serial from the device leaves the current one in place.
        /// </summary>
        public static void FillPrinter(LocalPrinterVO printer)
        {
            var printerService = (AbstractPrinterService)ApplicationManager.Instance.GetObjectWithArguments(GetObjectName(PrinterHelper.PrinterService, printer), printer);

            var sn = printerService.GetSerialNumber();
            if (!string.IsNullOrEmpty(sn))
                printer.SerialNumber = sn;

            printer.MacAddress = GetMacAddress(printer);

            printerService.GetCountersAndSupplies(null);

            printer.LastCommunicationStatus = PrinterCommunicationStatus.PrinterAvailable;
        }

        /// <summary>
        /// Maps the device description to a manufacturer name using the text before the first
        /// space. With no space that text is empty, and the default case returns "". A null or
        /// empty read also returns "". For example, a first word "LF" returns the name mapped in
        /// that case.
        /// </summary>
        public static string GetManufacturer(LocalPrinterVO printer)
        {
            object manufacturerObj = SnmpHelper.ReadOID(printer, OID_Manufacturer);
            if (manufacturerObj == null) return string.Empty;
            string manufacturer = manufacturerObj.ToString();
            if (string.IsNullOrEmpty(manufacturer)) return string.Empty;

            string firstWord = manufacturer.IndexOf(" ") == -1 ? "" : manufacturer.Substring(0, manufacturer.IndexOf(" ")).Trim();
            switch (firstWord)
            {
                case "Fiery":
                    return "KONICA";

                case "GelSprinter":
                case "NRG":
                case "RFG":
                case "SP":
                    return "RICOH";

                // For these first words a second OID is read and searched in order: the four
                // product prefixes win over "ComColor", which wins over text starting with "HP ".
                // Otherwise the first word itself is returned, for example "Linux".
                case "HP":
                case "Linux":
                case "Treck":
                    object hardwareDescriptionObj = SnmpHelper.ReadOID(printer,".1.3.6.1.2.1.25.3.2.1.3.1");
                    if (hardwareDescriptionObj != null && (hardwareDescriptionObj.ToString().Contains("TASKalfa") ||
                        hardwareDescriptionObj.ToString().Contains("FS-") || hardwareDescriptionObj.ToString().Contains("KM-") ||
                        hardwareDescriptionObj.ToString().Contains("ECOSYS"))) return "KYOCERA";
                    else if (hardwareDescriptionObj != null && hardwareDescriptionObj.ToString().Contains("ComColor"))
                        return "RISO";
                    else if (hardwareDescriptionObj != null && hardwareDescriptionObj.ToString().StartsWith("HP "))
                        return "HP";
                    else
                        return firstWord;

                case "InfoPrint":
                    return "Lexmark";

                case "LF":
                    return "OKI";

                default:
                    // A first word holding both ':' and '.' triggers the same second read, used
                    // only for one substring test. Any other value is returned unchanged, so
                    // unknown manufacturers pass through as read.
                    if (firstWord.Contains(":") && firstWord.Contains("."))
                    {
                        hardwareDescriptionObj = SnmpHelper.ReadOID(printer, ".1.3.6.1.2.1.25.3.2.1.3.1");
                        if (hardwareDescriptionObj != null && hardwareDescriptionObj.ToString().Contains("Samsung"))
                            return "Samsung";
                    }
                    return firstWord;
            }
        }

        /// <summary>
        /// Tries the three interface OIDs in order through the manufacturer's printer service and
        /// returns the first valid MAC. If none is valid, it falls back to nbtstat on the name
        /// resolved from the IP.
        /// </summary>
        public static string GetMacAddress(LocalPrinterVO printer)
        {
            AbstractPrinterService printerService = PrinterHelper.GetPrinterService(printer);
            string macAddress = TranslateMACAddressFromMIB(printerService.ReadOIDToByteArray(PrinterHelper.OID_MacAddress_1));
            if (MacOk(macAddress)) return macAddress;

            macAddress = TranslateMACAddressFromMIB(printerService.ReadOIDToByteArray(PrinterHelper.OID_MacAddress_2));
            if (MacOk(macAddress)) return macAddress;

            macAddress = TranslateMACAddressFromMIB(printerService.ReadOIDToByteArray(PrinterHelper.OID_MacAddress_3));
            if (MacOk(macAddress)) return macAddress;

            return GetMacAddressByNbtstat(NetHelper.ResolveDNS(printer.IPAddress));
        }
        /// <summary>
        /// Formats each byte as two uppercase hex digits joined by dashes, so bytes 0A 1B 2C 3D 4E
        /// 5F give "0A-1B-2C-3D-4E-5F". Null bytes give null, which MacOk rejects.
        /// </summary>
        private static string TranslateMACAddressFromMIB(byte[] mibMacValue)
        {
            if (mibMacValue != null)
                return String.Join("-", mibMacValue.Select(c => c.ToString("X2")));
            return null;
        }
        /// <summary>
        /// Null or blank fails at once. An all-zero address is replaced by an empty string before
        /// the pattern test, so it is judged as an empty value rather than as a MAC.
        /// </summary>
        private static bool MacOk(string macAddress)
        {
            if (string.IsNullOrWhiteSpace(macAddress)) return false;
            if (macAddress.CompareTo("00-00-00-00-00-00") == 0) macAddress = "";
            return RegexHelper.IsMatch(macAddress, RegexType.MacAddress);
        }

        /// <summary>
        /// Runs nbtstat -a on the host and takes the first output line that matches the MAC
        /// pattern, returning the trimmed text after its first '='. For example, "MAC Address =
        /// 0A-1B-2C-3D-4E-5F" gives "0A-1B-2C-3D-4E-5F". A line without '=' is returned whole,
        /// because IndexOf gives -1 and the cut starts at 0. Any exception gives "".
        /// </summary>
        private static string GetMacAddressByNbtstat(string ipAddress)
        {
            string retorno = string.Empty;

            try
            {
                // Blank input, or any character other than letters, digits, '.', '-', '_' or ':',
                // returns "" before a process starts, so only host text of that shape reaches the
                // command line.
                if (string.IsNullOrWhiteSpace(ipAddress) || ipAddress.Any(ch => !char.IsLetterOrDigit(ch) && ch != '.' && ch != '-' && ch != '_' && ch != ':'))
                    return "";

                System.Diagnostics.ProcessStartInfo si = new System.Diagnostics.ProcessStartInfo();
                si.FileName = "nbtstat";
                si.RedirectStandardInput = false;
                si.RedirectStandardOutput = true;
                si.Arguments = "-a " + ipAddress;
                si.UseShellExecute = false;
                si.CreateNoWindow = true;
                // The started process is disposed on every path, after it exits.
                using (System.Diagnostics.Process pa = System.Diagnostics.Process.Start(si))
                {
                    // Output is read until a line matches the MAC pattern. If the stream ends
                    // first, ReadLine returns null, the loop stops and the catch returns "".
                    while (retorno != null && !RegexHelper.IsMatch(retorno, RegexType.MacAddress))
                    {
                        retorno = pa.StandardOutput.ReadLine();
                    }
                    pa.WaitForExit();
                    string texto = retorno.Trim();
                    return texto.Substring(texto.IndexOf("=") + 1, texto.Length - (texto.IndexOf("=") + 1)).Trim();
                }
            }
            catch
            {
                return "";
            }
        }

        #region Métodos Estaticos de Consulta/Operação de Impressoras
        /// <summary>
        /// The object name is the manufacturer followed by "PrinterService", and the printer is
        /// passed as the construction argument. The manufacturer text must match a registered name
        /// exactly.
        /// </summary>
        public static AbstractPrinterService GetPrinterService(LocalPrinterVO printer)
        {
            return (AbstractPrinterService)(ApplicationManager.Instance.GetObjectWithArguments(String.Format(PrinterHelper.ObjectNameFormat, printer.Manufacturer, PrinterHelper.PrinterService), printer));
        }

        /// <summary>
        /// Uses the same naming as GetPrinterService with any service name, so
        /// GetObjectName(PrinterService, p) gives the name GetPrinterService resolves.
        /// </summary>
        public static string GetObjectName(string serviceName, LocalPrinterVO printer)
        {
            return String.Format(PrinterHelper.ObjectNameFormat, printer.Manufacturer, serviceName);
        }
        #region Impressoras sem mib de serial number
        /// <summary>
        /// Alguns modelos não tem o serial number implementado no MIB caso isso ocorra eu copio o serial number do banco para manter os dados consistentes
        /// </summary>
        /// <param name="printerInMemory"></param>
        /// <param name="printerInDB"></param>
        public static void VerifySerialNumberForModelsWithoutSerialOnMIB(LocalPrinterVO printerInMemory, LocalPrinterVO printerInDB)
        {
            // The fallback applies only when the device gave no serial, the model is listed as
            // lacking a MIB serial, and the MAC read from the device equals the stored MAC.
            // Otherwise the empty serial is left for the caller to reject.
            if (!(string.IsNullOrEmpty(printerInMemory.SerialNumber) && PrinterHelper.IsPrinterModelWithoutSerialOnMIB(printerInMemory)))
                return;

            if (printerInMemory.MacAddress != printerInDB.MacAddress)
                return;

            printerInMemory.SerialNumber = printerInDB.SerialNumber;
        }

        /// <summary>
        /// An empty found serial keeps the current one only for models that lack a MIB serial; for
        /// every other model it is written, even when empty.
        /// </summary>
        public static void SetPrinterSerialNumber(LocalPrinterVO printer, string foundSerialNumber)
        {
            if (string.IsNullOrEmpty(foundSerialNumber)
                && IsPrinterModelWithoutSerialOnMIB(printer))
                return;

            printer.SerialNumber = foundSerialNumber;
        }

        /// <summary>
        /// A model counts as lacking a MIB serial if the mapping says so, if the manufacturer
        /// matches either of the two literals tested first (the second ignoring case), or if it
        /// appears in the lists below. Manufacturer must be non-null for ToUpper, which runs
        /// whenever the first two tests fail.
        /// </summary>
        public static bool IsPrinterModelWithoutSerialOnMIB(LocalPrinterVO printer)
        {
            if (MappingManager.Instance.IsPrinterModelWithoutSerialOnMIB(printer) || printer.Manufacturer == "Brother" || printer.Manufacturer.ToUpper() == "EPSON")
                return true;

            // Each manufacturer test pairs with its own model list because && binds tighter than
            // ||. Manufacturer names here are compared case-sensitively, so a differently cased
            // name does not match.
            if (printer.Manufacturer == "KONICA" && printer.Model.IsIn("bizhub C6500", "bizhub PRO C6500") ||
                printer.Manufacturer == "Lexmark" && printer.Model.IsIn("T654", "MS610de") ||
                printer.Manufacturer == "HP" && printer.Model.IsIn("Color LaserJet 2600n", "LaserJet 3055", "LaserJet 400 M425dn", "LaserJet 500 colorMFP M570dn", "LaserJet P2035n"
                                                                        , "LaserJet CP 1025nw", "LaserJet M521dn") ||
                printer.Manufacturer == "Canon" && printer.Model.IsIn("iR7105", "iR3030", "iR1023", "iR1025", "MAXIFY MB5310", "MAXIFY MB2010") ||
                printer.Manufacturer == "KYOCERA" && printer.Model.IsIn("FS-1118MFP", "KM-1820") ||
                printer.Manufacturer == "Panasonic" && printer.Model == "KX-MB3030" ||
                printer.Manufacturer == "OKI" && printer.Model.IsIn("MB491", "MB290", "MC362", "C911") ||
                printer.Manufacturer == "RICOH" && printer.Model.IsIn("Aficio MP 7001", "Aficio SP 3500SF", "Aficio SP 3500N", "SP 3300", "SP 310SFN") ||
                printer.Manufacturer == "Samsung" && printer.Model.IsIn("SCX-5835_5935", "SCX-5835_5935X", "SCX-483x 5x3x") ||
                printer.Manufacturer == "Xerox" && printer.Model.IsIn("Color 560", "ColorQube 8570DN", "WorkCentre 7535") ||
                printer.Manufacturer == "EPSON" && printer.Model.IsIn("L355", "L555"))
                return true;

            return false;
        }
        #endregion impressoras sem mib de serial number

        /// <summary>
        /// Only four models of one manufacturer, matched exactly and case-sensitively, make
        /// TestConnection skip SNMP.
        /// </summary>
        public static bool IsPrinterModelWithoutSNMP(LocalPrinterVO printer)
        {
            if (printer.Manufacturer != "Canon") return false;
            if (printer.Model == "MAXIFY MB5310" || printer.Model == "MAXIFY MB2010" || printer.Model == "PRO-100" || printer.Model == "MAXIFY iB4010")
                return true;
            return false;
        }

        /// <summary>
        /// These device tests return false for a null device, manufacturer or model, and compare
        /// the manufacturer ignoring case. The first two also ignore case in the model prefix,
        /// while the four MAXIFY tests below match the prefix case-sensitively.
        /// </summary>
        public static bool IsPanasonicScanner(LocalPrinterVO device)
        {
            if (device != null && device.Manufacturer != null && device.Manufacturer.ToLower() == "panasonic" && device.Model != null)
                return device.Model.ToLower().StartsWith("kv-s");

            return false;
        }

        public static bool IsKodakScanner(LocalPrinterVO device)
        {
            if (device != null && device.Manufacturer != null && device.Manufacturer.ToLower() == "kodak" && device.Model != null)
                return device.Model.ToLower().StartsWith("i2");

            return false;
        }

        public static bool IsCanonMB2110(LocalPrinterVO device)
        {
            if (device != null && device.Manufacturer != null && device.Manufacturer.ToLower() == "canon" && device.Model != null)
                return device.Model.StartsWith("MAXIFY MB2110");

            return false;
        }

        public static bool IsCanonMB5110(LocalPrinterVO device)
        {
            if (device != null && device.Manufacturer != null && device.Manufacturer.ToLower() == "canon" && device.Model != null)
                return device.Model.StartsWith("MAXIFY MB5110");

            return false;
        }

        public static bool IsCanonMB5410(LocalPrinterVO device)
        {
            if (device != null && device.Manufacturer != null && device.Manufacturer.ToLower() == "canon" && device.Model != null)
                return device.Model.StartsWith("MAXIFY MB5410");

            return false;
        }

        public static bool IsCanonMB2710(LocalPrinterVO device)
        {
            if (device != null && device.Manufacturer != null && device.Manufacturer.ToLower() == "canon" && device.Model != null)
                return device.Model.StartsWith("MAXIFY MB2710");

            return false;
        }

        /// <summary>
        /// Unlike the tests above, manufacturer and model must both match exactly.
        /// </summary>
        public static bool IsPlustekPS456UScanner(LocalPrinterVO device)
        {
            if (device != null && device.Manufacturer == "Plustek")
                return device.Model == "SmartOffice PS456U";

            return false;
        }

        /// <summary>
        /// USB alerts are refused for the two scanner types and for the listed models. A null
        /// printer or missing names fall through to true. Models of the last manufacturer match by
        /// substring, so a model text "xm401dn" contains "m401" and is refused.
        /// </summary>
        public static bool AllowGetUSBAlertsForThisPrinterModel(LocalPrinterVO printer)
        {
            if (IsPlustekPS456UScanner(printer) || IsPanasonicScanner(printer))
                return false;

            if (printer != null && !string.IsNullOrEmpty(printer.Manufacturer) && !string.IsNullOrEmpty(printer.Model))
            {
                var manufacturer = printer.Manufacturer.ToLower();
                var model = printer.Model.ToLower();
                if ((manufacturer == "brother" && model == "dcp-8112dn")
                    || (manufacturer == "lexmark" && model == "mx711")
                    || (manufacturer == "epson" && model.IsIn("l365", "l375", "l220"))
                    || (manufacturer == "hp" && (model.Contains("276") || model.Contains("1025") || model.Contains("1102")
                                                || model.Contains("1319") || model.Contains("m401") || model.Contains("m425")
                                                || model.Contains("p3010") || model.Contains("p3015"))))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Strips extra words with ordered, case-sensitive replacements, then trims. Longer forms
        /// go before shorter ones, e.g. " Professional" before " Pro". For example, "Model Pro 40
        /// series" loses " series" and then " Pro", giving "Model 40". Null or empty input is
        /// returned unchanged.
        /// </summary>
        public static string RemovePrinterModelExtraNames(string fullModelName)
        {
            if (string.IsNullOrEmpty(fullModelName))
                return fullModelName;

            return fullModelName.Replace(" series", "").Replace(" Series", "").Replace("series", "").Replace("Series", "")
                                .Replace(" MFP", "").Replace(" MINOLTA", "").Replace("MINOLTA", "").Replace(" Minolta", "").Replace("Minolta", "")
                                .Replace(" professional", "").Replace(" Professional", "").Replace("Professional", "").Replace(" Pro", "").Replace(" pro", "")
                                .Replace(" Wide Format All-in-One", "").Replace(" Wide Format e-All-in-One", "").Replace(" Wide Format ePrinter", "")
                                .Replace(" All-in-One", "").Replace("PostScript", "")
                                .Replace("(36'' sized)", "").Replace("(36\" sized)", "").Replace(" 36in", "")
                                .Replace(" Printer", "").Replace(" Enterprise", "").Replace(" v1 Multifunction System", "").Replace(" Copier-Printer", "")
                                .Replace(" e-All-in-One", "").Replace(" flow", "").Replace("flow", "").Replace(" 24-in", "")
                                .Replace(" ePrinter", "")
                                .Trim();
        }

        /// <summary>
        /// Cuts the name at whichever of ',' or ';' comes first, so "M400,PCL;x" gives "M400". A
        /// name with neither is returned as is, and null input throws.
        /// </summary>
        public static string RemoveStringsAfterTheCommaOrSemicolonOfModelName(string modelName)
        {
            var startCommaPosition = modelName.IndexOf(",");
            var startSemiCommaPosition = modelName.IndexOf(";");

            if (startCommaPosition > -1 || startSemiCommaPosition > -1)
            {
                var posToCut = startCommaPosition;
                if (startCommaPosition == -1 || (startSemiCommaPosition != -1 && (startSemiCommaPosition < startCommaPosition)))
                    posToCut = startSemiCommaPosition;

                return modelName.Substring(0, posToCut);
            }

            return modelName;
        }

        /// <summary>
        /// Returns true only when the manufacturer starts the model name, ignoring case.
        /// manufacturerIndex still reports a match found later, or -1. A blank manufacturer always
        /// gives false and -1.
        /// </summary>
        public static bool IsTheNameOfManufacturerIncludedAtFirstOfTheModelName(string modelName, string manufacturerName, out int manufacturerIndex)
        {
            if (string.IsNullOrWhiteSpace(manufacturerName))
            {
                manufacturerIndex = -1;
                return false;
            }

            manufacturerIndex = modelName.ToLower().IndexOf(manufacturerName.ToLower());
            return manufacturerIndex == 0;
        }

        /// <summary>
        /// Drops everything up to the end of the manufacturer name plus one following space; a
        /// negative index returns the whole name. For example, index 0 for "Abc Model" with "Abc"
        /// returns "Model".
        /// </summary>
        public static string RemovePrinterManufacturerNameInModelName(string modelName, string manufacturerName, int manufacturerIndex)
        {
            if (manufacturerIndex > -1)
            {
                manufacturerIndex += (manufacturerName.Length);
                if (manufacturerIndex < modelName.Length && modelName.Substring(manufacturerIndex, 1) == " ")
                    // Remove também o espaço, quando existir
                    manufacturerIndex++;
            }
            else manufacturerIndex = 0;

            return modelName.Substring(manufacturerIndex);
        }

        /// <summary>
        /// Cuts at ',' or ';', removes the manufacturer from the start as often as it repeats, then
        /// strips extra words. With "Abc": "Abc ABC Model Pro, v2" becomes "Abc ABC Model Pro",
        /// then "Model Pro" after two passes, then "Model". The loop ends because each pass removes
        /// the non-blank manufacturer name.
        /// </summary>
        public static string CleanModelName(string modelName, string manufacturerName)
        {
            var result = RemoveStringsAfterTheCommaOrSemicolonOfModelName(modelName);
            int manufacturerIndex;
            while (IsTheNameOfManufacturerIncludedAtFirstOfTheModelName(result, manufacturerName, out manufacturerIndex))
                result = RemovePrinterManufacturerNameInModelName(result, manufacturerName, manufacturerIndex);

            return RemovePrinterModelExtraNames(result);
        }

        /// <summary>
        /// Comando SNMP para Leitura do Serial Number código SCID
        /// A leitura deste comando terá o valor similar a: @BDC_ST2@UH61Y0020.
        /// O padrão deste atributo é  @BDC_ST2  &lt;id da comunidade SNMP&gt; &lt;Serial Number&gt;
        /// </summary>
        public static string GetSerialNumberFromEPSONBdcSt2String(string epsonBdbSt2)
        {
            try
            {
                // Accepts only text starting with "@BDC ST2". Line breaks are removed, the part
                // after the last '@' is trimmed and cleaned by ClearSerialNumber, and the result
                // is kept only at 4 to 19 characters. For example, "@BDC ST2@ XY1234\r\n" gives
                // "XY1234". Any other input, or an exception, returns "".
                if (!string.IsNullOrEmpty(epsonBdbSt2))
                {
                    if (epsonBdbSt2.StartsWith("@BDC ST2"))
                    {
                        epsonBdbSt2 = epsonBdbSt2.Replace("\r", "").Replace("\n", "");
                        var serialNumberWithTrouble = epsonBdbSt2.Substring(epsonBdbSt2.LastIndexOf("@") + 1).Trim();
                        var result = ClearSerialNumber(serialNumberWithTrouble);
                        if (result.Length < 20)
                        {
                            if (result.Length > 3)
                                return result;
                        }
                    }
                }
            }
            catch
            { }

            return string.Empty;
        }

        /// <summary>
        /// Comando SNMP para Leitura do Contador Total código PRINTCOUNTERS com retorno em bytes denominado printCounterBytes
        /// Código referência para conversão de bytes para decimal long printerCounterLong
        /// </summary>
        /// <returns>o contador de page counters caso o cálculo tenha execução OK</returns>
        public static long GetEPSONCounterFromBdcSt2Bytes(byte[] bdcSt2Bytes)
        {
            try
            {
                // Scans for eight consecutive 255 bytes, then reads three 4-byte groups after
                // them. Each group is joined highest-index byte first before Helper.HexToDecimal,
                // so bytes 12 34 56 78 (hex) join as "78563412". The three values are summed. A
                // missing marker, null input or a read past the end reaches the catch and returns
                // 0.
                int position = 0;

                for (int i = 0; i < bdcSt2Bytes.Length; i++)
                {
                    if (bdcSt2Bytes[i] == 255 && bdcSt2Bytes[i + 1] == 255 && bdcSt2Bytes[i + 2] == 255 && bdcSt2Bytes[i + 3] == 255 &&
                        bdcSt2Bytes[i + 4] == 255 && bdcSt2Bytes[i + 5] == 255 && bdcSt2Bytes[i + 6] == 255 && bdcSt2Bytes[i + 7] == 255)
                    {
                        position = i + 8;
                        break;
                    }
                }
                if (position > 0)
                {
                    // Converter os 4 registradores com pontos de referência para obter os valores dos counters
                    // https://en.wikipedia.org/wiki/Latin1
                    long value = Helper.HexToDecimal(Helper.DecimalToHex(bdcSt2Bytes[position + 3]) +
                                                     Helper.DecimalToHex(bdcSt2Bytes[position + 2]) +
                                                     Helper.DecimalToHex(bdcSt2Bytes[position + 1]) +
                                                     Helper.DecimalToHex(bdcSt2Bytes[position + 0]));

                    long value2 = Helper.HexToDecimal(Helper.DecimalToHex(bdcSt2Bytes[position + 7]) +
                                                      Helper.DecimalToHex(bdcSt2Bytes[position + 6]) +
                                                      Helper.DecimalToHex(bdcSt2Bytes[position + 5]) +
                                                      Helper.DecimalToHex(bdcSt2Bytes[position + 4]));

                    long value3 = Helper.HexToDecimal(Helper.DecimalToHex(bdcSt2Bytes[position + 11]) +
                                                      Helper.DecimalToHex(bdcSt2Bytes[position + 10]) +
                                                      Helper.DecimalToHex(bdcSt2Bytes[position + 9]) +
                                                      Helper.DecimalToHex(bdcSt2Bytes[position + 8]));

                    var result = value + value3 + value2;

                    return result;
                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Applies only to automatically detected printers with a non-default Type that are
        /// unmonitored and whose homologation flag is explicitly false; a null flag is skipped. If
        /// the printer now passes PrinterIsApproved, it is switched to monitored and homologated,
        /// saved, and true is returned.
        /// </summary>
        public static bool MonitorIfThePrinterWasNotHomologatedAndNowIts(LocalPrinterVO printer)
        {
            if (printer.DetectionType == PrinterDetectionType.AutomaticallyDetected && printer.Type != default(PrinterType)
                && printer.IsHomologated != null && printer.Monitored == false)
            {
                if (printer.IsHomologated == false)
                {
                    if (PrinterIsApproved(printer))
                    {
                        printer.Monitored = true;
                        printer.IsHomologated = true;
                        _LocalAdminServiceProperty.SavePrinter(printer);

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// USB printers always pass. Otherwise both names must be non-blank before the mapping
        /// checks run, and the manufacturer check can rewrite printer.Manufacturer through ref.
        /// </summary>
        public static bool PrinterIsApproved(LocalPrinterVO printer)
        {
            if (printer.Type == PrinterType.USB) return true;
            return !string.IsNullOrWhiteSpace(printer.Manufacturer) && !string.IsNullOrWhiteSpace(printer.Model)
                && MappingManager.Instance.ManufacturerIsApproved(ref printer.Manufacturer) && MappingManager.Instance.PrinterModelIsApproved(printer);
        }
        /// <summary>
        /// Starts at the first digit, uppercase letter or hyphen and copies characters while their
        /// uppercase form is in _validSerialNumberChars, keeping the original case. For example, "
        /// ab12-C3 x" starts at '1', because IndexOfAny skips lowercase letters, and stops at the
        /// space, giving "12-C3". Results made only of X or only of 0, the words null, blank or
        /// default, text starting with the tested prefix, or anything shorter than 4 become "".
        /// </summary>
        public static string ClearSerialNumber(string serialNumberDirty)
        {
            if (string.IsNullOrEmpty(serialNumberDirty)) return serialNumberDirty;

            var serialNumber = "";
            var startPosition = serialNumberDirty.IndexOfAny(_validSerialNumberChars.ToCharArray());
            if (startPosition < 0)
                startPosition = 0;
            for (int i = startPosition; i < serialNumberDirty.Length && _validSerialNumberChars.LastIndexOf(serialNumberDirty.ToUpper().Substring(i, 1)) >= 0; i++)
            {
                serialNumber += serialNumberDirty.Substring(i, 1);
            }
            if (serialNumber.Replace("X", "") == string.Empty || serialNumber.Replace("0", "") == string.Empty || serialNumber.ToLower() == "null" || serialNumber.ToLower() == "blank"
                || serialNumber.ToLower() == "default" || serialNumber.ToUpper().StartsWith("EPSON") || serialNumber.Length < 4)
                return string.Empty;
            else
                return serialNumber;
        }

        /// <summary>
        /// Returns the first listed printer whose MAC equals printer's, compared case-sensitively.
        /// Returns null when none match or when printer has no MAC.
        /// </summary>
        public static LocalPrinterVO FindPrinterWithDuplicatedMacAddress(LocalPrinterVO printer, List<LocalPrinterVO> printers)
        {
            LocalPrinterVO dbPrinter = null;

            if (printer.MacAddress != null)
                dbPrinter = printers.Find(p => p.MacAddress != null && p.MacAddress.Equals(printer.MacAddress));

            return dbPrinter;
        }

        /// <summary>
        /// Every listed printer must have a non-null MacAddress, because Equals is called on it.
        /// </summary>
        public static bool IsThereAnyPrinterWithSameMacAddress(LocalPrinterVO printer, List<LocalPrinterVO> printers)
        {
            return printers.Any(p => p.MacAddress.Equals(printer.MacAddress));
        }

        /// <summary>
        /// True only when the stored printer is a network printer, its IP differs from the new one,
        /// and the stored IP is itself well formed.
        /// </summary>
        public static bool IsSamePrinterWithDifferentIP(LocalPrinterVO dbPrinter, LocalPrinterVO printer)
        {
            if (dbPrinter.Type == PrinterType.Network && dbPrinter.IPAddress != printer.IPAddress)
                return NetHelper.IsValidIPFormat(dbPrinter.IPAddress);
            return false;
        }

        /// <summary>
        /// Moves the stored printer to the new IP and saves it at once.
        /// </summary>
        public static void UpdatePrinterWithDifferentIP(LocalPrinterVO dbPrinter, LocalPrinterVO printer)
        {
            dbPrinter.IPAddress = printer.IPAddress;
            _LocalAdminServiceProperty.SavePrinter(dbPrinter);
        }

        /// <summary>
        /// Só altera o SN da EPSON se o dono dele é EPSON também. Isso porque a EPSON usa o mesmo HardwareID em Canon, Lexmark e algumas Brothers.
        /// </summary>
        public static void DealWithEpsonPrinter(LocalPrinterVO printer, List<LocalPrinterVO> dbPrinters, List<Action> ifMethods, List<Action> elseMethods)
        {
            // If the found printer's MAC is already stored, a stored serial starting with the
            // tested prefix is replaced by the found serial and ifMethods run in list order;
            // otherwise elseMethods run. The serial change is made only in memory here.
            if (IsThereAnyPrinterWithSameMacAddress(printer, dbPrinters))
            {
                LocalPrinterVO dbPrinter = PrinterHelper.FindPrinterWithDuplicatedMacAddress(printer, dbPrinters);
                if (dbPrinter.SerialNumber.ToUpper().StartsWith("EPSON"))
                    dbPrinter.SerialNumber = printer.SerialNumber;

                ifMethods.ForEach(method => method.Invoke());
            }
            else
                elseMethods.ForEach(method => method.Invoke());
        }

        public static void SaveNewPrinterInAddress(LocalPrinterVO printerInAddress, log4net.ILog log)
        {
            // The single | evaluates both the MAC query and the serial query before deciding. If
            // either finds a match the device is only logged; otherwise it is stored as a new
            // network printer with its SNMP credentials.
            if (_LocalAdminServiceProperty.IsThereAPrinterWithTheSameMacAddress(printerInAddress) |
                _LocalAdminServiceProperty.IsThereAPrinterWithTheSameSerialNumber(printerInAddress))
                log.InfoFormat("Impressora {0} encontrada no Endereço de IP {2} já estava salva no banco de dados.",
                            printerInAddress.FullName, printerInAddress.SerialNumber, printerInAddress.IPAddress);
            else
                NetClientGeneralProcessor.SaveNewPrinterFoundOnNetwork(printerInAddress, printerInAddress.SnmpCredential);
        }

        /// <summary>
        /// True only when the stored serial contains dots and equals the found serial once they are
        /// removed, so "AB.12.34" matches "AB1234". Serials without dots return false even when
        /// identical, so callers test plain equality separately.
        /// </summary>
        public static bool CheckIfIsSameSerialNumber(string printerInDbSerialNumber, string printerInAddressSerialNumber)
        {
            if (printerInDbSerialNumber.Contains("."))
                return printerInDbSerialNumber.Replace(".", "") == printerInAddressSerialNumber;

            return false;
        }

        /// <summary>
        /// Matches a stored printer by exact serial or by the dotted form, returning the first
        /// match or null.
        /// </summary>
        public static LocalPrinterVO FindPrinterInCurrentPrinters(List<LocalPrinterVO> printersInDb, LocalPrinterVO foundPrinter)
        {
            return printersInDb.Find(printer => printer.SerialNumber == foundPrinter.SerialNumber
                                     || PrinterHelper.CheckIfIsSameSerialNumber(printer.SerialNumber, foundPrinter.SerialNumber));
        }
        /// <summary>
        /// True only when the found manufacturer matches the literal in any case and one of two
        /// conditions holds. Either the MAC is unchanged and the stored serial starts with the
        /// tested prefix, or a service is given and CheckIfRemovePrinterOrUpdateSerial accepts the
        /// change. MacAddress and SerialNumber must be non-null on both objects.
        /// </summary>
        public static bool CheckIfIsNecessaryUpdateSerialNumberEPSON(ILocalAdminService localAdminServiceProperty, LocalPrinterVO printerInDB, LocalPrinterVO printerInAddress)
        {
            return printerInAddress.Manufacturer.ToUpper().Equals("EPSON") &&
                  (printerInDB.MacAddress.Equals(printerInAddress.MacAddress) && printerInDB.SerialNumber.ToUpper().StartsWith("EPSON") ||
                  (localAdminServiceProperty != null && CheckIfRemovePrinterOrUpdateSerial(localAdminServiceProperty, printerInDB, printerInAddress)));
        }

        /// <summary>
        /// In effect this acts when the stored serial is longer than 10 characters and the found
        /// serial equals its first 10. For example, stored "ABCDEFGHIJKL" and found "ABCDEFGHIJ"
        /// qualify, so the stored object takes the short serial and the duplicate check decides the
        /// result. printerInDB is changed in memory even when false is returned.
        /// </summary>
        public static bool CheckIfRemovePrinterOrUpdateSerial(ILocalAdminService localAdminServiceProperty, LocalPrinterVO printerInDB, LocalPrinterVO printerInAddress)
        {
            if(!(printerInAddress.SerialNumber.Length > 10 && printerInDB.SerialNumber == printerInAddress.SerialNumber.Substring(0,10)) &&
                    (printerInDB.SerialNumber.Length > 10 && printerInAddress.SerialNumber == printerInDB.SerialNumber.Substring(0, 10)))
            {
                printerInDB.SerialNumber = printerInAddress.SerialNumber;
                return PrinterHelper.RemovePrinterDuplicatedSerialNumber(localAdminServiceProperty, printerInDB);
            }
            return false;
        }

        /// <summary>
        /// Returns true when the admin service finds no printer with the same serial, letting the
        /// caller keep the updated serial. Otherwise it removes the printer record and returns
        /// false.
        /// </summary>
        public static bool RemovePrinterDuplicatedSerialNumber(ILocalAdminService localAdminServiceProperty, LocalPrinterVO printer)
        {
            if (!localAdminServiceProperty.IsThereAPrinterWithTheSameSerialNumber(printer))
                return true;

            localAdminServiceProperty.RemovePrinter(printer);
            return false;
        }

        /// <summary>
        /// Uses the given service, or resolves the manufacturer's PrinterService by name, then
        /// reads counters and supplies with a null argument.
        /// </summary>
        public static void RefreshPrinterCounters(LocalPrinterVO printer, IGetInfoPrintService getInfoPrintService = null)
        {
            if (getInfoPrintService == null)
                getInfoPrintService = (IGetInfoPrintService)ApplicationManager.Instance.GetObjectWithArguments(
                                    GetObjectName(PrinterService, printer), printer);

            getInfoPrintService.GetCountersAndSupplies(null);
        }

        /// <summary>
        /// With a configuration, a new printer qualifies only once the first printer search has
        /// completed and if it is homologated; without one, homologation alone decides. A
        /// qualifying printer must also have at least one counter after the refresh, which queries
        /// the device.
        /// </summary>
        public static bool CanTheNewPrinterFoundOnNetworkBeMonitored(GeneralConfigVO generalConfig, bool isNewPrinterHomologated,
                                                                     LocalPrinterVO newPrinter, IGetInfoPrintService getInfoPrintService = null)
        {
            var canMonitorNewPrinter = false;

            if (generalConfig != null)
            {
                if (generalConfig.PrintersFirstSearchCompleted && isNewPrinterHomologated)
                    canMonitorNewPrinter = true;
            }
            else canMonitorNewPrinter = isNewPrinterHomologated;

            if (canMonitorNewPrinter)
            {
                PrinterHelper.RefreshPrinterCounters(newPrinter, getInfoPrintService);
                if (newPrinter.Counters.Count > 0)
                    return true;
            }
            return false;
        }

        #endregion

        #endregion

        #region Campos
        /// <summary>
        /// Digits, uppercase letters and hyphen. ClearSerialNumber searches this set with
        /// IndexOfAny on the raw text and with LastIndexOf on uppercased characters.
        /// </summary>
        private static string _validSerialNumberChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-";
        #endregion Campos
    }
}
