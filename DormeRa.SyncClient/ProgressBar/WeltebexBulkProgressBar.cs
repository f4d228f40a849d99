using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;
using DormeRa.SyncClient.Syncing;

namespace DormeRa.SyncClient.ProgressBar
{
    /// <summary>
    /// Bar shown only while a bulk sync runs; it counts finished files rather than queries within a
    /// file.
    /// </summary>
    internal class WeltebexBulkProgressBar : UltraProgressBar
    {
        private int _fileInProcess;
        private int _filesTotal;
        private bool _bulkSyncInProgress;

        public WeltebexBulkProgressBar()
        {
            Visible = false;
            HandleListeners(true);
        }

        /// <summary>
        /// The bar stays hidden until a bulk run, so it has no window handle when the first sync
        /// event arrives. Mono then answers InvokeRequired false and runs Invoke on the calling
        /// thread, where Windows marshals through the nearest parent with a handle: the handler
        /// ran on the sync thread, made the bar's window there, and every later Invoke waited on a
        /// thread with no message loop. Until the bar has its own handle, both go through the parent.
        /// </summary>
        private Control Marshaling => IsHandleCreated || Parent == null ? this : Parent;
        private new bool InvokeRequired => Marshaling.InvokeRequired;
        private void Invoke(Action action) => ControlExtensions.Invoke(Marshaling, action);

        protected override void OnParentChanged(EventArgs e)
        {
            // Sync events arrive on worker threads, so every handler here re-enters itself on the
            // UI thread before touching the control.
            if (InvokeRequired)
            {
                Invoke(
                    () => 
                    OnParentChanged(e));
                return;
            }

            var parent = Parent;

            // Adding to the parent's container lets the container dispose this bar, which in turn
            // unhooks the static sync events.
            if (parent?.Container != null)
            {
                parent.Container.Add(this);
            }
            base.OnParentChanged(e);
        }

        private void HandleListeners(bool listen)
        {
            if(listen)
            {
                BulkFileSyncer.BulkSyncStarted += BulkSyncStarted;
                BulkFileSyncer.BulkSyncComplete += BulkSyncComplete;

                FileSyncer.SyncStarting += SyncStarting;                
                FileSyncer.SyncComplete += SyncComplete;
            }
            else 
            {
                BulkFileSyncer.BulkSyncStarted -= BulkSyncStarted;
                BulkFileSyncer.BulkSyncComplete -= BulkSyncComplete;

                FileSyncer.SyncStarting -= SyncStarting;
                FileSyncer.SyncComplete -= SyncComplete;
            }            
        }

        /// <summary>
        /// The setter ignores outside writes so only SetText can change the caption, through
        /// base.Text.
        /// </summary>
        public override string Text
        {
            get { 
                return base.Text;
            } 
            
            set { }
        }

        private void BulkSyncStarted( int filecount )
        {
            if(InvokeRequired)
            {
                Invoke(
                    () => 
                    BulkSyncStarted(filecount));
                return;
            }

            // An empty batch finishes at once instead of setting Maximum to zero.
            if(filecount == 0)
            {
                BulkSyncComplete(null, null);
                return;
            }

            ClearBar(filecount);
            SetText();
        }

        private void SyncStarting()
        {
            if (InvokeRequired)
            {
                Invoke(
                    () => 
                    SyncStarting());
                return;
            }

            // During a bulk sync each file's start must not hide the bar; only a lone single-file
            // sync hides it.
            if (_bulkSyncInProgress)
                return;

            Visible = false;
        }

        private void SyncComplete(SyncEventArgs args)
        {
            if (InvokeRequired)
            {
                Invoke(
                    () =>
                        SyncComplete(args));
                return;
            }

            // Zero means no bulk sync has been set up, so single-file completions are ignored.
            if (_filesTotal == 0)
            {
                return;
            }

            // The file in process is the one that just finished, so it is counted before the
            // counter moves on. Maximum equals the file total, so this is the count scaled back to
            // Maximum; e.g. 3 of 4 files with Maximum 4 gives Value 3.
            var calcValue = (int)Math.Floor(((float)_fileInProcess / _filesTotal) * Maximum);

            // The counter starts at 1 and stops at the total, so the caption never reads past "N
            // of N".
            if(_fileInProcess < _filesTotal)
            {
                _fileInProcess ++;
            }

            Value = calcValue > Maximum ? Maximum : calcValue;
            SetText();            
        }

        private void BulkSyncComplete( Syncing.Status status, string message )
        {
            if (InvokeRequired)
            {
                Invoke(
                    () => 
                    BulkSyncComplete(status, message));
                return;
            }

            // Clearing the flag lets the next standalone SyncStarting hide the bar again.
            _bulkSyncInProgress = false;
            Value = Maximum;
        }

        private void SetText()
        {
            base.Text = $"Processing {_fileInProcess} of {_filesTotal}";
        }

        public void ClearBar( int filecount = 0)
        {
            ResetPercentSettings();
            Visible = true;
            _bulkSyncInProgress = true;

            // Starts at 1 because the caption names the file now being processed, not the ones
            // finished.
            _fileInProcess = 1;
            _filesTotal = filecount;
            Minimum = 0;
            Maximum = filecount;
            Value = 0;
            Step = 0;
        }

        /// <summary>
        /// The syncer events are static, so without unhooking they would keep this disposed control
        /// alive and keep invoking it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            HandleListeners(false);
            base.Dispose(disposing);
        }
    }
}
