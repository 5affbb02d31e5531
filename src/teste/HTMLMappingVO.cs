namespace teste
{
    /// <summary>
    /// A page of the printer's web interface that the mapping reads.
    /// </summary>
    public class HTMLMappingVO
    {
        public string URL;
        public HTMLType Type;
    }
}
