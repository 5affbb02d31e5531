namespace teste
{
    /// <summary>
    /// A JSON document of the printer's web interface (LocalPrinterVO.JSONs).
    /// </summary>
    public class JSONMappingVO
    {
    }
}
