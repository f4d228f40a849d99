using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DormeRa.SyncClient;
using DormeRa.SyncClient.Content;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.Grid;
using DormeRa.SyncClient.MYOB.Connection;
using DormeRa.SyncClient.MYOB.Models;
using DormeRa.SyncClient.MYOB.Utility;
using DormeRa.SyncClient.Notification;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncClient.Syncing;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.GenericQueries;
using MelreNex.CyleBex.Shared.Reporting;
using NUnit.Framework;

/// <summary>
/// QbSession (DormeRa.SyncClient.QuickBooks) fixes its LastResponse file under ApplicationData for the whole run when first used (also by
/// SyncClientSettings): it is first used here, before tests point ApplicationData (XDG_CONFIG_HOME) at temporary
/// folders that they delete.
/// </summary>
[SetUpFixture]
public class QbSessionFolderFirst
{
    [OneTimeSetUp]
    public void Fix() => RuntimeHelpers.RunClassConstructor(typeof(QbSession).TypeHandle);
}

namespace DorraNex.Tests.Weltebex
{
    /// <summary>
    /// DorraNex's jobs that run by themselves or from the tray, against the server stand-in (this namespace's
    /// WeltebexServerForTests): bulk sync, the idle watcher, the settings the server sends, the tray menu.
    /// </summary>
    [TestFixture, NonParallelizable, Apartment(ApartmentState.STA)]
    public class ClientJobsTests
    {
        private readonly List<string> _files = new List<string>();
        private string _config;
        private string _oldConfig;

