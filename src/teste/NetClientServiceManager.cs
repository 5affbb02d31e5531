using System.Configuration;

namespace teste
{
    /// <summary>
    /// Starts and stops the monitoring engine of the NetClient service. The service's settings
    /// give the database: the connection string named NetClientService and the DBProvider
    /// setting.
    /// </summary>
    public static class NetClientServiceManager
    {
        public const string ContextName = "NetClientService";

        private static volatile bool _isRunning;

        public static bool IsRunning
        {
            get { return _isRunning; }
        }

        public static void Start()
        {
            LogFactory.CurrentApplication = CurrentApplication.NetClientService;
            LogFactory.Instance.GetLogger(LogFactory.NetClientService).Info("Iniciando o Net Client Service...");

            ApplicationManager.Instance.CreateNewContext(ContextName,
                ConfigurationManager.ConnectionStrings[ContextName].ConnectionString,
                ConfigurationManager.AppSettings["DBProvider"].ToEnum<DBProvider>(), true);

            _isRunning = true;
            NetClientGeneralProcessor.Start();
        }

        public static void Stop()
        {
            _isRunning = false;
            LogFactory.Instance.GetLogger(LogFactory.NetClientService).Info("Parando o Net Client Service...");
        }
    }
}
