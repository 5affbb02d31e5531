/*
 * Plain holder of a start and end IP address, both kept as strings.
 */
namespace teste
{
    public class IPRangeVO
    {
        public string StartIP;
        public string EndIP;
    }
}
