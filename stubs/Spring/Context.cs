// Stand-in for the Spring.NET library (not served by NuGet): the object container built from XML
// object definitions. Only what the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using Spring.Core.IO;
using Spring.Objects.Factory.Xml;

namespace Spring.Context
{
    /// <summary>
    /// Reads XML object definitions into one registry and builds objects by reflection, picking the
    /// first constructor whose parameters fit and then setting properties; singletons are cached on
    /// first request.
    /// </summary>
    public interface IApplicationContext
    {
        bool ContainsObject(string name);
        object GetObject(string name);
        object GetObject(string name, object[] arguments);
    }
}

namespace Spring.Context.Support
{
    /// <summary>
    /// Reads the definitions of every location into one registry (a later id replaces an earlier
    /// one) and builds the objects on request: singletons once, lazily; the others on each call.
    /// </summary>
    public class XmlApplicationContext : IApplicationContext
    {
        private readonly Dictionary<string, ObjectDefinition> _definitions = new Dictionary<string, ObjectDefinition>();
        private readonly Dictionary<string, object> _singletons = new Dictionary<string, object>();

        public XmlApplicationContext(string[] locations)
        {
            foreach (var location in locations)
            {
                var document = new XmlDocument();
                using (var stream = ResourceHandlerRegistry.GetResource(location).GetStream())
                    document.Load(stream);

                foreach (var element in document.DocumentElement.ChildNodes.OfType<XmlElement>())
                {
                    var definition = NamespaceParserRegistry.GetParser(element.NamespaceURI).ParseElement(element);
                    _definitions[definition.Id] = definition;
                }
            }
        }

        public bool ContainsObject(string name)
        {
            return _definitions.ContainsKey(name);
        }

        public object GetObject(string name)
        {
            var definition = GetDefinition(name);
            if (!definition.Singleton)
                return CreateObject(definition, null);

            lock (_singletons)
            {
                object instance;
                if (!_singletons.TryGetValue(name, out instance))
                    _singletons[name] = instance = CreateObject(definition, null);
                return instance;
            }
        }

        /// <summary>
        /// Builds a new object with these constructor arguments, whatever its singleton setting.
        /// </summary>
        public object GetObject(string name, object[] arguments)
        {
            if (arguments == null || arguments.Length == 0)
                return GetObject(name);
            return CreateObject(GetDefinition(name), arguments);
        }

        private ObjectDefinition GetDefinition(string name)
        {
            ObjectDefinition definition;
            if (!_definitions.TryGetValue(name, out definition))
                throw new KeyNotFoundException(String.Format("No object named '{0}' is defined", name));
            return definition;
        }

        private object CreateObject(ObjectDefinition definition, object[] arguments)
        {
            var type = Type.GetType(definition.TypeName, true);
            var values = arguments ?? definition.ConstructorArgs.Select(Resolve).ToArray();

            var constructor = type.GetConstructors().FirstOrDefault(c => Fits(c.GetParameters(), values));
            if (constructor == null)
                throw new MissingMethodException(String.Format("{0} has no constructor for these {1} argument(s)", type.FullName, values.Length));

            var instance = constructor.Invoke(values);

            foreach (var property in definition.Properties)
            {
                var info = type.GetProperty(property.Key) ?? throw new MissingMemberException(type.FullName, property.Key);
                info.SetValue(instance, Resolve(property.Value));
            }
            return instance;
        }

        /// <summary>
        /// A reference gives the named object; a literal is a string.
        /// </summary>
        private object Resolve(ObjectValue value)
        {
            // Literals stay strings here, whereas Spring.NET converts them to the target type, so
            // a value-type parameter is fitted only by a reference.
            return value.Ref != null ? GetObject(value.Ref) : value.Value;
        }

        private static bool Fits(ParameterInfo[] parameters, object[] values)
        {
            return parameters.Length == values.Length && parameters.Select((p, i) =>
                values[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(values[i])).All(fits => fits);
        }
    }
}
