#region

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using log4net;
using Spring.Context;

#endregion

namespace teste
{
    public class NetClientGeneralProcessor
    {
        #region Attributes

        private static Thread _generalCheckThread;
        private static Thread _findNewPrintersThread;
        private static object _lockPrintersList = new object();
        private static GeneralConfigVO _generalConfig;
        private static ILocalAdminService _localAdminService = (ILocalAdminService)ApplicationManager.Instance.GetObject(ApplicationManager.LocalAdminService);
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.NetClientService);
        private static DateTime _lastSearchPrinters;
        private static DateTime _lastSearchUSBPrinters;
        private static DateTime _lastTreatFails;
        public static int CommunicationStopToleranceBusinessHours = 24;
        public static int ToleranceMinutesForCommunication = 5;
        public static int NormalTimeResponse = 15000;
        private static List<LocalPrinterVO> _printersToMonitor = new List<LocalPrinterVO>();
        private static List<LocalPrinterVO> _printersWithFail = new List<LocalPrinterVO>();
        #endregion

        #region Properties

        public static object LockPrintersList
        {
            get { return _lockPrintersList; }
        }

        public static List<LocalPrinterVO> PrintersToMonitor
        {
            get { return _printersToMonitor; }
        }

        public static bool ExistsPrintersToMonitor
        {
            get { return _printersToMonitor.Count > 0; }
        }
        
        public static List<LocalPrinterVO> PrintersWithFail
        {
            get { return _printersWithFail; }
        }
        
        public static GeneralConfigVO GeneralConfig
        {
            get { return _generalConfig; }
        }

        #endregion

        /// <summary>
        ///     Method that starts the creation of print log files and the auto update.
        /// </summary>
        public static void Start()
        {
            LoadSettings();

            // Inicia thread de checagem geral do serviço
            _generalCheckThread = new Thread(GeneralCheck) { Name = "TGC" };
            _generalCheckThread.Start();

            // Inicia thread de busca de novas impressoras
            _findNewPrintersThread = new Thread(FindNewPrinters) { Name = "TSP" };
            _findNewPrintersThread.Start();

            // Inicia thread de controle de leitura de contadores e envio
            GetCountersProcessor.Start();

            // Inicia thread de controle de leitura de alertas e insumos e envio
            GetAlertsProcessor.Start();
        }

        #region Methods

        /// <summary>
        ///     Método que carrega as configurações gerais e as impressoras para monitoramento.
        /// </summary>
        private static void LoadSettings()
        {
            // Carrega dados de conexão à base de dados
            _log.Info("Carregando configurações da base...");

            // Keeps retrying every 10 s until the configuration and printers load, so Start blocks
            // until the database can be reached.
            while (true)
            {
                try
                {
                    _log.Info("Carregando configurações gerais...");

                    _generalConfig = (GeneralConfigVO)_localAdminService.FindInUseConfigurationByType(ConfigType.General);

                    _log.Info("Carregando impressoras para monitoramento...");
                    var printers = _localAdminService.FindAllPrinters();

                    // Printers with no homologation state yet get one and are saved, so this runs
                    // only once per printer.
                    foreach(var printer in printers.FindAll(p => !p.IsHomologated.HasValue))
                    {
                        // todas impressoras USB serão consideradas homologadas inicialmente
                        printer.IsHomologated = printer.Type == PrinterType.USB || PrinterHelper.PrinterIsApproved(printer);
                        _localAdminService.SavePrinter(printer);
                    }
                    
                    _printersToMonitor = printers.FindAll(printer => printer.Monitored);


                    if (_printersToMonitor.Count == 0)
                    {
                        _log.Info("Não há impressoras configuradas para monitoramento!");
                        // When no printers are monitored, the method returns without the approval
                        // pass, and the service still starts. Printers marked monitored later are
                        // picked up by CheckForUpdates.
                        return;
                    }

                    _log.InfoFormat("Há {0} impressoras com o monitoramento ativado", _printersToMonitor.Count);
                    _printersToMonitor.ForEach(printer => MappingManager.Instance.PrinterModelIsApproved(printer));
                    break;
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Erro no carregamento de configurações da base, será feita uma nova tentativa. Detalhes: {0}", e.GetDetailedMessage());
                    Thread.Sleep(10000);
                }
            }
        }

