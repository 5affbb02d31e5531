namespace teste
{
    /// <summary>
    /// A JSON document of the printer's web interface that the mapping reads.
    /// </summary>
    public class JSONMappingVO
    {
        public string URL;
        public JSONMappingType Type;
    }
}
