namespace DormeRa.SyncClient.Tab
{
    partial class MainTabWarning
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainTabWarning));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.fixTableLayoutPanel1 = new FixTableLayoutPanel();
            this.ProcessText = new Infragistics.Win.Misc.UltraLabel();
            this.IconDisplay = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
            this.CurrentQueryDisplay = new Infragistics.Win.Misc.UltraLabel();
            this.LinkButton = new Infragistics.Win.Misc.UltraButton();
            this.CancelButton = new Infragistics.Win.Misc.UltraButton();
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
            this.fixTableLayoutPanel1.Controls.Add(this.LinkButton, 1, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.CancelButton, 2, 2);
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
            this.ProcessText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ProcessText, 5);
            this.ProcessText.Location = new System.Drawing.Point(3, 3);
            this.ProcessText.Name = "ProcessText";
            this.ProcessText.Size = new System.Drawing.Size(627, 33);
            this.ProcessText.TabIndex = 19;
            this.ProcessText.Text = "The sync client has encounted an error syncing the open file. You will need to pick the location to link. Click Link File to fix it.";
            this.ProcessText.Click += new System.EventHandler(this.ProcessText_Click);
            // 
            // IconDisplay
            // 
            this.IconDisplay.BackColor = System.Drawing.Color.FromArgb(255, 204, 172);
            this.IconDisplay.BorderShadowColor = System.Drawing.Color.Black;
            this.IconDisplay.Image = resources.GetObject("IconDisplay.Image");
            this.IconDisplay.Location = new System.Drawing.Point(3, 43);
            this.IconDisplay.Name = "IconDisplay";
            this.fixTableLayoutPanel1.SetRowSpan(this.IconDisplay, 3);
            this.IconDisplay.Size = new System.Drawing.Size(82, 85);
            this.IconDisplay.TabIndex = 18;
            // 
            // CurrentQueryDisplay
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(255, 184, 132);
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            this.CurrentQueryDisplay.Appearance = appearance2;
            this.fixTableLayoutPanel1.SetColumnSpan(this.CurrentQueryDisplay, 3);
            this.CurrentQueryDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CurrentQueryDisplay.ImageTransparentColor = System.Drawing.Color.Empty;
            this.CurrentQueryDisplay.Location = new System.Drawing.Point(93, 43);
            this.CurrentQueryDisplay.Name = "CurrentQueryDisplay";
            this.CurrentQueryDisplay.Padding = new System.Drawing.Size(0, 5);
            this.CurrentQueryDisplay.Size = new System.Drawing.Size(514, 32);
            this.CurrentQueryDisplay.TabIndex = 5;
            this.CurrentQueryDisplay.Text = "Location: Unknown";
            // 
            // LinkButton
            // 
            appearance3.FontData.SizeInPoints = 10F;
            this.LinkButton.Appearance = appearance3;
            this.LinkButton.Location = new System.Drawing.Point(93, 81);
            this.LinkButton.Name = "LinkButton";
            this.LinkButton.Size = new System.Drawing.Size(74, 29);
            this.LinkButton.TabIndex = 1;
            this.LinkButton.Text = "Link File";
            this.LinkButton.Click += new System.EventHandler(this.LinkFileButton_Click);
            // 
            // CancelButton
            // 
            appearance4.FontData.SizeInPoints = 10F;
            this.CancelButton.Appearance = appearance4;
            this.CancelButton.Location = new System.Drawing.Point(173, 81);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(74, 29);
            this.CancelButton.TabIndex = 3;
            this.CancelButton.Text = "Cancel";
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // CurrentStepSync
            // 
            this.fixTableLayoutPanel1.SetColumnSpan(this.CurrentStepSync, 3);
            this.CurrentStepSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CurrentStepSync.Location = new System.Drawing.Point(93, 116);
            this.CurrentStepSync.Name = "CurrentStepSync";
            this.CurrentStepSync.Size = new System.Drawing.Size(514, 21);
            this.CurrentStepSync.TabIndex = 21;
            this.CurrentStepSync.Text = "Unable to connect to file.";
            // 
            // DetailsLink
            // 
            appearance5.FontData.SizeInPoints = 9F;
            appearance5.FontData.UnderlineAsString = "True";
            appearance5.ForeColor = System.Drawing.Color.Blue;
            this.DetailsLink.Appearance = appearance5;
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
            // MainTabWarning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(255, 204, 172);
            this.Controls.Add(this.fixTableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(510, 250);
            this.Name = "MainTabWarning";
            this.Size = new System.Drawing.Size(700, 460);
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Infragistics.Win.FormattedLinkLabel.UltraFormattedTextEditor SyncDetails;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel DetailsLink;
        private Infragistics.Win.UltraWinEditors.UltraPictureBox IconDisplay;
        private Infragistics.Win.Misc.UltraLabel ProcessText;
        private Infragistics.Win.Misc.UltraLabel CurrentStepSync;
        private Infragistics.Win.Misc.UltraLabel CurrentQueryDisplay;
        private Infragistics.Win.Misc.UltraButton LinkButton;
        private Infragistics.Win.Misc.UltraButton CancelButton;
        private FixTableLayoutPanel fixTableLayoutPanel1;
    }
}
