using System;

namespace UpUSB
{
    /// <summary>
    /// Holds one print job's details. Only the fields the full constructor sets are filled when it
    /// is used; the rest keep their defaults until assigned.
    /// </summary>
    public class PrintJobInt
    {
        /// <summary>
        /// Sets every field except PrintJobId, Copies, StatusDescription, Submitted, PortName and
        /// Finalizado, which stay 0 or null.
        /// </summary>
        public PrintJobInt(bool _Color,
            String _Document,
            String _printName,
            String _User,
            int _PagesPrinted,
            int _TotalPages,
            String _PaperSize,
            DateTime _TimeSubmitted,
            String _PrintPort,
            String _PrintHostName,
            String _PrintQuality,
            bool? _Duplex,
            String _IP,
            String _MachineName)
        {
            Color = _Color;
            Document = _Document;
            printName = _printName;
            PrintPort = _PrintPort;
            User = _User;
            PagesPrinted = _PagesPrinted;
            PaperSize = _PaperSize;
            TimeSubmitted = _TimeSubmitted;
            TotalPages = _TotalPages;
            PrintQuality = _PrintQuality;
            Duplex = _Duplex;
            IP = _IP;
            MachineName = _MachineName;
            PrintHostName = _PrintHostName;
        }

        /// <summary>
        /// Leaves every field at its default, so it can be filled property by property.
        /// </summary>
        public PrintJobInt()
        {
        }

        /// <summary>
        /// Not set by either constructor, so it is 0 until assigned.
        /// </summary>
        public Int32 PrintJobId { get; set; }
        /// <summary> True of color print job otherwise false </summary>
        public Boolean Color { get; set; }

        /// <summary> The document name </summary>
        public String Document { get; set; }

        /// <summary> The printer used to print the document </summary>
        public String printName { get; set; }

        /// <summary> The user who submitted the print job </summary>
        public String User { get; set; }

        /// <summary> The number of pages printed in the print job </summary>
        public Int32 PagesPrinted { get; set; }

        /// <summary> The total number of pages in the print job </summary>
        public Int32 TotalPages { get; set; }

        /// <summary> The size of the paper against which the page will be printed</summary>
        public String PaperSize { get; set; }

        /// <summary> The time the print job was submitted </summary>
        public DateTime TimeSubmitted { get; set; }

        /// <summary> The port on which the print job was sent </summary>
        public String PrintPort { get; set; }

        /// <summary> The host name of the computer or print server at which the print job was generated </summary>
        public String PrintHostName { get; set; }

        /// <summary> The quality of the print job </summary>
        public String PrintQuality { get; set; }

        /// <summary>
        /// True if 'print on both sides of the paper' option is selected
        /// null if there is no such feature in the printer
        /// else false
        /// </summary>
        public bool? Duplex { get; set; }

        /// <summary> IP of the printer on which the job has been printed</summary>
        public String IP { get; set; }

        /// <summary> Name of the computer on which the job has been printed</summary>
        public String MachineName { get; set; }

        public Int32 Copies { get; set; }

        public String StatusDescription { get; set; }

        public String Submitted { get; set; }

        public String PortName { get; set; }

        /// <summary>
        /// Null means the state was never set, which is distinct from false.
        /// </summary>
        public bool? Finalizado { get; set; }
    }
}
