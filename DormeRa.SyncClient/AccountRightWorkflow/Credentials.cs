/*
 * Shows a dialog that collects a username, a password and a .myo file path, then tests them by
 * opening a connection before closing with OK. The two text-changed handlers keep Username and
 * File in step with the editors. They enable Save only when the username is non-empty and the path
 * names an existing file. On Save, the password is copied into a SecureString, then
 * ValidateCredentials tries each driver in turn. A failed test shows an error and keeps the dialog
 * open for another attempt.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using DormeRa.SyncService.Shared.Utility;
using System.Configuration;
using System.Data.Odbc;

namespace DormeRa.SyncClient.AccountRightWorkflow
{
    public partial class Credentials : Form
    {
        /// <summary>
        /// The caller reads File, Username and Password after the dialog returns OK; Password is
        /// set only when Save is clicked.
        /// </summary>
        public string File { get; private set; }
        public string Username { get; private set; }
        public System.Security.SecureString Password { get; private set; }

        private bool _hasUsername;
        private bool _hasFile;
        private const int DefaultMessageBoxOption = 0;

        public Credentials()
        {
            InitializeComponent();

            // Save stays disabled until both text-changed handlers have seen valid input.
            AccountRightSave.Enabled = false;
            _hasUsername = false;
            _hasFile = false;
        }

        private void AccountRightBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog =
               new OpenFileDialog())
            {
                openFileDialog.Filter = "MYOB Files (*.myo)|*.myo";
                openFileDialog.Title = "Browse for AccountRight file";

                // Cancelling the picker leaves any earlier path and File unchanged.
                if (openFileDialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                try
                {
                    // Setting Text raises AccountRightFilePath_TextChanged, which updates File and
                    // the Save button.
                    AccountRightFilePath.Text = openFileDialog.FileName;
                }
                catch (Exception)
                {
                    MessageBox.Show("Error opening file", "File Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Returns true at the first driver whose connection returns at least one row; if none
        /// does, or the driver list is empty, returns false with an empty message.
        /// </summary>
        private bool ValidateCredentials(out string exMessage, out int odbcErrorCode)
        {
            exMessage = "";
            odbcErrorCode = 0;
            try
            {
                foreach (var driver in MYOB.Connection.MyobDriverList.Get())
                {
                    using (var myobConnection = new MYOB.Connection.MyobConnection(driver, File, Username, Password))
                    {
                        var items = myobConnection.Query<MYOB.Models.DataFileInformation>("select CompanyName from DataFileInformation").NullSafeToArray();

                        if (items.Any())
                        {
                            return true;
                        }
                    }
                }
            }
            catch (OdbcException ex)
            {
                exMessage = ex.Message;
                var startPoint = exMessage.IndexOf('-');
                // Keeps only the text after the first hyphen when the message starts with "ERROR",
                // so "ERROR - Bad login" becomes "Bad login"; a hyphen at index 0 leaves the
                // message whole.
                if (exMessage.StartsWith("ERROR") && startPoint > 0)
                {
                    exMessage = exMessage.Substring(startPoint + 1).Trim();
                }

                // Uses the native code of the first reported ODBC error, or 0 if there is none.
                odbcErrorCode = ex.Errors != null && ex.Errors.Count > 0 ? ex.Errors[0].NativeError : 0;

                return false;
            }
            catch (Exception)
            {
                // Other failures return an empty message, which the caller reports as a generic
                // connection failure.
                return false;
            }
            return false;
        }

        private void AccountRightSave_Click(object sender, EventArgs e)
        {
            try
            {
                // This must run first because ValidateCredentials passes the Password property to
                // each connection.
                StoreAsSecureString(AccountRightPassword.Text);

                if (!ValidateCredentials(out var odbcMessage, out var errorCode))
                {
                    if (odbcMessage != "")
                    {
                        // The ConnectionErrors app setting is passed as the help file path for
                        // this message box.
                        MessageBox.Show($"ODBC error {errorCode}: {odbcMessage}", "MYOB Credentials Error",
                             MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, DefaultMessageBoxOption,
                            ConfigurationManager.AppSettings["ConnectionErrors"]);
                    }
                    else
                    {
                        MessageBox.Show($"Unable to connect to the file.", "MYOB Credentials Error",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    // With DialogResult at None the modal dialog stays open so the user can retry.
                    DialogResult = DialogResult.None;
                    return;
                }

                DialogResult = DialogResult.OK;
            }

            catch (Exception ex)
            {
                MessageBox.Show($"Storing credentials returned the following error: {ex.Message}");
                // Any unexpected error closes the dialog as cancelled.
                DialogResult = DialogResult.Cancel;
            }
        }

        private unsafe void StoreAsSecureString(string password)
        {
            if (string.IsNullOrEmpty(password))
            {
                // A null or empty password yields an empty SecureString that is not made
                // read-only.
                Password = new System.Security.SecureString();
            }
            else
            {
                // Pinning the string gives the SecureString constructor a pointer to copy its
                // characters from.
                fixed (char* passwordChars = password)
                {
                    Password = new System.Security.SecureString(passwordChars, password.Length);
                    Password.MakeReadOnly();
                }
            }
        }

        private void AccountRightUsername_TextChanged(object sender, EventArgs e)
        {
            _hasUsername = AccountRightUsername.Text.Length > 0;
            // Username is copied on every change, even when it is empty.
            Username = AccountRightUsername.Text;
            AccountRightSave.Enabled = _hasUsername && _hasFile;
        }

        private void AccountRightFilePath_TextChanged(object sender, EventArgs e)
        {
            // The path counts only if it is non-empty and the file exists at the moment of the
            // change.
            _hasFile = AccountRightFilePath.Text.Length > 0 && System.IO.File.Exists(AccountRightFilePath.Text);
            File = AccountRightFilePath.Text;
            AccountRightSave.Enabled = _hasUsername && _hasFile;
        }
    }
}
