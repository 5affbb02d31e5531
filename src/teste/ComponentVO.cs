/*
 * A type with no members, serialized as XML in that namespace.
 */
using System.Xml.Serialization;

namespace teste
{
    [XmlType(Namespace = "http://ws.dorvera.com/")]
    public class ComponentVO
    {
    }
}
