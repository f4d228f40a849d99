/*
 * Modal confirmation that lets the user either proceed or cancel when an existing token is found.
 * Proceed maps to DialogResult.OK and Cancel to DialogResult.Cancel. Each button sets its result
 * twice, once through its own DialogResult property and again in its click handler, so ShowDialog
 * returns that value and the form closes. The warning text is loaded from the form's resources
 * into the first link label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.FormattedLinkLabel;

namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    /// <summary>
    /// This form is displayed when the application can't tell for sure whether or not the token being used by this process
    /// is either:
    ///         - A copied token that should not be used because it was copied from another installation
    /// or      - A stale token that we also shouldn't use because the process that should have been updating it is gone
    /// 
    /// We require the user to confirm that they're OK with the current state before proceeding
    /// </summary>
    public class CopiedTokenWarning : Form
    {
        public CopiedTokenWarning()
        {
            InitializeComponent();
        }

        private void ultraFormattedLinkLabel1_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
        {

        }

        private void Proceed_Click(object sender, EventArgs e)
        {
            // Closing the window from the title bar makes ShowDialog return Cancel, so callers can
            // treat OK as the user's explicit choice to go on.
            DialogResult = DialogResult.OK;
        }

        private void Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CopiedTokenWarning));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.ultraFormattedLinkLabel1 = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.Cancel = new Infragistics.Win.Misc.UltraButton();
            this.Proceed = new Infragistics.Win.Misc.UltraButton();
            this.ultraFormattedLinkLabel2 = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
            this.SuspendLayout();
            // 
            // ultraFormattedLinkLabel1
            // 
            appearance1.TextHAlignAsString = "Left";
            this.ultraFormattedLinkLabel1.Appearance = appearance1;
            this.ultraFormattedLinkLabel1.Location = new System.Drawing.Point(12, 12);
            this.ultraFormattedLinkLabel1.Name = "ultraFormattedLinkLabel1";
            this.ultraFormattedLinkLabel1.Size = new System.Drawing.Size(600, 298);
            this.ultraFormattedLinkLabel1.TabIndex = 5;
            this.ultraFormattedLinkLabel1.TabStop = true;
            this.ultraFormattedLinkLabel1.Value = resources.GetString("ultraFormattedLinkLabel1.Value");
            this.ultraFormattedLinkLabel1.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.ultraFormattedLinkLabel1_LinkClicked);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(12, 352);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(234, 41);
            this.Cancel.TabIndex = 6;
            this.Cancel.Text = "Cancel";
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // Proceed
            // 
            this.Proceed.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Proceed.Location = new System.Drawing.Point(378, 352);
            this.Proceed.Name = "Proceed";
            this.Proceed.Size = new System.Drawing.Size(234, 41);
            this.Proceed.TabIndex = 7;
            this.Proceed.Text = "Proceed";
            this.Proceed.Click += new System.EventHandler(this.Proceed_Click);
            // 
            // ultraFormattedLinkLabel2
            // 
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Middle";
            this.ultraFormattedLinkLabel2.Appearance = appearance2;
            this.ultraFormattedLinkLabel2.AutoSize = true;
            this.ultraFormattedLinkLabel2.Location = new System.Drawing.Point(251, 189);
            this.ultraFormattedLinkLabel2.Name = "ultraFormattedLinkLabel2";
            this.ultraFormattedLinkLabel2.Size = new System.Drawing.Size(64, 26);
            this.ultraFormattedLinkLabel2.TabIndex = 8;
            this.ultraFormattedLinkLabel2.TabStop = true;
            this.ultraFormattedLinkLabel2.Value = "<p style=\"text-align:Center;\"><span style=\"font-weight:bold; font-size:16pt;\">- OR -</span></p>";
            // 
            // CopiedTokenWarning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 405);
            this.Controls.Add(this.ultraFormattedLinkLabel2);
            this.Controls.Add(this.Proceed);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.ultraFormattedLinkLabel1);
            this.Name = "CopiedTokenWarning";
            this.ShowIcon = false;
            this.Text = "Existing Token Detected";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The warning text is read from resources under the key "ultraFormattedLinkLabel1.Value",
        /// so renaming this control also means renaming that resource entry.
        /// </summary>
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ultraFormattedLinkLabel1;
        private Infragistics.Win.Misc.UltraButton Cancel;
        private Infragistics.Win.Misc.UltraButton Proceed;
        private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ultraFormattedLinkLabel2;
    }
}
