/*
 * Drives the private static members of NetClientGeneralProcessor and NetClientServiceManager by
 * reflection, so renaming any of them breaks these tests only at run time.
 * SearchTheStandInPrinters empties PRINTER, saves an SNMP credential and a configuration with one
 * IP range, then runs LoadSettings and FindNetworkPrinters. LinkServiceAddress points at a new
 * temporary folder. PrintLogFile then runs CreatePrintLogFile and parses, as JSON, the single file
 * left in that folder. The order matters: settings are loaded before the search, and the second
 * test changes the engine's monitored list between the search and the log file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using teste;
using Xunit;

// The tests share one store and one process-wide environment (WINSPOOL_PRINTERS), so they run
// one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// The monitoring engine's search by IP range and its print log file, against the stand-in
    /// printers (snmpd on 127.0.0.2 to 127.0.0.4) and the Firebird store.
    /// </summary>
    public class EngineTests
    {
        /// <summary>
        /// The fixture's service is shared, so every test writes to the same database; this is why
        /// each search first deletes all printers.
        /// </summary>
        private static readonly ILocalAdminService _service = StoreFixture.Service;

        private static void Run(Type type, string method)
        {
            // Invoke has a null target and no arguments, so only static parameterless methods work
            // here; a wrong name or binding makes GetMethod return null and the call throw.
            type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>
        /// Searches 127.0.0.2 to 127.0.0.5 after the first search, on an empty store, and returns
        /// the folder the print log file goes to.
        /// </summary>
        private static string SearchTheStandInPrinters()
        {
            _service.ExecuteSQLCommand("DELETE FROM PRINTER");
            var credential = _service.SaveSnmpCredential(new SnmpCredentialVO { Description = "Rede", Community = "public" });
            // A fresh GUID-named folder per search means the file Single() later finds can only
            // come from this run.
            var linkService = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            var config = new GeneralConfigVO
            {
                InUse = true, CompanyKey = "EMPRESA", LinkServiceAddress = linkService, SNMPCredentialID = credential.SnmpCredentialID,
                SearchNewPrinters = true, SearchPrintersInterval = 1, PrintersFirstSearchCompleted = true
            };
            config.SearchPrintersIPRanges.Add(new IPRangeVO { StartIP = "127.0.0.2", EndIP = "127.0.0.5" });
            _service.SaveConfiguration(config);

            var running = typeof(NetClientServiceManager).GetField("_isRunning", BindingFlags.NonPublic | BindingFlags.Static);
            Run(typeof(NetClientGeneralProcessor), "LoadSettings");
            // Putting _lastSearchPrinters at DateTime.MinValue makes the last search look long
            // past, so the one-interval wait does not hold the search back.
            typeof(NetClientGeneralProcessor).GetField("_lastSearchPrinters", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.MinValue);
            // The flag is set only for this call and cleared in finally, so a failing search
            // cannot leave it set for the next test.
            running.SetValue(null, true);
            try
            {
                Run(typeof(NetClientGeneralProcessor), "FindNetworkPrinters");
            }
            finally
            {
                running.SetValue(null, false);
            }
            return linkService;
        }

        private static JObject PrintLogFile(string linkService)
        {
            Run(typeof(NetClientGeneralProcessor), "CreatePrintLogFile");
            // Single() throws if CreatePrintLogFile left no file or more than one.
            return JObject.Parse(File.ReadAllText(Directory.GetFiles(linkService).Single()));
        }

        [Fact]
        public void SearchByIPRange_SavesTheStandInPrinters_AndWritesTheirCountersInAPrintLogFile()
        {
            var printLog = PrintLogFile(SearchTheStandInPrinters());

            var saved = _service.FindAllPrinters();
            Assert.Equal(new[] { "4514646000XYZ", "CNB9K12345" }, saved.Select(p => p.SerialNumber).OrderBy(s => s));
            Assert.All(saved, p => Assert.True(p.Monitored));

            // The JSON is read by its property names as they stand: under "2" one entry per
            // printer, its "4" taken as the serial and the "1" of the first item of "9" as the
            // counter.
            var counters = printLog["2"].ToDictionary(p => (string)p["4"], p => (long)p["9"][0]["1"]);
            Assert.Equal(48213, counters["CNB9K12345"]);
            Assert.Equal(127044, counters["4514646000XYZ"]);
        }

        [Fact]
        public void PrintLogFile_LeavesOutAndKeepsTheCountersOfAPrinterStillReadingThem()
        {
            var linkService = SearchTheStandInPrinters();
            // This is the engine's own list object, so setting the flag below changes the state
            // that CreatePrintLogFile reads.
            var monitored = (List<LocalPrinterVO>)typeof(NetClientGeneralProcessor).GetField("_printersToMonitor", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var reading = monitored.Single(p => p.SerialNumber == "4514646000XYZ");
            reading.IsProcessingCounters = true;

            var printLog = PrintLogFile(linkService);

            Assert.Equal("CNB9K12345", (string)printLog["2"].Single()["4"]);
            // The printer left out of the file keeps its counter on the object, still 127044.
            Assert.Equal(127044, reading.Counters.Single().TotalCount);
        }
    }
}
