using System.Configuration.Install;
using System.ServiceProcess;
using System.ComponentModel;
using System.Configuration;
namespace GARNETEC
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        private string urlPortal { get; set; }
        private int idBilhetador { get; set; }
        private bool cancelar { get; set; }

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        private void ProjectInstaller_AfterInstall(object sender, InstallEventArgs e)
        {
            
        }

        private void serviceProcessInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {

        }

        /// <summary>
        /// Runs after the service is registered. Errors are swallowed so that a failed settings
        /// write or start does not roll back the install.
        /// </summary>
        private void serviceInstaller1_AfterInstall(object sender, InstallEventArgs e)
        {
            try
            {
                UpdateAppSettings("idBilhetador", idBilhetador.ToString());
                UpdateAppSettings("endereco", urlPortal);
            }
            catch
            {

            }

            try
            {
                // The name must equal serviceInstaller1.ServiceName.
                using (ServiceController controller = new ServiceController("GARNETEC"))
                    controller.Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Removes and then re-adds the key so it exists exactly once, in the service's own
        /// GARNETEC.exe.config, not the install host's. RefreshSection makes the next AppSettings
        /// read see the saved value.
        /// </summary>
        public static void UpdateAppSettings(string chave, string valor)
        {
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(typeof(ProjectInstaller).Assembly.Location);
            config.AppSettings.Settings.Remove(chave);
            config.AppSettings.Settings.Add(chave, valor);

            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Shows the dialog modally before the service is registered. Its values are read only
        /// after it closes; a cancelled dialog stops the install.
        /// </summary>
        private void serviceInstaller1_BeforeInstall(object sender, InstallEventArgs e)
        {
            urlPortal = string.Empty;

            Instalador instalador = new Instalador();

            instalador.ShowDialog();
            
            urlPortal = instalador.URLPortal;
            cancelar = instalador.rollback;
            idBilhetador = instalador.idBilhetador;

            if (cancelar)
                throw new InstallException("Instalação cancelada pelo usuário.");
        }
    }
}
