namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    partial class OverwriteClassWClassWarning
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private FixTableLayoutPanel fixTableLayoutPanel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel WarningText;
        private Infragistics.Win.Misc.UltraButton Cancel;
        private Infragistics.Win.Misc.UltraButton ResetLinks;


        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OverwriteClassWClassWarning));
            this.fixTableLayoutPanel1 = new FixTableLayoutPanel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.WarningText = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.Cancel = new Infragistics.Win.Misc.UltraButton();
            this.ResetLinks = new Infragistics.Win.Misc.UltraButton();
            this.fixTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixTableLayoutPanel1
            // 
            this.fixTableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.fixTableLayoutPanel1.ColumnCount = 3;
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.01698F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.43803F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11.54499F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel1, 0, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.WarningText, 1, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.Cancel, 1, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.ResetLinks, 1, 3);
            this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
            this.fixTableLayoutPanel1.RowCount = 4;
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 68.67924F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 31.32076F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 111F));
            this.fixTableLayoutPanel1.Size = new System.Drawing.Size(584, 462);
            this.fixTableLayoutPanel1.TabIndex = 3;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ultraLabel1.AutoSize = true;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ultraLabel1, 3);
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.ultraLabel1.Location = new System.Drawing.Point(25, 27);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(534, 31);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "You Are About to Overwrite Your Previous Links";
            // 
            // WarningText
            // 
            appearance1.FontData.BoldAsString = "False";
            appearance1.FontData.ItalicAsString = "False";
            appearance1.FontData.Name = "Microsoft Sans Serif";
            appearance1.FontData.SizeInPoints = 12F;
            appearance1.FontData.StrikeoutAsString = "False";
            appearance1.FontData.UnderlineAsString = "False";
            this.WarningText.Appearance = appearance1;
            this.WarningText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WarningText.Location = new System.Drawing.Point(61, 88);
            this.WarningText.Name = "WarningText";
            this.WarningText.Size = new System.Drawing.Size(452, 176);
            this.WarningText.TabIndex = 1;
            this.WarningText.TabStop = true;
            this.WarningText.Value = resources.GetString("WarningText.Value");
            // 
            // Cancel
            // 
            this.Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Cancel.Location = new System.Drawing.Point(189, 290);
            this.Cancel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(195, 50);
            this.Cancel.TabIndex = 2;
            this.Cancel.Text = "Cancel";
            // 
            // ResetLinks
            // 
            this.ResetLinks.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ResetLinks.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ResetLinks.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ResetLinks.Location = new System.Drawing.Point(189, 353);
            this.ResetLinks.Name = "ResetLinks";
            this.ResetLinks.Size = new System.Drawing.Size(195, 50);
            this.ResetLinks.TabIndex = 3;
            this.ResetLinks.Text = "Yes, Reset Links";
            // 
            // OverwriteClassWClassWarning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 462);
            this.Controls.Add(this.fixTableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OverwriteClassWClassWarning";
            this.ShowIcon = false;
            this.Text = "Overwrite Previous Links!";
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.fixTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
