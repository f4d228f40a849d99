/*
 * A progress bar for a single file sync, driven by FileSyncer events. SyncStarting resets it and
 * shows a connecting message, QbConnectionObtained shows the file name, QueryComplete scales the
 * bar to the query counts, and SyncComplete fills it. Each handler first re-invokes itself on the
 * control's thread when needed. The caption changes only through base.Text, because the public
 * Text setter does nothing. Listeners are added in the constructor and removed in Dispose.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;
using DormeRa.SyncClient.Syncing;

namespace DormeRa.SyncClient.ProgressBar
{
    internal class WeltebexProgressBar : UltraProgressBar
    {
        /// <summary>
        /// Added to both Maximum and Value. With the 0 set by ClearBar, 10 of 40 queries gives
        /// Maximum 40 and Value 10.
        /// </summary>
        private int _fakeStepCount;

        public WeltebexProgressBar()
        {            
            HandleListeners(true);
        }

        protected override void OnParentChanged(EventArgs e)
        {
            if (InvokeRequired) 
            {
                Invoke(() => 
                OnParentChanged(e));
                return;
            }

            var parent = Parent;

            // Registers the bar with the parent's container, so the bar is disposed when that
            // container is.
            if(parent?.Container != null)
            {
                parent.Container.Add(this);
            }
            base.OnParentChanged(e);
        }

        private void HandleListeners(bool listen)
        {
            if (listen)
            {
                FileSyncer.SyncStarting += SyncStarting;
                FileSyncer.QbConnectionObtained += QbConnectionObtained;
                FileSyncer.QueryComplete += QueryComplete;
                FileSyncer.SyncComplete += SyncComplete;
            }
            else
            {
                FileSyncer.SyncStarting -= SyncStarting;
                FileSyncer.QbConnectionObtained -= QbConnectionObtained;
                FileSyncer.QueryComplete -= QueryComplete;
                FileSyncer.SyncComplete -= SyncComplete;
            }
             
        }

        public override string Text
        {
            get { 
                return base.Text;
            } 
            
            // Assignments from outside are ignored, so only this class sets the caption, through
            // base.Text.
            set { }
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
            // Resets the bar to 0 of 200 before any query count is known.
            ClearBar("Connecting to QuickBooks®");
        }

        private void QbConnectionObtained(SyncEventArgs args)
        {
            if (InvokeRequired)
            {
                Invoke(
                    () => QbConnectionObtained(args));
                return;
            }

            base.Text = "Syncing " + Path.GetFileNameWithoutExtension(args.FilePath);
        }

        private void QueryComplete( QueryCompleteEventArgs args )
        {
            if (InvokeRequired)
            {
                Invoke(
                    () => QueryComplete(args));
                return;
            }

            // Maximum is set before Value, so the value is compared with the new range rather than
            // the 200 placeholder.
            Maximum = args.TotalQueries + _fakeStepCount;
            Value = args.QueriesCompleted + _fakeStepCount;
        }

        private void SyncComplete( SyncEventArgs args )
        {
            if (InvokeRequired)
            {
                Invoke(
                    () => SyncComplete(args));
                return;
            }

            // Fills the bar whatever the last reported query count was.
            Value = Maximum;
            base.Text = "Completed " + Path.GetFileNameWithoutExtension(args.FilePath);
        }

        public void ClearBar()
        {
            ResetPercentSettings();
            _fakeStepCount = 0;
            Minimum = 0;
            // A placeholder range that stays until the first QueryComplete replaces it.
            Maximum = 200;
            Value = 0;
            Step = 0;
        }

        public void ClearBar( string message )
        {
            ClearBar();

            base.Text = message;
        }

        protected override void Dispose(bool disposing)
        {
            // The FileSyncer events are static, so without unsubscribing they would keep calling
            // into this disposed bar.
            HandleListeners(false);
            base.Dispose(disposing);
        }
    }
}
