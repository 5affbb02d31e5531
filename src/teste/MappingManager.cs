/*
 * Loads Mapping.xml once and answers which manufacturers and models are approved. A model is only
 * looked up under its manufacturer, and both names are trimmed and compared ignoring case.
 * PrinterModelIsApproved also writes the model's id and counter OIDs into the printer.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace teste
{
    /// <summary>
    /// The approved manufacturers and models, read once from Mapping.xml beside this assembly. A
    /// model gives the OIDs of its counters.
    /// </summary>
    public sealed class MappingManager
    {
        public static readonly string MappingFile = Path.Combine(Path.GetDirectoryName(typeof(MappingManager).Assembly.Location), "Mapping.xml");

        /// <summary>
        /// The file is loaded on the first read of Instance. With Lazy's default mode, a missing or
        /// malformed file throws then, and every later read throws the same exception.
        /// </summary>
        private static readonly Lazy<MappingManager> _instance = new Lazy<MappingManager>(() => new MappingManager(XDocument.Load(MappingFile)));

        private readonly XElement _mapping;

        public static MappingManager Instance
        {
            get { return _instance.Value; }
        }

        private MappingManager(XDocument mapping)
        {
            _mapping = mapping.Root;
        }

        /// <summary>
        /// The name is compared ignoring case and, when approved, takes the mapping's spelling.
        /// </summary>
        public bool ManufacturerIsApproved(ref string manufacturer)
        {
            var element = FindManufacturer(manufacturer);
            if (element == null)
                return false;

            manufacturer = (string)element.Attribute("name");
            return true;
        }

        /// <summary>
        /// When the model is approved, the printer takes its ModelID and counter OIDs from the
        /// mapping.
        /// </summary>
        public bool PrinterModelIsApproved(LocalPrinterVO printer)
        {
            var model = FindModel(printer);
            if (model == null)
                return false;

            // The explicit long conversion throws when the model has no id attribute.
            printer.ModelID = (long)model.Attribute("id");
            // ToList builds the list at once, so a bad oid element fails here rather than when the
            // counters are read.
            printer.CounterOIDs = model.Elements("oid").Select(oid => new OIDVO
            {
                OID = (string)oid.Attribute("oid"),
                CounterType = ((string)oid.Attribute("counter")).ToEnum<CounterType>()
            }).ToList();
            return true;
        }

        public bool IsPrinterModelWithoutSerialOnMIB(LocalPrinterVO printer)
        {
            var model = FindModel(printer);
            // A missing attribute counts as false. A value that is not true, false, 1 or 0 throws
            // FormatException.
            return model != null && ((bool?)model.Attribute("withoutSerialOnMIB") ?? false);
        }

        private XElement FindManufacturer(string manufacturer)
        {
            if (string.IsNullOrWhiteSpace(manufacturer))
                return null;

            // Only direct manufacturer children of the root are searched, and the first match wins
            // when names repeat.
            return _mapping.Elements("manufacturer")
                           .FirstOrDefault(m => string.Equals((string)m.Attribute("name"), manufacturer.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private XElement FindModel(LocalPrinterVO printer)
        {
            var manufacturer = FindManufacturer(printer.Manufacturer);
            // A known model under an unknown manufacturer is never found.
            if (manufacturer == null || string.IsNullOrWhiteSpace(printer.Model))
                return null;

            return manufacturer.Elements("model")
                               .FirstOrDefault(m => string.Equals((string)m.Attribute("name"), printer.Model.Trim(), StringComparison.OrdinalIgnoreCase));
        }
    }
}
