/*
 * GetLogger asks log4net for the logger of the given assembly and key, and gives it one
 * size-rolled file appender the first time that key is seen, when its logger still has no
 * appenders. The lock makes the check and the add one step, so two threads asking for a new key at
 * once do not both attach an appender. The constructor publishes each new factory through
 * Instance.
 */
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;

namespace teste
{
    /// <summary>
    /// Base of the log factories: each logger key gets its own rolling file, placed where
    /// GetWorkFolderLog says.
    /// </summary>
    public abstract class AbstractLogFactory : ILogFactory
    {
        /// <summary>
        /// The factory created last.
        /// </summary>
        public static ILogFactory Instance { get; private set; }

        private readonly Assembly _assembly;
        private readonly object _lockLoggers = new object();

        protected AbstractLogFactory(Assembly assembly)
        {
            _assembly = assembly;
            Instance = this;
        }

        public ILog GetLogger(string key)
        {
            ILog log = LogManager.GetLogger(_assembly, key);

            lock (_lockLoggers)
            {
                var logger = (Logger)log.Logger;
                if (logger.Appenders.Count == 0)
                {
                    var appender = new RollingFileAppender
                    {
                        Name = key,
                        File = key + ".log",
                        AppendToFile = true,
                        RollingStyle = RollingFileAppender.RollingMode.Size,
                        MaxSizeRollBackups = 10,
                        MaximumFileSize = "5MB",
                        LockingModel = new FileAppender.MinimalLock(),
                        Layout = new PatternLayout("%date [%thread] %-5level - %message%newline")
                    };
                    // The file name key.log is set first so GetWorkFolderLog can build the full
                    // path from it; ActivateOptions then opens that path with the options above.
                    appender.File = GetWorkFolderLog(appender);
                    appender.ActivateOptions();

                    logger.AddAppender(appender);
                    logger.Level = log4net.Core.Level.All;
                    // Messages of this logger go only to its own file, not to the appenders of
                    // parent loggers.
                    logger.Additivity = false;
                    logger.Repository.Configured = true;
                }
            }

            return log;
        }

        /// <summary>
        /// The full path of the appender's file.
        /// </summary>
        protected abstract string GetWorkFolderLog(RollingFileAppender appender);
    }
}
