using System.Collections.Generic;

namespace teste
{
    /// <summary>
    /// What an ApplicationContext is built from: the objects files, the database provider and its
    /// connection string.
    /// </summary>
    public class ApplicationContextData
    {
        public List<string> ConfigurationLocations = new List<string>();
        public DBProvider DBProviderKind;
        public string ConnectionString;
    }
}