        /// <summary>ApplicationData (XDG_CONFIG_HOME) in a temporary folder, for the settings key and MYOB links.</summary>
        private string TemporaryAppData()
        {
            _oldConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            _config = Path.Combine(Path.GetTempPath(), "jobs-config-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _config);
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        [TearDown]
        public void Stop()
        {
            _files.ForEach(File.Delete);
            _files.Clear();
            if (_config == null)
                return;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfig);
            if (Directory.Exists(_config))
                Directory.Delete(_config, true);
            _config = null;
        }

        /// <summary>A copy of the QuickBooks stand-in's sample linked to the location; it is the stand-in's open file after.</summary>
        private string LinkedCompanyFile(int locationId)
        {
            var companyFile = WeltebexServerTests.LinkedCompanyFile(locationId, out _);
            _files.Add(companyFile);
            return companyFile;
        }

        /// <summary>
        /// DorraNex.exe (copied beside the tests with its config) run by Mono with a company file: it syncs the
        /// file and exits 0; a missing file exits 1. A private HOME keeps its settings and logs apart.
        /// </summary>
        [Test]
        public void CommandLineSyncUploadsTheFileAndExitsWithItsCode()
        {
            var companyFile = LinkedCompanyFile(101);
            var fileId = WeltebexServerRun.Server.Store.State.Files.Single(x => x.FilePath == companyFile && !x.Disconnected).Id;
            var home = Path.Combine(Path.GetTempPath(), "cli-home-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            try
            {
                Assert.That(RunDorraNex(home, companyFile), Is.EqualTo(0));
                Assert.That(Directory.GetFiles(Path.Combine(WeltebexServerRun.Server.Store.StateFolder, "uploads", fileId.ToString()), "*.pb", SearchOption.AllDirectories),
                    Is.Not.Empty);
                Assert.That(RunDorraNex(home, companyFile + ".missing"), Is.EqualTo(1));
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }

        private static int RunDorraNex(string home, string argument)
        {
            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(TestContext.CurrentContext.TestDirectory, "DorraNex.exe")}\" \"{argument}\"") { UseShellExecute = false };
            start.EnvironmentVariables["HOME"] = home;
            start.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            start.EnvironmentVariables.Remove("XDG_DATA_HOME");
            using (var process = Process.Start(start))
            {
                Assert.That(process.WaitForExit(120000), "DorraNex.exe did not exit");
                return process.ExitCode;
            }
        }

        [Test]
        public void BulkSyncRunsTheFilesOneAfterAnotherEachToItsEnd()
        {
            var files = new[] { LinkedCompanyFile(101), LinkedCompanyFile(102) };
            var synced = new List<SyncEventArgs>();
            var completed = new List<string>();
            Status bulkStatus = null;
            var done = new ManualResetEvent(false);
            BulkFileSyncer.BulkSyncCompleteHandler bulkComplete = (status, message) => { bulkStatus = status; done.Set(); };
            // A slow handler after the bulk syncer's, as the window's are: the file's own Stop comes late.
            FileSyncer.SyncCompleteHandler syncComplete = args => { synced.Add(args); Thread.Sleep(300); };
            BulkFileSyncer.BulkSyncComplete += bulkComplete;
            FileSyncer.SyncComplete += syncComplete;
            try
            {
                BulkFileSyncer.Queue(files.Select(x => (ILink)new QuickBooksLink(x)).ToList(), x => completed.Add(x.DataSource));
                Assert.That(done.WaitOne(TimeSpan.FromMinutes(3)), "the bulk sync did not complete");
            }
            finally
            {
                BulkFileSyncer.BulkSyncComplete -= bulkComplete;
                FileSyncer.SyncComplete -= syncComplete;
            }
            Assert.That(bulkStatus, Is.EqualTo(Status.Success));
            Assert.That(completed, Is.EqualTo(files));
            // The bulk syncer's handler runs first and may end the run before this one has noted the last file.
            Assert.That(() => synced.Count, Is.EqualTo(files.Length).After(10000, 50));
            Assert.That(synced.Select(x => x.FilePath), Is.EqualTo(files));
            Assert.That(synced.Select(x => x.Message), Has.All.StartsWith("File completed syncing"));
        }

        /// <summary>The Bulk Sync grid's ticked files: of every type when no type is named, else of the named types.</summary>
        [Test]
        public void BulkGridGivesTheTickedFilesOfEveryTypeWhenNoTypeIsNamed()
        {
            var form = new Form();
            var grid = new BulkLocationGrid();
            form.Controls.Add(grid);
            try
            {
                form.Show();
                grid.LoadGrid(new[]
                {
                    new Location { Id = 1, Name = "North", FilePath = "north.qbw", FileType = FileType.Quickbooks },
                    new Location { Id = 2, Name = "South", FilePath = "south.myo", FileType = FileType.AccountRight }
                });
                string[] Ticked(params FileType[] types) => grid.SyncGridSelectedRows(types).Select(x => (string)x.GetCellValue("FilePath")).OrderBy(x => x).ToArray();
                Assert.That(Ticked(), Is.EqualTo(new[] { "north.qbw", "south.myo" }));
                Assert.That(Ticked(FileType.AccountRight), Is.EqualTo(new[] { "south.myo" }));
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// The idle watcher's timer, polling as often as the settings say, starts a sync of the MYOB link by
        /// itself, once the main window (its focus in the idle panel's Sync button) is no longer the active one.
        /// (Its QuickBooks triggers read user32, which Mono lacks: the heartbeat's catch logs it.)
        /// </summary>
        [Test]
        public void IdleWatcherStartsASyncOfALinkedMyobFileByItself()
        {
            TemporaryAppData();
            var companyFile = MyobTests.NewCompanyFile();
            _files.Add(companyFile);
            var fileId = WeltebexServerTests.WithChannel("demo-pass", x => x.LinkFileToLocation(103, companyFile, new FileIdModel(), FileType.AccountRight));
            new MyobLinkPersister().CreateOrUpdate(new MyobLink
            {
                FileId = new FileId(fileId.Id, fileId.Guid, fileId.SyncKey), LocationId = 103, FilePath = companyFile,
                Driver = "MYOAU1001", MyobUsername = "Administrator", MyobPassword = new System.Security.SecureString()
            });
            var settings = SyncClientSettings.Instance;
            SyncEventArgs synced = null;
            var done = new ManualResetEvent(false);
            FileSyncer.SyncCompleteHandler syncComplete = args =>
            {
                // Back to the defaults before this sync stops, so the watcher starts no other.
                settings.IdleAttemptDelay = TimeSpan.FromMinutes(45);
                settings.IdleSyncPolling = TimeSpan.FromSeconds(60);
                synced = args;
                done.Set();
            };
            FileSyncer.SyncComplete += syncComplete;
            try
            {
                SyncClientContext.Instance.ShowForm();
                var form = SyncClientContext.Instance.SyncClientForm;
                form.Controls.Find("SyncStart", true).Single().Focus();
                SetActiveWindow(form);
                settings.IdleAttemptDelay = TimeSpan.FromMilliseconds(1);
                settings.IdleSyncPolling = TimeSpan.FromMilliseconds(100);
                IdleWatcher.Start();
                Assert.That(Pump(() => done.WaitOne(0), TimeSpan.FromSeconds(2)), Is.False, "a sync started while the main window was active");
                SetActiveWindow(null);
                Assert.That(Pump(() => done.WaitOne(0), TimeSpan.FromMinutes(2)), "the idle watcher started no sync");
            }
            finally
            {
                FileSyncer.SyncComplete -= syncComplete;
                SetActiveWindow(null);
                // A window closed during a sync asks the user to wait (a message box).
                Pump(() => !FileSyncer.InProgress, TimeSpan.FromMinutes(1));
                SyncClientContext.Instance.SyncClientForm?.Close();
                settings.IdleAttemptDelay = TimeSpan.FromMinutes(45);
                settings.IdleSyncPolling = TimeSpan.FromSeconds(60);
                IdleWatcher.Start();
            }
            Assert.That(synced.FilePath, Is.EqualTo(companyFile));
            Assert.That(synced.Message, Does.StartWith("File completed syncing"));
        }

        /// <summary>Runs the test thread's messages (the watcher reads the window's focus on it) until done or the time is up.</summary>
        private static bool Pump(Func<bool> done, TimeSpan time)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed > time)
                    return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>Names the form's X window (or none) active on the root window, as a window manager does (none runs here).</summary>
        private static void SetActiveWindow(Form form)
        {
            var hwnd = typeof(Form).Assembly.GetType("System.Windows.Forms.Hwnd");
            var window = form == null ? IntPtr.Zero : (IntPtr)hwnd.GetField("whole_window", BindingFlags.Instance | BindingFlags.NonPublic)
                .GetValue(hwnd.GetMethod("ObjectFromHandle").Invoke(null, new object[] { form.Handle }));
            var display = XOpenDisplay(IntPtr.Zero);
            XChangeProperty(display, XDefaultRootWindow(display), XInternAtom(display, "_NET_ACTIVE_WINDOW", false), (IntPtr)33 /* XA_WINDOW */, 32, 0, ref window, 1);
            XCloseDisplay(display);
        }

        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] private static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11")] private static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int elements);
        [DllImport("libX11")] private static extern int XCloseDisplay(IntPtr display);

        /// <summary>UpdateInstance (protected) run now rather than on its timer.</summary>
        private class ServerSettings : SyncClientSettings
        {
            public static void Pull()
            {
                NextInstanceUpdate = DateTime.MinValue;
                UpdateInstance(DateTime.Now);
            }
        }

        [Test]
        public void SettingsFromTheServerShowInTheSettingsViewOfTheTrayMenu()
        {
            // The key file as the client names it (a "\" in the name; MONO_IOMAP maps it to the folder).
            var appData = TemporaryAppData();
            Directory.CreateDirectory(Path.Combine(appData, "Weltebex"));
            File.WriteAllText(Path.Combine(appData, @"Weltebex\settingsKey.txt"), "local-settings-key\n");
            var settings = SyncClientSettings.Instance;
            settings.IdleSyncTime = TimeSpan.FromMinutes(1);
            settings.IdleSyncing = false;
            try
            {
                ServerSettings.Pull();
                Assert.That(new object[] { settings.IdleSyncTime, settings.IdleSyncing }, Is.EqualTo(new object[] { TimeSpan.FromMinutes(5), true }));

                var shown = new Dictionary<string, string>();
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    var view = Application.OpenForms.OfType<SyncSettingsView>().FirstOrDefault();
                    if (view == null)
                        return;
                    timer.Stop();
                    foreach (var name in new[] { "tb_IdleSyncTime", "tb_IdleSyncPolling", "cb_IdleSyncing" })
                        shown[name] = view.Controls.Find(name, true).Single() is CheckBox box ? box.Checked.ToString() : view.Controls.Find(name, true).Single().Text;
                    view.Close();
                };
                timer.Start();
                MenuItem(SyncClientContext.Instance, "S&ettings").PerformClick();
                timer.Dispose();
                Assert.That(shown, Is.EqualTo(new Dictionary<string, string>
                {
                    { "tb_IdleSyncTime", "00h 05m 00s 000ms" }, { "tb_IdleSyncPolling", "00h 01m 00s 000ms" }, { "cb_IdleSyncing", "True" }
                }));
            }
            finally
            {
                settings.IdleSyncTime = TimeSpan.FromMinutes(1);
                settings.IdleSyncing = true;
            }
        }

