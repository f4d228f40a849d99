/*
 * Drives the client against the test Weltebex server, whose Store the tests read directly. One
 * test records a real sync of a sample company file, links a recorded folder from a spreadsheet
 * and compares the replayed GL lines with the recording. Another checks that a sheet's multipliers
 * are validated before anything links. The rest exercise the auto-update check: finding and
 * downloading a newer version, a failing installer download, and a second check made while the
 * first is still waiting. Each test changes process-wide state (static settings, the server's data
 * folder, files under ApplicationData and CommonApplicationData) and restores it in a finally
 * block, so the tests must not run in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using DormeRa.SyncClient;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.Linking.QuickbooksAsFolder;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncClient.ServiceConnection;
using DormeRa.SyncClient.Syncing;
using DormeRa.SyncService.Shared.Contract;
using MelreNex.CyleBex.Shared.Reporting;
using DorraNex.Tests.Weltebex;
using NUnit.Framework;
using OfficeOpenXml;
using ClientCheck = DormeRa.SyncClient.AutoUpdate.VersionCheck;
using UpdateCheck = DormeRa.SyncService.Shared.AutoUpdate.VersionCheck;

namespace DorraNex.Tests.FolderAndUpdate
{
    /// <summary>
    /// As an NUnit SetUpFixture in this namespace, any one-time setup and teardown that
    /// WeltebexServerRun declares runs once around every fixture here.
    /// </summary>
    [SetUpFixture]
    public class WeltebexServerForFolderAndUpdate : WeltebexServerRun { }

    /// <summary>Recorded-folder linking (Linking/QuickbooksAsFolder) and the auto-update check.</summary>
    [TestFixture, NonParallelizable]
    public class FolderAndUpdateTests
    {
        /// <summary>
        /// Reads and asserts go straight to the running server's State and realm files, not through
        /// the service channel.
        /// </summary>
        private static WeltebexServer.Store Store => WeltebexServerRun.Server.Store;

        /// <summary>
        /// The limit is 300000 ms, five minutes, because a full record-and-replay sync can take a
        /// while.
        /// </summary>
        [Test, Timeout(300000)]
        public void SheetLinksARecordedFolderWhoseSyncReplaysTheRecording()
        {
            // The recording goes to ApplicationData/Weltebex/QBXML/<company file's name>; the
            // folder links' config beside it is put back afterwards.
            var name = "Recorded-" + Guid.NewGuid().ToString("N");
            var companyFile = Path.Combine(Path.GetTempPath(), name + ".qbw.xml");
            var sheet = Path.Combine(Path.GetTempPath(), name + ".xlsx");
            var config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Weltebex", "QuickbooksAsFolder.xml");
            var configBefore = File.Exists(config) ? File.ReadAllText(config) : null;
            try
            {
                File.Copy(Path.Combine(TestContext.CurrentContext.TestDirectory, "Sample.qbw.xml"), companyFile);
                // Links the whole company file to location 101 and returns the server's Id, Guid
                // and SyncKey for it; its Guid is later used as the realm name of the recorded GL
                // lines.
                var linked = WeltebexServerTests.WithChannel("demo-pass", x => x.LinkFileToLocation(101, companyFile, new FileIdModel(), FileType.Quickbooks));
                // Fills the static location list the workflow matches sheet rows against; without
                // it, "north store" would find no location.
                typeof(WeltebexLoginControl).GetProperty("Locations").SetValue(null, WeltebexServerTests.WithChannel("demo-pass", x => x.GetLocations()));
                // Writes the server's file id into the company file so the following sync reports
                // to the record created above.
                using (var connection = new QbIConnection(companyFile))
                {
                    connection.OpenConnection();
                    connection.UpdateFileId(new FileId(linked.Id, linked.Guid, linked.SyncKey));
                }

                // Record: a sync of the company file with its qbXML written to disk (the setting the
                // server can send).
                SyncClientSettings.Instance.ManipulatedSyncing = true;
                try
                {
                    Assert.That(WeltebexServerTests.Sync(new QbIConnection(companyFile)).Message, Does.StartWith("File completed syncing"));
                }
                finally
                {
                    // Reset in finally so that a failed sync does not leave every later sync
                    // writing qbXML to disk.
                    SyncClientSettings.Instance.ManipulatedSyncing = false;
                }
                // Requests and responses are numbered from 1 under a folder named after the
                // company file, so this proves the recording happened.
                Assert.That(File.Exists(Path.Combine(Connection.QBXMLFolder, name + ".qbw", "1 - response.xml")));

                // The sheet names the folder, the location (any case) and the multiplier; the
                // workflow links each row and waits for its sync.
                using (var package = new ExcelPackage())
                {
                    var rows = package.Workbook.Worksheets.Add("Links");
                    // Row 1 is the header, so data starts on row 2: column A is the folder (the
                    // recording's name), B the location and C the multiplier.
                    rows.Cells[1, 1].Value = "QBW";
                    rows.Cells[2, 1].Value = name + ".qbw";
                    rows.Cells[2, 2].Value = "north store";
                    rows.Cells[2, 3].Value = 1.5;
                    package.SaveAs(new FileInfo(sheet));
                }
                var password = new SecureString();
                foreach (var c in "demo-pass") password.AppendChar(c);
                // Both Workflow members are private, so they are reached by reflection;
                // LinkBackground gets the parsed lines exactly as GetLines returned them.
                var lines = typeof(Workflow).GetMethod("GetLines", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { sheet });
                typeof(Workflow).GetMethod("LinkBackground", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(new Workflow(new Form(), "demo@example.com", password), new[] { lines });

                // The server records a folder link under the path "FolderLink: " plus the folder
                // name; Last picks the newest such record if a name ever repeats.
                var folderFile = Store.State.Files.Last(x => x.FilePath == "FolderLink: " + name + ".qbw");
                Assert.That(folderFile.LocationId, Is.EqualTo(102));
                // Every GL line of the recording comes back once, its amount multiplied.
                var recorded = Store.Realm(linked.Guid.ToString()).Lines.Select(x => (decimal)x["Amount"] * 1.5m);
                var replayed = Store.Realm(folderFile.Guid.ToString()).Lines.Select(x => (decimal)x["Amount"]);
                Assert.That(replayed, Is.Not.Empty.And.EqualTo(recorded));
            }
            finally
            {
                File.Delete(companyFile);
                File.Delete(sheet);
                if (Directory.Exists(Path.Combine(Connection.QBXMLFolder, name + ".qbw"))) Directory.Delete(Path.Combine(Connection.QBXMLFolder, name + ".qbw"), true);
                // A config that did not exist before the test is removed rather than left behind.
                if (configBefore == null) File.Delete(config);
                else File.WriteAllText(config, configBefore);
            }
        }

        /// <summary>
        /// The WinForms timer and the message box need a single-threaded apartment with a message
        /// loop.
        /// </summary>
        [Test, Apartment(ApartmentState.STA)]
        public void SheetRowsWithNoNumberForTheirMultiplierAreReportedBeforeAnyLink()
        {
            var sheet = Path.Combine(Path.GetTempPath(), "Multipliers-" + Guid.NewGuid().ToString("N") + ".xlsx");
            var shown = new System.Collections.Generic.List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            // A modal message box keeps pumping the UI thread's messages, so this tick runs while
            // VerifyMultipliers is blocked in the box. It records the box's text from a private
            // field, then closes the box so the call can return.
            timer.Tick += (sender, args) =>
            {
                foreach (var box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                {
                    shown.Add((string)box.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            try
            {
                using (var package = new ExcelPackage())
                {
                    var rows = package.Workbook.Worksheets.Add("Links");
                    rows.Cells[1, 1].Value = "QBW";
                    // Row 2 has a valid number, row 3 is blank and row 4 holds a word, so only
                    // file1 and file2 should be reported.
                    var multipliers = new object[] { 2.0, null, "two" };
                    for (var i = 0; i < 3; i++)
                    {
                        rows.Cells[i + 2, 1].Value = "file" + i + ".qbw";
                        rows.Cells[i + 2, 2].Value = "north store";
                        rows.Cells[i + 2, 3].Value = multipliers[i];
                    }
                    package.SaveAs(new FileInfo(sheet));
                }
                // A blank and a word: the sheet is still read, and the rows are named before anything links.
                var lines = (System.Collections.IEnumerable)typeof(Workflow).GetMethod("GetLines", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).Invoke(null, new object[] { sheet });
                // A bad multiplier does not stop the sheet from being read: all three rows become
                // lines.
                Assert.That(lines.Cast<object>().Count(), Is.EqualTo(3));
                timer.Start();
                var verified = typeof(Workflow).GetMethod("VerifyMultipliers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(new Workflow(new Form(), "demo@example.com", new SecureString()), new object[] { lines });
                Assert.That(verified, Is.False);
                // Both bad rows are named together in one message, in sheet order, rather than in
                // one box per row.
                Assert.That(shown, Is.EqualTo(new[] { "Unable to read the multiplier of: file1.qbw, file2.qbw" }));
            }
            finally
            {
                timer.Dispose();
                File.Delete(sheet);
            }
        }

        [Test]
        public void VersionCheckFindsTheServersNewerVersionAndDownloadsIt()
        {
            // Kept so the finally block can put back the static running version that other tests
            // share.
            var running = UpdateCheck.RunningVersion;
            var versionFile = Path.Combine(Store.DataFolder, "version.txt");
            var rawFiles = Path.Combine(Store.DataFolder, "RawFiles");
            // Below any real build, so that no DorraNex started meanwhile takes the download for its update.
            var target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Weltebex", "0.0.0.2");
            // The served version file is restored afterwards, and the next test reads it again.
            var served = File.ReadAllText(versionFile);
            // As at the program's start: a newer version already downloaded would be started.
            UpdateCheck.CallUpdatedLocalVersion();
            UpdateCheck.RunningVersion = new Version(0, 0, 0, 1);
            File.WriteAllText(versionFile, "0.0.0.2");
            Directory.CreateDirectory(rawFiles);
            // Whatever is in RawFiles is what the download delivers; this one file lets the test
            // check what arrived in the target folder.
            File.WriteAllText(Path.Combine(rawFiles, "notes.txt"), "newer build");
            try
            {
                using (var check = new UpdateCheck(new Uri(WeltebexServer.Server.HttpPrefix)))
                {
                    Exception error = null;
                    long received = 0;
                    // The download runs in the background and this test waits only on
                    // DownloadError, because starting the downloaded version is expected to fail
                    // and that failure is how the run ends.
                    var failed = new ManualResetEvent(false);
                    check.DownloadProgress += (bytes, total) => received = bytes;
                    check.DownloadError += x => { error = x; failed.Set(); };

                    Assert.That(check.GetUpdateRequired(), Is.True);
                    Assert.That(check.DownloadUpdate(true), Is.True);
                    Assert.That(failed.WaitOne(TimeSpan.FromMinutes(1)), "the download did not end");
                    Assert.That(received, Is.GreaterThan(0));
                    // The files land in a folder named after the new version, and the
                    // .downloadComplete marker is written once they are all in.
                    Assert.That(File.ReadAllText(Path.Combine(target, "notes.txt")), Is.EqualTo("newer build"));
                    Assert.That(File.Exists(Path.Combine(target, ".downloadComplete")));
                    // The newer version is started next: this download holds no program to start.
                    Assert.That((error as FileNotFoundException)?.FileName, Is.EqualTo(Path.Combine(target, "DorraNex.exe")), error?.ToString());
                }
            }
            finally
            {
                // Restored in reverse of the setup. The target folder is deleted only if the
                // download created it.
                UpdateCheck.RunningVersion = running;
                File.WriteAllText(versionFile, served);
                Directory.Delete(rawFiles, true);
                if (Directory.Exists(target)) Directory.Delete(target, true);
            }
        }

        [Test]
        public void AFailedInstallerDownloadIsReportedAsAnError()
        {
            // The server holds no installer: its answer is 404 Not Found.
            var installer = Path.Combine(Path.GetTempPath(), "DorraNex-" + Version.Parse(File.ReadAllText(Path.Combine(Store.DataFolder, "version.txt")).Trim()) + ".exe");
            try
            {
                using (var check = new UpdateCheck(new Uri(WeltebexServer.Server.HttpPrefix)))
                {
                    Exception error = null;
                    string completed = null;
                    var ended = new ManualResetEvent(false);
                    // Either event ends the wait; completed staying null shows that the 404
                    // reached only DownloadError.
                    check.DownloadComplete += x => { completed = x; ended.Set(); };
                    check.DownloadError += x => { error = x; ended.Set(); };

                    check.DownloadInstaller();
                    Assert.That(ended.WaitOne(TimeSpan.FromMinutes(1)), "the download did not end");
                    Assert.That(completed, Is.Null);
                    Assert.That(((error as WebException)?.Response as HttpWebResponse)?.StatusCode, Is.EqualTo(HttpStatusCode.NotFound), error?.ToString());
                }
            }
            finally
            {
                File.Delete(installer);
            }
        }

        [Test]
        public void ASecondCheckWhileOneRunsStillCallsBack()
        {
            // The first check's version request waits on this listener until the second call is made.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var settings = DormeRa.SyncClient.Properties.Settings.Default;
            settings.ServerUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            var bypass = ClientCheck.BypassAllChecks;
            // Kept false for this test, since a bypassed check would make no request at all.
            ClientCheck.BypassAllChecks = false;
            var first = new ManualResetEvent(false);
            var second = new ManualResetEvent(false);
            try
            {
                ClientCheck.CheckAndDownload(() => first.Set());
                var request = listener.AcceptTcpClientAsync();
                // Accepting the connection proves the first check is in flight before the second
                // call is made.
                Assert.That(request.Wait(TimeSpan.FromSeconds(30)), "the first check asked for no version");
                ClientCheck.CheckAndDownload(() => second.Set());
                // No answer: the first check finds no update and ends.
                request.Result.Close();

                Assert.That(first.WaitOne(TimeSpan.FromSeconds(30)), "the first caller's callback");
                Assert.That(second.WaitOne(TimeSpan.FromSeconds(30)), "the second caller's callback");
            }
            finally
            {
                listener.Stop();
                ClientCheck.BypassAllChecks = bypass;
                // Reset returns all of Settings.Default, including ServerUrl, to its defaults
                // rather than to the values held before the test.
                settings.Reset();
            }
        }
    }
}
