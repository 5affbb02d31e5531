/*
 * Creates named database contexts, optionally marked default, and resolves objects by key from the
 * default context, from a named one, with a fallback object, or with constructor arguments.
 */
namespace teste
{
    public interface IApplicationManager
    {
        void CreateNewContext(string contextName, string connectionString, DBProvider provider);
        void CreateNewContext(string contextName, string connectionString, DBProvider provider, bool isDefault);
        object GetObject(string key);
        object GetObject(string contextName, string key);
        object GetObject(string key, object defaultObject);
        object GetObjectWithArguments(string key, params object[] arguments);
        bool HasContext(string contextName);
        bool ObjectExists(string key);
    }
}
