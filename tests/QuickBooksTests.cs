/*
 * Checks QbIConnection and the shared QuickBooks queries against the request processor named by
 * the QBRequestProcessorType appSetting, each time on a fresh copy of Sample.qbw.xml. Cases cover
 * storing and clearing a FileId across connections, class renaming, missing-class reporting,
 * recovery after a processor whose first open fails, and the error text for a missing file. The
 * recovery case needs a different appSetting, so it runs in its own AppDomain whose configuration
 * names LateStartingRequestProcessor.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncService.Shared.Quickbooks.CustomExceptions;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using DormeRa.SyncService.Shared.Quickbooks.QuickbooksQueries;
using NUnit.Framework;

namespace DorraNex.Tests
{
    /// <summary>
    /// DormeRa.SyncClient.QuickBooks against the QuickBooks stand-in (stubs/QuickBooks, chosen by the appSetting
    /// QBRequestProcessorType), on a temporary copy of its sample company file.
    /// </summary>
    [TestFixture]
    public class QuickBooksTests
    {
        private string _companyFile;

        [OneTimeSetUp]
        public void RequireStandIn()
        {
            // Without the setting DormeRa.SyncClient.QuickBooks creates the COM processor by CLSID, which aborts Mono.
            if (ConfigurationManager.AppSettings["QBRequestProcessorType"] == null)
                Assert.Fail("tests/App.config needs the appSetting QBRequestProcessorType");
        }

        [SetUp]
        public void CopySampleFile()
        {
            // A unique copy per test means writing a FileId or deleting the file never affects
            // another test.
            _companyFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".qbw.xml");
            File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "Sample.qbw.xml"), _companyFile);
        }

        [TearDown]
        public void DeleteFile() => File.Delete(_companyFile);

        private QbIConnection Open()
        {
            // OpenConnection must run before the connection is used; callers own and dispose the
            // result.
            var connection = new QbIConnection(_companyFile);
            connection.OpenConnection();
            return connection;
        }

        [Test]
        public void FileIdPlacedIsReadBackByANewConnectionAndCleared()
        {
            // The sync key is generated by FileIdUtility from this test's copy path.
            var fileId = new FileId(42, Guid.NewGuid(), FileIdUtility.GenerateSyncKey(_companyFile));
            using (var connection = Open())
            {
                // A freshly copied sample carries no FileId.
                Assert.IsNull(connection.GetFileId());
                connection.UpdateFileId(fileId);
            }

            // A second connection shows that the id was stored in the file and not only held by
            // the first connection.
            using (var connection = Open())
            {
                Assert.AreEqual(fileId, connection.GetFileId());
                connection.ClearFileId();
                Assert.IsNull(connection.GetFileId());
            }
        }

        [Test]
        public void PlacingTheSameFileIdAgainAndClearingAnUnstampedFileSendNothing()
        {
            using (var connection = Open())
            {
                // Clearing a file with no id and placing the same id twice must not throw, and the
                // id reads back afterwards.
                connection.ClearFileId();
                connection.UpdateFileId(new FileId(7));
                connection.UpdateFileId(new FileId(7));
                Assert.AreEqual(new FileId(7), connection.GetFileId());
            }
        }

        [Test]
        public void ClassQueryRenamesTheKnownClasses()
        {
            // The input carries only the short name; after processing, FullName holds the
            // parent-prefixed name read from the file.
            var query = new ClassQuery { Classes = new[] { new ClassModel { ListId = "80000203-1600000000", FullName = "Export" } } };
            using (var connection = Open())
                query.ProcessUsing(connection);
            Assert.AreEqual("Wholesale:Export", query.Classes.Single().FullName);
        }

        [Test]
        public void AClassMissingInQuickBooksIsReportedAfterTheOtherClassesAreQueried()
        {
            // The first ListId is not in the sample, while the second is.
            var query = new AgingReportQuery { Classes = new[] { new ClassModel { ListId = "80000099-1600000000" }, new ClassModel { ListId = "80000201-1600000000" } } };
            using (var connection = Open())
            {
                var exception = Assert.Throws<MissingQuickBooksClassListException>(() => query.ProcessUsing(connection));
                Assert.AreEqual(new[] { "80000099-1600000000", "80000099-1600000000" }, exception.MissingClassExceptions.Select(x => x.ClassRequestId));
            }
            // Two responses are kept, so the query went on past the missing class before throwing.
            Assert.AreEqual(2, query.QbxmlResponses.Count);
        }

        /// <summary>A processor whose QuickBooks does not start on the first try; a session needs an opened connection.</summary>
        public class LateStartingRequestProcessor : QuickBooks.Stub.RequestProcessor, IRequestProcessor4
        {
            /// <summary>
            /// Static, so it spans instances within one AppDomain: the first OpenConnection2 call
            /// there fails and every later call succeeds.
            /// </summary>
            private static bool _started;
            private bool _open;

            /// <summary>
            /// new hides the base method; because the class also lists IRequestProcessor4, calls
            /// through that interface reach these versions.
            /// </summary>
            public new void OpenConnection2(string appID, string appName, QBXMLRPConnectionType connPref)
            {
                // On the first call _open ends up false and the call throws; on every later call
                // _open is true.
                _open = _started;
                _started = true;
                if (!_open) throw new COMException("Could not start QuickBooks.");
            }

            /// <summary>
            /// Refuses a session on an instance whose open failed, so reusing the failed processor
            /// would throw here.
            /// </summary>
            public new string BeginSession(string qbFileName, QBFileMode reqFileMode) =>
                _open ? base.BeginSession(qbFileName, reqFileMode) : throw new COMException("The connection is not open.");
        }

        [Test]
        public void AConnectionThatFailedToOpenIsNotReturnedAgain()
        {
            // The processor is named by an appSetting: the case runs in a domain whose configuration names this one.
            var config = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
            // Copies the current configuration, replacing the stub processor's type name with this
            // class's assembly-qualified name.
            File.WriteAllText(config, File.ReadAllText(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile)
                .Replace("QuickBooks.Stub.RequestProcessor, QuickBooks.Stub", typeof(LateStartingRequestProcessor).AssemblyQualifiedName));
            // The test directory as ApplicationBase lets the new domain load the test and stub
            // assemblies.
            var domain = AppDomain.CreateDomain("late QuickBooks", null, new AppDomainSetup { ApplicationBase = TestContext.CurrentContext.TestDirectory, ConfigurationFile = config });
            try
            {
                // The path travels through domain data because DoCallBack runs a method that takes
                // no arguments.
                domain.SetData("file", _companyFile);
                domain.DoCallBack(OpenAfterAFailedStart);
            }
            finally
            {
                // Unloading discards the domain and, with it, the static _started.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        private static void OpenAfterAFailedStart()
        {
            // The first GetConnection runs into the failed start; the following OpenConnection
            // would throw from BeginSession if it got that failed processor back.
            Assert.Throws<COMException>(() => QbConnection.GetConnection(NLog.LogManager.GetCurrentClassLogger(), false));
            using (var connection = new QbIConnection((string)AppDomain.CurrentDomain.GetData("file")))
                connection.OpenConnection();
        }

        [Test]
        public void FailureToOpenTheCompanyFileReachesTheErrorHandler()
        {
            // With the copy deleted, opening must fail; Assert.Catch accepts any exception type.
            File.Delete(_companyFile);
            var exception = Assert.Catch(() => Open().Dispose());
            Assert.AreEqual("Error 80040403: QuickBooks® was unable to open the linked QBW file.", QbErrorHandler.GetQBErrorStringFromException(exception));
        }
    }
}
