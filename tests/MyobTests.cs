/*
 * Checks the MYOB driver list, MyobConnection, the MYOB queries and the ODBCDrivers dialog against
 * a company file built by piping stubs/Myob/company.sql into the sqlite3 command-line tool. The
 * link and sync jobs are checked against the server reached through WeltebexServerRun. The first
 * fixture builds one shared file per fixture, which its tests only read, and any test that changes
 * data builds its own copy. The second fixture builds a file per test and points XDG_CONFIG_HOME
 * at a temporary folder so that stored links land there. It is NonParallelizable because that
 * variable and SyncClientSettings are process-wide.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DormeRa.SyncClient;
using DormeRa.SyncClient.AccountRightWorkflow;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.MYOB.Connection;
using DormeRa.SyncClient.MYOB.Models;
using DormeRa.SyncClient.MYOB.Utility;
using DormeRa.SyncService.Shared.Contract;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncService.Shared.MYOB.Queries;
using Infragistics.Win.UltraWinGrid;
using NUnit.Framework;

namespace DorraNex.Tests
{
    /// <summary>
    /// The MYOB module (DormeRa.SyncClient.MYOB) and the MYOB queries (DormeRa.SyncService.Shared) through the AccountRight driver stand-in: Debian's
    /// SQLite ODBC driver registered as MYOAU1001 (build.sh), on a company file built from stubs/Myob/company.sql.
    /// </summary>
    [TestFixture]
    public class MyobTests
    {
        /// <summary>
        /// The ODBC driver name every connection here uses;
        /// DriverListHasTheRegisteredAccountRightDriverOnly expects it to be installed.
        /// </summary>
        private const string Driver = "MYOAU1001";
        /// <summary>
        /// Set once by BuildCompanyFile and deleted by DeleteCompanyFile; tests only read it, so
        /// all of them see the file as scripted.
        /// </summary>
        private string _companyFile;

        [OneTimeSetUp]
        public void BuildCompanyFile() => _companyFile = NewCompanyFile();

        /// <summary>A new company file in the temp folder, built from stubs/Myob/company.sql.</summary>
        internal static string NewCompanyFile()
        {
            var dir = new DirectoryInfo(TestContext.CurrentContext.TestDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "Myob", "company.sql")))
                dir = dir.Parent;
            // A new GUID per call keeps each fixture's and each test's file apart.
            var companyFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".myo");
            // sqlite3 creates the file named as its argument and runs the script read from
            // standard input; input redirection needs UseShellExecute to be false.
            using (var sqlite = Process.Start(new ProcessStartInfo("sqlite3", companyFile) { UseShellExecute = false, RedirectStandardInput = true }))
            {
                sqlite.StandardInput.Write(File.ReadAllText(Path.Combine(dir.FullName, "stubs", "Myob", "company.sql")));
                // Closing standard input ends the script so that sqlite3 exits; otherwise
                // WaitForExit would block forever.
                sqlite.StandardInput.Close();
                // The file is complete before anyone opens it; the exit code is not read, so a
                // script error shows up only as failed assertions later.
                sqlite.WaitForExit();
            }
            return companyFile;
        }

        [OneTimeTearDown]
        public void DeleteCompanyFile() => File.Delete(_companyFile);

        /// <summary>
        /// Every connection logs in as Administrator with an empty SecureString as the password.
        /// </summary>
        private static MyobConnection Open(string file) => new MyobConnection(Driver, file, "Administrator", new SecureString());

        [Test]
        public void DriverListHasTheRegisteredAccountRightDriverOnly()
        {
            // The list must hold the AccountRight driver name and not the plain SQLite3 entry, so
            // drivers are filtered rather than listed wholesale.
            Assert.That(MyobDriverList.Get(), Has.Member(Driver).And.No.Member("SQLite3"));
            // Exactly one AccountRight version is expected, and it reports the same driver name.
            Assert.That(MyobDriverList.GetAccountRightVersions(Driver).Single().Driver, Is.EqualTo(Driver));
        }

        [Test]
        public void MissingFileIsRefused()
        {
            using (var connection = Open("/nonexistent/Company.myo"))
            {
                // CanConnect answers false for a path that doesn't exist, while a query on the
                // same connection surfaces the driver's OdbcException.
                Assert.That(connection.CanConnect, Is.False);
                Assert.Throws<OdbcException>(() => connection.Query<DataFileInformation>("select CompanyName from DataFileInformation"));
            }
        }

        [Test]
        public void MyobQueriesProcessTheCompanyFile()
        {
            using (var connection = Open(_companyFile))
            {
                // The file information runs first because its StartMonthInFinancialYear feeds
                // AccountActivityQuery.FiscalMonth below.
                var info = new DataFileInformationQuery();
                info.ProcessUsing(connection);
                // The three values are compared as one array, so a mismatch reports all of them
                // together.
                Assert.That(new object[] { info.CompanyName, info.CurrentFinancialYear, info.StartMonthInFinancialYear }, Is.EqualTo(new object[] { "Clearwater Demo Pty Ltd", 2026, 7 }));

                var accounts = new AccountQuery();
                accounts.ProcessUsing(connection);
                // Level 1 and 2 headers are dropped; a level-3 header names its children.
                Assert.That(accounts.Accounts.Select(x => x.FullName), Has.Member("Bank Accounts:Cheque Account").And.No.Member("Current Assets"));
                // The Retained Earnings account must carry the RetainedEarnings special type from
                // the reporting enum.
                Assert.That(accounts.Accounts.Single(x => x.Name == "Retained Earnings").SpecialAccountType, Is.EqualTo(MelreNex.CyleBex.Shared.Reporting.SpecialAccountType.RetainedEarnings));

                // FiscalMonth is 7 here, taken from the file information; CurrentSyncTimestamp is
                // just the present time.
                var activity = new AccountActivityQuery { FiscalMonth = info.StartMonthInFinancialYear, CurrentSyncTimestamp = DateTimeOffset.Now };
                activity.ProcessUsing(connection);
                // Sales (income, sign flipped) for July 2026 from two journal lines; the cheque account's running balance.
                Assert.That(activity.Items.Single(x => x.MyobAccountId == 14 && x.Date == new DateTime(2026, 7, 1)).Amount, Is.EqualTo(3000m));
                // Activity items are keyed by account id and the first day of their month.
                Assert.That(activity.Items.Single(x => x.MyobAccountId == 3 && x.Date == new DateTime(2026, 8, 1)).Amount, Is.EqualTo(7920m));
            }
        }

        [Test]
        public void APostingAccountUnderATopHeaderAndAnEarlierCurrentEarningsLineReachTheSync()
        {
            // The sample plus a posting account straight under the Income header and an August line on
            // Current Year Earnings (12), before the months' earnings entries are added to it.
            var changed = NewCompanyFile();
            try
            {
                // Extends the private copy with the same sqlite3 pipe: account 26, Consulting, is
                // placed directly under the Income header, and two balancing journal lines are
                // added, -250 on account 12 and +250 on account 3.
                using (var sqlite = Process.Start(new ProcessStartInfo("sqlite3", changed) { UseShellExecute = false, RedirectStandardInput = true }))
                {
                    sqlite.StandardInput.Write("INSERT INTO Accounts VALUES (26, 13, 0, 'Consulting', '4-2000', 'I', 'OPR', 2, 'D', 0);\n" +
                        "INSERT INTO JournalRecords (Date, AccountID, TaxExclusiveAmount, Memo) VALUES ('2026-08-20', 12, -250, 'Adjustment'), ('2026-08-20', 3, 250, 'Adjustment');\n");
                    sqlite.StandardInput.Close();
                    sqlite.WaitForExit();
                }
                // The shared, unchanged file gives the baseline, so the comparison below isolates
                // the effect of the inserted rows.
                var before = CurrentEarningsBalances(_companyFile, out _);
                var after = CurrentEarningsBalances(changed, out var accounts);

                // A posting account directly under a top-level header keeps its bare name because
                // level 1 and 2 headers add no prefix.
                Assert.That(accounts.Single(x => x.Name == "Consulting").FullName, Is.EqualTo("Consulting"));
                // The line (an equity credit, sent as +250) moves every balance from August on, and only those.
                decimal At(Dictionary<DateTime, decimal> balances, DateTime date) => balances.TryGetValue(date, out var amount) ? amount : 0m;
                // Compares over the union of both key sets, with At defaulting a missing month to
                // 0. For example, July must be unchanged and each month from August on must be
                // exactly 250 higher.
                foreach (var date in before.Keys.Union(after.Keys))
                    Assert.That(At(after, date), Is.EqualTo(At(before, date) + (date >= new DateTime(2026, 8, 1) ? 250m : 0m)), date.ToString("yyyy-MM"));
            }
            finally
            {
                // Only the private copy is removed here; the shared file is left for
                // DeleteCompanyFile.
                File.Delete(changed);
            }
        }

        /// <summary>
        /// Runs the three queries in sync order on the given file and returns account 12's month
        /// balances. It also hands back the account list from the same run so that the caller can
        /// check names.
        /// </summary>
        private static Dictionary<DateTime, decimal> CurrentEarningsBalances(string file, out IList<AccountQuery.Account> accounts)
        {
            using (var connection = Open(file))
            {
                var info = new DataFileInformationQuery();
                info.ProcessUsing(connection);
                var accountQuery = new AccountQuery();
                accountQuery.ProcessUsing(connection);
                accounts = accountQuery.Accounts;
                var activity = new AccountActivityQuery { FiscalMonth = info.StartMonthInFinancialYear, CurrentSyncTimestamp = DateTimeOffset.Now };
                activity.ProcessUsing(connection);
                // Only BalanceSheet items for account 12 are kept; ToDictionary throws if a month
                // appears twice.
                return activity.Items.Where(x => x.MyobAccountId == 12 && x.ReportType == ReportType.BalanceSheet).ToDictionary(x => x.Date, x => x.Amount);
            }
        }

        /// <summary>
        /// The driver dialog with two AccountRight drivers (an odbcinst.ini of its own, ODBCSYSINI): the first row's
        /// driver is missing and fails, the second connects. Select waits for a connected row; a check that ends
        /// after the dialog has closed is dropped.
        /// </summary>
        [Test, Apartment(ApartmentState.STA)]
        public void DriverDialogSelectsOnlyAConnectedDriverAndDropsChecksEndingAfterItCloses()
        {
            // ODBCSYSINI is pointed at a private folder so that, for this test, the driver manager
            // reads only the two driver entries written below.
            var sysIni = Path.Combine(Path.GetTempPath(), "odbc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sysIni);
            // MYOAA1000 points at a library that doesn't exist, so its check fails; MYOAU1001
            // loads the SQLite ODBC library and connects.
            File.WriteAllText(Path.Combine(sysIni, "odbcinst.ini"), "[MYOAA1000]\nDriver=/nonexistent/libmyob.so\n[MYOAU1001]\nDriver=libsqlite3odbc.so\n");
            // Kept so that the finally block can put the process-wide variable back for later
            // tests.
            var oldSysIni = Environment.GetEnvironmentVariable("ODBCSYSINI");
            Environment.SetEnvironmentVariable("ODBCSYSINI", sysIni);
            // Created before the try block so that finally can always dispose it; it gets the same
            // user and company file that Open uses.
            var form = new ODBCDrivers("Administrator", new SecureString(), _companyFile);
            try
            {
                var select = form.Controls.Find("SelectODBCDriver", true).Single();
                var grid = (UltraGrid)form.Controls.Find("DriverGrid", true).Single();
                form.Show();
                // Pumps messages for up to 30 seconds until the Select button becomes visible,
                // which is taken as the sign that the driver checks have ended.
                for (var until = DateTime.Now.AddSeconds(30); !select.Visible && DateTime.Now < until; Thread.Sleep(10))
                    Application.DoEvents();
                // Rows follow the ini's order: the missing library first, then the working one.
                Assert.That(grid.Rows.Select(x => x.Cells["ConnectionResult"].Value), Is.EqualTo(new[] { "Failure", "Success" }));
                // Nothing is selected yet, and Select stays disabled while no connected row is
                // active.
                Assert.That(new object[] { select.Enabled, form.SelectedDriver }, Is.EqualTo(new object[] { false, null }));
                // Activating the row that connected is what enables Select and fills
                // SelectedDriver.
                grid.Rows[1].Activate();
                Assert.That(new object[] { select.Enabled, form.SelectedDriver }, Is.EqualTo(new object[] { true, "MYOAU1001" }));

                form.Close();
                // Calls the private CheckAllMyobDrivers through reflection on a pool thread after
                // the form has closed, so that a check ends after the dialog is gone.
                var lateCheck = Task.Run(() => typeof(ODBCDrivers).GetMethod("CheckAllMyobDrivers", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(form, new object[] { MyobDriverList.Get() }));
                // Passes only if the late check returns within 30 seconds; an exception from the
                // invoked method would fault the task and make Wait throw.
                Assert.That(() => lateCheck.Wait(TimeSpan.FromSeconds(30)), Is.True);
            }
            finally
            {
                // Disposes the form before the environment is restored and the folder removed.
                form.Dispose();
                Environment.SetEnvironmentVariable("ODBCSYSINI", oldSysIni);
                Directory.Delete(sysIni, true);
            }
        }
    }
}

namespace DorraNex.Tests.Weltebex
{
    /// <summary>
    /// The two MYOB user jobs against the server stand-in (this namespace's WeltebexServerForTests), with the
    /// MYOB links kept in a temporary ApplicationData (XDG_CONFIG_HOME).
    /// </summary>
    [TestFixture, NonParallelizable]
    public class MyobServerTests
    {
        /// <summary>
        /// A new file for each test, removed in Stop.
        /// </summary>
        private string _companyFile;
        private string _config;
        /// <summary>
        /// The caller's XDG_CONFIG_HOME, which may be null; setting null back in Stop removes the
        /// variable.
        /// </summary>
        private string _oldConfig;

        [SetUp]
        public void Start()
        {
            _companyFile = DorraNex.Tests.MyobTests.NewCompanyFile();
            _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            // A fresh folder name per test; it isn't created here, so Stop deletes it only if the
            // code under test made it.
            _config = Path.Combine(Path.GetTempPath(), "myob-config-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _config);
        }

        [TearDown]
        public void Stop()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
            File.Delete(_companyFile);
            if (Directory.Exists(_config))
                Directory.Delete(_config, true);
        }

        /// <summary>
        /// Builds a SecureString one character at a time, since SecureString has no constructor
        /// that takes a string.
        /// </summary>
        private static SecureString Secure(string text)
        {
            var secure = new SecureString();
            foreach (var c in text) secure.AppendChar(c);
            return secure;
        }

        /// <summary>The end of the AccountRight workflow: FileLinker (internal to DorraNex) through reflection, "Link" without a sync.</summary>
        [Test]
        public void LinkingAMyobFileKeepsTheLinkUnderTheServersFileId()
        {
            // SyncAfterLink is process-wide; the old value is restored in finally so that later
            // tests see it unchanged.
            var syncAfterLink = SyncClientSettings.Instance.SyncAfterLink;
            SyncClientSettings.Instance.SyncAfterLink = false;
            // FileLinker isn't reachable from here by type, so it is looked up by name in
            // SyncClientSettings' assembly and used through reflection.
            var fileLinker = typeof(SyncClientSettings).Assembly.GetType("DormeRa.SyncClient.Linking.FileLinker");
            var outcome = new LinkOutcome();
            var handlers = new Dictionary<string, Delegate>();
            foreach (var name in new[] { "LinkComplete", "LinkError" })
            {
                // LinkComplete goes to LinkOutcome.Complete and LinkError to LinkOutcome.Error on
                // one outcome object; the delegates are kept so that the same instances can be
                // removed from the static events afterwards.
                handlers[name] = Delegate.CreateDelegate(fileLinker.GetEvent(name).EventHandlerType, outcome, name == "LinkComplete" ? nameof(LinkOutcome.Complete) : nameof(LinkOutcome.Error));
                // The target is null because the events are static.
                fileLinker.GetEvent(name).AddEventHandler(null, handlers[name]);
            }
            try
            {
                // The arguments are location 101, the company file and driver, the server login,
                // and then the MYOB file's user and password; the end of the link is reported
                // through the events.
                fileLinker.GetMethod("LinkMyobFileTo").Invoke(null, new object[] { 101, _companyFile, "MYOAU1001", "demo@example.com", Secure("demo-pass"), "Administrator", Secure("file-pass") });
                // Either handler sets Done, so this wait ends on success or failure, and Failure
                // then tells which one happened.
                Assert.That(outcome.Done.WaitOne(TimeSpan.FromSeconds(30)), "the link did not finish");
                Assert.That(outcome.Failure, Is.Null);
            }
            finally
            {
                foreach (var handler in handlers)
                    fileLinker.GetEvent(handler.Key).RemoveEventHandler(null, handler.Value);
                SyncClientSettings.Instance.SyncAfterLink = syncAfterLink;
            }

            // The link is read back from the store in the temporary config folder, keyed by
            // location.
            var link = new MyobLinkPersister().GetForLocation(101);
            // NetworkCredential turns the stored SecureString back into text so that the password
            // can be compared.
            Assert.That(new object[] { link.FileId.Id, link.FilePath, link.Driver, link.MyobUsername, new System.Net.NetworkCredential("", link.MyobPassword).Password },
                Is.EqualTo(new object[] { outcome.FileId, _companyFile, "MYOAU1001", "Administrator", "file-pass" }));
            // The server's record for the reported id must be of the AccountRight type.
            Assert.That(WeltebexServerRun.Server.Store.FindFile(outcome.FileId).FileType, Is.EqualTo(FileType.AccountRight.Value));
        }

        /// <summary>FileSyncer on a MyobConnection: the server hands out an AccountRight file's queries and keeps each upload.</summary>
        [Test]
        public void FileSyncerUploadsTheMyobQueriesOfALinkedFileToTheServer()
        {
            // Links the file through the server channel directly, without FileLinker, and then
            // builds the MyobLink by hand with the same empty password that Open uses.
            var fileId = WeltebexServerTests.WithChannel("demo-pass", x => x.LinkFileToLocation(103, _companyFile, new FileIdModel(), FileType.AccountRight));
            var link = new MyobLink
            {
                FileId = new FileId(fileId.Id, fileId.Guid, fileId.SyncKey), LocationId = 103, FilePath = _companyFile,
                Driver = "MYOAU1001", MyobUsername = "Administrator", MyobPassword = new SecureString()
            };

            // A successful sync is recognised by the start of its result message.
            Assert.That(WeltebexServerTests.Sync(new MyobConnection(link)).Message, Does.StartWith("File completed syncing"));
            // Upload names are sorted; their numeric prefixes show the order in which the queries
            // reached the server.
            var uploads = Directory.GetFiles(Path.Combine(WeltebexServerRun.Server.Store.StateFolder, "uploads", fileId.Id.ToString()), "*.pb", SearchOption.AllDirectories)
                .Select(Path.GetFileNameWithoutExtension).OrderBy(x => x).ToList();
            Assert.That(uploads, Is.EqualTo(new[] { "01-DataFileInformationQuery", "02-AccountQuery", "03-AccountActivityQuery" }));
            var file = WeltebexServerRun.Server.Store.FindFile(fileId.Id);
            // The server takes the company name and fiscal month from the uploaded
            // file-information query.
            Assert.That(new object[] { file.CompanyName, file.FiscalMonth }, Is.EqualTo(new object[] { "Clearwater Demo Pty Ltd", 7 }));
        }

        /// <summary>
        /// Records one FileLinker run's result from whichever event fires; its method signatures
        /// must match the events' handler types for CreateDelegate to bind them.
        /// </summary>
        private class LinkOutcome
        {
            /// <summary>
            /// Starts unset and is set once by whichever handler runs.
            /// </summary>
            public readonly ManualResetEvent Done = new ManualResetEvent(false);
            public int FileId;
            public Exception Failure;

            public void Complete(int locationId, int fileId, string filename, FileType fileType)
            {
                // FileId is written before Set so that the waiting test reads it after the wait
                // ends.
                FileId = fileId;
                Done.Set();
            }

            public void Error(int locationId, Exception exception)
            {
                // Failure stays null on success, which is what the test asserts.
                Failure = exception;
                Done.Set();
            }
        }
    }
}