        /// <summary>
        ///     This method is responsible for find new printers in network and/or find the connected USB printers.
        /// </summary>
        private static void FindNewPrinters()
        {
            while (NetClientServiceManager.IsRunning)
            {
                try
                {
                    // Keeps the flag's current value so that reloading the configuration below
                    // does not lose it. It becomes true once a USB search has run.
                    var eraSetadoUsbPrintersFirstSearchCompleted = _generalConfig.USBPrintersFirstSearchCompleted;
                   
                    // Encontra impressoras na rede
                    if (_generalConfig.SearchNewPrinters)
                    {
                        FindNetworkPrinters();

                        // The USB search runs on the first cycle, and after that only if the
                        // configuration asks to keep searching until printers are found.
                        if (!_generalConfig.USBPrintersFirstSearchCompleted || _generalConfig.SearchUSBPrintersUntilFindAndStartMonitoring)
                        {
                            FindUSBPrinters();
                            eraSetadoUsbPrintersFirstSearchCompleted = true;

                        }

                        //Atualiza para o próximo ciclo de busca
                        _generalConfig = (GeneralConfigVO)_localAdminService.FindInUseConfigurationByType(ConfigType.General);
                        _generalConfig.PrintersFirstSearchCompleted = true;
                        _generalConfig.USBPrintersFirstSearchCompleted = eraSetadoUsbPrintersFirstSearchCompleted;
                        _localAdminService.SaveConfiguration(_generalConfig);
                    }
                }
                catch (Exception e)
                {
                    _log.ErrorFormat("Erro na execução da busca de impressoras. Detalhes: {0}", e.GetDetailedMessage());
                }

                // Aguarda 1 minuto para realizar nova verificação de buscas
                Thread.Sleep(60 * 1000);
            }
        }

        /// <summary>
        ///     Método que trata as falhas de comunicação, verifica mudanças de configuração e cria os arquivos de log
        /// </summary>
        private static void GeneralCheck()
        {
            while (NetClientServiceManager.IsRunning)
            {
                try
                {
                    TreatCommunicationFail();
                    CheckForUpdates();
                    CreatePrintLogFile();
                }
                catch (Exception e)
                {
                    _log.FatalFormat("Erro na execução do Net Client Service. Detalhes: {0}", e.GetDetailedMessage());
                }

                // Aguarda 1 minuto para realizar nova verificação
                Thread.Sleep(60 * 1000);
            }
        }

