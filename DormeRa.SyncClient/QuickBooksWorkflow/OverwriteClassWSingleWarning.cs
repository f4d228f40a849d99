/*
 * Warning dialog about locations already linked to classes: Cancel returns DialogResult.Cancel and
 * Link Anyway returns OK to the caller of ShowDialog.
 */
using System;
using System.Windows.Forms;

namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    public partial class OverwriteClassWSingleWarning : Form
    {
        public OverwriteClassWSingleWarning()
        {
            InitializeComponent();
        }
        private void Cancel_Click(object sender, EventArgs e)
        {
            // The designer already gives this button DialogResult.Cancel, so this assignment
            // repeats that value.
            DialogResult = DialogResult.Cancel;
        }

        private void LinkAnyway_Click(object sender, EventArgs e)
        {
           // OK means go ahead and link despite the existing links.
           DialogResult = DialogResult.OK;
        }

        private void OverwriteClassWSingleWarning_Load(object sender, EventArgs e)
        {

        }

        private void WarningTextSingleVClasses_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
        {

        }
    }
}
