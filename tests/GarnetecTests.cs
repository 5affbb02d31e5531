using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace tests
{
    /// <summary>
    /// The GARNETEC service and its installer against the portal stand-in (stubs/Portal, started
    /// here on port 18091) and the winspool stand-in (printers from WINSPOOL_PRINTERS). The code
    /// under test runs in a new AppDomain on this test's copy of the build, whose ConfigurationFile
    /// is the copy's GARNETEC.exe.config: there ConfigurationManager.AppSettings and
    /// OpenExeConfiguration(ConfigurationUserLevel.None) both use that file, and every domain
    /// reads it afresh (Mono keeps a domain's appSettings once read).
    /// </summary>
    public class GarnetecTests : IDisposable
    {
        private const int Porta = 18091;
        private const BindingFlags Privado = BindingFlags.NonPublic | BindingFlags.Instance;

        private static readonly string _binDir = Path.GetDirectoryName(new Uri(typeof(GarnetecTests).Assembly.CodeBase).LocalPath);

        private readonly string _dir = Path.Combine(Path.GetTempPath(), "garnetec-" + Guid.NewGuid().ToString("N"));
        private readonly string _config;
        private readonly string _recebidos;
        private readonly Portal.PortalServer _portal;

        public GarnetecTests()
        {
            Directory.CreateDirectory(_dir);
            foreach (string arquivo in Directory.GetFiles(_binDir))
                File.Copy(arquivo, Path.Combine(_dir, Path.GetFileName(arquivo)));
            _recebidos = Path.Combine(_dir, "portal");
            File.WriteAllText(Path.Combine(_dir, "bilhetadores.txt"), "7;false;6\n");
            _portal = new Portal.PortalServer(Porta, _recebidos, Path.Combine(_dir, "bilhetadores.txt"));

            // The shipped config, pointed at this test's portal.
            XDocument config = XDocument.Load(Path.Combine(_binDir, "GARNETEC.exe.config"));
            config.Descendants("endpoint").Single().SetAttributeValue("address", "http://localhost:" + Porta + Portal.PortalServer.EndpointPath);
            _config = Path.Combine(_dir, "GARNETEC.exe.config");
            config.Save(_config);

            // name|port|model|serial|page count|silent; the silent one answers no PJL.
            File.WriteAllLines(Path.Combine(_dir, "printers.txt"), new[]
            {
                "HP LaserJet P2055dn|USB001|HP LaserJet P2055dn|CNB1234567|15230|0",
                "Lexmark MS310dn|USB002|Lexmark MS310dn|LX998877|4021|0",
                "Muda|USB003|Muda X1|MUDA1|10|1"
            });
            Environment.SetEnvironmentVariable("WINSPOOL_PRINTERS", Path.Combine(_dir, "printers.txt"));
        }

        public void Dispose()
        {
            _portal.Dispose();
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Tick_UploadsEachPrinterAndSavesTheLastReading()
        {
            Executar(() => Servico("timer1_Elapsed", null, null));

            XElement[] bilhetes = Directory.GetFiles(_recebidos).Select(f => XElement.Load(f)).ToArray();
            Assert.All(bilhetes, b => Assert.Equal("BilhetagemUSB", b.Name.LocalName));
            Assert.Equal(new[] { "CNB1234567 15230", "LX998877 4021" },
                bilhetes.Select(b => b.Element("Bilhete")).Select(b => b.Element("Serial").Value + " " + b.Element("Contador").Value).OrderBy(s => s));
            Assert.Contains("P2055dn", bilhetes.Select(b => b.Element("Bilhete").Element("Modelo").Value).OrderBy(s => s).First());

            Assert.Contains("MS310dn", Setting("Modelo"));
            Assert.Equal("LX998877", Setting("Serial"));
            Assert.Equal("4021", Setting("UltimoContador"));
            Assert.InRange(DateTime.Now - Convert.ToDateTime(Setting("dataEnvio")), TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }

        /// <summary>
        /// Nothing reaches the portal and dataEnvio stays: sending disabled, the last send within
        /// IntervaloEnvio (24 h), or the upload failing (Endereco at a closed port).
        /// </summary>
        [Theory]
        [InlineData("false", -48, "")]
        [InlineData("true", -1, "")]
        [InlineData("true", -48, "localhost:1")]
        public void Tick_SendsNothingWhenNotDueOrFailing(string enviaDados, int horas, string endereco)
        {
            string dataEnvio = DateTime.Now.AddHours(horas).ToString();
            Alterar("EnviaDados", enviaDados);
            Alterar("dataEnvio", dataEnvio);
            Alterar("Endereco", endereco);

            Executar(() => Servico("timer1_Elapsed", null, null));

            Assert.False(Directory.Exists(_recebidos) && Directory.GetFiles(_recebidos).Length > 0);
            Assert.Equal(dataEnvio, Setting("dataEnvio"));
        }

        /// <summary>
        /// Meter 7 is on the portal; for meter 8 the portal answers a fault and the settings stay.
        /// </summary>
        [Theory]
        [InlineData("7", "False", "6")]
        [InlineData("8", "true", "24")]
        public void AtualizaBilhetador_SavesThePortalSchedule(string id, string enviaDados, string intervalo)
        {
            Alterar("idBilhetador", id);

            Executar(() => Servico("AtualizaBilhetador"));

            Assert.Equal(enviaDados, Setting("EnviaDados"));
            Assert.Equal(intervalo, Setting("IntervaloEnvio"));
        }

        /// <summary>
        /// Runs as under the install host: the domain's config file is the host's, and the values
        /// must still reach GARNETEC.exe.config.
        /// </summary>
        [Fact]
        public void AfterInstall_SavesAddressAndIdUnderTheNamesTheServiceReads()
        {
            string host = Path.Combine(_dir, "InstallUtil.exe.config");
            File.WriteAllText(host, "<configuration />");

            Executar(() =>
            {
                GARNETEC.ProjectInstaller instalador = new GARNETEC.ProjectInstaller();
                typeof(GARNETEC.ProjectInstaller).GetProperty("urlPortal", Privado).SetValue(instalador, "http://portal.local:8080");
                typeof(GARNETEC.ProjectInstaller).GetProperty("idBilhetador", Privado).SetValue(instalador, 42);
                typeof(GARNETEC.ProjectInstaller).GetMethod("serviceInstaller1_AfterInstall", Privado).Invoke(instalador, new object[] { null, null });
            }, configuracao: host);

            Assert.Equal("http://portal.local:8080", Setting("Endereco"));
            Assert.Equal("42", Setting("idBilhetador"));
        }

        /// <summary>
        /// The installer dialog closed with Cancelar stops the install before the service is
        /// registered. The dialog needs an X display (DISPLAY; .ci/services.sh starts Xvfb).
        /// </summary>
        [Fact]
        public void BeforeInstall_CancelledDialogStopsTheInstall()
        {
            object erro = Executar(() =>
            {
                System.Windows.Forms.Application.Idle += (s, e) =>
                {
                    foreach (GARNETEC.Instalador dialogo in System.Windows.Forms.Application.OpenForms.OfType<GARNETEC.Instalador>().ToList())
                        dialogo.CancelButton.PerformClick();
                };
                try
                {
                    typeof(GARNETEC.ProjectInstaller).GetMethod("serviceInstaller1_BeforeInstall", Privado).Invoke(new GARNETEC.ProjectInstaller(), new object[] { null, null });
                }
                catch (TargetInvocationException ex)
                {
                    AppDomain.CurrentDomain.SetData("valor", ex.InnerException.GetType().FullName);
                }
            });

            Assert.Equal(typeof(System.Configuration.Install.InstallException).FullName, erro);
        }

        /// <summary>
        /// Calls a private method of a new service, as its timer would.
        /// </summary>
        private static void Servico(string metodo, params object[] argumentos)
        {
            GARNETEC.GARNETEC servico = new GARNETEC.GARNETEC();
            typeof(GARNETEC.GARNETEC).GetMethod(metodo, Privado).Invoke(servico, argumentos);
        }

        /// <summary>
        /// Runs acao in a new AppDomain on this test's copy and config (or configuracao), as the
        /// service's process would.
        /// </summary>
        private object Executar(CrossAppDomainDelegate acao, string chave = null, string configuracao = null)
        {
            AppDomain dominio = AppDomain.CreateDomain("GARNETEC", null, new AppDomainSetup { ApplicationBase = _dir, ConfigurationFile = configuracao ?? _config });
            try
            {
                dominio.SetData("chave", chave);
                dominio.DoCallBack(acao);
                return dominio.GetData("valor");
            }
            finally
            {
                AppDomain.Unload(dominio);
            }
        }

        /// <summary>
        /// The setting as the service reads it (ConfigurationManager.AppSettings).
        /// </summary>
        private string Setting(string chave)
        {
            return (string)Executar(() => AppDomain.CurrentDomain.SetData("valor",
                System.Configuration.ConfigurationManager.AppSettings[(string)AppDomain.CurrentDomain.GetData("chave")]), chave);
        }

        private void Alterar(string chave, string valor)
        {
            XDocument config = XDocument.Load(_config);
            config.Descendants("add").Single(a => (string)a.Attribute("key") == chave).SetAttributeValue("value", valor);
            config.Save(_config);
        }
    }
}
