/*
 * Shows progress of a sync that runs over several files. The designer lays out a bar for the
 * current file, a hidden bulk bar and a details editor. Callers on any thread can add or clear
 * detail lines, and those calls are re-run through ControlExtensions.Invoke when made off the
 * control's thread. ClearProgressBars resets both bars between runs.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;
using DormeRa.SyncClient.ProgressBar;

namespace DormeRa.SyncClient.Tab
{
    public partial class MainTabBulkSync : ResizableControls.WeltebexUserControl
    {
        public MainTabBulkSync()
        {
            InitializeComponent();
            // Passing true starts with the details editor hidden and the link reading Show
            // Details.
            HandleDetails(true);
        }

        private void DetailsLink_Click(object sender, EventArgs e)
        {
            // Passing the editor's current visibility toggles it: a visible editor gives true,
            // which hides it.
            HandleDetails(SyncDetails.Visible);
        }
    
        private void HandleDetails(bool defaultState)
        {
            DetailsLink.Text = defaultState ? "Show Details" : "Hide Details";
            SyncDetails.Visible = !defaultState;
        }
        public void UpdateSyncDetails(string lineToAdd)
        {
            // InvokeRequired is true off the thread that created the handle, so the call re-enters
            // itself there and returns.
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, (Action) (() =>
                 {
                     UpdateSyncDetails(lineToAdd);
                 }));
                return;
            }
            if (SyncDetails != null)
            {
                SyncDetails.Text += lineToAdd + Environment.NewLine;
            }
            ScrollDetailsToEnd();
        }

        public void ClearSyncDetails()
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, (Action) (ClearSyncDetails));
                return;
            }
            if (SyncDetails != null) SyncDetails.Text = "";
        }

        public void ClearProgressBars(string message = "")
        {
            SyncProgress.ClearBar(message);
            BulkSyncProgress.ClearBar();
        }

        private void ScrollDetailsToEnd()
        {
            // The caret is moved to the end only while the editor is in edit mode; otherwise the
            // view is left where it is.
            if (SyncDetails.IsInEditMode)
            {
                SyncDetails.PerformAction(FormattedLinkEditorAction.DocumentEnd, false, false);
            }
        }
    }
}
