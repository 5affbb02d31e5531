/*
 * Initializes a named context from a connection string and a database provider.
 */
namespace teste
{
    public interface IBootableContext
    {
        void InitializeContext(string connectionString, string contextName, DBProvider dataBaseProvider);
    }
}
