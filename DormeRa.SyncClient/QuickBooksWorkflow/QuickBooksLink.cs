/*
 * A modal step that waits for the user to open and approve a QuickBooks company file. On Load,
 * GetOpenedQuickbooksFile is queued to the thread pool. It opens a local connection and session,
 * stores File and FileId, and closes the dialog with OK. On any exception it shows a message and
 * closes with Cancel. Meanwhile a one-second timer counts the Cancel label down and only then
 * enables the button. The title-bar close box is removed, so the user cannot dismiss the dialog
 * from there.
 */
using System;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using NLog;
using DormeRa.SyncClient.ExternalConnections;
using DormeRa.SyncClient.QuickBooks;

namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    public partial class QuickBooksLink : Form
    {
        /// <summary>
        /// Class-style bit OR'd into CreateParams below to drop the window's close box.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Fires every 1000 ms and repeats until closeTimerElapsed turns AutoReset off.
        /// </summary>
        private readonly System.Timers.Timer _closeTimer = new System.Timers.Timer(1 * 1000)
        {
            AutoReset = true,
        };

        /// <summary>
        /// Seconds shown on Cancel: ticks 1–25 take it from 25 to 0, and the 26th tick enables the
        /// button.
        /// </summary>
        private int _countDown = 25;

        public string File { get; private set; }
        public FileId FileId { get; private set; }

        protected override CreateParams CreateParams
        {
            get
            {
                var myCp = base.CreateParams;
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }

        public QuickBooksLink()
        {
            InitializeComponent();
            QuickBooksCancel.Text = $"Cancel ({_countDown})";
            QuickBooksCancel.Enabled = false;
            _closeTimer.Elapsed += closeTimerElapsed;
            // Makes Elapsed run on the UI thread, so the handler may set QuickBooksCancel's
            // properties directly.
            _closeTimer.SynchronizingObject = this;
            _closeTimer.Enabled = true;
            // Stopped with the dialog, so it no longer ticks against the closed form.
            FormClosed += (sender, args) => _closeTimer.Dispose();

            // Reads the file off the UI thread so the countdown keeps running while the user
            // approves access. Started once the window exists, so its Close is marshalled to the
            // UI thread (closed before that, the form is disposed and ShowDialog throws).
            Load += (sender, args) => ThreadPool.QueueUserWorkItem(unused => GetOpenedQuickbooksFile());
        }

        private void closeTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (_countDown > 0)
            {
                _countDown--;
                QuickBooksCancel.Text = $"Cancel ({_countDown})";
            }
            else
            {
                // Stops the timer repeating once the countdown has reached zero.
                _closeTimer.AutoReset = false;
                QuickBooksCancel.Text = "Cancel";
                QuickBooksCancel.Enabled = true;
            }
        }

        private void GetOpenedQuickbooksFile()
        {
            try
            {
                // Passing no file name to BeginSession attaches to whichever company file
                // QuickBooks has open.
                using (var connection = QbConnection.GetConnection(Logger, true, QBXMLRPConnectionType.localQBD))
                using (var session = connection.BeginSession(null, QBFileMode.qbFileOpenDoNotCare))
                {
                    // Set on the worker thread before Close; after a Cancel result File may be set
                    // while FileId is not.
                    File = session.GetCurrentCompanyFilename();
                    FileId = new FileIdProvider(session).GetCurrentFileId();
                }

                Close(DialogResult.OK);

            }
            catch (Exception ex)
            {
                // Skips the message box when the form is already disposed.
                if (!IsDisposed)
                {
                    DisplayException(ex);
                }

                Close(DialogResult.Cancel);
            }
        }

        private void DisplayException(Exception exception)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so the message box is dismissed before Close(Cancel)
                // runs.
                this.Invoke(() => DisplayException(exception));
                return;
            }

            var message = QbErrorHandler.GetQBErrorStringFromException(exception);
            
            MessageBox.Show(this, message, @"QuickBooks Connection Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void Close(DialogResult dialogResult)
        {
            if (InvokeRequired)
            {
                // Queues the close on the UI thread without blocking the worker.
                this.BeginInvoke(() => Close(dialogResult));
                return;
            }
            TopLevelControl.Focus();
            // Set before Close so ShowDialog returns this result.
            DialogResult = dialogResult;
            Close();
        }
    }
}
