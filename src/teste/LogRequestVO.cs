using System.ComponentModel;
using System.Diagnostics;
using System.Web;
using System.Web.Services;
using log4net;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Net.Http;
using System;
using Newtonsoft.Json;

namespace teste
{
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://ws.dorvera.com/")]
    public class LogRequestVO
    {

        public long LogRequestId{get;set;}
        public long InstallationPointId { get; set; }
        public long ComponentId {get;set;}

        public System.DateTime StartDate {get;set;}

        public System.DateTime EndDate {get;set;}

        public LogRequestStatus Status { get; set; }

        public ComponentVO Component {get;set;}
    }
}
