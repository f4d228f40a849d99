/*
 * Lists the driver software found on the machine, then tests a connection to the given data file
 * with each driver and shows the result in a grid. On load, the form builds the five-column data
 * source and the grid layout, then fetches the driver names on the thread pool. PopulateMyobGrid
 * fills one row per software version and queues a second background pass that opens a connection
 * per driver and sends each result back to the form thread through UpdateMyobGrid. When every
 * driver has been tried, the Select button appears, enabled only for a row whose check succeeded.
 * If there is a single driver name and it connected, the dialog accepts itself; the caller then
 * reads SelectedDriver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using MelreNex.CyleBex.Shared.Enumeration;
using MelreNex.CyleBex.Shared.SharedExtensions;
using DormeRa.SyncClient.MYOB.Connection;
using DormeRa.SyncClient.MYOB.DriverEnumeration;
using DormeRa.SyncClient.MYOB.Models;
using DormeRa.SyncService.Shared.Utility;

namespace DormeRa.SyncClient.AccountRightWorkflow
{
    public partial class ODBCDrivers : Form
    {
        /// <summary>
        /// Passed unchanged, with _password and _file, to every MyobConnection opened by
        /// CheckMyobConnection.
        /// </summary>
        private readonly string _username;
        private readonly SecureString _password;
        private readonly string _file;
        /// <summary>
        /// Written on the background thread in CheckAllMyobDrivers and read on the form thread in
        /// DriverUpdateComplete.
        /// </summary>
        private bool _oneDriver;
        /// <summary>
        /// Latched true by the first successful UpdateMyobGrid of a run; only CheckAllMyobDrivers
        /// resets it.
        /// </summary>
        private bool _connectionSuccess;

        #region SUCCESS/FAILURE CONSTANT

        /// <summary>
        /// Stored in the ConnectionResult cell; SelectedDriver compares ordinally, so the cell text
        /// must match exactly.
        /// </summary>
        private const string Success = "Success";
        private const string Failure = "Failure";

        #endregion

        /// <summary>
        /// Prefers the first selected row, then the active row, returning a driver only if that
        /// row's result is Success. Example: the selected row shows Failure and the active row
        /// shows Success, so the active row's driver is returned. Rows that have not been checked
        /// yet hold an empty result and yield null.
        /// </summary>
        public string SelectedDriver =>
            DriverGrid != null
                ? DriverGrid.Selected != null && DriverGrid.Selected.Rows != null && DriverGrid.Selected.Rows.Count > 0 && string.Equals(DriverGrid.Selected.Rows[0].Cells["ConnectionResult"].Value.ToString(), Success, StringComparison.Ordinal)
                        ? DriverGrid.Selected.Rows[0].Cells["Driver"].Text.Trim()
                        : DriverGrid.ActiveRow != null && string.Equals(DriverGrid.ActiveRow.Cells["ConnectionResult"].Value.ToString(), Success, StringComparison.Ordinal)
                        ? DriverGrid.ActiveRow.Cells["Driver"].Text.Trim()
                        : null
                : null;


        /// <summary>
        /// The Select button stays hidden and disabled until DriverUpdateComplete runs after all
        /// checks.
        /// </summary>
        public ODBCDrivers(string username, SecureString password, string file)
        {
            _username = username;
            _password = password;
            _file = file;
            InitializeComponent();
            SelectODBCDriver.Visible = false;
            SelectODBCDriver.Enabled = false;
            _oneDriver = false;
            _connectionSuccess = false;
        }

        /// <summary>
        /// Expands each driver name into its software versions and rebuilds the rows from them.
        /// </summary>
        private void PopulateMyobGrid(MyobDriverList myobDriverList)
        {
            // Check if we have to marshall the call back onto the form thread.
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, () => PopulateMyobGrid(myobDriverList));
                return;
            }

            List<Software> myobSoftware= new List<Software>();

            foreach (string driver in myobDriverList)
            {
                myobSoftware.AddRange(MyobDriverList.GetAccountRightVersions(driver));
            }

            // Load has already built the schema; this rebuilds it when the five expected columns
            // are not present.
            if (Drivers == null || Drivers.Rows == null || Drivers.Rows.Band == null || Drivers.Rows.Band.Columns == null || Drivers.Rows.Band.Columns.Count != 5)
            {
                CreateAndPopulateDrivers();
            }

            // Clearing first means a repeated call does not duplicate rows.
            Drivers.Rows.Clear();

            try
            {
                foreach (Software software in myobSoftware.Distinct())
                {
                    // Values follow the column order Id, DisplayName, ConnectionResult,
                    // ConnectionMessage, Driver; the two empty strings mark a row as not yet
                    // checked.
                    Drivers.Rows.Add(software.Value, software.DisplayName, "", "", software.Driver);
                }
            }
            catch (Exception e)
            {
                throw;
            }

            if(DriverGrid != null && DriverGrid.Rows != null && DriverGrid.Rows.Any())
            {
                // Gives SelectedDriver an active row to fall back on once that row's result
                // arrives.
                DriverGrid.Rows[0].Activate();
            }

            // Connections are opened off the form thread; each result comes back through
            // UpdateMyobGrid.
            ThreadPool.QueueUserWorkItem(unused => CheckAllMyobDrivers(myobDriverList));
        }

        private void CheckAllMyobDrivers(MyobDriverList myobDriverList)
        {
            // Cleared so a success from an earlier run cannot trigger the auto-accept.
            _connectionSuccess = false;

            // Drivers are tried one at a time, in list order.
            foreach (string driver in myobDriverList)
            {
                CheckMyobConnection(driver);
            }

            // DriverUpdateComplete runs on the form thread after every UpdateMyobGrid from this
            // thread has run there, so _connectionSuccess already holds every result when it runs.
            // Once the dialog is closed, none of them runs. The count is of driver names, not grid
            // rows, since one driver can yield several versions.
            _oneDriver = myobDriverList.Count == 1;

            DriverUpdateComplete();
        }

        /// <summary>
        /// Shows the Select button and sets whether it is enabled. When there is one driver name
        /// and its check succeeded, it accepts the dialog without a click.
        /// </summary>
        private void DriverUpdateComplete()
        {
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, DriverUpdateComplete);
                return;
            }

            SelectODBCDriver.Visible = true;
            // The button is enabled only when the selected or active row's driver connected, as
            // later selection changes recheck it.
            SelectODBCDriver.Enabled = SelectedDriver != null;

            if (_oneDriver && _connectionSuccess)
            {
                // Passes null sender and args, which the handler ignores. It sets DialogResult to
                // OK, which closes the dialog.
                SelectODBCDriver_Click(null, null);
            }
        }

        /// <summary>
        /// Every version row for this driver gets the same outcome: success with the company name
        /// when the query returns a row, or failure with the exception message. When the query
        /// returns no rows, nothing is written and the rows keep their empty result.
        /// </summary>
        private void CheckMyobConnection(string driver)
        {
            try
            {
                using (MyobConnection connection = new MyobConnection(driver, _file, _username, _password))
                {
                    var fileInformation = connection.Query<DataFileInformation>("select CompanyName from DataFileInformation").NullSafeToArray();

                    if (fileInformation.Any())
                    {
                        UpdateMyobGrid(MyobDriverList.GetAccountRightVersions(driver), true, "Company Name: " + fileInformation.First().CompanyName);
                    }
                }
            }
            catch (Exception e)
            {
                UpdateMyobGrid(MyobDriverList.GetAccountRightVersions(driver), false, e.Message);
            }
        }

        /// <summary>
        /// Rows are matched to software entries by DisplayName. If an entry has no matching row,
        /// the loop stops and later entries are not updated.
        /// </summary>
        private void UpdateMyobGrid(IEnumerable<Software> myobSoftware, bool success, string message)
        {
            // Check if we have to marshall the call back onto the form thread.
            if (InvokeRequired)
            {
                ControlExtensions.Invoke(this, () => UpdateMyobGrid(myobSoftware, success, message));
                return;
            }

            // Success can set the flag but failure never clears it. Example: driver A succeeds and
            // then driver B fails, and the flag stays true.
            if (!_connectionSuccess)
            {
                _connectionSuccess = success;
            }

            try
            {
                foreach (Software software in myobSoftware)
                {
                    UltraGridRow row =
                        DriverGrid.Rows.FirstOrDefault(x => x.GetCellValue("DisplayName").ToString()
                            .Eq(software.DisplayName));

                    if (row == null)
                        return;

                    row.Cells["ConnectionMessage"].Value = message;
                    row.Cells["ConnectionResult"].Value = success ? Success : Failure;
                    row.Cells["Driver"].Value = software.Driver;
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// The column names defined here are the cell keys used by SelectedDriver, UpdateMyobGrid
        /// and Load. Clearing first lets this run again without adding duplicate columns.
        /// </summary>
        private void CreateAndPopulateDrivers()
        {
            if (Drivers == null)
            {
                Drivers = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
            }

            Drivers.Band.Columns.Clear();

            Drivers.Band.Columns.Add("Id", typeof(Int32));
            Drivers.Band.Columns.Add("DisplayName", typeof(string));
            Drivers.Band.Columns.Add("ConnectionResult", typeof(string));
            Drivers.Band.Columns.Add("ConnectionMessage", typeof(string));
            Drivers.Band.Columns.Add("Driver", typeof(string));
        }

        private void ODBCDrivers_Load(object sender, EventArgs e)
        {
            CreateAndPopulateDrivers();

            if (DriverGrid == null)
            {
                DriverGrid = new UltraGrid();
            }

            DriverGrid.DisplayLayout.LoadStyle = LoadStyle.LoadOnDemand;
            DriverGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.True;
            DriverGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            DriverGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            DriverGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.Single;
            // Binding must come before the Bands[0] column lookups below, because those columns
            // come from the Drivers schema.
            DriverGrid.DataSource = Drivers;
            // Id and Driver stay in the data for SelectedDriver, but the user does not see them.
            DriverGrid.DisplayLayout.Bands[0].Columns["Id"].Hidden = true;
            DriverGrid.DisplayLayout.Bands[0].Columns["Driver"].Hidden = true;
            DriverGrid.DisplayLayout.Bands[0].Columns["DisplayName"].Header.Caption = "Software";
            DriverGrid.DisplayLayout.Bands[0].Columns["DisplayName"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            DriverGrid.DisplayLayout.Bands[0].Columns["ConnectionResult"].Header.Caption = "Connection Result";
            DriverGrid.DisplayLayout.Bands[0].Columns["ConnectionResult"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            DriverGrid.DisplayLayout.Bands[0].Columns["ConnectionMessage"].Header.Caption = "Connection Message";
            DriverGrid.DisplayLayout.Bands[0].Columns["ConnectionMessage"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            DriverGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            DriverGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.Vertical;
            // Rows are sorted by software name.
            DriverGrid.DisplayLayout.Bands[0].SortedColumns.Add("DisplayName", false);

            // The driver list is fetched on the thread pool; PopulateMyobGrid moves the work back
            // onto the form thread.
            ThreadPool.QueueUserWorkItem(unused =>
            {
                var list = MyobDriverList.Get();

                PopulateMyobGrid(list);
            });
        }

        /// <summary>
        /// Re-evaluates SelectedDriver so the button follows each change in the selection.
        /// </summary>
        private void DriverGrid_AfterSelectChange(object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
        {
            // Check if we have to marshall the call back onto the form thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(() => DriverGrid_AfterSelectChange(sender, e));
                return;
            }

            SelectODBCDriver.Enabled = SelectedDriver != null;
        }

        /// <summary>
        /// The active row is SelectedDriver's fallback, so activating a row can also change whether
        /// Select is enabled.
        /// </summary>
        private void DriverGrid_AfterRowActivate(object sender, EventArgs e)
        {
            // Check if we have to marshall the call back onto the form thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(() => DriverGrid_AfterRowActivate(sender, e));
                return;
            }

            SelectODBCDriver.Enabled = SelectedDriver != null;
        }

        private void SelectODBCDriver_Click(object sender, EventArgs e)
        {
            // Check if we have to marshall the call back onto the form thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(() => SelectODBCDriver_Click(sender, e));
                return;
            }

            // Setting DialogResult closes the dialog; the caller then reads SelectedDriver.
            DialogResult = DialogResult.OK;
        }

        private void ultraFormattedTextEditor1_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
        {
            // Check if we have to marshall the call back onto the form thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(() => ultraFormattedTextEditor1_LinkClicked(sender, e));
                return;
            }

            // Opens whatever address is stored under this app setting, whichever link in the text
            // was clicked.
            System.Diagnostics.Process.Start(System.Configuration.ConfigurationManager.AppSettings["WebWeltebexCom"]);
        }
    }
}
