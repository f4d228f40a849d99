/*
 * Shows a warning panel for a file that failed to sync. It raises LinkFileClicked or CancelClicked
 * when the matching button is clicked, and holds a details box that can be shown or hidden and
 * that callers fill through ClearSyncDetails, SetSyncDetails and UpdateSyncDetails. Each of these
 * methods, and the private methods that raise the events, first checks InvokeRequired. When it is
 * true, the method passes a call to itself to ControlExtensions.Invoke and returns, doing no work
 * on the calling thread.
 */
using System;
using System.Windows.Forms;

namespace DormeRa.SyncClient.Tab
{
    public partial class MainTabWarning : ResizableControls.WeltebexUserControl
    {
        public delegate void LinkFileHandler();
        public event LinkFileHandler LinkFileClicked;

        public delegate void CancelHandler();
        public event CancelHandler CancelClicked;

        public MainTabWarning()
        {
            InitializeComponent();
            // Passing true hides the details box and labels the link "Show Details", so the panel
            // opens collapsed.
            HandleDetails(true);
        }
        
        private void LinkFile()
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(LinkFile));
                return;
            }

            // Copying the event to a local before the null check means a subscriber removed
            // between the check and the call cannot cause a call on null.
            LinkFileHandler eventHandler = LinkFileClicked;
            if (eventHandler != null) eventHandler();
        }
        private void Cancel()
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(Cancel));
                return;
            }

            CancelHandler eventHandler = CancelClicked;
            if (eventHandler != null) eventHandler();
        }

        private void DetailsLink_Click(object sender, EventArgs e)
        {
            // Passing the current visibility toggles it: when the box is visible (true), it is
            // hidden and the link reads "Show Details"; when it is hidden, it is shown and the
            // link reads "Hide Details".
            HandleDetails(SyncDetails.Visible);
        }

        private void HandleDetails(bool defaultState)
        {
            DetailsLink.Text = defaultState ? "Show Details" : "Hide Details";
            SyncDetails.Visible = !defaultState;
        }

        private void LinkFileButton_Click(object sender, EventArgs e)
        {
            LinkFile();
        }

        private void ReviewButton_Click(object sender, EventArgs e)
        {
            // Passing nulls works because DetailsLink_Click reads neither argument.
            DetailsLink_Click(null, null);
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        public void ClearSyncDetails()
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(ClearSyncDetails));
                return;
            }

            if (SyncDetails != null)
            {
                SyncDetails.Text = "";
            }
        }

        public void SetSyncDetails(string details)
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(() =>
                {
                    SetSyncDetails(details);
                }));
                return;
            }

            if (SyncDetails != null)
            {
                // Replaces any earlier text, unlike UpdateSyncDetails, which appends.
                SyncDetails.Text = details + Environment.NewLine;
            }
            ScrollDetailsToEnd();
        }

        //Anytime we will a record to sync information
        //Ex. SyncDetails.Text += recordBeingSynced;
        public void UpdateSyncDetails(string lineToAdd)
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, new Action(() =>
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

        private void ScrollDetailsToEnd()
        {
            // Scrolling is only requested while the editor is in edit mode; otherwise the view is
            // left where it is.
            if (SyncDetails.IsInEditMode)
            {
                SyncDetails.PerformAction(Infragistics.Win.FormattedLinkLabel.FormattedLinkEditorAction.ScrollToEnd, false, false);
            }
        }

        private void ProcessText_Click(object sender, EventArgs e)
        {

        }
    }
}
