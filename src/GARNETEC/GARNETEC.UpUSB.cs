/*
 * Runs as a Windows service that, on a timer, reads the page counter of each USB printer and
 * uploads it as a small XML report to a SOAP web service. It also pulls the sending settings back
 * from that service in a short morning window. The state carried between ticks lives in the
 * executable's appSettings. timer1_Elapsed reads EnviaDados, dataEnvio and IntervaloEnvio,
 * GerarXMLColetado posts the report, and UpdateAppSettings writes the results back so the next
 * tick sees them. AtualizaBilhetador refreshes EnviaDados and IntervaloEnvio, which steer the
 * ticks that follow.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using System.Timers;
using System.Text;
using System.IO;
using System.Data.SqlClient;
using System.Xml.Linq;
using System.Configuration;

namespace GARNETEC
{
    public partial class GARNETEC : ServiceBase
    {
        /// <summary>
        /// InitializeComponent replaces this instance, so the timer that ticks is the one built
        /// there, with its one-minute interval and Elapsed handler.
        /// </summary>
        System.Timers.Timer timer1 = new System.Timers.Timer();

        /// <summary>
        /// Read once when the service object is built; a missing key converts to false, so
        /// event-log tracing stays off unless the setting is present and true.
        /// </summary>
        bool Debug = Convert.ToBoolean(ConfigurationManager.AppSettings["Debug"]);

        /// <summary>
        /// Overwritten from dataEnvio on every tick before it is compared, so nothing depends on
        /// its value between ticks.
        /// </summary>
        DateTime UltimoEnvio = new DateTime();

        /// <summary>
        /// Held by the running tick, so a tick that fires before the previous one ends is skipped.
        /// </summary>
        readonly object tickEmAndamento = new object();

        public GARNETEC()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            int Tempo = Convert.ToInt32(ConfigurationManager.AppSettings["Tempo"]);

            // Tempo is in minutes: 5 becomes 5 * 60 * 1000 = 300000 ms. A missing key converts to
            // 0 and keeps the designer's 60000 ms.
            if (Tempo != 0)
                timer1.Interval = Tempo * 60 * 1000;

            timer1.Start();
        }

        protected override void OnStop()
        {
        }

        /// <summary>
        /// Runs on every tick. It uploads only when sending is allowed and the interval has passed,
        /// then may refresh the remote schedule. It returns at once while another tick still runs.
        /// </summary>
        private void timer1_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The early return happens before the try, so the finally's Exit runs only for a tick
            // that actually took the lock.
            if (!System.Threading.Monitor.TryEnter(tickEmAndamento))
                return;

            try
            {

                bool primeiroEnvio = false;
                int intervaloEnvio = -24;
                bool PermiteEnvio = true;
                
                try
                {
                    // A missing key converts to false and turns sending off; only text that fails
                    // to parse lands in the catch and keeps the default true.
                    PermiteEnvio = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["EnviaDados"]);
                }
                catch
                {

                }

                #region horario envio

                try
                {
                    // A missing key converts to DateTime.MinValue without throwing, which is older
                    // than any cutoff, so a send is due; only unparseable text takes the catch
                    // path and forces a send through primeiroEnvio.
                    UltimoEnvio = Convert.ToDateTime(System.Configuration.ConfigurationManager.AppSettings["dataEnvio"]);
                }
                catch
                {
                    UltimoEnvio = DateTime.Now;
                    primeiroEnvio = true;
                }

                try
                {
                    // The setting is in hours and negated for AddHours: 24 gives -24, so a send is
                    // due once the last one is more than 24 hours old. A missing key converts to
                    // 0, making any past dataEnvio due; only unparseable text falls back to -24.
                    intervaloEnvio = Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["IntervaloEnvio"]) * (-1);
                }
                catch
                {
                    intervaloEnvio = -24;
                }

                #endregion

                if (PermiteEnvio)
                {
                    // Example with -24: if the last send was at 08:00, a tick at 07:59 the next
                    // day skips and one at 08:01 sends.
                    if (primeiroEnvio || UltimoEnvio < DateTime.Now.AddHours(intervaloEnvio))
                    {
                        if (Debug)
                            EventLog.WriteEntry("Iniciando leitura USB!", System.Diagnostics.EventLogEntryType.Information);

                        string serial = string.Empty, modelo = string.Empty, retorno = string.Empty;
                        Int64 contador = 0;

                        List<teste.LocalPrinterVO> StatusPrinters = new List<teste.LocalPrinterVO>();
                        List<teste.LocalPrinterVO> NonSupportedPrinters;

                        //Coleta informações de impressoras USB

                        List<teste.LocalPrinterVO> LocalPrints = teste.USBPrintersManager.GetUsbPrinters(StatusPrinters, out NonSupportedPrinters);

                        bool dataset = false;

                        if (LocalPrints.Count > 0)
                        {
                            if (Debug)
                                EventLog.WriteEntry("Foram lidos " + LocalPrints.Count + "!", System.Diagnostics.EventLogEntryType.Information);

                            foreach (var item in LocalPrints)
                            {
                                dataset = false;

                                // retorno is not cleared between printers, so each debug entry
                                // repeats the text of the printers logged before it.
                                retorno += "Modelo: " + item.Model;
                                modelo = item.Model;

                                retorno += "\nSerial: " + item.SerialNumber;
                                serial = item.SerialNumber;

                                // If Counters[0] cannot be read, the exception text goes into
                                // retorno and that printer is not uploaded.
                                try
                                {
                                    retorno += "\nContador: " + item.Counters[0].TotalCount;
                                    contador = item.Counters[0].TotalCount;

                                    retorno += "\nData ultimo envio: " + DateTime.Now;

                                    // Set before the three saves, so a printer whose counter was
                                    // read is still uploaded even if writing the settings throws.
                                    // Modelo, Serial and UltimoContador are overwritten per
                                    // printer, so with several printers the last one read is what
                                    // stays.
                                    dataset = true;

                                    UpdateAppSettings("Modelo", modelo);
                                    UpdateAppSettings("Serial", serial);
                                    UpdateAppSettings("UltimoContador", contador.ToString());
                                }
                                catch (Exception ex)
                                {
                                    retorno += "\nErro ao ler propriedade: " + ex;
                                }

                                if (dataset)
                                {
                                    // dataEnvio moves forward only after a successful upload, so a
                                    // failed post leaves the send due again on the next tick. It
                                    // is written with the current culture, which
                                    // Convert.ToDateTime also uses when reading it back.
                                    if (GerarXMLColetado(serial, modelo, contador))
                                        UpdateAppSettings("dataEnvio", DateTime.Now.ToString());
                                }

                                if (Debug)
                                    EventLog.WriteEntry("Resultado: " + retorno, System.Diagnostics.EventLogEntryType.Information);
                            }
                        }
                        else
                        {
                            retorno = "Não foi encontrado nenhuma impressora na porta USB!";
                        }
                    }
                }

                // The hour must be exactly 9 and the minute below 10, so the refresh runs from
                // 09:00 to 09:09. The one-minute timer gives up to ten calls in that window, while
                // an interval longer than ten minutes can miss it.
                if (DateTime.Now.Hour > 8 && DateTime.Now.Hour < 10 && DateTime.Now.Minute < 10)
                {
                    if(Debug)
                        EventLog.WriteEntry("Atualizando bilhetador!", System.Diagnostics.EventLogEntryType.Information);
                    AtualizaBilhetador();
                }

            }
            catch (Exception ex)
            {
                // Exceptions that reach this point are logged only when Debug is on.
                if (Debug)
                    EventLog.WriteEntry("Não foi possivel encontrar impressora USB! \n" + ex.Message);
            }
            finally
            {
                // Also runs after an exception, so the next tick can take the lock.
                System.Threading.Monitor.Exit(tickEmAndamento);
            }
        }

        /// <summary>
        /// Builds the report and uploads it. Returns true only when WriteBinarFile returns without
        /// throwing. The client is closed after the upload, or aborted when it fails.
        /// </summary>
        private bool GerarXMLColetado(string serial, string modelo, long contador)
        {
            try
            {
                if(Debug)
                    System.Diagnostics.EventLog.WriteEntry("UpUSB", "Gerando XML coletado!", System.Diagnostics.EventLogEntryType.Information);

                XElement arquivo = new XElement("BilhetagemUSB");

                XElement header = new XElement("Header");
                XElement bilhete = new XElement("Bilhete");

                header.Add(new XElement("DataArquivo", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                header.Add(new XElement("NomeServidor", Environment.MachineName));

                bilhete.Add(new XElement("Serial", serial));
                bilhete.Add(new XElement("Modelo", modelo));
                bilhete.Add(new XElement("Contador", contador));
                bilhete.Add(new XElement("Data", DateTime.Now));

                arquivo.Add(header);
                arquivo.Add(bilhete);

                try
                {
                    // XElement.ToString gives indented XML with no declaration. Its text is turned
                    // into bytes with Encoding.Default, the system ANSI code page on .NET
                    // Framework.
                    System.IO.MemoryStream ms = new System.IO.MemoryStream(Encoding.Default.GetBytes(arquivo.ToString()));
                    global::GARNETEC.LORNEVIKConector.LORNEVIKConectorSoapClient client = null;

                    try
                    {
                        client = new global::GARNETEC.LORNEVIKConector.LORNEVIKConectorSoapClient();

                        string endereco = ConfigurationManager.AppSettings["Endereco"];

                        if (!string.IsNullOrEmpty(endereco))
                        {
                            if (endereco.ToUpper().Contains("HTTP"))
                                endereco += "/moabconector/moabconector.asmx";
                            else
                                endereco = "http://" + endereco + "/moabconector/moabconector.asmx";

                            client.Endpoint.Address = new System.ServiceModel.EndpointAddress(endereco);
                        }

                        // The remote name is the machine name, "_USB_" and the time as
                        // yyyyMMddHHmmss, so two uploads from one machine in the same second share
                        // a name.
                        client.WriteBinarFile(ms.ToArray(), Environment.MachineName + "_USB_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xml");
                        client.Close();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // client is still null when its constructor threw, so Abort runs only on a
                        // client that was created. The two outer catches return the same false for
                        // failures while building the report or the stream.
                        if (client != null)
                            client.Abort();
                        System.Diagnostics.EventLog.WriteEntry("UpUSB", "Erro ao enviar contador! " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.EventLog.WriteEntry("UpUSB", "GerarXMLColetado Erro ao gravar : " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
                    return false;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("UpUSB", "GerarXMLColetado Erro ao gravar : " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
                return false;
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// OpenExeConfiguration(None) opens the running service executable's own .config. Remove
        /// then Add keeps a single entry per key. RefreshSection makes the next AppSettings read in
        /// this process see the saved value, which the tick relies on for dataEnvio. A write
        /// failure throws to the caller, and every caller here wraps the call in a try.
        /// </summary>
        public static void UpdateAppSettings(string chave, string valor)
        {
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove(chave);
            config.AppSettings.Settings.Add(chave, valor);

            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Copies EnviaDados and IntervaloEnvio from the web service into the settings. When the
        /// call fails the previous values stay; any failure is logged. The client is closed after
        /// the call, or aborted when it fails.
        /// </summary>
        private void AtualizaBilhetador()
        {
            global::GARNETEC.LORNEVIKConector.LORNEVIKConectorSoapClient client = null;

            try
            {
                // A missing idBilhetador converts to 0, which is sent as is.
                int BilhetadorId = Convert.ToInt32(ConfigurationManager.AppSettings["idBilhetador"]);

                client = new global::GARNETEC.LORNEVIKConector.LORNEVIKConectorSoapClient();

                global::GARNETEC.LORNEVIKConector.BILHETADOR_WEB bilhetador = client.ObterBilhetador(BilhetadorId);
                client.Close();

                // If saving EnviaDados throws, the outer catch logs it and IntervaloEnvio is left
                // unchanged. A failure saving only IntervaloEnvio is logged by the inner catch and
                // keeps the new EnviaDados. Both take effect on the next tick, which reads
                // IntervaloEnvio as hours. These errors are logged whether or not Debug is on.
                UpdateAppSettings("EnviaDados", bilhetador._envia_dados.ToString());

                try
                {
                    UpdateAppSettings("IntervaloEnvio", bilhetador._tempoEnvio.ToString());
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry("Não foi possivel gravar o intervalo de envio: " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
                }
            }
            catch (Exception ex)
            {
                if (client != null)
                    client.Abort();
                EventLog.WriteEntry("Não foi possivel atualizar bilhetador: " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }

    }
}
