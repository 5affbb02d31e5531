using System;

namespace teste
{
    /// <summary>
    /// Reads a network printer through SNMP: its model, serial number, counters and supplies.
    /// </summary>
    public abstract class AbstractPrinterService : IGetInfoPrintService
    {
        public const string OID_Model = ".1.3.6.1.2.1.25.3.2.1.3.1";
        public const string OID_SerialNumber = ".1.3.6.1.2.1.43.5.1.1.17.1";

        protected readonly LocalPrinterVO _printer;

        protected AbstractPrinterService(LocalPrinterVO printer)
        {
            _printer = printer;
        }

        public string Name
        {
            get { return PrinterHelper.GetObjectName(PrinterHelper.PrinterService, _printer); }
        }

        public virtual string GetModel()
        {
            var model = SnmpHelper.ReadOID(_printer, OID_Model);
            return model == null ? string.Empty : PrinterHelper.CleanModelName(model.ToString().Replace("\0", "").Trim(), _printer.Manufacturer);
        }

        /// <summary>
        /// The serial number of the Printer MIB, empty when the printer gives none.
        /// </summary>
        public virtual string GetSerialNumber()
        {
            var serialNumber = SnmpHelper.ReadOID(_printer, OID_SerialNumber);
            return serialNumber == null ? string.Empty : PrinterHelper.ClearSerialNumber(serialNumber.ToString().Trim());
        }

        /// <summary>
        /// The raw bytes of an octet string, or null.
        /// </summary>
        public byte[] ReadOIDToByteArray(string oid)
        {
            return new SnmpHelper(_printer).ReadOID(oid, true) as byte[];
        }

        /// <summary>
        /// Reads each counter OID of the mapping into the printer's counters, then its supplies.
        /// </summary>
        public virtual object GetCountersAndSupplies(object objInfo)
        {
            var snmpHelper = new SnmpHelper(_printer);
            foreach (var oid in _printer.CounterOIDs)
            {
                var value = snmpHelper.ReadOID(oid.OID, false);
                if (value != null)
                    NetClientGeneralProcessor.AddCounter(_printer, new CounterVO { Type = oid.CounterType, TotalCount = Convert.ToInt64(value) });
            }

            PrinterMIBHelper.GetSupplies(_printer);
            return _printer.Counters;
        }
    }
}
