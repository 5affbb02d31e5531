namespace teste
{
    /// <summary>
    /// An XML document of the printer's web interface that the mapping reads.
    /// </summary>
    public class XMLMappingVO
    {
        public string URL;
    }
}
