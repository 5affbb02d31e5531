/*
 * Supplies a single process-wide log4net factory that places each rolling-file appender's file in
 * a folder chosen by the running application. The lazily created instance passes the executing
 * assembly to the base factory, and GetWorkFolderLog maps an appender to its path. The first call
 * resolves the folder from the static CurrentApplication and creates it, and later calls reuse it.
 * For this reason CurrentApplication must be set before the first path is resolved.
 */
using System.Reflection;
using log4net;
using System.IO;
using log4net.Appender;

namespace teste
{
    /// <summary>
    /// Helper para configurar e usar o componente Log4Net
    /// </summary>
    public class LogFactory : AbstractLogFactory
    {
        /// <summary>
        /// Logger category names; each string equals its field name.
        /// </summary>
        public static readonly string LinkService = "LinkService";
        public static readonly string LocalAdminTool = "LocalAdminTool";
        public static readonly string WebSite = "WebSite";
        public static readonly string Database = "Database";
        public static readonly string WebService = "WebService";
        public static readonly string PrintLogFile = "PrintLogFile";
        public static readonly string NetClientService = "NetClientService";
        public static readonly string Update = "Update";
        public static readonly string USB = "USB";
        public static readonly string LogUpload = "LogUpload";
        public static readonly string HTML = "HTML";
        public static readonly string ServerCommunication = "ServerCommunication";
        public static readonly string JSON = "JSON";
        public static readonly string SNMP = "SNMP";
        public static readonly string XML = "XML";
        public static readonly string ClearFiles = "ClearFiles";
        public static readonly string ServicesGuardian = "ServicesGuardian";
        public static readonly string PrintManagementGeneral = "PrintManagementGeneral";
        public static readonly string PrintManagementNewJob = "PrintManagementNewJob";
        public static readonly string PrintManagementFunctionIntercepted = "PrintManagementFunctionIntercepted";
        public static readonly string PrintManagementAdUser = "PrintManagementAdUser";
        public static readonly string PrintManagementAdGroup = "PrintManagementAdGroup";
        public static readonly string PrintManagementAdOrganizationUnit = "PrintManagementAdOrganizationUnit";

        private static ILogFactory _instance;
        private static object lockObject = new object();

        /// <summary>
        /// Hides the base Instance. The getter creates the factory under lockObject on first
        /// access, so concurrent first reads share one instance.
        /// </summary>
        public new static ILogFactory Instance
        {
            get
            {
                lock (lockObject)
                {
                    if (_instance == null)
                        _instance = new LogFactory();
                }
                return _instance;
            }
            // Assigns without taking the lock and replaces the instance that later reads return.
            set
            {
                _instance = value;
            }
        }

        private LogFactory()
            : base(Assembly.GetExecutingAssembly())
        {
        }

        /// <summary>
        /// Cached after the first resolution and shared by every appender of this instance.
        /// </summary>
        private string _logPathWorkFolder;

        protected override string GetWorkFolderLog(RollingFileAppender appender)
        {
            if (string.IsNullOrEmpty(_logPathWorkFolder))
            {
                switch (CurrentApplication)
                {
                    case teste.CurrentApplication.LocalAdminTool:
                        // Client applications log under the registry helper's work folder, in a
                        // subfolder named after the application.
                        _logPathWorkFolder = Path.Combine(ZalvoLinRegistry.Instance.WorkFolderClient, @"log\LocalAdminTool");
                        break;
                    case teste.CurrentApplication.LinkService:
                        _logPathWorkFolder = Path.Combine(ZalvoLinRegistry.Instance.WorkFolderClient, @"log\LinkService");
                        break;
                    case teste.CurrentApplication.NetClientService:
                        _logPathWorkFolder = Path.Combine(ZalvoLinRegistry.Instance.WorkFolderClient, @"log\NetClientService");
                        break;
                    case teste.CurrentApplication.UpdaterService:
                        _logPathWorkFolder = Path.Combine(ZalvoLinRegistry.Instance.WorkFolderClient, @"log\UpdaterService");
                        break;
                    case teste.CurrentApplication.UpdaterGuardianService:
                        _logPathWorkFolder = Path.Combine(ZalvoLinRegistry.Instance.WorkFolderClient, @"log\UpdaterGuardianService");
                        break;
                    case teste.CurrentApplication.OIDAnalyzer:
                        // OIDAnalyzer writes its logs beside its own executable instead of under
                        // the work folder.
                        _logPathWorkFolder = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                        break;
                }

                // This check runs only on the first call, since later calls skip this block.
                if (!Directory.Exists(_logPathWorkFolder))
                    Directory.CreateDirectory(_logPathWorkFolder);
            }

            // Only the appender's file name is kept. With LinkService and appender.File
            // "logs\SNMP.log", the result is the work folder followed by log\LinkService\SNMP.log.
            return Path.Combine(_logPathWorkFolder, Path.GetFileName(appender.File));
        }

        /// <summary>
        /// Defaults to LinkService. A change made after the first path is resolved has no effect on
        /// this instance, because the folder is cached.
        /// </summary>
        public static CurrentApplication CurrentApplication = CurrentApplication.LinkService;
    }
}
