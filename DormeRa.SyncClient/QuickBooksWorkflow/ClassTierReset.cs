/*
 * Everything is built in InitializeComponent: a five-row table layout holds a heading spanning all
 * columns, the warning text in the middle column, and the two buttons stacked beneath it. Callers
 * act on the value returned by ShowDialog.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    /// <summary>
    /// This form has no handlers, so the designer-set button results decide the outcome. Keep
    /// Current Tier returns No, Reset Class Tier returns OK, and closing the window returns Cancel.
    /// </summary>
    public class ClassTierReset : Form
    {
        public ClassTierReset()
        {
            // No AcceptButton or CancelButton is set, so Enter and Escape are not tied to either
            // button's result.
            InitializeComponent();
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
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.fixTableLayoutPanel1 = new FixTableLayoutPanel();
            this.KeepCurrentTier = new Infragistics.Win.Misc.UltraButton();
            this.ResetClassTier = new Infragistics.Win.Misc.UltraButton();
            this.ultraFormattedLinkLabel1 = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.WarningText = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.fixTableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // fixTableLayoutPanel1
            // 
            this.fixTableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.fixTableLayoutPanel1.ColumnCount = 3;
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.075342F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 79.62329F));
            this.fixTableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 11.13014F));
            this.fixTableLayoutPanel1.Controls.Add(this.KeepCurrentTier, 1, 2);
            this.fixTableLayoutPanel1.Controls.Add(this.ResetClassTier, 1, 3);
            this.fixTableLayoutPanel1.Controls.Add(this.ultraFormattedLinkLabel1, 0, 0);
            this.fixTableLayoutPanel1.Controls.Add(this.WarningText, 1, 1);
            this.fixTableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fixTableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.fixTableLayoutPanel1.Name = "fixTableLayoutPanel1";
            this.fixTableLayoutPanel1.RowCount = 5;
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 68F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 69F));
            this.fixTableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 69F));
            this.fixTableLayoutPanel1.Size = new System.Drawing.Size(584, 462);
            this.fixTableLayoutPanel1.TabIndex = 2;
            // 
            // KeepCurrentTier
            // 
            this.KeepCurrentTier.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.KeepCurrentTier.DialogResult = System.Windows.Forms.DialogResult.No;
            this.KeepCurrentTier.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.KeepCurrentTier.Location = new System.Drawing.Point(188, 271);
            this.KeepCurrentTier.Name = "KeepCurrentTier";
            this.KeepCurrentTier.Size = new System.Drawing.Size(195, 50);
            this.KeepCurrentTier.TabIndex = 2;
            this.KeepCurrentTier.Text = "Keep Current Tier";
            // 
            // ResetClassTier
            // 
            this.ResetClassTier.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.ResetClassTier.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ResetClassTier.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.ResetClassTier.Location = new System.Drawing.Point(188, 340);
            this.ResetClassTier.Name = "ResetClassTier";
            this.ResetClassTier.Size = new System.Drawing.Size(195, 50);
            this.ResetClassTier.TabIndex = 3;
            this.ResetClassTier.Text = "Reset Class Tier";
            // 
            // ultraFormattedLinkLabel1
            // 
            this.ultraFormattedLinkLabel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            appearance1.FontData.Name = "Microsoft Sans Serif";
            appearance1.FontData.SizeInPoints = 18F;
            appearance1.TextHAlignAsString = "Center";
            this.ultraFormattedLinkLabel1.Appearance = appearance1;
            this.fixTableLayoutPanel1.SetColumnSpan(this.ultraFormattedLinkLabel1, 3);
            this.ultraFormattedLinkLabel1.Location = new System.Drawing.Point(3, 25);
            this.ultraFormattedLinkLabel1.Name = "ultraFormattedLinkLabel1";
            this.ultraFormattedLinkLabel1.Size = new System.Drawing.Size(578, 34);
            this.ultraFormattedLinkLabel1.TabIndex = 4;
            this.ultraFormattedLinkLabel1.TabStop = true;
            this.ultraFormattedLinkLabel1.Value = "You Have Already Selected Classes From This File&edsp;";
            // 
            // WarningText
            // 
            appearance2.FontData.BoldAsString = "False";
            appearance2.FontData.ItalicAsString = "False";
            appearance2.FontData.Name = "Microsoft Sans Serif";
            appearance2.FontData.SizeInPoints = 12F;
            appearance2.FontData.StrikeoutAsString = "False";
            appearance2.FontData.UnderlineAsString = "False";
            this.WarningText.Appearance = appearance2;
            this.WarningText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WarningText.Location = new System.Drawing.Point(56, 88);
            this.WarningText.Name = "WarningText";
            this.WarningText.Size = new System.Drawing.Size(459, 165);
            this.WarningText.TabIndex = 1;
            this.WarningText.TabStop = true;
            this.WarningText.Value = "You previously assigned classes to locations based on their tier.<br/><br/>Would you like to keep using this tier or would like to select a new tier of classes to link with?<br/>";
            // 
            // ClassTierReset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 462);
            this.Controls.Add(this.fixTableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClassTierReset";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "ClassTierReset";
            this.fixTableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private FixTableLayoutPanel fixTableLayoutPanel1;
        private Infragistics.Win.Misc.UltraButton KeepCurrentTier;
        private Infragistics.Win.Misc.UltraButton ResetClassTier;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel WarningText;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ultraFormattedLinkLabel1;
    }
}
