/*
 * Runs NetClientService as a Windows service; Run returns only once the service stops.
 */
using System.ServiceProcess;

namespace NetClient
{
    static class Program
    {
        static void Main()
        {
            ServiceBase[] ServicesToRun =
            {
                new NetClientService()
            };

            ServiceBase.Run(ServicesToRun);
        }
    }
}