        private static void CheckForUpdates()
        {
            try
            {
                var configDB = (GeneralConfigVO)_localAdminService.FindInUseConfigurationByType(ConfigType.General);

                // Configurations are compared by ID. When the in-use configuration in the database
                // is different, the in-memory one is replaced as a whole.
                if (_generalConfig.ConfigurationID != configDB.ConfigurationID)
                {
                    _log.InfoFormat("A configuração geral realizada no dia {0} foi modificada. Assumindo a nova configuração com data de {1}", _generalConfig.CreateDate, configDB.CreateDate);
                    _generalConfig = configDB;
                }

                // The whole in-memory sync runs under the list lock, so the other threads never
                // see the lists half updated.
                lock (_lockPrintersList)
                {
                    // Obtem somente impressoras que estão monitoradas no banco
                    var printersInDB = _localAdminService.FindAllPrinters().FindAll(printer => printer.Monitored);

                    printersInDB.ForEach(printerInDB =>
                        {
                            // Obtem a impressora no dicionário para atualizar a mesma com o valor que está no banco
                            var printer = _printersToMonitor.Find(p => p.PrinterID == printerInDB.PrinterID) ?? _printersWithFail.Find(p => p.PrinterID == printerInDB.PrinterID);

                            if (printer != null)
                            {
                                if (printer.IPAddress != printerInDB.IPAddress)
                                {
                                    _log.InfoFormat("A impressora {0} teve o endereço IP alterado no banco de dados. Assumindo o novo IP: ({1})", printer.FullName, printerInDB.IPAddress);
                                    UpdateIPAddress(printer.PrinterID, printerInDB.IPAddress);
                                }

                                if (printer.SerialNumber != printerInDB.SerialNumber)
                                {
                                    _log.InfoFormat("A impressora {0} teve o serialnumber alterado no banco de dados. Assumindo o novo serialnumber: ({1})", printer.FullName, printerInDB.SerialNumber);
                                    UpdateSerialNumber(printer.PrinterID, printerInDB.SerialNumber);
                                }
                            }
                        });

                    // Obtem os ids de impressora para remoção das que tiverem no dicionário mas que estão desmonitoradas no banco
                    var printersRefIDs = printersInDB.Select(printer => printer.PrinterID).ToList();

                    // Remove impressoras do dicionário que estão desmonitoradas no banco
                    _printersToMonitor.RemoveAll(printer => !printersRefIDs.Contains(printer.PrinterID));
                    _printersWithFail.RemoveAll(printer => !printersRefIDs.Contains(printer.PrinterID));

                    // Remove impressoras do banco que já estão no dicionário para não duplicar
                    printersRefIDs = _printersToMonitor.Select(printer => printer.PrinterID).ToList();
                    printersInDB.RemoveAll(printer => printersRefIDs.Contains(printer.PrinterID));

                    printersRefIDs = _printersWithFail.Select(printer => printer.PrinterID).ToList();
                    printersInDB.RemoveAll(printer => printersRefIDs.Contains(printer.PrinterID));


                    // Remove impressoras que não são homologadas ou não tem modelo cadastrado em XML para mapeamento
                    printersInDB.RemoveAll(printer =>
                     {
                     if( printer.Type == PrinterType.Network ) {
                       return !MappingManager.Instance.PrinterModelIsApproved(printer);
                     }
                        return false;
                     });
                    
                     // Leaves only the lambda-free path of the lock block. The lock is still
                     // released because lock expands to try/finally.
                     if (printersInDB.Count <= 0) return;

                    printersInDB.ForEach(printer => 
                    {
                        // This approval call is repeated for each printer being added, the same
                        // call LoadSettings makes for every monitored printer. Its result is not
                        // used here.
                        MappingManager.Instance.PrinterModelIsApproved(printer);
                        _log.InfoFormat("Adicionando a impressora {0} em memória para monitoramento.", printer.FullName);
                        _printersToMonitor.Add(printer);
                        // New printers are queued for reading counters right away, so they do not
                        // wait for a later cycle.
                        GetCountersProcessor.Enqueue(printer);
                    });
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Ocorreu um erro verificando as configurações gerais do sistema. Detalhes: {0}", e.GetDetailedMessage());
            }
        }

        private static void CreatePrintLogFile()
        {
            try
            {
                PLogFileVO pLogFile = new PLogFileVO();

                var product = new ProductLog
                {
                    CompanyID = _generalConfig.CompanyKey,
                    CreateDate = DateTime.Now,
                    ProductName = "NetClientService",
                    ProductVersion = ZalvoLinRegistry.Instance.NetClientServiceVersion
                };

                pLogFile.InstallationPointKey = ZalvoLinRegistry.Instance.InstallationPointClient;
                pLogFile.Product = product;

                lock (_lockPrintersList)
                {
                    // SetAlertsToSent is called on every printer, including those that end up not
                    // selected. The filter keeps only printers that have something to report.
                    pLogFile.Printers.AddRange(_printersToMonitor.FindAll(printer =>
                    {
                        PrinterMIBHelper.SetAlertsToSent(printer);
                        PrinterUSBHelper.SetAlertsToSent(printer);
                        return NeedSendToServer(printer);
                    }));
                    pLogFile.Printers.AddRange(_printersWithFail.FindAll(printer =>
                    {
                        PrinterMIBHelper.SetAlertsToSent(printer);
                        PrinterUSBHelper.SetAlertsToSent(printer);
                        return NeedSendToServer(printer);
                    }));
                    // Alerts are saved for both whole lists, not only for the printers written to
                    // the file.
                    _localAdminService.UpdateAlerts(_printersToMonitor);
                    _localAdminService.UpdateAlerts(_printersWithFail);
                }

                // Counters and pending data are cleared only when the file was actually written.
                // If writing fails, they are kept for the next cycle.
                if (pLogFile.Printers.Count > 0 && Helper.WritePrintLogFile(_log, pLogFile, _generalConfig.LinkServiceAddress))
                {
                    _localAdminService.SetAllSuppliesSent(pLogFile.Printers);
                    // Only the printers written to the file are reset. A printer that was still
                    // processing counters, and so was left out of the file, keeps its pending data.
                    ResetCountersAndSupplies(pLogFile.Printers);
                    ResetDataToSent(pLogFile.Printers);
                }
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Erro criando arquivo plog. Detalhes: {0}", e.GetDetailedMessage());
            }
        }

        private static bool NeedSendToServer(LocalPrinterVO printer)
        {
            // A printer in the middle of a counter read is skipped, so its counters are not sent
            // half collected.
            if (printer.IsProcessingCounters)
                return false;

            if (printer.Counters.Count <= 0 && printer.MIBAlertsToSent.Count <= 0 && printer.USBAlertsToSent.Count <= 0 && printer.SuppliesToSent.Count <= 0)
                return false;
            return true;
        }

        private static void FindUSBPrinters()
        {
            // TotalHours is compared with SearchPrintersInterval, so the interval is in hours. The
            // default MinValue of _lastSearchUSBPrinters lets the first search through.
            if (DateTime.Now.Subtract(_lastSearchUSBPrinters).TotalHours <= _generalConfig.SearchPrintersInterval)
                return;

            _log.Info("Iniciando a busca de impressoras USB...");

            List<LocalPrinterVO> newPrinters = new List<LocalPrinterVO>();
            List<LocalPrinterVO> possibleUsbPrintersToHomologate;
            List<LocalPrinterVO> currentPrinters = _localAdminService.FindAllPrinters();
            List<LocalPrinterVO> foundPrinters = USBPrintersManager.GetUsbPrinters(currentPrinters, out possibleUsbPrintersToHomologate);
            
            Action<LocalPrinterVO> printerAction = foundPrinter =>
            {
                if (PrinterHelper.FindPrinterInCurrentPrinters(currentPrinters, foundPrinter) != null)
                    return;

                newPrinters.Add(foundPrinter);
            };

            foundPrinters.ForEach(printerAction);

            // Somente prossegue se encontrar novas impressoras
            if (newPrinters.Count == 0)
            {
                _log.Info("Não foram encontradas novas impressoras USB");
            }
            else
            {
                _log.InfoFormat("Foram encontradas {0} impressoras novas durante busca via USB", newPrinters.Count);

                // Salva novas impressoras no banco de dados
                newPrinters.ForEach(newPrinter =>
                    {
                        _log.InfoFormat("Salvando a nova impressora {0} no banco de dados", newPrinter.FullName);

                        // O campo serialnumber pode ser nulo em algumas impressoras conectadas pela USB, por isso verifica esse campo antes de classifica-la para monitorar
                        newPrinter.Monitored = !String.IsNullOrEmpty(newPrinter.SerialNumber) && (_generalConfig.PrintersFirstSearchCompleted || _generalConfig.SearchUSBPrintersUntilFindAndStartMonitoring);
                        newPrinter.DetectionType = PrinterDetectionType.AutomaticallyDetected;
                        newPrinter.IsHomologated = true; // todas impressoras USB serão consideradas homologadas inicialmente
                        _localAdminService.SavePrinter(newPrinter);
                    });

                // Caso seja o primeiro ciclo de busca então será apenas salvo as impressoras no banco de dados, porem sem monitoramento ativo
                if (_generalConfig.PrintersFirstSearchCompleted || _generalConfig.SearchUSBPrintersUntilFindAndStartMonitoring)
                {
                    _log.Info("Colocando as novas impressoras na fila de processamento");
                    // The same serial-number filter as above, so only printers saved as monitored
                    // go into memory.
                    AddNewPrintersToProcess(newPrinters.FindAll(p => !String.IsNullOrEmpty(p.SerialNumber)));
                }
            }

            // Atualiza a data do ultima pesquisa
            _lastSearchUSBPrinters = DateTime.Now;
        }

        private static void FindNetworkPrinters()
        {
            if (DateTime.Now.Subtract(_lastSearchPrinters).TotalHours <= _generalConfig.SearchPrintersInterval)
                return;

            SnmpCredentialVO snmpCredential = _localAdminService.FindSnmpCredentialByID(_generalConfig.SNMPCredentialID);

            // A configured IP range takes priority over broadcast discovery.
            if (_generalConfig.SearchPrintersIPRanges != null && _generalConfig.SearchPrintersIPRanges.Count > 0)
                SearchNetworkPrintersByIPsRanges(snmpCredential);
            else
                SearchNetworkPrintersByBroadcast(snmpCredential);

            // Atualiza a data do ultima pesquisa
            _lastSearchPrinters = DateTime.Now;
        }

        private static void SearchNetworkPrintersByBroadcast(SnmpCredentialVO snmpCredential)
        {
            List<FullAddressVO> fullAddressList = new List<FullAddressVO>();

            try
            {
                // Obtem o endereço de broadcast
                fullAddressList = NetHelper.GetFullAddressList();
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Não foi possível obter o endereço de broadcast para busca de impressoras na rede. Detalhes: {0}", e.GetDetailedMessage());
            }

            // Inicia a busca na rede por novas impressoras com suporte a SNMP
            fullAddressList.ForEach((fullAddress) =>
                {
                    _log.InfoFormat("Iniciando a busca de impressoras de rede no endereço broadcast {0}", fullAddress.BroadcastAddress);

                    FindNetworkPrintersManager.StartSearch(fullAddress, snmpCredential);

                    // Polls every 2 s until the search ends or the service stops. A stop cancels
                    // the search instead of saving partial results.
                    while (!FindNetworkPrintersManager.SearchFinished && NetClientServiceManager.IsRunning)
                        Thread.Sleep(2000);

                    if (!NetClientServiceManager.IsRunning)
                        FindNetworkPrintersManager.Stop();
                    else
                        if (FindNetworkPrintersManager.RaisedException && !FindNetworkPrintersManager.FoundAtLeastOneAddress)
                            _log.WarnFormat("Ocorreu um erro durante a busca de impressoras no endereço broadcast {0}. É possível que as portas UDP 161 e 162 estejam bloqueadas no Firewall do windows.", fullAddress.BroadcastAddress);
                        else
                        {
                            // Salva as novas impressőras encontradas durante a busca na rede
                            if (FindNetworkPrintersManager.PrintersFound.Count == 0)
                            {
                                _log.Info("Não foram encontradas novas impressoras na rede via broadcast");
                            }
                            else
                            {
                                _log.InfoFormat("Foram encontradas {0} impressoras novas durante busca na rede via broadcast", FindNetworkPrintersManager.PrintersFound.Count);

                                FindNetworkPrintersManager.PrintersFound.ForEach(printer => SaveNewPrinterFoundOnNetwork(printer, snmpCredential));
                            }

                            if (FindNetworkPrintersManager.PrintersFoundButAreAlreadyInTheBase.Count > 0)
                            {
                                foreach (var printer in FindNetworkPrintersManager.PrintersFoundButAreAlreadyInTheBase)
                                {
                                    // Known printers come back into monitoring only after the
                                    // first search cycle, and only if they were not homologated
                                    // before and are now.
                                    if (_generalConfig.PrintersFirstSearchCompleted && PrinterHelper.MonitorIfThePrinterWasNotHomologatedAndNowIts(printer))
                                        AddNewPrinterToProcess(printer);
                                }
                            }

                        }
                });
        }

        public static void SaveNewPrinterFoundOnNetwork(LocalPrinterVO printer, SnmpCredentialVO snmpCredential)
        {
            _log.InfoFormat("Salvando a nova impressora {0} no banco de dados", printer.FullName);

            // Define se a impressora esta homologada
            printer.IsHomologated = PrinterHelper.PrinterIsApproved(printer);
            printer.SnmpCredential = snmpCredential;

            // Se a impressora for homologada, entao verifica se ela pode ser monitorada automaticamente sob critérios estabelecidas na conf. geral.
            printer.Monitored = PrinterHelper.CanTheNewPrinterFoundOnNetworkBeMonitored(_generalConfig, printer.IsHomologated.Value, printer);
            printer.LastCommunication = DateTime.Now;
            printer.DetectionType = PrinterDetectionType.AutomaticallyDetected;

           
            _localAdminService.SavePrinter(printer);


            // Adiciona impressora para monitoramento se não for o primeiro ciclo de busca
            if (_generalConfig == null || !_generalConfig.PrintersFirstSearchCompleted)
                return;

            if (printer.IsHomologated.Value && printer.Monitored)
            {
                _log.InfoFormat("Adicionando a nova impressora {0} na fila de processamento", printer.FullName);
                AddNewPrinterToProcess(printer);
            }
            else
                _log.InfoFormat("A nova impressora {0} não será adicionada na fila de processamento por não estar homologada ou monitorada", printer.FullName);
        }

    
        /// <summary>
        /// Search printers by calling nesteds task on parallel. It wait all one.
        /// </summary>
        /// <param name="snmpCredential"></param>
        private static void SearchNetworkPrintersByIPsRanges(SnmpCredentialVO snmpCredential)
        {
            var currentPrinters = _localAdminService.FindAllPrinters();
            // The work is network-bound, so this allows six times the number of cores. Example: 4
            // cores gives 24 IPs probed at once.
            var parallelOptions = new ParallelOptions { MaxDegreeOfParallelism = 6 * Environment.ProcessorCount };

            foreach (var ipRange in _generalConfig.SearchPrintersIPRanges)
            {
                _log.InfoFormat("Iniciando a busca detalhada de impressoras de rede na faixa de IPs de {0} a {1}", ipRange.StartIP, ipRange.EndIP);

                 // This lambda runs on several threads at once. currentPrinters is read-only here,
                 // and the list changes go through the locked helpers.
                 Parallel.ForEach(NetHelper.GetAllIPsInRange(ipRange.StartIP, ipRange.EndIP), parallelOptions, (ip) =>
                    {
                        if (!NetClientServiceManager.IsRunning)
                            return;

                        var foundPrinter = FindNetworkPrintersManager.GetIpAddressPrinter(ip, snmpCredential);

                        if (foundPrinter == null)
                            return;

                        var currentPrinter = PrinterHelper.FindPrinterInCurrentPrinters(currentPrinters, foundPrinter);

                        if (currentPrinter == null)
                        {                            
                      
                            // Epson printers go through duplicate MAC address handling: the
                            // existing record may be saved again and re-queued, or a new one
                            // created. Manufacturer is expected to be non-null here.
                            if (foundPrinter.Manufacturer.ToUpper().Equals("EPSON"))
                            {

                                var duplicatedPrinter = PrinterHelper.FindPrinterWithDuplicatedMacAddress(foundPrinter, currentPrinters);

                                List<Action> actionOnDelete = new List<Action>() {
                                                                    () => _localAdminService.SavePrinter(duplicatedPrinter),
                                                                    () => AddNewPrinterToProcess(duplicatedPrinter)
                                                                 };
                         
                                List<Action> actionOnCreate = new List<Action>() {
                                                                    () => SaveNewPrinterFoundOnNetwork(foundPrinter, snmpCredential)
                                                                 };
                              
                                PrinterHelper.DealWithEpsonPrinter(foundPrinter, currentPrinters,actionOnDelete, actionOnCreate);

                            }
                            else
                            {
                               SaveNewPrinterFoundOnNetwork(foundPrinter, snmpCredential);
                            }

                        }
                        else
                        {
                            if (PrinterHelper.IsSamePrinterWithDifferentIP(currentPrinter, foundPrinter))
                            {
                                PrinterHelper.UpdatePrinterWithDifferentIP(currentPrinter, foundPrinter);

                                // Only monitored printers have their in-memory copies updated.
                                if (currentPrinter.Monitored)
                                    UpdateIPAddress(currentPrinter.PrinterID, currentPrinter.IPAddress);
                            }

                            // Adiciona impressora para monitoramento se não for o primeiro ciclo de busca e a impressora cadastrada não estava homologada e agora esta
                            if (!_generalConfig.PrintersFirstSearchCompleted || !PrinterHelper.MonitorIfThePrinterWasNotHomologatedAndNowIts(currentPrinter))
                                return;

                            AddNewPrinterToProcess(currentPrinter);
                        }

                    });

            }
        }

        private static void TreatCommunicationFail()
        {
            List<LocalPrinterVO> printersToRemove = new List<LocalPrinterVO>();

            try
            {
                // Não há necessidade de verificar isso a cada ciclo do loop, pois não ocorre mudança de status em questão de minutos
                if (DateTime.Now.Subtract(_lastTreatFails).TotalMinutes <= 5)
                    return;

                lock (_lockPrintersList)
                {
                    // Printers are not removed inside ForEach, because changing a List while it is
                    // being enumerated throws. They are collected in printersToRemove and taken
                    // out after the loop, still under the same lock.
                    _printersWithFail.ForEach(printer =>
                    {
                        switch (printer.LastCommunicationStatus)
                        {
                            case PrinterCommunicationStatus.InvalidIPAddress:
                            case PrinterCommunicationStatus.InvalidDNSName:
                            case PrinterCommunicationStatus.SnmpAuthenticationFailure:
                            case PrinterCommunicationStatus.ManufacturerIsEmpty:
                            case PrinterCommunicationStatus.ModelIsEmpty:
                            case PrinterCommunicationStatus.SerialNumberIsEmpty:
                            case PrinterCommunicationStatus.ThereAnotherPrinterWithTheSameMacAddress:
                                // A printer that answered within NormalTimeResponse (15000 by
                                // default) goes back to the normal counters queue and the
                                // monitored list. A slower printer is only placed in the slow
                                // pools and stays in the failure list.
                                if (printer.SNMPTimeout <= NormalTimeResponse)
                                {
                                    GetCountersProcessor.Enqueue(printer);
                                    _printersToMonitor.Add(printer);
                                    printersToRemove.Add(printer);
                                }
                                else
                                {
                                    // Adiciona impressora nos slow pool caso a mesma responda lentamente em uma falha na comunicação
                                    // por outro lado se a impressora estiver lenta desde o primeiro contato então não a coloca para
                                    // o primeiro ciclo de contadores e nem alertas, ou seja, direciona para os slow pool já 
                                    // na primeira consulta para não ficar indo e voltando em caso de falha de comunicação
                                    if (!printer.InTheCountersSlowPool)
                                        GetCountersProcessor.EnqueueInSlowPool(printer);

                                    if (!printer.InTheAlertsSlowPool && !PrinterHelper.IsPrinterModelWithoutSNMP(printer))
                                        GetAlertsProcessor.EnqueueInSlowPool(printer);
                                }
                                break;

                            // Trata outros tipos de falhas que existe possibilidade de ser sanado, tentando autocorrigir
                            case PrinterCommunicationStatus.ManufacturerIsNotImplemented:
                            case PrinterCommunicationStatus.PrinterModelIsNotImplemented:
                            case PrinterCommunicationStatus.ExistsDifferentPrinterAtAddress:
                                try
                                {
                                    // Faz uma verificação de tempos em tempos, para não ficar checando direto senão trava a thread
                                    if (DateTime.Now.Subtract(printer.LastCommunicationTry).TotalHours < 2)
                                        return;

                                    // The attempt time is stored before the availability check, so
                                    // a check that throws or fails still waits out the two-hour
                                    // gap.
                                    printer.LastCommunicationTry = DateTime.Now;

                                    _log.InfoFormat("Tentando restabelecer a comunicação a impressora {0}", printer.FullName);
                                    if (PrinterHelper.PrinterIsAvailable(printer))
                                    {
                                        _log.InfoFormat("A impressora {0} voltou a comunicar e será colocada na fila de processamento", printer.FullName);

                                        _printersToMonitor.Add(printer);
                                        printersToRemove.Add(printer);

                                        // Adiciona impressora nos slow pool caso a mesma responda lentamente em uma falha na comunicação
                                        // por outro lado se a impressora estiver lenta desde o primeiro contato então não a coloca para
                                        // o primeiro ciclo de contadores e nem alertas, ou seja, direciona para os slow pool já 
                                        // na primeira consulta para não ficar indo e voltando em caso de falha de comunicação
                                        if (printer.SNMPTimeout <= NormalTimeResponse)
                                        {
                                            GetCountersProcessor.Enqueue(printer);
                                        }
                                        else
                                        {
                                            if (!printer.InTheCountersSlowPool)
                                                GetCountersProcessor.EnqueueInSlowPool(printer);

                                            if (!printer.InTheAlertsSlowPool && !PrinterHelper.IsPrinterModelWithoutSNMP(printer))
                                                GetAlertsProcessor.EnqueueInSlowPool(printer);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _log.ErrorFormat("Erro tentando restabelecer a comunicação a impressora {0} . Detalhes: {1}", printer.FullName, ex.GetDetailedMessage());
                                }
                                break;

                            // Todos os outros tipos de falhas aqui, não possuem autocorreção, é necessário abordagem manual, simplesmente coloca de volta uma impressora na lista para continuar o processamento
                            case PrinterCommunicationStatus.PrinterAvailable:
                            case PrinterCommunicationStatus.USBCaptureFailure:
                                _log.InfoFormat("Colocando a impressora {0} na fila de processamento", printer.FullName);

                                _printersToMonitor.Add(printer);
                                printersToRemove.Add(printer);
                                break;
                        }
                    });


                    _printersWithFail.RemoveAll(printer => printersToRemove.Contains(printer));
                }

                _lastTreatFails = DateTime.Now;
            }
            catch (Exception e)
            {
                // On error, the printers already moved to _printersToMonitor are still taken out
                // of the failure list, so the same printer does not end up in both lists. The
                // timestamp is also updated so a failure repeating every minute is not retried at
                // once. The list is changed under the same lock as everywhere else.
                lock (_lockPrintersList)
                {
                    _printersWithFail.RemoveAll(printer => printersToRemove.Contains(printer));
                }
                _log.ErrorFormat("Erro verificando impressoras que estão com falha de comunicação. Detalhes: {0}", e.GetDetailedMessage());
                _lastTreatFails = DateTime.Now;
            }
        }

        public static int GetBusinessHoursStopped(DateTime date)
        {
            int businessHours = 0;
            while (date < DateTime.Now)
            {
                if (date.DayOfWeek == DayOfWeek.Saturday)
                {
                    date = date.AddDays(2);
                    // Only the hour is reset to 9; minutes and seconds are kept, so the hour steps
                    // that follow stay aligned to the original minute.
                    date = new DateTime(date.Year, date.Month, date.Day, 9, date.Minute, date.Second);
                }
                else if (date.DayOfWeek == DayOfWeek.Sunday)
                {
                    date = date.AddDays(1);
                    date = new DateTime(date.Year, date.Month, date.Day, 9, date.Minute, date.Second);
                }
                else if (date.Hour >= 9 && date.Hour < 17)
                {
                    // Counting in one-hour steps means a stop of about 8 weekday hours adds 8 to
                    // the result, and the loop runs once per calendar hour it passes, so a very
                    // old date costs a long walk.
                    date = date.AddHours(1);
                    businessHours++;
                }
                else if (date.Hour < 9)
                    date = new DateTime(date.Year, date.Month, date.Day, 9, date.Minute, date.Second);
                else if (date.Hour >= 17)
                {
                    date = date.AddDays(1);
                    date = new DateTime(date.Year, date.Month, date.Day, 9, date.Minute, date.Second);
                }
            }
            return businessHours;
        }

        #region Gerenciamento do dicionário de impressoras para monitoramento, com falha de comunicação e últimos alertas

        public static void AddPrinterWithFail(LocalPrinterVO printer)
        {
            lock (_lockPrintersList)
            {
                // Para identificar problema de rede gerado corte na comunicação, parada de serviços,
                // energia elétrica na impressora, corte na fiação do equipamento ou desligamentos acidentais do mesmo.
                if (printer.Online)
                    printer.Online = false;

                if (printer.Type == PrinterType.USB)
                    printer.LastCommunicationStatus = PrinterCommunicationStatus.USBCaptureFailure;

                // The printer moves from the monitored list to the failure list under one lock, so
                // it is never in both. It is added only once per PrinterID.
                _printersToMonitor.Remove(printer);

                // Adiciona impressora para tratamento de problemas de comunicação
                if (_printersWithFail.Exists(p => p.PrinterID == printer.PrinterID))
                    return;

                _printersWithFail.Add(printer);
            }
        }

        public static void AddNewPrintersToProcess(List<LocalPrinterVO> printers)
        {
            // Adiciona impressora para monitoramento
            lock (_lockPrintersList)
            {
                // No duplicate check is made here; callers are expected to pass only printers that
                // are not already in memory.
                _printersToMonitor.AddRange(printers);
            }
        }

        public static void AddNewPrinterToProcess(LocalPrinterVO printer)
        {
            lock (_lockPrintersList)
            {
                _printersToMonitor.Add(printer);
            }
        }

        #endregion

        #region Gerenciamento de propriedades da impressora

        public static void ResetCountersAndSupplies(List<LocalPrinterVO> printers)
        {
            printers.ForEach(printer => ResetCounters(printer));
        }

        public static void ResetDataToSent(List<LocalPrinterVO> printers)
        {
            printers.ForEach(printer => ResetDataToSent(printer));
        }

       
        public static void ResetDataToSent(LocalPrinterVO printer)
        {
            lock (_lockPrintersList)
            {
                 printer.MIBAlertsToSent.Clear();
                 printer.USBAlertsToSent.Clear();
                 printer.SuppliesToSent.Clear();
            }
        } 



        public static void UpdateIPAddress(long printerID, string newAddress)
        {
            lock (_lockPrintersList)
            {
                _printersToMonitor.ForEach(
                    printer =>
                    {
                        if (printer.PrinterID != printerID)
                            return;

                        printer.IPAddress = newAddress;
                    });

                _printersWithFail.ForEach(
                    printer =>
                    {
                        if (printer.PrinterID != printerID)
                            return;

                        printer.IPAddress = newAddress;
                    });
            }
        }

        public static void UpdateSerialNumber(long printerID, string newSerialNumber)
        {
            lock (_lockPrintersList)
            {
                _printersToMonitor.ForEach(
                    printer =>
                    {
                        if (printer.PrinterID != printerID)
                            return;

                        printer.SerialNumber = newSerialNumber;
                    });

                _printersWithFail.ForEach(
                    printer =>
                    {
                        if (printer.PrinterID != printerID)
                            return;

                        printer.SerialNumber = newSerialNumber;
                    });
            }
        }

        public static void ResetCounters(LocalPrinterVO printer)
        {
            lock (_lockPrintersList)
            {
                printer.Counters.Clear();
            }
        }

        public static bool PrinterHasCounter(LocalPrinterVO printer, CounterType counterType)
        {
            lock (_lockPrintersList)
            {
                return printer.Counters.Any(c => c.Type == counterType);
            }
        }

        public static void AddCounter(LocalPrinterVO printer, CounterVO counter)
        {
            lock (_lockPrintersList)
            {
                // Evita duplicidade de contadores na lista
                if (printer.Counters.Exists(c => c.Type == counter.Type))
                    return;

                printer.Counters.Add(counter);
            }
        }

        #endregion

        #endregion
    }
}
