namespace teste
{
    /// <summary>
    /// An XML document of the printer's web interface (LocalPrinterVO.XMLs).
    /// </summary>
    public class XMLMappingVO
    {
    }
}
