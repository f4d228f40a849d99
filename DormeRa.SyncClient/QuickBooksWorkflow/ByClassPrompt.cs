/*
 * Modal dialog that asks whether a QuickBooks file's classes should be treated as locations, and
 * records the answer in ByClass. Each of the two buttons sets ByClass and then sets DialogResult
 * to OK, which closes the dialog. The caller reads ByClass after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    public class ByClassPrompt : Form
    {
        /// <summary>
        /// Defaults to false, so a dialog closed without either button leaves it false. Check for
        /// DialogResult.OK before relying on it.
        /// </summary>
        public bool ByClass { get; private set; }

        public ByClassPrompt()
        {
            InitializeComponent();
        }

        private void MultiLocation_Click(object sender, EventArgs e)
        {
            ByClass = true;
            DialogResult = DialogResult.OK;
        }

        private void SingleLocation_Click(object sender, EventArgs e)
        {
            ByClass = false;
            DialogResult = DialogResult.OK;
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ByClassPrompt));
            this.fixTableLayoutPanel1 = new FixTableLayoutPanel();
            this.ultraFormattedLinkLabel1 = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.SingleLocation = new Infragistics.Win.Misc.UltraButton();
            this.MultiLocation = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.fixTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixTableLayoutPanel1
            // 
            this.fixTableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.fixTableLayoutPanel1.ColumnCount = 5;
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.854014F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.59854F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51.09489F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.59854F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.854014F));
            this.fixTableLayoutPanel1.Controls.Add(this.ultraFormattedLinkLabel1, 1, 1);
            this.fixTableLayoutPanel1.Controls.Add(this.SingleLocation, 2, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.MultiLocation, 2, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraLabel1, 0, 0);
            this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
            this.fixTableLayoutPanel1.RowCount = 5;
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 67F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 113F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.fixTableLayoutPanel1.Size = new System.Drawing.Size(584, 462);
            this.fixTableLayoutPanel1.TabIndex = 0;
            // 
            // ultraFormattedLinkLabel1
            // 
            this.ultraFormattedLinkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            appearance1.FontData.BoldAsString = "False";
            appearance1.FontData.ItalicAsString = "False";
            appearance1.FontData.Name = "Microsoft Sans Serif";
            appearance1.FontData.SizeInPoints = 12F;
            appearance1.FontData.StrikeoutAsString = "False";
            appearance1.FontData.UnderlineAsString = "False";
            this.ultraFormattedLinkLabel1.Appearance = appearance1;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ultraFormattedLinkLabel1, 3);
            this.ultraFormattedLinkLabel1.Location = new System.Drawing.Point(105, 73);
            this.ultraFormattedLinkLabel1.Name = "ultraFormattedLinkLabel1";
            this.ultraFormattedLinkLabel1.Size = new System.Drawing.Size(371, 189);
            this.ultraFormattedLinkLabel1.TabIndex = 4;
            this.ultraFormattedLinkLabel1.TabStop = true;
            this.ultraFormattedLinkLabel1.Value = resources.GetString("ultraFormattedLinkLabel1.Value");
            // 
            // SingleLocation
            // 
            this.SingleLocation.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.SingleLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.SingleLocation.Location = new System.Drawing.Point(170, 279);
            this.SingleLocation.Name = "SingleLocation";
            this.SingleLocation.Size = new System.Drawing.Size(241, 50);
            this.SingleLocation.TabIndex = 0;
            this.SingleLocation.Text = "This file is a single location";
            this.SingleLocation.Click += new System.EventHandler(this.SingleLocation_Click);
            // 
            // MultiLocation
            // 
            this.MultiLocation.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.MultiLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.MultiLocation.Location = new System.Drawing.Point(170, 342);
            this.MultiLocation.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.MultiLocation.Name = "MultiLocation";
            this.MultiLocation.Size = new System.Drawing.Size(241, 50);
            this.MultiLocation.TabIndex = 1;
            this.MultiLocation.Text = "These classes are locations";
            this.MultiLocation.Click += new System.EventHandler(this.MultiLocation_Click);
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.ultraLabel1.AutoSize = true;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ultraLabel1, 5);
            this.ultraLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 18F);
            this.ultraLabel1.Location = new System.Drawing.Point(72, 19);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(440, 31);
            this.ultraLabel1.TabIndex = 3;
            this.ultraLabel1.Text = "This QuickBooks File Contains Classes";
            // 
            // ByClassPrompt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 462);
            this.Controls.Add(this.fixTableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "ByClassPrompt";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.fixTableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private FixTableLayoutPanel fixTableLayoutPanel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ultraFormattedLinkLabel1;
        private Infragistics.Win.Misc.UltraButton MultiLocation;
        private Infragistics.Win.Misc.UltraButton SingleLocation;
    }
}
