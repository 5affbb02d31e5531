using System;
using System.Linq;
using System.ComponentModel;

using Spring.Core.IO;
using Spring.Objects.Factory.Xml;
using Spring.Config;

namespace teste
{
    /// <summary>
    /// Base class for application context management
    /// </summary>
    public class ApplicationContext
    {
        private Spring.Context.IApplicationContext _ctx;
        private String _name;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="contextData">Configuration file(s) path and database provider data</param>
        public ApplicationContext(ApplicationContextData contextData)
        {

            // Register custom namespaces parsers
            NamespaceParserRegistry.RegisterParser(typeof(Spring.Aop.Config.AopNamespaceParser));
            NamespaceParserRegistry.RegisterParser(typeof(Spring.Data.Config.DatabaseNamespaceParser));
            NamespaceParserRegistry.RegisterParser(typeof(Spring.Transaction.Config.TxNamespaceParser));

            // Register string resource handler
            ResourceHandlerRegistry.RegisterResourceHandler("string", typeof(XmlStringResource));

            // Must run before the context is created, because it appends the provider definition
            // to ConfigurationLocations. The list belongs to the caller and is changed, so reusing
            // the same data adds another entry each time.
            CreateProviderInfo(contextData);

            // Create context
            _ctx = new Spring.Context.Support.XmlApplicationContext(contextData.ConfigurationLocations.ToArray());
        }

        /// <summary>
        /// Cria string com informações do provider
        /// </summary>
        /// <param name="contextData"></param>
        private void CreateProviderInfo(ApplicationContextData contextData)
        {

            // Reads the Description of the chosen enum member. Throws if the value is not a named
            // member or has no DescriptionAttribute.
            String provider = ((DescriptionAttribute[])contextData.DBProviderKind.GetType().
                GetField(contextData.DBProviderKind.ToString()).
                GetCustomAttributes(typeof(DescriptionAttribute), false))[0].Description;

            // The connection string goes into an XML attribute, so its quotes, ampersands and angle
            // brackets are escaped.
            string providerMaskString = String.Format(ProviderMask, provider, System.Security.SecurityElement.Escape(contextData.ConnectionString));

            // The "string" resource handler registered earlier is what lets this location be read
            // as inline XML. It is loaded after the caller's files.
            contextData.ConfigurationLocations.Add(providerMaskString);
        }

        /// <summary>
        /// Check the object has been declared in context
        /// </summary>
        /// <param name="key">Object key</param>
        /// <returns></returns>
        public bool ObjectExists(string key)
        {
            return _ctx.ContainsObject(key);
        }

        /// <summary>
        /// Returns the object
        /// </summary>
        /// <param name="key">Object key</param>
        /// <returns></returns>
        public object GetObject(string key)
        {
            // A missing key returns null. An error while building a declared object propagates.
            try
            {
                return _ctx.GetObject(key);
            }
            catch
            {
                if (_ctx.ContainsObject(key))
                    throw;
                return null;
            }
        }

        /// <summary>
        /// Returns the object and initialize with arguments specified
        /// </summary>
        /// <param name="key">Object Key</param>
        /// <param name="arguments">Object constructor arguments. In the order that they was appear in the constructor</param>
        /// <returns></returns>
        public object GetObjectWithArguments(string key, params object[] arguments)
        {
            return _ctx.GetObject(key, arguments);
        }

        /// <summary>
        /// Returns the object, if it does not exists then the default object is returned
        /// </summary>
        /// <param name="key">Object key</param>
        /// <param name="defaultObject">Object to be returned in the case of the key object does not exists</param>
        /// <returns>Object he'll self</returns>
        public object GetObject(string key, object defaultObject)
        {
            // Only a missing key falls back to the default. Errors while building a declared
            // object still propagate.
            if (_ctx.ContainsObject(key))
                return _ctx.GetObject(key);
            return defaultObject;
        }

        /// <summary>
        /// Retrieves the application context name
        /// </summary>
        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// Provider xml template
        /// </summary>
        static String ProviderMask = "string://<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                            "<objects xmlns=\"http://www.springframework.net\" xmlns:db=\"http://www.springframework.net/database\">" +
                            "<db:provider id=\"DbProvider\" " +
                            "provider=\"{0}\" " +
                            "connectionString=\"{1}\"/>" +
                            "</objects>";
    }
}
