/*
 * Checks the ApplicationManager container through its public calls. A Firebird context hands out
 * services wired to the same provider it returns under "DbProvider". A connection string reaches
 * that provider unchanged. Missing keys give null or the caller's fallback. GetObjectWithArguments
 * builds a new object on every call. The constructor builds the shared "ContainerTests" context
 * before each test, because xUnit makes a new instance of this class for every test.
 */
using System;
using System.Data;
using Spring.Data.Common;
using teste;
using Xunit;

namespace tests
{
    public class ContainerTests
    {
        private const string ContextName = "ContainerTests";
        public ContainerTests()
        {
            // Each test rebuilds this context under the same name, so the tests depend on
            // CreateNewContext accepting a name that is already in use.
            ApplicationManager.Instance.CreateNewContext(ContextName, StoreFixture.ConnectionString, DBProvider.Firebird2_1);
        }

        [Fact]
        public void FirebirdContextGivesTheServicesWiredToAProviderThatConnects()
        {
            var service = (ILocalAdminService)ApplicationManager.Instance.GetObject(ContextName, ApplicationManager.LocalAdminService);
            var provider = (IDbProvider)ApplicationManager.Instance.GetObject(ContextName, "DbProvider");

            // Assert.Same checks that the DAO holds the very instance returned under "DbProvider",
            // not an equal copy.
            Assert.Same(provider, ((LocalAdminDAO)service.LocalAdminDAO).DbProvider);
            using (var connection = provider.CreateConnection())
            {
                // Opening the connection needs the Firebird server at
                // StoreFixture.ConnectionString to be running.
                connection.Open();
                Assert.Equal(ConnectionState.Open, connection.State);
            }
        }

        [Fact]
        public void ConnectionStringWithXmlCharactersReachesTheProviderAsGiven()
        {
            // The password holds &, <, > and a double quote, which are special in XML; the
            // assertion expects the connection to carry the string exactly as written here.
            const string connectionString = "User=GARNETEC;Password=a&b<c>\"d;Database=/var/lib/firebird/3.0/data/garnetec.fdb;DataSource=localhost;";
            // A separate context name leaves the shared ContainerTests context untouched.
            ApplicationManager.Instance.CreateNewContext("ContainerTestsXml", connectionString, DBProvider.Firebird2_1);

            var provider = (IDbProvider)ApplicationManager.Instance.GetObject("ContainerTestsXml", "DbProvider");

            using (var connection = provider.CreateConnection())
                Assert.Equal(connectionString, connection.ConnectionString);
        }

        [Fact]
        public void MissingKeyOrContextGivesNullOrTheDefault()
        {
            var fallback = new object();

            // Static fields ask for services before any context exists.
            Assert.Null(new ApplicationManager().GetObject(ApplicationManager.LocalAdminService));
            Assert.Null(ApplicationManager.Instance.GetObject("NoSuchObject"));
            Assert.Same(fallback, ApplicationManager.Instance.GetObject("NoSuchObject", fallback));
            // With a known key the fallback is ignored and the real service comes back.
            Assert.IsAssignableFrom<ILocalAdminService>(ApplicationManager.Instance.GetObject(ApplicationManager.LocalAdminService, fallback));
        }

        [Fact]
        public void GetObjectWithArgumentsBuildsANewServiceOnEachCall()
        {
            var printer = new LocalPrinterVO { Manufacturer = "HP" };
            // The key is built from the printer's manufacturer and PrinterHelper.PrinterService
            // through ObjectNameFormat.
            var key = String.Format(PrinterHelper.ObjectNameFormat, printer.Manufacturer, PrinterHelper.PrinterService);

            var first = ApplicationManager.Instance.GetObjectWithArguments(key, printer);

            Assert.IsAssignableFrom<AbstractPrinterService>(first);
            // A second call with the same key and printer must give a different instance.
            Assert.NotSame(first, ApplicationManager.Instance.GetObjectWithArguments(key, printer));
        }
    }
}
