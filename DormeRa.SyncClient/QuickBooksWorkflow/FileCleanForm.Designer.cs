namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    partial class FileCleanForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Infragistics.Win.Misc.UltraButton CleanFile;
        private Infragistics.Win.Misc.UltraButton RetainLink;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel KeepConnectionText;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel RemoveLinkText;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ultraFormattedLinkLabel1;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ultraFormattedLinkLabel2;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileCleanForm));
            this.CleanFile = new Infragistics.Win.Misc.UltraButton();
            this.RetainLink = new Infragistics.Win.Misc.UltraButton();
            this.KeepConnectionText = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.RemoveLinkText = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.ultraFormattedLinkLabel1 = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.ultraFormattedLinkLabel2 = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.SuspendLayout();
            // 
            // CleanFile
            // 
            this.CleanFile.Location = new System.Drawing.Point(394, 397);
            this.CleanFile.Name = "CleanFile";
            this.CleanFile.Size = new System.Drawing.Size(234, 48);
            this.CleanFile.TabIndex = 0;
            this.CleanFile.Text = "Remove Connection to Weltebex";
            this.CleanFile.Click += new System.EventHandler(this.CleanFile_Click);
            // 
            // RetainLink
            // 
            this.RetainLink.Location = new System.Drawing.Point(12, 401);
            this.RetainLink.Name = "RetainLink";
            this.RetainLink.Size = new System.Drawing.Size(234, 41);
            this.RetainLink.TabIndex = 1;
            this.RetainLink.Text = "Keep Connection to Weltebex";
            this.RetainLink.Click += new System.EventHandler(this.RetainLink_Click);
            // 
            // KeepConnectionText
            // 
            appearance1.TextHAlignAsString = "Left";
            this.KeepConnectionText.Appearance = appearance1;
            this.KeepConnectionText.Location = new System.Drawing.Point(12, 333);
            this.KeepConnectionText.Name = "KeepConnectionText";
            this.KeepConnectionText.Size = new System.Drawing.Size(234, 65);
            this.KeepConnectionText.TabIndex = 2;
            this.KeepConnectionText.TabStop = true;
            this.KeepConnectionText.Value = "Keep this connection because<hr/>This file is being linked by class<br/>This f" +
    "ile is being linked into another company";
            // 
            // RemoveLinkText
            // 
            appearance2.TextHAlignAsString = "Left";
            this.RemoveLinkText.Appearance = appearance2;
            this.RemoveLinkText.Location = new System.Drawing.Point(394, 333);
            this.RemoveLinkText.Name = "RemoveLinkText";
            this.RemoveLinkText.Size = new System.Drawing.Size(234, 65);
            this.RemoveLinkText.TabIndex = 3;
            this.RemoveLinkText.TabStop = true;
            this.RemoveLinkText.Value = "Remove this connection because<br/><hr/>This file was copied from another file bu" +
    "t is a new company";
            this.RemoveLinkText.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.RemoveLinkText_LinkClicked);
            // 
            // ultraFormattedLinkLabel1
            // 
            appearance3.TextHAlignAsString = "Left";
            this.ultraFormattedLinkLabel1.Appearance = appearance3;
            this.ultraFormattedLinkLabel1.Location = new System.Drawing.Point(12, 12);
            this.ultraFormattedLinkLabel1.Name = "ultraFormattedLinkLabel1";
            this.ultraFormattedLinkLabel1.Size = new System.Drawing.Size(616, 315);
            this.ultraFormattedLinkLabel1.TabIndex = 4;
            this.ultraFormattedLinkLabel1.TabStop = true;
            this.ultraFormattedLinkLabel1.Value = resources.GetString("ultraFormattedLinkLabel1.Value");
            // 
            // ultraFormattedLinkLabel2
            // 
            this.ultraFormattedLinkLabel2.AutoSize = true;
            this.ultraFormattedLinkLabel2.Location = new System.Drawing.Point(284, 179);
            this.ultraFormattedLinkLabel2.Name = "ultraFormattedLinkLabel2";
            this.ultraFormattedLinkLabel2.Size = new System.Drawing.Size(64, 26);
            this.ultraFormattedLinkLabel2.TabIndex = 5;
            this.ultraFormattedLinkLabel2.TabStop = true;
            this.ultraFormattedLinkLabel2.Value = "<p style=\"text-align:Center;\"><span style=\"font-weight:bold; font-size:16pt;\">- O" +
    "R -</span></p>";
            // 
            // FileCleanForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 458);
            this.Controls.Add(this.ultraFormattedLinkLabel2);
            this.Controls.Add(this.ultraFormattedLinkLabel1);
            this.Controls.Add(this.RemoveLinkText);
            this.Controls.Add(this.KeepConnectionText);
            this.Controls.Add(this.RetainLink);
            this.Controls.Add(this.CleanFile);
            this.Name = "FileCleanForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Previously Linked File";
            this.Load += new System.EventHandler(this.FileCleanForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
