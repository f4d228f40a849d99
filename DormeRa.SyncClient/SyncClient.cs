/*
 * Shows sync progress and outcome by switching which of five status panels on the in-file sync
 * page is visible. The switching is driven by static events from FileSyncer, FileLinker and
 * BulkFileSyncer, and by clicks raised from the panels themselves. Construction subscribes every
 * handler and picks a starting panel from the notify icon's current icon; a close detaches them
 * again, unless a sync is running, in which case the close is cancelled. Handlers that can run off
 * the UI thread re-enter themselves through ControlExtensions.Invoke before touching controls.
 * Every status line passes through AddSyncDetail, so all panels share the same detail history.
 */
using NLog;
using MelreNex.CyleBex.Shared.Reporting;
using DormeRa.SyncClient.Content;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.Linking;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncClient.Syncing;
using DormeRa.SyncClient.Tab;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Enumeration = MelreNex.CyleBex.Shared.Enumeration.Enumeration;

namespace DormeRa.SyncClient
{
    public partial class SyncClient : Form
    {
        public SyncClient()
        {
            InitializeComponent();

            // Appends the four-part assembly version to the designer title, separated by " - ".
            Text = $"{Text} - {typeof(SyncClient).Assembly.GetName().Version}";

            // Listeners are detached only in SyncClient_FormClosing when the close goes ahead, so
            // each form instance holds one subscription to the static events for its lifetime.
            HandleListeners(true);

            ChangeAppearancePerIcon();
        }

        /// <summary>
        /// Maps the tray icon's state to a panel and passes the balloon tip text along so it
        /// becomes the first detail line. If the icon matches none of the four, nothing changes and
        /// the idle panel stays shown, since it is the only panel the designer leaves visible.
        /// </summary>
        private void ChangeAppearancePerIcon()
        {
            if (SyncClientContext.Instance.WeltebexNotifyIcon.NotifyIcon.Icon == WeltebexIcon.Standard)
            {
                DisplayIdleTab(SyncClientContext.Instance.WeltebexNotifyIcon.NotifyIcon.BalloonTipText);
            }
            else if (SyncClientContext.Instance.WeltebexNotifyIcon.NotifyIcon.Icon == WeltebexIcon.Error)
            {
                DisplayErrorTab(SyncClientContext.Instance.WeltebexNotifyIcon.NotifyIcon.BalloonTipText);
            }
            else if (SyncClientContext.Instance.WeltebexNotifyIcon.NotifyIcon.Icon == WeltebexIcon.Warning)
            {
                DisplayFileTab(SyncClientContext.Instance.WeltebexNotifyIcon.NotifyIcon.BalloonTipText);
            }
            else if (SyncClientContext.Instance.WeltebexNotifyIcon.NotifyIcon.Icon == WeltebexIcon.Syncing)
            {
                // The Syncing icon covers both single and bulk syncs, so BulkFileSyncer.InProgress
                // decides between the bulk panel and the main panel.
                if (BulkFileSyncer.InProgress)
                    DisplayBulkSyncTab(SyncClientContext.Instance.WeltebexNotifyIcon.NotifyIcon.BalloonTipText);
                else
                    DisplayMainTab(SyncClientContext.Instance.WeltebexNotifyIcon.NotifyIcon.BalloonTipText);
            }
        }

