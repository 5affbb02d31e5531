using System;
using System.Collections.Generic;
using System.IO;

namespace teste
{
    /// <summary>
    /// Keeps the application contexts by name and resolves objects in the default one: the first
    /// created, or the last one created with isDefault.
    /// </summary>
    public class ApplicationManager : IApplicationManager
    {
        public const string LocalAdminService = "LocalAdminService";

        /// <summary>
        /// The objects file, shipped next to teste.dll.
        /// </summary>
        private const string ObjectsFileName = "Objects.xml";

        private static readonly ApplicationManager _instance = new ApplicationManager();
        private readonly Dictionary<string, ApplicationContext> _contexts = new Dictionary<string, ApplicationContext>();
        private ApplicationContext _defaultContext;

        public static ApplicationManager Instance
        {
            get { return _instance; }
        }

        public void CreateNewContext(string contextName, string connectionString, DBProvider provider)
        {
            CreateNewContext(contextName, connectionString, provider, false);
        }

        /// <summary>
        /// A context with the same name is replaced.
        /// </summary>
        public void CreateNewContext(string contextName, string connectionString, DBProvider provider, bool isDefault)
        {
            var contextData = new ApplicationContextData { DBProviderKind = provider, ConnectionString = connectionString };
            contextData.ConfigurationLocations.Add(ObjectsFilePath);
            var context = new ApplicationContext(contextData) { Name = contextName };

            lock (_contexts)
            {
                _contexts[contextName] = context;
                if (isDefault || _defaultContext == null || _defaultContext.Name == contextName)
                    _defaultContext = context;
            }
        }

        /// <summary>
        /// Null while no context exists, since static fields read services before any is created.
        /// </summary>
        public object GetObject(string key)
        {
            var context = _defaultContext;
            return context == null ? null : context.GetObject(key);
        }

        public object GetObject(string contextName, string key)
        {
            ApplicationContext context;
            lock (_contexts)
            {
                context = _contexts[contextName];
            }
            return context.GetObject(key);
        }

        public object GetObject(string key, object defaultObject)
        {
            var context = _defaultContext;
            return context == null ? defaultObject : context.GetObject(key, defaultObject);
        }

        public object GetObjectWithArguments(string key, params object[] arguments)
        {
            return DefaultContext.GetObjectWithArguments(key, arguments);
        }

        public bool HasContext(string contextName)
        {
            lock (_contexts)
            {
                return _contexts.ContainsKey(contextName);
            }
        }

        public bool ObjectExists(string key)
        {
            var context = _defaultContext;
            return context != null && context.ObjectExists(key);
        }

        private ApplicationContext DefaultContext
        {
            get
            {
                var context = _defaultContext;
                if (context == null)
                    throw new InvalidOperationException("Nenhum contexto de aplicação foi criado");
                return context;
            }
        }

        private static string ObjectsFilePath
        {
            get
            {
                // CodeBase, not Location: a shadow-copied teste.dll still finds the file where it was installed.
                return Path.Combine(Path.GetDirectoryName(new Uri(typeof(ApplicationManager).Assembly.CodeBase).LocalPath), ObjectsFileName);
            }
        }
    }
}
