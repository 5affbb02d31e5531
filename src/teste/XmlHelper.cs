/*
 * Serializes an object to an XML string.
 */
using System.IO;
using System.Xml.Serialization;

namespace teste
{
    public static class XmlHelper
    {
        public static string SerializeData(object data)
        {
            using (var writer = new StringWriter())
            {
                // The serializer is built for the runtime type, so a derived instance is written
                // in full, and null data throws NullReferenceException.
                new XmlSerializer(data.GetType()).Serialize(writer, data);
                return writer.ToString();
            }
        }
    }
}
