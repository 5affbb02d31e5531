// Stand-in for the Spring.NET library (not served by NuGet): object definitions and the parsers
// that read them from XML. Only what the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Spring.Objects.Factory.Xml
{
    /// <summary>
    /// A constructor argument or property value: a reference to another object, or a literal
    /// string.
    /// </summary>
    public class ObjectValue
    {
        public string Ref;
        public string Value;
    }

    /// <summary>
    /// How to build one named object.
    /// </summary>
    public class ObjectDefinition
    {
        public string Id;
        public string TypeName;
        public bool Singleton = true;
        public List<ObjectValue> ConstructorArgs = new List<ObjectValue>();
        public Dictionary<string, ObjectValue> Properties = new Dictionary<string, ObjectValue>();
    }

    /// <summary>
    /// Turns the elements of one XML namespace into object definitions.
    /// </summary>
    public abstract class NamespaceParser
    {
        public abstract string Namespace { get; }

        public virtual ObjectDefinition ParseElement(XmlElement element)
        {
            throw new NotSupportedException(String.Format("Element <{0}> of {1} is not supported", element.LocalName, Namespace));
        }
    }

    /// <summary>
    /// The default namespace: &lt;object id type singleton&gt; with &lt;property name ref&gt; children.
    /// </summary>
    public class ObjectsNamespaceParser : NamespaceParser
    {
        public override string Namespace
        {
            get { return "http://www.springframework.net"; }
        }

        public override ObjectDefinition ParseElement(XmlElement element)
        {
            if (element.LocalName != "object")
                return base.ParseElement(element);

            var definition = new ObjectDefinition { Id = element.GetAttribute("id"), TypeName = element.GetAttribute("type") };
            if (element.HasAttribute("singleton"))
                definition.Singleton = bool.Parse(element.GetAttribute("singleton"));

            foreach (var child in element.ChildNodes.OfType<XmlElement>())
            {
                if (child.LocalName == "property")
                    definition.Properties[child.GetAttribute("name")] = new ObjectValue { Ref = child.GetAttribute("ref") };
                else
                    base.ParseElement(child);
            }
            return definition;
        }
    }

    /// <summary>
    /// The parsers by namespace URI. The default objects namespace is always there.
    /// </summary>
    public static class NamespaceParserRegistry
    {
        private static readonly Dictionary<string, NamespaceParser> _parsers = new Dictionary<string, NamespaceParser>();

        static NamespaceParserRegistry()
        {
            RegisterParser(typeof(ObjectsNamespaceParser));
        }

        /// <summary>
        /// The type must derive from NamespaceParser and have a parameterless constructor.
        /// </summary>
        public static void RegisterParser(Type parserType)
        {
            var parser = (NamespaceParser)Activator.CreateInstance(parserType);
            lock (_parsers)
            {
                _parsers[parser.Namespace] = parser;
            }
        }

        public static NamespaceParser GetParser(string namespaceUri)
        {
            lock (_parsers)
            {
                NamespaceParser parser;
                if (!_parsers.TryGetValue(namespaceUri, out parser))
                    throw new NotSupportedException("No parser registered for namespace " + namespaceUri);
                return parser;
            }
        }
    }
}

namespace Spring.Aop.Config
{
    /// <summary>
    /// Registered for the aop namespace; no objects file of the project uses its elements.
    /// </summary>
    public class AopNamespaceParser : Spring.Objects.Factory.Xml.NamespaceParser
    {
        public override string Namespace
        {
            get { return "http://www.springframework.net/aop"; }
        }
    }
}

namespace Spring.Transaction.Config
{
    /// <summary>
    /// Registered for the tx namespace; no objects file of the project uses its elements.
    /// </summary>
    public class TxNamespaceParser : Spring.Objects.Factory.Xml.NamespaceParser
    {
        public override string Namespace
        {
            get { return "http://www.springframework.net/tx"; }
        }
    }
}
