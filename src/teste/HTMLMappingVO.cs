namespace teste
{
    /// <summary>
    /// A page of the printer's web interface (LocalPrinterVO.HTMLs).
    /// </summary>
    public class HTMLMappingVO
    {
    }
}