        /// <summary>
        /// true adds and false removes the same thirteen handlers; the two lists must stay matched,
        /// because a handler left on a static event keeps this form reachable after it closes.
        /// </summary>
        private void HandleListeners(bool isListening)
        {
            if (isListening)
            {
                FileSyncer.SyncStarting += SyncStarted;
                FileSyncer.QbConnectionObtained += QbConnectionObtained;
                FileSyncer.QueryComplete += QueryComplete;
                FileSyncer.SyncComplete += SyncComplete;
                FileLinker.LinkError += FileLinkError;
                FileLinker.LinkComplete += FileLinkComplete;
                weltebexBulkTab1.SyncClick += MainTabBulkSyncStarted;
                BulkFileSyncer.BulkSyncComplete += BulkSyncCompleted;
                _mainTabErrorTab1.SubmitClicked += SubmitClicked;
                _mainTabErrorTab1.ExitClicked += ExitClicked;
                _mainTabWarningTab1.LinkFileClicked += LinkFileClicked;
                _mainTabWarningTab1.CancelClicked += CancelClicked;
                _mainTabIdleTab1.SyncStarted += MainTabIdleStartSync;
            }
            else
            {
                FileSyncer.SyncStarting -= SyncStarted;
                FileSyncer.QbConnectionObtained -= QbConnectionObtained;
                FileSyncer.QueryComplete -= QueryComplete;
                FileSyncer.SyncComplete -= SyncComplete;
                FileLinker.LinkError -= FileLinkError;
                FileLinker.LinkComplete -= FileLinkComplete;
                weltebexBulkTab1.SyncClick -= MainTabBulkSyncStarted;
                BulkFileSyncer.BulkSyncComplete -= BulkSyncCompleted;
                _mainTabErrorTab1.SubmitClicked -= SubmitClicked;
                _mainTabErrorTab1.ExitClicked -= ExitClicked;
                _mainTabWarningTab1.LinkFileClicked -= LinkFileClicked;
                _mainTabWarningTab1.CancelClicked -= CancelClicked;
                _mainTabIdleTab1.SyncStarted -= MainTabIdleStartSync;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Needs no marshaling of its own because AddSyncDetail switches to the UI thread itself.
        /// </summary>
        private void QbConnectionObtained(SyncEventArgs args)
        {
            AddSyncDetail(args.Message);
        }

        #endregion

        public sealed override string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        public override void ResetCursor()
        {
            // Marshals onto the UI thread so the syncers' threads can reset the cursor.
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(ResetCursor));
                return;
            }

            base.ResetCursor();
        }

        /// <summary>
        /// Each Display method selects the in-file sync page and makes exactly one of the five
        /// panels visible; an empty details string skips adding a line. These private methods do
        /// not marshal, so callers must already be on the UI thread.
        /// </summary>
        private void DisplayBulkSyncTab(string details = "")
        {
            if (details != "")
                AddSyncDetail(details);

            UltraTabControl1.SelectedTab = Syncing.Tab;

            _mainTabBulkSyncTab1.Visible = true;
            _mainTabErrorTab1.Visible = false;
            _mainTabWarningTab1.Visible = false;
            _mainTabIdleTab1.Visible = false;
            weltebexMainTab1.Visible = false;
        }

        private void DisplayErrorTab(string details = "")
        {
            if (details != "")
                AddSyncDetail(details);

            UltraTabControl1.SelectedTab = Syncing.Tab;

            _mainTabBulkSyncTab1.Visible = false;
            _mainTabErrorTab1.Visible = true;
            _mainTabWarningTab1.Visible = false;
            _mainTabIdleTab1.Visible = false;
            weltebexMainTab1.Visible = false;
        }
        /// <summary>
        /// Shows the warning panel, which is used for the "Link Required" outcome.
        /// </summary>
        private void DisplayFileTab(string details = "")
        {
            if (details != "")
                AddSyncDetail(details);

            UltraTabControl1.SelectedTab = Syncing.Tab;

            _mainTabBulkSyncTab1.Visible = false;
            _mainTabErrorTab1.Visible = false;
            _mainTabWarningTab1.Visible = true;
            _mainTabIdleTab1.Visible = false;
            weltebexMainTab1.Visible = false;
        }

        private void DisplayIdleTab(string details = "")
        {
            if (details != "")
                AddSyncDetail(details);

            UltraTabControl1.SelectedTab = Syncing.Tab;

            _mainTabBulkSyncTab1.Visible = false;
            _mainTabErrorTab1.Visible = false;
            _mainTabWarningTab1.Visible = false;
            _mainTabIdleTab1.Visible = true;
            weltebexMainTab1.Visible = false;
        }

