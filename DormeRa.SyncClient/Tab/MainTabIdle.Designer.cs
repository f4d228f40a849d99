using DormeRa.SyncClient.ProgressBar;

namespace DormeRa.SyncClient.Tab
{
    partial class MainTabIdle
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainTabIdle));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            this.fixTableLayoutPanel2 = new FixTableLayoutPanel();
            this.ProcessText = new Infragistics.Win.Misc.UltraLabel();
            this.IconDisplay = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.SyncProgress = new WeltebexProgressBar();
            this.SyncStart = new Infragistics.Win.Misc.UltraButton();
            this.CurrentStepSync = new Infragistics.Win.Misc.UltraLabel();
            this.DetailsLink = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.SyncDetails = new Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor();
            this.fixTableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixTableLayoutPanel2
            // 
            this.fixTableLayoutPanel2.AutoSize = true;
            this.fixTableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.fixTableLayoutPanel2.ColumnCount = 3;
            this.fixTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.fixTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.fixTableLayoutPanel2.Controls.Add(this.ProcessText, 0, 0);
            this.fixTableLayoutPanel2.Controls.Add(this.IconDisplay, 0, 1);
            this.fixTableLayoutPanel2.Controls.Add(this.SyncProgress, 1, 2);
            this.fixTableLayoutPanel2.Controls.Add(this.SyncStart, 2, 2);
            this.fixTableLayoutPanel2.Controls.Add(this.CurrentStepSync, 1, 3);
            this.fixTableLayoutPanel2.Controls.Add(this.DetailsLink, 2, 3);
            this.fixTableLayoutPanel2.Controls.Add(this.ultraLabel1, 0, 4);
            this.fixTableLayoutPanel2.Controls.Add(this.SyncDetails, 0, 5);
            this.fixTableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel2.Name = "fixTableLayoutPanel2";
            this.fixTableLayoutPanel2.RowCount = 6;
            this.fixTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.fixTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
            this.fixTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.fixTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.fixTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.fixTableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel2.Size = new System.Drawing.Size(700, 460);
            this.fixTableLayoutPanel2.TabIndex = 24;
            // 
            // ProcessText
            // 
            appearance1.FontData.SizeInPoints = 10F;
            this.ProcessText.Appearance = appearance1;
            this.fixTableLayoutPanel2.SetColumnSpan(this.ProcessText, 3);
            this.ProcessText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ProcessText.Location = new System.Drawing.Point(3, 3);
            this.ProcessText.Name = "ProcessText";
            this.ProcessText.Size = new System.Drawing.Size(678, 24);
            this.ProcessText.TabIndex = 19;
            this.ProcessText.Text = "The sync client is waiting to sync. To begin syncing from the open file, click sync.";
            // 
            // IconDisplay
            // 
            this.IconDisplay.BackColor = System.Drawing.Color.Transparent;
            this.IconDisplay.BorderShadowColor = System.Drawing.Color.Empty;
            this.IconDisplay.Image = resources.GetObject("IconDisplay.Image");
            this.IconDisplay.Location = new System.Drawing.Point(3, 33);
            this.IconDisplay.Name = "IconDisplay";
            this.fixTableLayoutPanel2.SetRowSpan(this.IconDisplay, 3);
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
            // SyncStart
            // 
            appearance2.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.SyncStart.Appearance = appearance2;
            this.SyncStart.Location = new System.Drawing.Point(623, 71);
            this.SyncStart.Name = "SyncStart";
            this.SyncStart.Size = new System.Drawing.Size(74, 29);
            this.SyncStart.TabIndex = 1;
            this.SyncStart.Text = "Sync";
            this.SyncStart.Click += new System.EventHandler(this.SyncStart_Click);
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
            // ultraLabel1
            // 
            appearance4.FontData.SizeInPoints = 9F;
            this.ultraLabel1.Appearance = appearance4;
            this.fixTableLayoutPanel2.SetColumnSpan(this.ultraLabel1, 3);
            this.ultraLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraLabel1.Location = new System.Drawing.Point(3, 133);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(694, 42);
            this.ultraLabel1.TabIndex = 23;
            this.ultraLabel1.Text = resources.GetString("ultraLabel1.Text");
            // 
            // SyncDetails
            // 
            this.fixTableLayoutPanel2.SetColumnSpan(this.SyncDetails, 3);
            this.SyncDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyncDetails.Location = new System.Drawing.Point(3, 181);
            this.SyncDetails.Name = "SyncDetails";
            this.SyncDetails.Size = new System.Drawing.Size(694, 276);
            this.SyncDetails.TabIndex = 8;
            this.SyncDetails.Value = "";
            // 
            // MainTabIdle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(190, 240, 190);
            this.Controls.Add(this.fixTableLayoutPanel2);
            this.MinimumSize = new System.Drawing.Size(510, 250);
            this.Name = "MainTabIdle";
            this.Size = new System.Drawing.Size(700, 460);
            this.fixTableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Infragistics.Win.Misc.UltraButton SyncStart;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor SyncDetails;
        private WeltebexProgressBar SyncProgress;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel DetailsLink;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox IconDisplay;
        private Infragistics.Win.Misc.UltraLabel ProcessText;
        private Infragistics.Win.Misc.UltraLabel CurrentStepSync;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private FixTableLayoutPanel fixTableLayoutPanel2;
    }
}
