using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using DormeRa.SyncClient.ProgressBar;
using DormeRa.SyncClient.ResizableControls;

namespace DormeRa.SyncClient.Tab
{
    public class MainTab : WeltebexUserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor SyncDetails;
        private WeltebexProgressBar SyncProgress;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel DetailsLink;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox IconDisplay;
        private Infragistics.Win.Misc.UltraLabel ProcessText;
        private Infragistics.Win.Misc.UltraLabel CurrentStepSync;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private FixTableLayoutPanel fixTableLayoutPanel1;
   

        public MainTab()
        {
            InitializeComponent();
            HandleDetails(true);
        }

        private void DetailsLink_Click(object sender, EventArgs e)
        {
            HandleDetails(SyncDetails.Visible);
        }

        private void HandleDetails(bool defaultState)
        {
			DetailsLink.Text = defaultState ? "Show Details" : "Hide Details";
            SyncDetails.Visible = !defaultState;
        }

        public void ClearSyncDetails()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(this.ClearSyncDetails));
            }
            else
            {
                if (SyncDetails != null)
                {
                    SyncDetails.Text = "";
                }
            }
        }

        public void UpdateSyncDetails(string lineToAdd)
        {
            if (this.InvokeRequired)
            {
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
        private void ScrollDetailsToEnd()
        {
            if (SyncDetails.IsInEditMode)
                SyncDetails.PerformAction(Infragistics.Win.FormattedLinkLabel.FormattedLinkEditorAction.MoveEnd, false, false);
        }

        public void ClearProgressBar(string message = "")
        {
            SyncProgress.ClearBar(message);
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainTab));
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			this.fixTableLayoutPanel1 = new FixTableLayoutPanel();
			this.ProcessText = new Infragistics.Win.Misc.UltraLabel();
			this.IconDisplay = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.SyncProgress = new DormeRa.SyncClient.ProgressBar.WeltebexProgressBar();
			this.CurrentStepSync = new Infragistics.Win.Misc.UltraLabel();
			this.DetailsLink = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.SyncDetails = new Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor();
			this.fixTableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// fixTableLayoutPanel1
			// 
			this.fixTableLayoutPanel1.AutoSize = true;
			this.fixTableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.fixTableLayoutPanel1.ColumnCount = 3;
			this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
			this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.fixTableLayoutPanel1.Controls.Add(this.ProcessText, 0, 0);
			this.fixTableLayoutPanel1.Controls.Add(this.IconDisplay, 0, 1);
			this.fixTableLayoutPanel1.Controls.Add(this.SyncProgress, 1, 2);
			this.fixTableLayoutPanel1.Controls.Add(this.CurrentStepSync, 1, 3);
			this.fixTableLayoutPanel1.Controls.Add(this.DetailsLink, 2, 3);
			this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel1, 0, 4);
			this.fixTableLayoutPanel1.Controls.Add(this.SyncDetails, 0, 5);
			this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
			this.fixTableLayoutPanel1.RowCount = 6;
			this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
			this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
			this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
			this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
			this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.fixTableLayoutPanel1.Size = new System.Drawing.Size(700, 460);
			this.fixTableLayoutPanel1.TabIndex = 24;
			// 
			// ProcessText
			// 
			appearance1.FontData.SizeInPoints = 10F;
			this.ProcessText.Appearance = appearance1;
			this.fixTableLayoutPanel1.SetColumnSpan(this.ProcessText, 3);
			this.ProcessText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.ProcessText.Location = new System.Drawing.Point(3, 3);
			this.ProcessText.Name = "ProcessText";
			this.ProcessText.Size = new System.Drawing.Size(678, 24);
			this.ProcessText.TabIndex = 19;
			this.ProcessText.Text = "The sync client is currently syncing the open file.";
			// 
			// IconDisplay
			// 
			this.IconDisplay.BackColor = System.Drawing.Color.FromArgb(142, 192, 255);
			this.IconDisplay.BorderShadowColor = System.Drawing.Color.Black;
			this.IconDisplay.Image = ((object)(resources.GetObject("IconDisplay.Image")));
			this.IconDisplay.Location = new System.Drawing.Point(3, 33);
			this.IconDisplay.Name = "IconDisplay";
			this.fixTableLayoutPanel1.SetRowSpan(this.IconDisplay, 3);
			this.IconDisplay.Size = new System.Drawing.Size(82, 85);
			this.IconDisplay.TabIndex = 18;
			// 
			// SyncProgress
			// 
			this.SyncProgress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SyncProgress.Location = new System.Drawing.Point(93, 71);
			this.SyncProgress.Name = "SyncProgress";
			this.SyncProgress.Size = new System.Drawing.Size(524, 29);
			this.SyncProgress.TabIndex = 6;
			// 
			// CurrentStepSync
			// 
			this.CurrentStepSync.Location = new System.Drawing.Point(93, 106);
			this.CurrentStepSync.Name = "CurrentStepSync";
			this.CurrentStepSync.Size = new System.Drawing.Size(492, 20);
			this.CurrentStepSync.TabIndex = 21;
			this.CurrentStepSync.Text = "Idle";
			// 
			// DetailsLink
			// 
			appearance13.FontData.SizeInPoints = 9F;
			appearance13.FontData.UnderlineAsString = "True";
			appearance13.ForeColor = System.Drawing.Color.Blue;
			this.DetailsLink.Appearance = appearance13;
			this.DetailsLink.Location = new System.Drawing.Point(623, 106);
			this.DetailsLink.Name = "DetailsLink";
			this.DetailsLink.Size = new System.Drawing.Size(74, 21);
			this.DetailsLink.TabIndex = 17;
			this.DetailsLink.TabStop = true;
			this.DetailsLink.Value = "Show Details";
			this.DetailsLink.Click += new System.EventHandler(this.DetailsLink_Click);
			// 
			// ultraLabel1
			// 
			appearance11.FontData.SizeInPoints = 9F;
			this.ultraLabel1.Appearance = appearance11;
			this.fixTableLayoutPanel1.SetColumnSpan(this.ultraLabel1, 3);
			this.ultraLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraLabel1.Location = new System.Drawing.Point(3, 133);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(694, 42);
			this.ultraLabel1.TabIndex = 23;
			this.ultraLabel1.Text = resources.GetString("ultraLabel1.Text");
			// 
			// SyncDetails
			// 
			this.fixTableLayoutPanel1.SetColumnSpan(this.SyncDetails, 3);
			this.SyncDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SyncDetails.Location = new System.Drawing.Point(3, 181);
			this.SyncDetails.Name = "SyncDetails";
			this.SyncDetails.Size = new System.Drawing.Size(694, 276);
			this.SyncDetails.TabIndex = 8;
			this.SyncDetails.Value = "";
			// 
			// MainTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(142, 192, 255);
			this.Controls.Add(this.fixTableLayoutPanel1);
			this.MinimumSize = new System.Drawing.Size(510, 250);
			this.Name = "MainTab";
			this.Size = new System.Drawing.Size(700, 460);
			this.fixTableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
    }
}