        private void DisplayMainTab(string details = "")
        {
            if (details != "")
                AddSyncDetail(details);

            UltraTabControl1.SelectedTab = Syncing.Tab;

            _mainTabBulkSyncTab1.Visible = false;
            _mainTabErrorTab1.Visible = false;
            _mainTabWarningTab1.Visible = false;
            _mainTabIdleTab1.Visible = false;
            weltebexMainTab1.Visible = true;
        }

        /// <summary>
        /// Unlike the private Display methods, this one marshals, so it can be called from any
        /// thread.
        /// </summary>
        public void DisplayLinkTab()
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(DisplayLinkTab));
                return;
            }

            UltraTabControl1.SelectedTab = Linking.Tab;
        }

        #region Tab Events

        private void SubmitClicked()
        {
        }

        private void ExitClicked()
        {
            DisplayIdleTab("");
        }

        /// <summary>
        /// Resets the idle progress bar and switches to the idle panel first, so the in-file sync
        /// page shows idle when the user returns, then opens the Link page.
        /// </summary>
        private void LinkFileClicked()
        {
            _mainTabIdleTab1.ClearProgressBar("");
            DisplayIdleTab("");
            DisplayLinkTab();
        }

        private void CancelClicked()
        {
            DisplayIdleTab("");
        }

        /// <summary>
        /// The bulk panel's details are cleared and the panel shown before queuing, so every line
        /// logged during this run lands on a visible, fresh panel; per-file results go to the bulk
        /// tab's BulkFileCompleted.
        /// </summary>
        private void MainTabBulkSyncStarted(IEnumerable<ILink> links)
        {
            _mainTabBulkSyncTab1.ClearSyncDetails();
            DisplayBulkSyncTab();

            BulkFileSyncer.Queue(links, weltebexBulkTab1.BulkFileCompleted);
        }

        #endregion

        #region Bulk Event Handling

        /// <summary>
        /// Error and Warn set a caption, switch panels, then add the message; Success adds no
        /// message. Any other status leaves the form unchanged.
        /// </summary>
        private void BulkSyncCompleted(Status status, string message)
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(() => BulkSyncCompleted(status, message)));
                return;
            }

            if (status == Status.Error)
            {
                ClearProgressBars("Sync Failed");
                DisplayErrorTab();
                AddSyncDetail(message);
            }
            else if (status == Status.Warn)
            {
                ClearProgressBars("Link Required");
                DisplayFileTab();
                AddSyncDetail(message);
            }
            else if (status == Status.Success)
            {
                ClearProgressBars("Upload Completed");
                DisplayIdleTab();
            }
        }

        /// <summary>
        /// Writes the same caption onto the bulk, main and idle progress bars, e.g. "Sync Failed"
        /// on all three.
        /// </summary>
        private void ClearProgressBars(string message = "")
        {
            _mainTabBulkSyncTab1.ClearProgressBars(message);
            weltebexMainTab1.ClearProgressBar(message);
            _mainTabIdleTab1.ClearProgressBar(message);
        }

        #endregion

        private void MainTabIdleStartSync()
        {
            DisplayMainTab();

            // Starts a single-file sync; FileSyncer raising SyncStarting then brings control back
            // into SyncStarted.
            FileSyncer.Start(true, new QbIConnection(null));
        }

        private void SyncStarted()
        {
            // Checked before marshaling so that during a bulk run the bulk panel's history is
            // neither cleared nor hidden; bulk sync starts are shown by MainTabBulkSyncStarted
            // instead.
            if (BulkFileSyncer.InProgress)
                return;

            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(SyncStarted));
                return;
            }

            // The bulk panel is not cleared here, so its lines from earlier bulk runs survive
            // single syncs.
            weltebexMainTab1.ClearSyncDetails();
            _mainTabIdleTab1.ClearSyncDetails();
            _mainTabWarningTab1.ClearSyncDetails();
            _mainTabErrorTab1.ClearSyncDetails();

            AddSyncDetail("Starting sync");

            DisplayMainTab();
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        internal void AddSyncDetail(string line)
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(() => AddSyncDetail(line)));
                return;
            }

            // Prefixes a 24-hour UTC stamp in yyyy-MM-dd HH:mm:ss form followed by "UTC", so
            // "Starting sync" is logged and shown as that stamp, then "UTC Starting sync".
            line = $"{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss} UTC {line}";

            Logger.Trace(line);

            // Appended to all five panels so whichever panel is visible later shows the same
            // history.
            weltebexMainTab1.UpdateSyncDetails(line);
            _mainTabIdleTab1.UpdateSyncDetails(line);
            _mainTabWarningTab1.UpdateSyncDetails(line);
            _mainTabErrorTab1.UpdateSyncDetails(line);
            _mainTabBulkSyncTab1.UpdateSyncDetails(line);
        }

        private void QueryComplete(QueryCompleteEventArgs args)
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(() => QueryComplete(args)));
                return;
            }

            AddSyncDetail(args.Message);
        }

        private void SyncComplete(SyncEventArgs args)
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(() => SyncComplete(args)));
                return;
            }

            // The message is recorded even during a bulk run; only the panel switch is skipped,
            // because BulkSyncCompleted reports the bulk outcome.
            AddSyncDetail(args.Message);

            if (BulkFileSyncer.InProgress)
                return;

            if (args.Status == Status.Error)
            {
                ClearProgressBars("Sync Failed");
                DisplayErrorTab();
                // Besides appending it, the message is also placed in the error panel's own
                // details field.
                _mainTabErrorTab1.SetSyncDetails(args.Message);
            }
            else if (args.Status == Status.Warn)
            {
                ClearProgressBars("Link Required");
                DisplayFileTab();
            }
            else if (args.Status == Status.Success)
            {
                ClearProgressBars("Upload Completed");
                DisplayIdleTab();
            }
        }

        private void FileLinkComplete(int locationId, int fileId, string filename, FileType fileType)
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(() => FileLinkComplete(locationId, fileId, filename, fileType)));
            }
        }

        private void FileLinkError(int locationId, Exception exception)
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(() => FileLinkError(locationId, exception)));
                return;
            }

            // Shows the error panel with the exception's message as its details, without adding a
            // line to the shared history.
            DisplayErrorTab();
            _mainTabErrorTab1.SetSyncDetails(exception.Message);
        }

        private void UltraTabControl1_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
            // Indices follow the designer's AddRange order: 0 is In-file Sync, 1 is Link, 2 is
            // Bulk Sync, so reordering the tabs means changing these checks.
            if (e.Tab == this.UltraTabControl1.Tabs[1])
            {
                weltebexLinkTab1.WeltebexSetupTabFocus();
            }
            else if (e.Tab == this.UltraTabControl1.Tabs[2])
            {
                weltebexBulkTab1.WeltebexBulkTabFocus();
            }
        }

        #region Closing Code

        /// <summary>
        /// Hides Form.Close with `new`, so only calls made through a SyncClient reference are
        /// marshaled; a call through a Form reference reaches base.Close directly.
        /// </summary>
        public new void Close()
        {
            if (this.InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(this.Close));
                return;
            }

            base.Close();
        }

        private void SyncClient_FormClosing(object sender, FormClosingEventArgs e)
        {
            // SyncClient_SizeChanged calls Close when the window is minimized, so a minimize
            // during a sync cancels silently, while a normal close attempt shows the warning.
            if (FileSyncer.InProgress || BulkFileSyncer.InProgress)
            {
                if (WindowState != FormWindowState.Minimized)
                    MessageBox.Show("Unable to close while a sync is in progress.", @"DorraNex Client", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                e.Cancel = true;
            }
            else
            {
                // Detached only when the close proceeds, so a cancelled close leaves the form
                // still receiving sync events.
                HandleListeners(false);
            }
        }

        #endregion

        private void _mainTabIdleTab1_Load(object sender, EventArgs e)
        {

        }
    }
}
