/*
 * Hands out a log4net logger for a given string key.
 */
using log4net;
using log4net.Config;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;

namespace teste
{
    public interface ILogFactory
    {
        ILog GetLogger(string key);
    }
}
