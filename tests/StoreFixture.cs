using System;
using teste;

namespace tests
{
    /// <summary>
    /// The default application context on the store that .ci/firebird.sh creates (GARNETEC_DB
    /// overrides the connection string), as the services' static fields use it. Pooling is off: the
    /// Firebird client's pool-cleanup timer can meet the pools' disposal when the runner unloads the
    /// tests, and under Mono that hangs the runner.
    /// </summary>
    public static class StoreFixture
    {
        public static readonly string ConnectionString = Environment.GetEnvironmentVariable("GARNETEC_DB")
            ?? "User=GARNETEC;Password=garnetec;Database=/var/lib/firebird/3.0/data/garnetec.fdb;DataSource=localhost;Pooling=false;";

        public static readonly ILocalAdminService Service = CreateService();

        private static ILocalAdminService CreateService()
        {
            ApplicationManager.Instance.CreateNewContext("Tests", ConnectionString, DBProvider.Firebird2_1, true);
            return (ILocalAdminService)ApplicationManager.Instance.GetObject(ApplicationManager.LocalAdminService);
        }
    }
}
