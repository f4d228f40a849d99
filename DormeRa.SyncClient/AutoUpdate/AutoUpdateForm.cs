/*
 * Shows the progress of an update download and runs a periodic update check. A static timer, armed
 * by StartUpdateTimer, calls CheckForUpdates on a thread-pool thread. That callback skips the
 * check while a file sync is running, and reports any error as a taskbar notification.
 * UpdateProgress and SetText may be called from any thread and move their work onto the form's UI
 * thread. Closing the form ends the whole process.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinProgressBar;
using MelreNex.CyleBex.Shared.SharedUtility;
using DormeRa.SyncClient.Notification;
using DormeRa.SyncClient.Syncing;

namespace DormeRa.SyncClient.AutoUpdate
{
    public partial class AutoUpdateForm : Form
    {
        /// <summary>
        /// Created with no due time or period, so it never fires until StartUpdateTimer calls
        /// Change.
        /// </summary>
        private static readonly System.Threading.Timer UpdateTimer;

        static AutoUpdateForm()
        {
            UpdateTimer = new System.Threading.Timer(CheckForUpdates);
        }

        /// <summary>
        /// The UI thread's context, taken by StartUpdateTimer (the context starts the timer there,
        /// after making the tray icon). The update closes the tray icon and main window through it.
        /// </summary>
        internal static System.Threading.SynchronizationContext UiThread;

        public static void StartUpdateTimer()
        {
            UiThread = System.Threading.SynchronizationContext.Current;
            // The first check runs 30 minutes after this call and then every 30 minutes; calling
            // again restarts that countdown.
            UpdateTimer.Change(TimeSpan.FromMinutes(30d), TimeSpan.FromMinutes(30d));
        }

        private readonly object _lockingObject = new object();
        /// <summary>
        /// MinValue means no advancing progress report has arrived yet; the first one sets it and
        /// the bar's Maximum.
        /// </summary>
        private DateTime _startTime = DateTime.MinValue;

        public AutoUpdateForm()
        {
            InitializeComponent();

            // Appends the assembly version to the title set by InitializeComponent.
            Text += " - " + typeof(AutoUpdateForm).Assembly.GetName().Version;
        }

        public override sealed string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        public void UpdateProgress(long bytesReceived, long totalBytesToReceive)
        {
            if (InvokeRequired)
            {
                // Posts the call to the UI thread without waiting and returns, so the downloading
                // thread is not held up by repainting.
                ControlExtensions.BeginInvoke(this, new Action(() => UpdateProgress(bytesReceived, totalBytesToReceive)));
                return;
            }

            var currentProgress = Convert.ToInt32(bytesReceived);
            // The bar only moves forward, so reports at or below the current value are ignored;
            // the check is repeated inside the lock.
            if (downloadProgress.Value < currentProgress)
            {
                lock (_lockingObject)
                {
                    if (downloadProgress.Value < currentProgress)
                    {
                        if (_startTime == DateTime.MinValue)
                        {
                            _startTime = DateTime.Now;
                            // The total is applied only once, from the first advancing report.
                            downloadProgress.Maximum = Convert.ToInt32(totalBytesToReceive);
                        }

                        // Average since start, e.g. 5,000,000 bytes after 2 seconds gives
                        // 2,500,000 bytes/sec; the first report, with no time passed yet, gives 0.
                        var elapsed = (DateTime.Now - _startTime).TotalSeconds;
                        var updateSpeed = elapsed > 0 ? Convert.ToDouble(bytesReceived) / elapsed : 0;
                        var text = $"Downloading: {NumberFormatter.HumanReadableBytes(bytesReceived)} / {NumberFormatter.HumanReadableBytes(totalBytesToReceive)}, {NumberFormatter.HumanReadableBytes(updateSpeed)}/sec";
                        SetText(text);
                        downloadProgress.Value = currentProgress;
                    }
                }
            }
        }
        public void SetText(String text)
        {
            if (this.InvokeRequired)
            {
                // Unlike UpdateProgress, this waits until the UI thread has set the text.
                ControlExtensions.Invoke(this, new Action(() => SetText(text)));
                return;
            }
            downloadProgress.Text = text;
        }

        protected override void OnClosed(EventArgs e)
        {
            // Closing the updater window exits the whole application with code 0.
            Environment.Exit(0);

        }

        private static void CheckForUpdates(object state)
        {
            try
            {
                // A sync in progress skips this tick; the next check comes on the following timer
                // tick.
                if (FileSyncer.InProgress || BulkFileSyncer.InProgress)
                {
                    return;
                }

                VersionCheck.CheckAndDownload(null, false);
            }
            catch (Exception ex)
            {
                WeltebexTaskbarNotifier.ShowMessage("Update Error",
                    "Error checking for updates: " + ex.Message, ToolTipIcon.Error);
            }
        }
    }
}
