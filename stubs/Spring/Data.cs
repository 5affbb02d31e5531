// Stand-in for the Spring.NET library (not served by NuGet): the database provider and parameter
// list the store uses, and the parser of <db:provider>. Only what the project calls.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Xml;
using FirebirdSql.Data.FirebirdClient;
using Spring.Data.Common;
using Spring.Objects.Factory.Xml;

namespace Spring.Data.Common
{
    public interface IDbProvider
    {
        /// <summary>
        /// A new, unopened connection with the provider's connection string set.
        /// </summary>
        IDbConnection CreateConnection();
        IDbCommand CreateCommand();
        IDbDataParameter CreateParameter();
    }

    /// <summary>
    /// The ADO.NET client of a provider name: "Firebird-2.1".
    /// </summary>
    public class DbProvider : IDbProvider
    {
        private static readonly Dictionary<string, DbProviderFactory> _factories = new Dictionary<string, DbProviderFactory>
        {
            { "Firebird-2.1", FirebirdClientFactory.Instance }
        };

        private readonly DbProviderFactory _factory;
        private readonly string _connectionString;

        public DbProvider(string providerName, string connectionString)
        {
            if (!_factories.TryGetValue(providerName, out _factory))
                throw new NotSupportedException("Database provider not supported: " + providerName);
            _connectionString = connectionString;
        }

        public IDbConnection CreateConnection()
        {
            var connection = _factory.CreateConnection();
            connection.ConnectionString = _connectionString;
            return connection;
        }

        public IDbCommand CreateCommand()
        {
            return _factory.CreateCommand();
        }

        public IDbDataParameter CreateParameter()
        {
            return _factory.CreateParameter();
        }
    }

    public interface IDbParameters
    {
        IDbDataParameter AddWithValue(string name, object value);
        int Count { get; }
        IDbDataParameter this[int index] { get; }
    }

    /// <summary>
    /// Parameters made by the provider, to be copied into a command. A null value is sent as DBNull.
    /// </summary>
    public class DbParameters : IDbParameters
    {
        private readonly IDbProvider _provider;
        private readonly List<IDbDataParameter> _parameters = new List<IDbDataParameter>();

        public DbParameters(IDbProvider provider)
        {
            _provider = provider;
        }

        public IDbDataParameter AddWithValue(string name, object value)
        {
            var parameter = _provider.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            _parameters.Add(parameter);
            return parameter;
        }

        public int Count
        {
            get { return _parameters.Count; }
        }

        public IDbDataParameter this[int index]
        {
            get { return _parameters[index]; }
        }
    }
}

namespace Spring.Data.Config
{
    /// <summary>
    /// &lt;db:provider id provider connectionString/&gt; becomes a DbProvider object.
    /// </summary>
    public class DatabaseNamespaceParser : NamespaceParser
    {
        public override string Namespace
        {
            get { return "http://www.springframework.net/database"; }
        }

        public override ObjectDefinition ParseElement(XmlElement element)
        {
            if (element.LocalName != "provider")
                return base.ParseElement(element);

            var definition = new ObjectDefinition { Id = element.GetAttribute("id"), TypeName = typeof(DbProvider).AssemblyQualifiedName };
            definition.ConstructorArgs.Add(new ObjectValue { Value = element.GetAttribute("provider") });
            definition.ConstructorArgs.Add(new ObjectValue { Value = element.GetAttribute("connectionString") });
            return definition;
        }
    }
}
