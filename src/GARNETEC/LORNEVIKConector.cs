namespace GARNETEC.LORNEVIKConector
{
    /// <summary>
    /// The portal's SOAP 1.1 service (an ASMX endpoint, document/literal). Only the operations
    /// the service calls.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://tempuri.org/", ConfigurationName = "LORNEVIKConector.LORNEVIKConectorSoap")]
    public interface LORNEVIKConectorSoap
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/WriteBinarFile", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        void WriteBinarFile(byte[] arquivo, string nomeArquivo);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/ObterBilhetador", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        BILHETADOR_WEB ObterBilhetador(int idBilhetador);
    }

    /// <summary>
    /// A meter's schedule on the portal: whether it may send, and the hours between sends.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class BILHETADOR_WEB
    {
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public bool _envia_dados;

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public int _tempoEnvio;
    }

    /// <summary>
    /// The parameterless constructor takes the binding and address from the client endpoint
    /// named by the contract's ConfigurationName in the .config file.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class LORNEVIKConectorSoapClient : System.ServiceModel.ClientBase<LORNEVIKConectorSoap>, LORNEVIKConectorSoap
    {
        public LORNEVIKConectorSoapClient()
        {
        }

        public void WriteBinarFile(byte[] arquivo, string nomeArquivo)
        {
            base.Channel.WriteBinarFile(arquivo, nomeArquivo);
        }

        public BILHETADOR_WEB ObterBilhetador(int idBilhetador)
        {
            return base.Channel.ObterBilhetador(idBilhetador);
        }
    }
}
