/*
 * A WinForms panel shown after a failed sync, with an error banner, an icon, a location label,
 * Review and Cancel buttons, a status line and a log editor that starts hidden. Clicking Review or
 * the details link toggles the log through HandleDetails, which takes its cue from the log's
 * current visibility. Cancel raises ExitClicked after switching to the UI thread. Other threads
 * can clear, replace or append log text; each of these calls switches to the UI thread with Invoke
 * before it touches the editor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Infragistics.Win;
using DormeRa.SyncClient.ResizableControls;

namespace DormeRa.SyncClient.Tab
{
    public class MainTabError : WeltebexUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Holds the sync log text. Its Visible flag is the only state the show/hide toggle reads,
        /// so changing visibility anywhere else also changes what the next toggle click does.
        /// </summary>
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor SyncDetails;
        private Infragistics.Win.Misc.UltraLabel CurrentQueryDisplay;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel DetailsLink;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox IconDisplay;
        private Infragistics.Win.Misc.UltraLabel ProcessText;
        private Infragistics.Win.Misc.UltraLabel CurrentStepSync;
        private Infragistics.Win.Misc.UltraButton ReviewError;
        private Infragistics.Win.Misc.UltraButton ExitButton;
        private FixTableLayoutPanel fixTableLayoutPanel1;

        public delegate void SubmitHandler();
        public delegate void ExitHandler();
        /// <summary>
        /// Submit and Exit move to the UI thread before raising these, so handlers can touch
        /// controls directly; a background caller waits until every handler has returned.
        /// </summary>
        public event SubmitHandler SubmitClicked;
        public event ExitHandler ExitClicked;

        public MainTabError()
        {
            InitializeComponent();
            // This must follow InitializeComponent so both controls exist. The panel always starts
            // with the log hidden.
            HandleDetails(true);
        }

        private void Submit()
        {
            // Invoke blocks the caller until SubmitClicked has run on the UI thread. With no
            // subscribers nothing happens.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.Submit));
            }
            else if (SubmitClicked != null)
            {
                SubmitClicked();
            }
        }

        private void Exit()
        {
            // Invoke blocks the caller until ExitClicked has run on the UI thread. With no
            // subscribers nothing happens.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.Exit));
            }
            else if (ExitClicked != null)
            {
                ExitClicked();
            }
        }

        private void DetailsLink_Click(object sender, EventArgs e)
        {
            // Passing the current visibility makes this a toggle. A visible log gives true and
            // collapses; a hidden one gives false and expands.
            HandleDetails(SyncDetails.Visible);
        }

        /// <summary>
        /// True means collapsed: the link offers "Show Details" and the log is hidden. False shows
        /// the log and offers "Hide Details".
        /// </summary>
        private void HandleDetails(bool defaultState)
        {
			DetailsLink.Text = defaultState ? "Show Details" : "Hide Details";
            SyncDetails.Visible = !defaultState;
        }

        private void SubmitError_Click(object sender, EventArgs e)
        {
            Submit();
        }

        private void ReviewError_Click(object sender, EventArgs e)
        {
            // Review shares the link's toggle, so clicking Review a second time hides the log
            // again.
            DetailsLink_Click(null, null);
        }

        /// <summary>
        /// Wired in InitializeComponent to the button labelled "Cancel", so Cancel raises
        /// ExitClicked.
        /// </summary>
        private void ExitButton_Click(object sender, EventArgs e)
        {
            Exit();
        }

        /// <summary>
        /// Clearing leaves the log's visibility and caret unchanged and does not scroll, unlike
        /// SetSyncDetails and UpdateSyncDetails.
        /// </summary>
        public void ClearSyncDetails()
        {
            if (this.InvokeRequired)
            {
                // The else branch keeps the calling thread from also clearing the text after
                // Invoke returns.
                this.Invoke(new Action(this.ClearSyncDetails));
            }
            else if (SyncDetails != null)
            {
                SyncDetails.Text = "";
            }
        }

        public void SetSyncDetails(string details)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => { this.SetSyncDetails(details); }));
                // Without this return, the body would also run on the calling thread after the UI
                // thread has already applied it.
                return;
            }
            if (SyncDetails != null)
            {
                // This replaces the whole log, while UpdateSyncDetails appends. Either way the
                // text ends with a newline.
                SyncDetails.Text = details + Environment.NewLine;
            }
            ScrollDetailsToEnd();
        }

        /// <summary>
        /// Appends one line. If the log holds "a" plus a newline, adding "b" leaves "a", a newline,
        /// "b" and a newline, so each call adds exactly one line.
        /// </summary>
        public void UpdateSyncDetails(string lineToAdd)
        {
            if (this.InvokeRequired)
            {
                // The lambda captures lineToAdd, so the UI thread appends the same string the
                // caller passed.
                this.Invoke(new Action(() => { this.UpdateSyncDetails(lineToAdd); }));
            }
            else
            {
                if (SyncDetails != null)
                {
                    SyncDetails.Text += lineToAdd + Environment.NewLine;
                }

                ScrollDetailsToEnd();
            }
        }
        /// <summary>
        /// Every caller reaches this on the UI thread, after the text has changed, so the caret
        /// move sees the new end.
        /// </summary>
        private void ScrollDetailsToEnd()
        {
            // The caret only moves to the end in edit mode; otherwise the view stays where it is.
            if (SyncDetails.IsInEditMode)
                SyncDetails.PerformAction(Infragistics.Win.FormattedLinkLabel.FormattedLinkEditorAction.MoveEnd, false, false);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainTabError));
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
			this.fixTableLayoutPanel1 = new FixTableLayoutPanel();
			this.ProcessText = new Infragistics.Win.Misc.UltraLabel();
			this.IconDisplay = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.CurrentQueryDisplay = new Infragistics.Win.Misc.UltraLabel();
			this.ReviewError = new Infragistics.Win.Misc.UltraButton();
			this.ExitButton = new Infragistics.Win.Misc.UltraButton();
			this.CurrentStepSync = new Infragistics.Win.Misc.UltraLabel();
			this.DetailsLink = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
			this.SyncDetails = new Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor();
			this.fixTableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// fixTableLayoutPanel1
			// 
			this.fixTableLayoutPanel1.AutoSize = true;
			this.fixTableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.fixTableLayoutPanel1.ColumnCount = 5;
			this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
			this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
			this.fixTableLayoutPanel1.Controls.Add(this.ProcessText, 0, 0);
			this.fixTableLayoutPanel1.Controls.Add(this.IconDisplay, 0, 1);
			this.fixTableLayoutPanel1.Controls.Add(this.CurrentQueryDisplay, 1, 1);
			this.fixTableLayoutPanel1.Controls.Add(this.ReviewError, 1, 2);
			this.fixTableLayoutPanel1.Controls.Add(this.ExitButton, 2, 2);
			this.fixTableLayoutPanel1.Controls.Add(this.CurrentStepSync, 1, 3);
			this.fixTableLayoutPanel1.Controls.Add(this.DetailsLink, 4, 3);
			this.fixTableLayoutPanel1.Controls.Add(this.SyncDetails, 0, 4);
			this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
			this.fixTableLayoutPanel1.RowCount = 5;
			this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
			this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.fixTableLayoutPanel1.Size = new System.Drawing.Size(700, 460);
			this.fixTableLayoutPanel1.TabIndex = 24;
			// 
			// ProcessText
			// 
			appearance1.FontData.SizeInPoints = 10F;
			this.ProcessText.Appearance = appearance1;
			this.fixTableLayoutPanel1.SetColumnSpan(this.ProcessText, 5);
			this.ProcessText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ProcessText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.ProcessText.Location = new System.Drawing.Point(3, 3);
			this.ProcessText.Name = "ProcessText";
			this.ProcessText.Size = new System.Drawing.Size(694, 34);
			this.ProcessText.TabIndex = 19;
			this.ProcessText.Text = "The sync client has encountered a critical error. Your data was not synced succes" +
    "sfully. Click Review to see the error.";
			// 
			// IconDisplay
			// 
			this.IconDisplay.BackColor = System.Drawing.Color.FromArgb(230, 152, 152);
			this.IconDisplay.BorderShadowColor = System.Drawing.Color.Black;
			this.IconDisplay.Image = ((object)(resources.GetObject("IconDisplay.Image")));
			this.IconDisplay.Location = new System.Drawing.Point(3, 43);
			this.IconDisplay.Name = "IconDisplay";
			this.fixTableLayoutPanel1.SetRowSpan(this.IconDisplay, 3);
			this.IconDisplay.Size = new System.Drawing.Size(82, 85);
			this.IconDisplay.TabIndex = 18;
			// 
			// CurrentQueryDisplay
			// 
			appearance10.BackColor = System.Drawing.Color.Transparent;
			appearance10.BackColor2 = System.Drawing.Color.FromArgb(230, 120, 120);
			appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.CurrentQueryDisplay.Appearance = appearance10;
			this.fixTableLayoutPanel1.SetColumnSpan(this.CurrentQueryDisplay, 3);
			this.CurrentQueryDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CurrentQueryDisplay.ImageTransparentColor = System.Drawing.Color.Empty;
			this.CurrentQueryDisplay.Location = new System.Drawing.Point(93, 43);
			this.CurrentQueryDisplay.Name = "CurrentQueryDisplay";
			this.CurrentQueryDisplay.Padding = new System.Drawing.Size(0, 5);
			this.CurrentQueryDisplay.Size = new System.Drawing.Size(514, 32);
			this.CurrentQueryDisplay.TabIndex = 5;
			this.CurrentQueryDisplay.Text = "Location: ";
			// 
			// ReviewError
			// 
			appearance16.FontData.SizeInPoints = 10F;
			this.ReviewError.Appearance = appearance16;
			this.ReviewError.Location = new System.Drawing.Point(93, 81);
			this.ReviewError.Name = "ReviewError";
			this.ReviewError.Size = new System.Drawing.Size(74, 29);
			this.ReviewError.TabIndex = 1;
			this.ReviewError.Text = "Review";
			this.ReviewError.Click += new System.EventHandler(this.ReviewError_Click);
			// 
			// ExitButton
			// 
			appearance20.FontData.SizeInPoints = 10F;
			this.ExitButton.Appearance = appearance20;
			this.ExitButton.Location = new System.Drawing.Point(173, 81);
			this.ExitButton.Name = "ExitButton";
			this.ExitButton.Size = new System.Drawing.Size(74, 29);
			this.ExitButton.TabIndex = 24;
			this.ExitButton.Text = "Cancel";
			this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
			// 
			// CurrentStepSync
			// 
			this.fixTableLayoutPanel1.SetColumnSpan(this.CurrentStepSync, 3);
			this.CurrentStepSync.Dock = System.Windows.Forms.DockStyle.Fill;
			this.CurrentStepSync.Location = new System.Drawing.Point(93, 116);
			this.CurrentStepSync.Name = "CurrentStepSync";
			this.CurrentStepSync.Size = new System.Drawing.Size(514, 21);
			this.CurrentStepSync.TabIndex = 21;
			this.CurrentStepSync.Text = "Error: Unable to complete sync";
			// 
			// DetailsLink
			// 
			appearance24.FontData.SizeInPoints = 9F;
			appearance24.FontData.UnderlineAsString = "True";
			appearance24.ForeColor = System.Drawing.Color.Blue;
			this.DetailsLink.Appearance = appearance24;
			this.DetailsLink.Location = new System.Drawing.Point(613, 116);
			this.DetailsLink.Name = "DetailsLink";
			this.DetailsLink.Size = new System.Drawing.Size(84, 21);
			this.DetailsLink.TabIndex = 17;
			this.DetailsLink.TabStop = true;
			this.DetailsLink.Value = "Show Details";
			this.DetailsLink.Click += new System.EventHandler(this.DetailsLink_Click);
			// 
			// SyncDetails
			// 
			this.fixTableLayoutPanel1.SetColumnSpan(this.SyncDetails, 5);
			this.SyncDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SyncDetails.Location = new System.Drawing.Point(3, 143);
			this.SyncDetails.Name = "SyncDetails";
			this.SyncDetails.Size = new System.Drawing.Size(694, 314);
			this.SyncDetails.TabIndex = 8;
			this.SyncDetails.Value = "";
			// 
			// MainTabError
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(230, 152, 152);
			this.Controls.Add(this.fixTableLayoutPanel1);
			this.MinimumSize = new System.Drawing.Size(510, 250);
			this.Name = "MainTabError";
			this.Size = new System.Drawing.Size(700, 460);
			this.fixTableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion		
	}
}
