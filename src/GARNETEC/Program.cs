/*
 * Installs or uninstalls the service when run from a console, and otherwise hands the service to
 * the service control manager.
 */
using System.Configuration.Install;
using System.Reflection;
using System.ServiceProcess;

namespace GARNETEC
{
    static class Program
    {
        static void Main(string[] args)
        {
            ServiceBase[] ServicesToRun =
            {
                new GARNETEC()
            };

            if (System.Environment.UserInteractive)
            {
                // Arguments are joined with no separator, so only a lone "--install" or
                // "--uninstall" matches; no arguments or any other input does nothing.
                switch (string.Concat(args))
                {
                    case "--install":
                        ManagedInstallerClass.InstallHelper(new string[] { Assembly.GetExecutingAssembly().Location });
                        break;
                    case "--uninstall":
                        ManagedInstallerClass.InstallHelper(new string[] { "/u", Assembly.GetExecutingAssembly().Location });
                        break;
                }
            }
            else
            {
                ServiceBase.Run(ServicesToRun);
            }
        }
    }
}
