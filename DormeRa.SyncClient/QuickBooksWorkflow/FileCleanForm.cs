/*
 * Two-choice dialog: the remove button sets DialogResult to Yes and the keep button sets it to No,
 * so a caller using ShowDialog gets that value back as the user's answer.
 */
using System;
using System.Windows.Forms;

namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    public partial class FileCleanForm : Form
    {
        public FileCleanForm()
        {
            InitializeComponent();
        }

        private void CleanFile_Click(object sender, EventArgs e)
        {
            // Yes stands for removing the connection.
            DialogResult = DialogResult.Yes;
        }

        private void RetainLink_Click(object sender, EventArgs e)
        {
            // No stands for keeping the connection.
            DialogResult = DialogResult.No;
        }

        private void FileCleanForm_Load(object sender, EventArgs e)
        {

        }

        private void RemoveLinkText_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
        {

        }
    }
}
