/*
 * Integration tests against the local Weltebex server that WeltebexServerRun starts. They cover
 * sign-in through the client's channel, the general-ledger REST connectors, conversion of
 * journal-entry packages, and FileSyncer's full sync of a copy of Sample.qbw.xml, including a
 * second Start, a lost connection and a second linked file. The abstract base becomes one setup
 * fixture per namespace, so the server runs around each namespace's tests, and tests reach its
 * store through the static Server field. FileSyncer is static and event-driven: tests subscribe
 * handlers, start it, wait for SyncComplete and unsubscribe in finally, and the fixture runs
 * non-parallel.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Threading;
using CyleBex.GeneralLedgerSDK.Connectors;
using CyleBex.GeneralLedgerSDK.Models;
using DormeRa.SyncClient;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncClient.ServiceConnection;
using DormeRa.SyncClient.Syncing;
using DormeRa.SyncService.Shared.Contract;
using MelreNex.CyleBex.Shared.Reporting;
using NUnit.Framework;
using RestSharp;

/// <summary>
/// Runs the Weltebex server stand-in (stubs/WeltebexServer) on its 127.0.0.1 ports, on a fresh copy
/// of its data folder, for the tests of the namespaces below (CyleBex.GeneralLedgerSDK's ApiTests and
/// these), and stops it afterwards so other tests can listen on those ports.
/// </summary>
public abstract class WeltebexServerRun
{
    /// <summary>
    /// Static and shared by both setup fixtures; whichever ran last holds the server now running.
    /// </summary>
    public static WeltebexServer.Server Server;
    private string _data;

    [OneTimeSetUp]
    public void Start()
    {
        // A unique folder, so the server's writes go to a copy and never to the test directory's
        // data files.
        _data = Path.Combine(Path.GetTempPath(), "weltebex-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(_data);
        foreach (var file in Directory.GetFiles(Path.Combine(TestContext.CurrentContext.TestDirectory, "data")))
            File.Copy(file, Path.Combine(_data, Path.GetFileName(file)));
        Server = new WeltebexServer.Server(_data);
        Server.Start();
    }

    [OneTimeTearDown]
    public void Stop()
    {
        // The server is disposed to free its ports before its data folder is deleted.
        Server?.Dispose();
        Directory.Delete(_data, true);
    }
}

namespace CyleBex.GeneralLedgerSDK.ApiTests
{
    /// <summary>
    /// NUnit runs a SetUpFixture around the tests of its own namespace, so this empty subclass
    /// gives the API tests a server.
    /// </summary>
    [SetUpFixture]
    public class WeltebexServerForApiTests : WeltebexServerRun { }
}

namespace DorraNex.Tests.Weltebex
{
    /// <summary>
    /// The same for this namespace's tests.
    /// </summary>
    [SetUpFixture]
    public class WeltebexServerForTests : WeltebexServerRun { }

    [TestFixture, NonParallelizable]
    public class WeltebexServerTests
    {
        /// <summary>Opens the client's channel (DorraNex CustomChannelFactory, App.config endpoint) and runs call on it.</summary>
        internal static T WithChannel<T>(string password, Func<IContributorService, T> call)
        {
            // BeginOpen takes the password as a SecureString.
            var secure = new SecureString();
            foreach (var c in password) secure.AppendChar(c);
            // BeginOpen is asynchronous: the callback runs call, records a result or an exception,
            // closes the factory and signals the event.
            var done = new ManualResetEvent(false);
            T result = default;
            Exception failure = null;
            CustomChannelFactory<IContributorService>.BeginOpen(metadata =>
            {
                try { result = call(metadata.Channel); }
                catch (Exception e) { failure = e; }
                finally { metadata.ChannelFactory.SafeClose(); done.Set(); }
            }, "demo@example.com", secure);
            // Waits up to 30 seconds for the callback to finish.
            Assert.That(done.WaitOne(TimeSpan.FromSeconds(30)), "no answer from the channel");
            // The callback's exception is rethrown on the test thread, where Assert.Catch can see
            // it.
            if (failure != null) throw failure;
            return result;
        }

        [Test]
        public void SignInIsRefusedForAWrongPasswordAndListsTheUsersLocationsOtherwise()
        {
            var refused = Assert.Catch(() => WithChannel("wrong", x => x.GetLocations()));
            // The failure must be recognized as invalid credentials, and the exception text is
            // shown if it is not.
            Assert.That(refused.IsInvalidCredentailsException(), refused.ToString());

            var locations = WithChannel("demo-pass", x => x.GetLocations());
            Assert.That(locations.Select(x => x.Name), Is.EquivalentTo(new[] { "Head Office", "North Store", "South Store" }));
        }

        [Test]
        public void GeneralLedgerConnectorsStoreReportsAndClassesAndFilterThem()
        {
            // A fresh realm and run id, so data left by other runs on the same server cannot
            // interfere.
            var realm = Guid.NewGuid().ToString();
            var run = Guid.NewGuid();
            var parser = new QBDParseConnector();
            Assert.That(parser.StartSync(realm, run), Is.True);
            // A second StartSync for a realm whose run is still open returns false.
            Assert.That(parser.StartSync(realm, Guid.NewGuid()), Is.False, "a second run while one is open");
            // The class is sent first so the report's "Retail" class name can resolve to its list
            // id.
            new QBDClassesConnector().SendClasses(realm, new[] { new ClassDTO("Retail", "80000201-1", false) });
            // The Report XML is posted under the account type Bank.
            parser.SendGLReports(realm, run, new QBDParseConnector.GLPackage { AccountType = "Bank", ReportXML = Report });
            Assert.That(parser.FinishSync(run), Is.True);

            // Date filters are left out: RestSharp's encoding of a "/" swaps Mono's configuration
            // system for System.Web's in the test domain, and appSettings read afterwards are null.
            var lineItems = new GeneralLedgerLineItemConnector();
            // Checking has a credit of 1500.00 and a debit of 4200.00, which come back as -1500
            // and 4200: credits are negative.
            Assert.That(lineItems.GetLineItems(realm, "Checking").Select(x => x.Amount), Is.EquivalentTo(new[] { -1500m, 4200m }));
            // The Rent Expense line carries the list id of the class sent earlier, found through
            // its Class column.
            Assert.That(lineItems.GetLineItems(realm, "Bank", "Rent", null, null).Single().ClassID, Is.EqualTo("80000201-1"));
            Assert.That(lineItems.GetAllAccountNamesByRealmId(realm), Is.EquivalentTo(new[] { "Rent Expense", "Checking" }));
            // The last-modified time falls within the last five minutes.
            Assert.That(lineItems.GetLastModifiedDateInFile(realm), Is.GreaterThan(DateTime.Now.AddMinutes(-5)));

            new GLDeleteConnector().DeleteData(realm);
            // DeleteData removes every line of the realm.
            Assert.That(lineItems.GetLineItems(realm), Is.Empty);
        }

        [Test]
        public void SyncLimitsFallBackToThreeYearsWhenTheServiceGivesNoStatus()
        {
            var connector = new QBOGrabberConnector();
            // The private _apiSyncLimitClient is fetched by reflection so its base URL can be
            // redirected.
            var limits = (RestClient)typeof(QBOGrabberConnector).GetField("_apiSyncLimitClient", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(connector);
            limits.BaseUrl = new Uri("http://127.0.0.1:1/"); // nothing listens: an empty body
            // Both an empty body and an unexpected text body fall back to 3 years.
            Assert.AreEqual(3, connector.RequestGLSyncLimitations(1));
            limits.BaseUrl = new Uri("http://127.0.0.1:8731/elsewhere"); // the server's "No route" text
            Assert.AreEqual(3, connector.RequestGLSyncLimitations(1));
        }

        [Test]
        public void AJournalEntryPackageKeepsTheClassAndEntityOfItsLines()
        {
            var id = Guid.NewGuid().ToString();
            var package = new JournalEntryPackageDTO
            {
                JournalEntries = new List<JournalEntryPackageDTO.JournalEntryDTO> { new JournalEntryPackageDTO.JournalEntryDTO { WeltebexJournalEntryID = id, DateTransaction = "2025-03-31" } },
                LineItems = new List<JournalEntryPackageDTO.JournalEntryLineItemDTO> { new JournalEntryPackageDTO.JournalEntryLineItemDTO
                {
                    // The line joins its entry through the shared WeltebexJournalEntryID, and
                    // IsDebit "true" places it among DebitLines.
                    WeltebexJournalEntryID = id, Amount = "1500", QuickBooksAccountListID = "80000010-1", QuickBooksClassListID = "80000201-1",
                    QuickBooksEntityListID = "80000005-1", IsDebit = "true"
                } }
            };
            var line = package.ToJournalEntryAddModels().Single().DebitLines.Single();
            // The class and entity list ids are carried through to the line model.
            Assert.AreEqual(new[] { "80000201-1", "80000005-1" }, new[] { line.ClassListID, line.EntityListId });
        }

        [Test]
        public void FileSyncerRunsTheServersQueriesOnALinkedFileUntilItIsComplete()
        {
            var companyFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".qbw.xml");
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "Sample.qbw.xml"), companyFile);
            try
            {
                // Linking returns the file's Id, Guid and SyncKey, which are then written into the
                // company file so FileSyncer treats it as linked.
                var fileId = WithChannel("demo-pass", x => x.LinkFileToLocation(102, companyFile, new FileIdModel(), FileType.Quickbooks));
                using (var connection = new QbIConnection(companyFile))
                {
                    connection.OpenConnection();
                    connection.UpdateFileId(new FileId(fileId.Id, fileId.Guid, fileId.SyncKey));
                }

                // The first sync runs every query the server sends until the file is complete.
                Assert.That(Sync(new QbIConnection(companyFile)).Message, Does.StartWith("File completed syncing"));
                var uploads = Directory.GetFiles(Path.Combine(WeltebexServerRun.Server.Store.StateFolder, "uploads", fileId.Id.ToString()), "*.pb", SearchOption.AllDirectories)
                    .Select(Path.GetFileNameWithoutExtension).OrderBy(x => x).Select(x => x.Substring(3)).ToList();
                // ClassQuery stays on the server for a file without linked classes.
                Assert.That(uploads, Is.EqualTo(new[] { "InitialQuery", "JEAddQuery", "AddressQuery", "ClosingDateQuery", "AccountQuery", "EntityQuery",
                    "AgingReportQuery", "FinancialReportQuery", "RetainedEarningsQuery", "ClassesQuery", "GeneralLedgerReportQuery" }));
                Assert.That(WeltebexServerRun.Server.Store.Realm(fileId.Guid.ToString()).Lines, Is.Not.Empty, "the GL query's reports");

                // A second sync of the unchanged file reports it up to date and uploads nothing,
                // so the file count stays the same.
                Assert.That(Sync(new QbIConnection(companyFile)).Message, Is.EqualTo("File is up to date in Weltebex."), "the file has not changed since");
                Assert.That(Directory.GetFiles(Path.Combine(WeltebexServerRun.Server.Store.StateFolder, "uploads", fileId.Id.ToString()), "*.pb", SearchOption.AllDirectories),
                    Has.Length.EqualTo(uploads.Count));
            }
            finally
            {
                File.Delete(companyFile);
            }
        }

        /// <summary>A copy of the QuickBooks stand-in's sample linked to the location.</summary>
        internal static string LinkedCompanyFile(int locationId, out FileIdModel fileId)
        {
            // The caller deletes the returned copy.
            var companyFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".qbw.xml");
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "Sample.qbw.xml"), companyFile);
            var linked = fileId = WithChannel("demo-pass", x => x.LinkFileToLocation(locationId, companyFile, new FileIdModel(), FileType.Quickbooks));
            using (var connection = new QbIConnection(companyFile))
            {
                connection.OpenConnection();
                connection.UpdateFileId(new FileId(linked.Id, linked.Guid, linked.SyncKey));
            }
            return companyFile;
        }

        /// <summary>
        /// After the first query: a second Start (dropped while the run goes on) and the server out of reach (ServerUrl
        /// at a closed port until the client reports the lost connection). The upload is retried and every later query
        /// is still run on the file before the one completion.
        /// </summary>
        [Test]
        public void FileSyncerKeepsItsRunThroughASecondStartAndALostConnection()
        {
            // Location 101, so this file does not take over the location used by the other tests.
            var companyFile = LinkedCompanyFile(101, out var fileId);
            var settings = DormeRa.SyncClient.Properties.Settings.Default;
            string serverUrl = null;
            var processed = 0;
            FileSyncer.QueryCompleteHandler queryComplete = args =>
            {
                // Only the first query completion acts; later ones just add to the count.
                if (processed++ > 0)
                    return;
                serverUrl = settings.ServerUrl;
                // Points the client at a loopback port with no listener, so the next upload fails.
                settings.ServerUrl = "http://127.0.0.1:9/";
                // A Start while the run is under way must be ignored.
                FileSyncer.Start(false, new QbIConnection(companyFile));
            };
            // When the client reports the lost connection, the real URL is restored so the retried
            // upload reaches the server.
            FileSyncer.WeltebexConnectionErrorHandler connectionError = message => settings.ServerUrl = serverUrl;
            FileSyncer.QueryComplete += queryComplete;
            FileSyncer.WeltebexConnectionError += connectionError;
            try
            {
                Assert.That(Sync(new QbIConnection(companyFile)).Message, Does.StartWith("File completed syncing"));
                // The handler must have run, and the URL must be back to the value it saved.
                Assert.That(serverUrl, Is.Not.Null.And.EqualTo(settings.ServerUrl));
                var uploads = Directory.GetFiles(Path.Combine(WeltebexServerRun.Server.Store.StateFolder, "uploads", fileId.Id.ToString()), "*.pb", SearchOption.AllDirectories);
                // 11 query completions and 11 uploads: the failed upload was retried once, not
                // duplicated.
                Assert.That(new[] { processed, uploads.Length }, Is.EqualTo(new[] { 11, 11 }));
                Assert.That(WeltebexServerRun.Server.Store.Realm(fileId.Guid.ToString()).Lines, Is.Not.Empty, "the GL query's reports");
            }
            finally
            {
                FileSyncer.QueryComplete -= queryComplete;
                FileSyncer.WeltebexConnectionError -= connectionError;
                // Restores the URL if the test failed before the error handler ran.
                if (serverUrl != null)
                    settings.ServerUrl = serverUrl;
                File.Delete(companyFile);
            }
        }

        /// <summary>A run that another file of the same identity (a linked class, up to date) ends is reported once.</summary>
        [Test]
        public void FileSyncerReportsARunThatAnotherLinkedFileEndsOnce()
        {
            var companyFile = LinkedCompanyFile(102, out var fileId);
            var store = WeltebexServerRun.Server.Store;
            WeltebexServer.FileRecord other;
            // The store is changed under its lock, since the server reads these records from its
            // own threads.
            lock (store.Lock)
            {
                // A second record with the same Guid and SyncKey, typed by class and contained in
                // the first file. LastSyncedModified at the maximum makes it count as up to date.
                other = store.NewFile("demo@example.com", fileId.Guid, fileId.SyncKey, companyFile, FileType.QuickBooksByClass);
                other.ContainerFileId = fileId.Id;
                other.LocationId = 103;
                other.ClassListId = "80000201-1600000000";
                other.ClassName = "Retail";
                other.LastSyncedModified = DateTimeOffset.MaxValue;
            }
            var completions = new List<string>();
            FileSyncer.SyncCompleteHandler syncComplete = args => completions.Add(args.Message);
            FileSyncer.SyncComplete += syncComplete;
            try
            {
                Sync(new QbIConnection(companyFile));
                // Waits a second after the first completion so that a second SyncComplete, if any,
                // would be caught.
                Thread.Sleep(1000);
                Assert.That(completions, Is.EqualTo(new[] { "File is up to date in Weltebex." }));
            }
            finally
            {
                FileSyncer.SyncComplete -= syncComplete;
                lock (store.Lock)
                    other.Disconnected = true;
                File.Delete(companyFile);
            }
        }

        /// <summary>FileSyncer (internal to DorraNex) started through reflection; its SyncComplete event ends the wait.</summary>
        internal static SyncEventArgs Sync(IConnection connection)
        {
            // Mono's settings provider saves a setting not read yet as empty (FileSyncer's version check
            // saves before ServerUrl is read), and a user.config left so hides ServerUrl's default:
            // start from the defaults, read, so that a save keeps them.
            var settings = (ApplicationSettingsBase)typeof(SyncClientSettings).Assembly.GetType("DormeRa.SyncClient.Properties.Settings")
                .GetProperty("Default").GetValue(null);
            settings.Reset();
            foreach (SettingsProperty property in settings.Properties)
                Assert.That(settings[property.Name], Is.Not.Null);
            // FileSyncer is reached by reflection through the assembly that defines
            // SyncClientSettings.
            var fileSyncer = typeof(SyncClientSettings).Assembly.GetType("DormeRa.SyncClient.Syncing.FileSyncer");
            var completion = new Completion();
            var syncComplete = fileSyncer.GetEvent("SyncComplete");
            // Binds Completion.Set to the event's handler type, so Set must take the event's
            // single SyncEventArgs argument.
            var handler = Delegate.CreateDelegate(syncComplete.EventHandlerType, completion, nameof(Completion.Set));
            // The event is static, so the target is null.
            syncComplete.AddEventHandler(null, handler);
            try
            {
                fileSyncer.GetMethod("Start").Invoke(null, new object[] { false, connection });
                // Waits up to three minutes and returns the arguments of the last completion
                // received.
                Assert.That(completion.Done.WaitOne(TimeSpan.FromMinutes(3)), "the sync did not complete");
                return completion.Args;
            }
            finally
            {
                // The handler is removed even after a timeout, so it cannot collect a later test's
                // completions.
                syncComplete.RemoveEventHandler(null, handler);
            }
        }

        private class Completion
        {
            /// <summary>
            /// The event stays set once signaled; a later SyncComplete only replaces Args.
            /// </summary>
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public SyncEventArgs Args;

            public void Set(SyncEventArgs args)
            {
                Args = args;
                Done.Set();
            }
        }

        /// <summary>
        /// A GeneralDetailReport whose Debit is colID 3, Credit colID 4 and Class colID 5. Its rows
        /// are a rent debit classed Retail, the matching Checking credit, and a later Checking
        /// debit of 4200.00.
        /// </summary>
        private const string Report = @"<QBXML><QBXMLMsgsRs><GeneralDetailReportQueryRs statusCode=""0""><ReportRet>
<ColDesc colID=""1""><ColType>Date</ColType></ColDesc><ColDesc colID=""2""><ColType>Memo</ColType></ColDesc>
<ColDesc colID=""3""><ColType>Debit</ColType></ColDesc><ColDesc colID=""4""><ColType>Credit</ColType></ColDesc><ColDesc colID=""5""><ColType>Class</ColType></ColDesc>
<ReportData>
<DataRow><RowData rowType=""account"" value=""Rent Expense"" /><ColData colID=""1"" value=""2025-03-31"" /><ColData colID=""2"" value=""March rent"" /><ColData colID=""3"" value=""1500.00"" /><ColData colID=""5"" value=""Retail"" /></DataRow>
<DataRow><RowData rowType=""account"" value=""Checking"" /><ColData colID=""1"" value=""2025-03-31"" /><ColData colID=""2"" value=""March rent"" /><ColData colID=""4"" value=""1500.00"" /></DataRow>
<DataRow><RowData rowType=""account"" value=""Checking"" /><ColData colID=""1"" value=""2025-06-30"" /><ColData colID=""2"" value=""Export order"" /><ColData colID=""3"" value=""4200.00"" /></DataRow>
</ReportData></ReportRet></GeneralDetailReportQueryRs></QBXMLMsgsRs></QBXML>";
    }
}
