namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    partial class OverwriteSingleWClassWarning
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.fixTableLayoutPanel1 = new FixTableLayoutPanel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.Cancel = new Infragistics.Win.Misc.UltraButton();
            this.LinkAnyway = new Infragistics.Win.Misc.UltraButton();
            this.WarningTextSingleVClasses = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.fixTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixTableLayoutPanel1
            // 
            this.fixTableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.fixTableLayoutPanel1.ColumnCount = 3;
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 8.732877F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 82.02055F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.075342F));
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel1, 0, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.Cancel, 1, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.LinkAnyway, 1, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.WarningTextSingleVClasses, 1, 1);
            this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
            this.fixTableLayoutPanel1.RowCount = 4;
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 93F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 124F));
            this.fixTableLayoutPanel1.Size = new System.Drawing.Size(584, 462);
            this.fixTableLayoutPanel1.TabIndex = 1;
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ultraLabel1.AutoSize = true;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ultraLabel1, 3);
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.ultraLabel1.Location = new System.Drawing.Point(245, 27);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(94, 31);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Caution";
            // 
            // Cancel
            // 
            this.Cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.Cancel.Location = new System.Drawing.Point(193, 285);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(195, 50);
            this.Cancel.TabIndex = 2;
            this.Cancel.Text = "Cancel";
            // 
            // LinkAnyway
            // 
            this.LinkAnyway.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LinkAnyway.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.LinkAnyway.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.LinkAnyway.Location = new System.Drawing.Point(193, 348);
            this.LinkAnyway.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.LinkAnyway.Name = "LinkAnyway";
            this.LinkAnyway.Size = new System.Drawing.Size(195, 50);
            this.LinkAnyway.TabIndex = 3;
            this.LinkAnyway.Text = "Yes, Link Anyway";
            // 
            // WarningTextSingleVClasses
            // 
            appearance1.FontData.BoldAsString = "False";
            appearance1.FontData.ItalicAsString = "False";
            appearance1.FontData.Name = "Microsoft Sans Serif";
            appearance1.FontData.SizeInPoints = 12F;
            appearance1.FontData.StrikeoutAsString = "False";
            appearance1.FontData.UnderlineAsString = "False";
            this.WarningTextSingleVClasses.Appearance = appearance1;
            this.WarningTextSingleVClasses.Dock = System.Windows.Forms.DockStyle.Top;
            this.WarningTextSingleVClasses.Location = new System.Drawing.Point(54, 88);
            this.WarningTextSingleVClasses.Name = "WarningTextSingleVClasses";
            this.WarningTextSingleVClasses.Size = new System.Drawing.Size(473, 147);
            this.WarningTextSingleVClasses.TabIndex = 1;
            this.WarningTextSingleVClasses.TabStop = true;
            this.WarningTextSingleVClasses.Value = "There is already a Location linked to this file.&edsp;<br/><br/>Linking a class to" +
    " the same Company will delete this link<br/>";
            // 
            // OverwriteSingleWClassWarning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 462);
            this.Controls.Add(this.fixTableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OverwriteSingleWClassWarning";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Conflicting Links Found!";
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.fixTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private FixTableLayoutPanel fixTableLayoutPanel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraButton Cancel;
        private Infragistics.Win.Misc.UltraButton LinkAnyway;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel WarningTextSingleVClasses;
    }
}
