using System.ServiceProcess;
using teste;

namespace NetClient
{
    /// <summary>
    /// The service of the network printers' monitoring engine.
    /// </summary>
    public class NetClientService : ServiceBase
    {
        public NetClientService()
        {
            ServiceName = "NetClientService";
        }

        protected override void OnStart(string[] args)
        {
            NetClientServiceManager.Start();
        }

        protected override void OnStop()
        {
            NetClientServiceManager.Stop();
        }
    }
}
