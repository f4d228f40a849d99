using DormeRa.SyncClient.ProgressBar;

namespace DormeRa.SyncClient.Tab
{
    partial class MainTabBulkSync
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainTabBulkSync));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.fixTableLayoutPanel1 = new FixTableLayoutPanel();
            this.ProcessText = new Infragistics.Win.Misc.UltraLabel();
            this.IconDisplay = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.CurrentQueryDisplay = new Infragistics.Win.Misc.UltraLabel();
            this.BulkSyncProgress = new WeltebexBulkProgressBar();
            this.SyncProgress = new WeltebexProgressBar();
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
            this.fixTableLayoutPanel1.ColumnCount = 3;
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.fixTableLayoutPanel1.Controls.Add(this.ProcessText, 0, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.IconDisplay, 0, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.CurrentQueryDisplay, 1, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.BulkSyncProgress, 1, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.SyncProgress, 1, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.CurrentStepSync, 1, 4);
            this.fixTableLayoutPanel1.Controls.Add(this.DetailsLink, 2, 4);
            this.fixTableLayoutPanel1.Controls.Add(this.SyncDetails, 0, 5);
            this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
            this.fixTableLayoutPanel1.RowCount = 6;
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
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
            this.ProcessText.Text = "The sync client is currently syncing multiple files. Please do not open Quickbooks® until the sync finishes.";
            // 
            // IconDisplay
            // 
            this.IconDisplay.BackColor = System.Drawing.Color.FromArgb(142, 192, 255);
            this.IconDisplay.BorderShadowColor = System.Drawing.Color.Black;
            this.IconDisplay.Image = resources.GetObject("IconDisplay.Image");
            this.IconDisplay.Location = new System.Drawing.Point(3, 33);
            this.IconDisplay.Name = "IconDisplay";
            this.fixTableLayoutPanel1.SetRowSpan(this.IconDisplay, 4);
            this.IconDisplay.Size = new System.Drawing.Size(82, 85);
            this.IconDisplay.TabIndex = 18;
            // 
            // CurrentQueryDisplay
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(160, 215, 245);
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.CurrentQueryDisplay.Appearance = appearance2;
            this.CurrentQueryDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CurrentQueryDisplay.ImageTransparentColor = System.Drawing.Color.Empty;
            this.CurrentQueryDisplay.Location = new System.Drawing.Point(93, 33);
            this.CurrentQueryDisplay.Name = "CurrentQueryDisplay";
            this.CurrentQueryDisplay.Padding = new System.Drawing.Size(0, 5);
            this.CurrentQueryDisplay.Size = new System.Drawing.Size(524, 27);
            this.CurrentQueryDisplay.TabIndex = 5;
            // 
            // BulkSyncProgress
            // 
            this.BulkSyncProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BulkSyncProgress.Location = new System.Drawing.Point(93, 66);
            this.BulkSyncProgress.Name = "BulkSyncProgress";
            this.BulkSyncProgress.Size = new System.Drawing.Size(524, 14);
            this.BulkSyncProgress.TabIndex = 7;
            this.BulkSyncProgress.Visible = false;
            // 
            // SyncProgress
            // 
            this.SyncProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyncProgress.Location = new System.Drawing.Point(93, 86);
            this.SyncProgress.Name = "SyncProgress";
            this.SyncProgress.Size = new System.Drawing.Size(524, 14);
            this.SyncProgress.TabIndex = 6;
            // 
            // CurrentStepSync
            // 
            this.CurrentStepSync.Location = new System.Drawing.Point(93, 106);
            this.CurrentStepSync.Name = "CurrentStepSync";
            this.CurrentStepSync.Size = new System.Drawing.Size(492, 20);
            this.CurrentStepSync.TabIndex = 21;
            this.CurrentStepSync.Text = "Current Sync Process";
            // 
            // DetailsLink
            // 
            appearance3.FontData.SizeInPoints = 9F;
            appearance3.FontData.UnderlineAsString = "True";
            appearance3.ForeColor = System.Drawing.Color.Blue;
            this.DetailsLink.Appearance = appearance3;
            this.DetailsLink.Location = new System.Drawing.Point(623, 106);
            this.DetailsLink.Name = "DetailsLink";
            this.DetailsLink.Size = new System.Drawing.Size(74, 21);
            this.DetailsLink.TabIndex = 17;
            this.DetailsLink.TabStop = true;
            this.DetailsLink.Value = "Show Details";
            this.DetailsLink.Click += new System.EventHandler(this.DetailsLink_Click);
            // 
            // SyncDetails
            // 
            this.fixTableLayoutPanel1.SetColumnSpan(this.SyncDetails, 3);
            this.SyncDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyncDetails.Location = new System.Drawing.Point(3, 133);
            this.SyncDetails.Name = "SyncDetails";
            this.SyncDetails.Size = new System.Drawing.Size(694, 324);
            this.SyncDetails.TabIndex = 8;
            this.SyncDetails.Value = "";
            // 
            // MainTabBulkSync
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(142, 192, 255);
            this.Controls.Add(this.fixTableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(510, 250);
            this.Name = "MainTabBulkSync";
            this.Size = new System.Drawing.Size(700, 460);
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor SyncDetails;
        private WeltebexProgressBar SyncProgress;
        private WeltebexBulkProgressBar BulkSyncProgress;
        private Infragistics.Win.Misc.UltraLabel CurrentQueryDisplay;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel DetailsLink;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox IconDisplay;
        private Infragistics.Win.Misc.UltraLabel ProcessText;
        private Infragistics.Win.Misc.UltraLabel CurrentStepSync;
        private FixTableLayoutPanel fixTableLayoutPanel1;
    }
}
