// Stand-in for the portal's server: the SOAP 1.1 web service (moabconector.asmx) that the
// GARNETEC service uploads its USB counters to and reads its meter's schedule from. It serves the
// two operations GARNETEC calls, WriteBinarFile and ObterBilhetador, over HttpListener.
//
// Run: mono Portal.exe <port> <uploadDir> <dataFile>
//   listens at http://localhost:<port>/moabconector/moabconector.asmx
//   WriteBinarFile stores each file it receives under its name in <uploadDir> (a repeated
//   name gets _2, _3... before the extension)
//   ObterBilhetador answers from <dataFile>, one line per meter: id;envia_dados;tempoEnvio
//   (for example "1;true;24"); an unknown id gets a SOAP fault.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace Portal
{
    /// <summary>
    /// Serves the portal's SOAP operations until disposed. The data file is read on every call,
    /// so changes to it are seen at once.
    /// </summary>
    public class PortalServer : IDisposable
    {
        public const string EndpointPath = "/moabconector/moabconector.asmx";

        private static readonly XNamespace _soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace _tns = "http://tempuri.org/";

        private readonly HttpListener _listener = new HttpListener();
        private readonly string _uploadDir;
        private readonly string _dataFile;

        public PortalServer(int port, string uploadDir, string dataFile)
        {
            _uploadDir = uploadDir;
            _dataFile = dataFile;
            Directory.CreateDirectory(uploadDir);

            _listener.Prefixes.Add("http://localhost:" + port + "/moabconector/");
            _listener.Start();

            new Thread(Atender) { IsBackground = true }.Start();
        }

        private void Atender()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    // Closed by Dispose.
                    return;
                }

                Responder(context);
            }
        }

        private void Responder(HttpListenerContext context)
        {
            XElement resposta;
            int status = 200;
            try
            {
                if (!string.Equals(context.Request.Url.AbsolutePath, EndpointPath, StringComparison.OrdinalIgnoreCase))
                    throw new SoapFault("soap:Client", "Endereço desconhecido: " + context.Request.Url.AbsolutePath);

                XElement operacao = XDocument.Load(context.Request.InputStream).Root.Element(_soap + "Body").Elements().First();
                resposta = Executar(operacao);
            }
            catch (Exception ex)
            {
                status = 500;
                resposta = new XElement(_soap + "Fault",
                    new XElement("faultcode", ex is SoapFault ? ((SoapFault)ex).Code : "soap:Server"),
                    new XElement("faultstring", ex.Message));
            }

            XDocument envelope = new XDocument(
                new XElement(_soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", _soap.NamespaceName),
                    new XElement(_soap + "Body", resposta)));

            byte[] corpo = new UTF8Encoding(false).GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = corpo.Length;
            context.Response.OutputStream.Write(corpo, 0, corpo.Length);
            context.Response.Close();
        }

        private XElement Executar(XElement operacao)
        {
            if (operacao.Name == _tns + "WriteBinarFile")
            {
                byte[] arquivo = Convert.FromBase64String((string)operacao.Element(_tns + "arquivo") ?? string.Empty);
                // Only the file name is kept, so a name cannot leave the upload folder. GARNETEC
                // names its files to the second, so the printers of one tick send the same name:
                // a repeated name is stored as name_2.xml, name_3.xml...
                string recebido = Path.GetFileName((string)operacao.Element(_tns + "nomeArquivo"));
                string nome = recebido;
                for (int n = 2; File.Exists(Path.Combine(_uploadDir, nome)); n++)
                    nome = Path.GetFileNameWithoutExtension(recebido) + "_" + n + Path.GetExtension(recebido);

                File.WriteAllBytes(Path.Combine(_uploadDir, nome), arquivo);
                Console.WriteLine("WriteBinarFile: {0} ({1} bytes)", nome, arquivo.Length);

                return new XElement(_tns + "WriteBinarFileResponse");
            }

            if (operacao.Name == _tns + "ObterBilhetador")
            {
                int id = (int)operacao.Element(_tns + "idBilhetador");

                foreach (string linha in File.ReadAllLines(_dataFile))
                {
                    string[] campos = linha.Split(';');
                    if (campos.Length == 3 && campos[0].Trim() == id.ToString())
                    {
                        Console.WriteLine("ObterBilhetador: {0}", linha);

                        return new XElement(_tns + "ObterBilhetadorResponse",
                            new XElement(_tns + "ObterBilhetadorResult",
                                new XElement(_tns + "_envia_dados", bool.Parse(campos[1].Trim())),
                                new XElement(_tns + "_tempoEnvio", int.Parse(campos[2].Trim()))));
                    }
                }

                throw new SoapFault("soap:Server", "Bilhetador não encontrado: " + id);
            }

            throw new SoapFault("soap:Client", "Operação desconhecida: " + operacao.Name);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private class SoapFault : Exception
        {
            public readonly string Code;

            public SoapFault(string code, string message) : base(message)
            {
                Code = code;
            }
        }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("Uso: mono Portal.exe <porta> <pastaArquivos> <arquivoBilhetadores>");
                return 1;
            }

            using (new PortalServer(int.Parse(args[0]), args[1], args[2]))
            {
                Console.WriteLine("Portal em http://localhost:{0}{1}", args[0], PortalServer.EndpointPath);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
