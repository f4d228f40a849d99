/*
 * Collects a Weltebex email and password, keeps them in static properties, and uses them to open a
 * contributor service channel and fetch the list of locations. Clicking Login trims the email,
 * copies the password into a read-only SecureString, clears the password box and rejects empty
 * values before running the version check, whose callback starts the channel open.
 * ContributorServiceOpenedBase stores the fetched locations, raises LocationsLoaded and reports
 * errors in message boxes. The static constructor ties the same fetch to FileSyncer.SyncStarting,
 * so each sync start refetches locations once an email has been stored.
 */
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using DormeRa.SyncClient.AutoUpdate;
using DormeRa.SyncClient.ResizableControls;
using DormeRa.SyncClient.ServiceConnection;
using DormeRa.SyncClient.Syncing;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.GenericQueries;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Security;
using System.Windows.Forms;

namespace DormeRa.SyncClient
{
    public partial class WeltebexLoginControl : WeltebexUserControl
    {
        static WeltebexLoginControl()
        {
            // A static constructor runs once per type, so this subscription is made only once
            // however many login controls are created.
            FileSyncer.SyncStarting += UpdateLocationsFromServer;
        }

        /// <summary>
        /// Stays null until the first successful fetch, then is replaced as a whole on each fetch.
        /// </summary>
        public static IList<Location> Locations { get; private set; }

        public static string ContributorUsername { get; private set; }
        public static SecureString ContributorPassword { get; private set; }

        public WeltebexLoginControl()
        {
            InitializeComponent();
            ForgotPassword.Cursor = Cursors.Hand;
        }

        #region Public events
        public delegate void LocationsLoadedHandler(IList<Location> locations);
        public static event LocationsLoadedHandler LocationsLoaded;
        private static void OnLocationsLoaded(IList<Location> locations)
        {
            // Copying to a local means the null check and the call see the same handler list.
            var handler = LocationsLoaded;
            handler?.Invoke(locations);
        }


        #endregion

        private void Accept_Click(object sender, EventArgs e)
        {
            // Disabled so repeated clicks or Enter presses cannot start overlapping sign-ins; it
            // is re-enabled on the validation failure below or in ContributorServiceOpened.
            Accept.Enabled = false;

            ContributorUsername = (UsernameInput.Text ?? "").Trim();
            // The password is copied before the box is cleared; each click replaces the stored
            // SecureString.
            StoreAsSecureString(PasswordInput.Text);
            PasswordInput.Text = "";

            // An email of "  " trims to "" and is rejected here.
            if (string.IsNullOrEmpty(ContributorUsername) || ContributorPassword.Length == 0) {
                Accept.Enabled = true;
                MessageBox.Show("Weltebex email and password are required.");
                return;
            }
            VersionCheck.CheckAndDownload(() =>
            {
                ContributorLogin(ContributorUsername, ContributorPassword);
            }, false);
        }
        private void ContributorLogin(string username, SecureString password)
        {

            var form = SyncClientContext.Instance.SyncClientForm;
            if(form != null) {
                // Invoke runs the cursor change on the form's own thread.
                form.Invoke(() => form.Cursor = Cursors.WaitCursor);
            }
            // ContributorServiceOpened is handed the opened channel's metadata.
            CustomChannelFactory<IContributorService>.BeginOpen(ContributorServiceOpened, username, password);
        }

        private void ContributorServiceOpened(ChannelMetadata<IContributorService> metadata)
        {
            try
            {
                ContributorServiceOpenedBase(metadata);
            }
            finally
            {
                // The finally block re-enables Login even when the fetch throws; Invoke puts the
                // button change on the control's thread.
                this.Invoke(() => {
                    this.Accept.Enabled = true;
                });
            }

        }

        private void Register_Enter(object sender, EventArgs e)
        {
            Accept_Click(null, null);
        }

        private static void StoreAsSecureString(string password)
        {
            if (password == null) {
                throw new ArgumentNullException("password");
            }
            unsafe {
                fixed (char* pChars = password) {
                    // The constructor copies the pinned characters; MakeReadOnly then blocks any
                    // later change to the copy.
                    ContributorPassword = new SecureString(pChars, password.Length);
                    ContributorPassword.MakeReadOnly();
                }
            }
        }

        private void PasswordInput_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (13) submits, unless a sign-in still running keeps Accept disabled; marking it
            // handled stops the default key processing.
            if (e.KeyChar == (char)Keys.Enter) {
                if (Accept.Enabled) {
                    Accept_Click(null, null);
                }
                e.Handled = true; // handled
            }
        }

        #region ResetCursor
        public override void ResetCursor()
        {
            if (this.InvokeRequired)
            {
                // Re-runs this method on the UI thread and returns, so base.ResetCursor only runs
                // on that thread.
                this.Invoke(this.ResetCursor);
                return;
            }
            base.ResetCursor();
        }

        #endregion

        private void SignUp_MouseClick(object sender, MouseEventArgs e)
        {
            Process.Start(ConfigurationManager.AppSettings["AuthenicateLogin"]);
        }

        private void ForgotPassword_MouseClick(object sender, MouseEventArgs e)

        {
            Process.Start(ConfigurationManager.AppSettings["WebWeltebexCom"]);
        }


        public static void UpdateLocationsFromServer()
        {
            // Does nothing until a login has stored an email, and reuses the last stored password.
            if(!string.IsNullOrEmpty(ContributorUsername)) {
                CustomChannelFactory<IContributorService>.BeginOpen(ContributorServiceOpenedBase, ContributorUsername, ContributorPassword);
            }
        }

        private static void ContributorServiceOpenedBase(ChannelMetadata<IContributorService> metadata)
        {
            try {
                Locations = metadata.Channel.GetLocations();
                OnLocationsLoaded(Locations);
            }
            catch (Exception ex) {
                // Bad credentials get their own message and skip the generic one; the finally
                // block still runs.
                if (ex.IsInvalidCredentailsException()) {
                    MessageBox.Show("Invalid Weltebex email or password.");
                    return;
                }

                MessageBox.Show("Unknown error occured: " + ex.Message + (ex.InnerException != null ? ("\r\n\r\n Inner Exception \r\n\r\n " + ex.InnerException.Message) : ""));
            }
            finally {
                // Runs on success and on every error, closing the factory and restoring the form
                // cursor.
                metadata.ChannelFactory.SafeClose();
                SyncClientContext.Instance.SyncClientForm?.ResetCursor();
            }
        }
    }
}
