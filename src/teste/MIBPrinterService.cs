namespace teste
{
    /// <summary>
    /// The printer service of the manufacturers that follow the standard MIBs.
    /// </summary>
    public class MIBPrinterService : AbstractPrinterService
    {
        public MIBPrinterService(LocalPrinterVO printer)
            : base(printer)
        {
        }
    }
}