        private static MenuItem MenuItem(SyncClientContext context, string text) =>
            context.WeltebexNotificationMenu.MenuItems.Cast<MenuItem>().Single(x => x.Text == text);

        [Test]
        public void TraySyncNowSyncsTheOpenFileAndTheMenuFollowsIt()
        {
            var context = SyncClientContext.Instance;
            var companyFile = LinkedCompanyFile(103);
            var syncNow = MenuItem(context, "&Sync Now");
            string caption = null;
            var enabled = true;
            SyncEventArgs synced = null;
            var done = new ManualResetEvent(false);
            FileSyncer.QueryCompleteHandler queryComplete = args => { caption = caption ?? syncNow.Text; enabled &= syncNow.Enabled; };
            FileSyncer.SyncCompleteHandler syncComplete = args => { synced = args; done.Set(); };
            FileSyncer.QueryComplete += queryComplete;
            FileSyncer.SyncComplete += syncComplete;
            try
            {
                syncNow.PerformClick();
                Assert.That(done.WaitOne(TimeSpan.FromMinutes(3)), "the sync did not complete");
            }
            finally
            {
                FileSyncer.QueryComplete -= queryComplete;
                FileSyncer.SyncComplete -= syncComplete;
            }
            Assert.That(synced.FilePath, Is.EqualTo(companyFile));
            Assert.That(synced.Message, Does.StartWith("File completed syncing"));
            Assert.That(new object[] { caption, enabled }, Is.EqualTo(new object[] { "Syncing " + Path.GetFileNameWithoutExtension(companyFile), false }));
            Assert.That(new object[] { syncNow.Text, syncNow.Enabled }, Is.EqualTo(new object[] { "&Sync Now", true }));

            // A tray icon disposed (as the auto-update does with the context's) is left out of later icon changes.
            new WeltebexNotifyIcon(new WeltebexNotificationMenu(context), new System.ComponentModel.Container()).Dispose();
            Assert.That(() => typeof(WeltebexIcon).GetMethod("OnIconChange", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                .Invoke(null, new object[] { WeltebexIcon.Standard }), Throws.Nothing);

            // The debug items (shown while Shift or Ctrl is held) include the debug status toggle.
            var debug = context.DebugEnabled;
            MenuItem(context, "Toggle debug status messages").PerformClick();
            Assert.That(context.DebugEnabled, Is.Not.EqualTo(debug));
            context.DebugEnabled = debug;
        }
    }
}
