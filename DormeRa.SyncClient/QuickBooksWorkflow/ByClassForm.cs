/*
 * Lets the user pair QuickBooks classes from the open company file with the locations held by the
 * login control, then sends those pairings to the server. The constructor builds both grid
 * schemas, maps the locations into _locations and fills the grids. _classModels and _locations are
 * the shared state: every handler changes these objects and then rebuilds the grids from them,
 * rather than editing grid cells. A Link button click takes the selected class, asks for an
 * address and moves the class onto that location. Save and Save and Sync start an asynchronous
 * channel open, and its ChannelOpenend callback sends the flagged links, writes the returned file
 * id into the QuickBooks file and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AutoMapper;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using NLog;
using DormeRa.SyncClient.QuickBooks;
using DormeRa.SyncClient.ServiceConnection;
using DormeRa.SyncClient.Syncing;
using DormeRa.SyncService.Shared.Contract;
using DormeRa.SyncService.Shared.GenericQueries;
using DormeRa.SyncService.Shared.Quickbooks.Models;
using DormeRa.SyncService.Shared.Utility;
using FileId = DormeRa.SyncClient.ExternalConnections.FileId;
using FileIdUtility = DormeRa.SyncClient.ExternalConnections.FileIdUtility;

namespace DormeRa.SyncClient.QuickBooksWorkflow
{
    public partial class ByClassForm : Form
    {
        /// <summary>
        /// The caller's class objects. LoadClassGrid and the link handlers write LocationId
        /// directly on them, so the caller's list sees these changes.
        /// </summary>
        private readonly IList<ClassModel> _classModels;
        /// <summary>
        /// A mapped copy of the login control's locations. Links are recorded here in memory and
        /// reach the server only through ChannelOpenend.
        /// </summary>
        private readonly IList<LocationForClass> _locations;
        private readonly string _currentFullFile;
        /// <summary>
        /// Set once a channel open has been started without throwing. FormClosing turns it into
        /// DialogResult OK instead of Cancel.
        /// </summary>
        private bool _hasLinked;
        /// <summary>
        /// Set by a completed link and cleared only when ChannelOpenend finishes without an
        /// exception. It drives the prompt in FormClosing.
        /// </summary>
        private bool _unsavedChanges;
        /// <summary>
        /// Not readonly because ChannelOpenend replaces it with the id the server returns from
        /// LinkClasses.
        /// </summary>
        private int _currentFileId;
        private string _currentFileSyncKey;
        private readonly Guid _currentFileGuid;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public ByClassForm(IList<ClassModel> selectedClasses, string currentFile, string currentFullFile, FileId currentFileId)
        {
            InitializeComponent();
            // Must run before either grid is loaded, because it defines the data source columns
            // that the Rows.Add calls fill by position.
            InitializeSourceAndGrids();
            _classModels = selectedClasses;
            _hasLinked = false;
            _unsavedChanges = false;
            _currentFullFile = currentFullFile;
            // Set before the grids load: LoadClassGrid matches the classes' locations by this file
            // id. A null file id leaves 0, Guid.Empty and an empty sync key, which ChannelOpenend
            // treats as "not yet assigned".
            _currentFileId = currentFileId?.Id ?? 0;
            _currentFileGuid = currentFileId?.Guid ?? Guid.Empty;
            _currentFileSyncKey = currentFileId?.SyncKey ?? string.Empty;
            // Loaded before LoadClassGrid, which looks up each class's current location in this
            // list.
            _locations = Mapper.Map<IList<LocationForClass>>(WeltebexLoginControl.Locations);
            // A null checkbox would filter to un-linked locations. The designer creates it
            // unchecked, so every location is shown at first.
            LoadLocationGrid(ShowUnLinkedLocations == null || ShowUnLinkedLocations.Checked);
            // Classes always load unfiltered here, matching the unchecked ShowUnLinkedClasses box.
            LoadClassGrid(false);
            UsingOpenFileTxt.Text = string.Format("Using the open QuickBooks file: {0}", currentFile);
        }

        private void InitializeSourceAndGrids()
        {
            Classes.Band.Columns.Clear();
            // Column order is positional: LoadClassGrid adds FileId, ListId, FullName and
            // LocationId in exactly this order.
            Classes.Band.Columns.Add("FileId", typeof(int));
            Classes.Band.Columns.Add("ListId", typeof(string));
            Classes.Band.Columns.Add("FullName", typeof(string));
            Classes.Band.Columns.Add("LocationId", typeof(int));

            foreach (UltraDataColumn column in Classes.Band.Columns)
            {
                column.ReadOnly = DefaultableBoolean.False;
            }

            //classes grid
            Classes.AllowDelete = false;
            // The null branch applies only if the designer code has not already created the grid.
            if (ClassGrid == null)
            {
                ClassGrid = new UltraGrid();
            }
            ClassGrid.DisplayLayout.LoadStyle = LoadStyle.LoadOnDemand;
            ClassGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            // With click-to-select-row and single selection, ClassSelectedRowListId can read the
            // one row in Selected.Rows.
            ClassGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            ClassGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            ClassGrid.DisplayLayout.Override.SelectTypeCell = SelectType.Single;
            ClassGrid.DataSource = Classes;

            // Hide all columns that have the letters "Id" in their name. These should not be shown in the grid.
            foreach (var col in ClassGrid.DisplayLayout.Bands[0].Columns)
            {
                // This is a case-sensitive substring test. It hides FileId, ListId and LocationId,
                // leaving FullName as the only visible column.
                if (col.Key.Contains("Id"))
                {
                    col.Hidden = true;
                }
            }

            ClassGrid.DisplayLayout.Bands[0].Columns["FullName"].Header.Caption = "Reporting Class";
            ClassGrid.DisplayLayout.Bands[0].Columns["FullName"].CellActivation = Activation.NoEdit;

            ClassGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            // The false argument sorts ascending by class name.
            ClassGrid.DisplayLayout.Bands[0].SortedColumns.Add("FullName", false);
            //end classes grid

            //locations source
            Locations.Band.Columns.Clear();
            // There are twelve columns. LoadLocationGrid supplies values for the first ten, and
            // InitializeRow fills Link and AddressReset.
            Locations.Band.Columns.Add("Id", typeof(int));
            Locations.Band.Columns.Add("Name", typeof(string));
            Locations.Band.Columns.Add("FileId", typeof(int));
            Locations.Band.Columns.Add("ContainerFileId", typeof(int?));
            Locations.Band.Columns.Add("FilePath", typeof(string));
            Locations.Band.Columns.Add("ClassName", typeof(string));
            Locations.Band.Columns.Add("ClassListId", typeof(string));
            Locations.Band.Columns.Add("CompanyId", typeof(int));
            Locations.Band.Columns.Add("CompanyName", typeof(string));
            Locations.Band.Columns.Add("ShouldUpdate", typeof(bool));
            // Link and AddressReset carry no model data. They hold only the button captions, and
            // ListofLocations_ClickCellButton tells them apart by column key.
            Locations.Band.Columns.Add("Link");
            Locations.Band.Columns.Add("AddressReset");


            foreach (UltraDataColumn column in Locations.Band.Columns)
            {
                column.ReadOnly = DefaultableBoolean.False;
            }

            //locations grid
            Locations.AllowDelete = false;
            if (ListofLocations == null)
            {
                ListofLocations = new UltraGrid();
            }
            ListofLocations.DisplayLayout.LoadStyle = LoadStyle.LoadOnDemand;
            ListofLocations.DisplayLayout.Override.RowSelectors = DefaultableBoolean.True;
            ListofLocations.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            ListofLocations.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            ListofLocations.DisplayLayout.Override.SelectTypeCell = SelectType.Single;
            ListofLocations.DataSource = Locations;

            foreach (var col in ListofLocations.DisplayLayout.Bands[0].Columns)
            {
                if (col.Key.Contains("Link") || col.Key.Contains("AddressReset"))
                {
                    col.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                    col.ButtonDisplayStyle = ButtonDisplayStyle.Always;
                }
                // This substring test hides Id, FileId, ContainerFileId, ClassListId and
                // CompanyId. The Id cell is still read in code to find the clicked location.
                if (col.Key.Contains("Id"))
                {
                    col.Hidden = true;
                }
                if (col.Key.Contains("ShouldUpdate"))
                {
                    col.Hidden = true;
                }
            }

            // Moves the Link button to the leftmost column, with a narrow width and a blank
            // header.
            ListofLocations.DisplayLayout.Bands[0].Columns["Link"].Header.VisiblePosition = 0;
            ListofLocations.DisplayLayout.Bands[0].Columns["Link"].Width = 15;
            ListofLocations.DisplayLayout.Bands[0].Columns["Link"].Header.Caption = "";
            ListofLocations.DisplayLayout.Bands[0].Columns["Link"].CellActivation = Activation.AllowEdit;
            ListofLocations.DisplayLayout.Bands[0].Columns["Name"].Header.Caption = "Location";
            ListofLocations.DisplayLayout.Bands[0].Columns["Name"].CellActivation = Activation.NoEdit;
            ListofLocations.DisplayLayout.Bands[0].Columns["Name"].Width = 80;
            ListofLocations.DisplayLayout.Bands[0].Columns["FilePath"].Header.Caption = "File Path";
            ListofLocations.DisplayLayout.Bands[0].Columns["FilePath"].CellActivation = Activation.NoEdit;
            ListofLocations.DisplayLayout.Bands[0].Columns["ClassName"].Header.Caption = "Reporting Class";
            ListofLocations.DisplayLayout.Bands[0].Columns["ClassName"].CellActivation = Activation.NoEdit;
            ListofLocations.DisplayLayout.Bands[0].Columns["CompanyName"].Header.Caption = "Company";
            ListofLocations.DisplayLayout.Bands[0].Columns["CompanyName"].CellActivation = Activation.NoEdit;

            ListofLocations.DisplayLayout.Bands[0].Columns["AddressReset"].Header.Caption = "";
            ListofLocations.DisplayLayout.Bands[0].Columns["AddressReset"].Width = 42;

            ListofLocations.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            // The third argument groups rows by company. Combined with the designer's
            // OutlookGroupBy view style, this puts every location under a company group row.
            ListofLocations.DisplayLayout.Bands[0].SortedColumns.Add("CompanyName", false, true);
            //end locations grid
        }

        /// <summary>
        /// Adds data to the grids; one for classes and one for locations. Datasource property
        /// is used to populate the data in the grids. 
        /// </summary>
        /// <param name="onlyUnlinked">True: Only show un-linked locations. False: All locations</param>
        private void LoadLocationGrid(bool onlyUnlinked)
        {
            // When IsEmpty reports no locations, the method returns before Rows.Clear, so any rows
            // already shown stay in place.
            if (_locations.IsEmpty())
            {
                return;
            }

            Locations.Rows.Clear();
            foreach (var location in _locations)
            {
                // A location counts as un-linked only if it has no class list id and its FileId is
                // 0. For example, a location with FileId 3 but no class is still hidden by this
                // filter.
                if (onlyUnlinked && !String.IsNullOrEmpty(location.ClassListId))
                    continue;
                if (onlyUnlinked && location.FileId != 0)
                    continue;

                // Values must follow the column order defined in InitializeSourceAndGrids. The two
                // button columns are left empty here.
                Locations.Rows.Add(new object[] {
                    location.Id, location.Name, location.FileId, location.ContainerFileId, location.FilePath,
                    location.ClassName, location.ClassListId, location.CompanyId, location.CompanyName, 
                    location.ShouldUpdate});
            }

            // Rows sit under company group rows, so they are expanded after every reload to keep
            // them visible.
            ListofLocations.Rows.ExpandAll(true);
        }

        /// <summary>
        /// Adds data to the grids; one for classes and one for locations. Datasource property
        /// is used to populate the data in the grids. 
        /// </summary>
        /// <param name="onlyUnlinked">True: Only show un-linked classes. False: All classes</param>
        private void LoadClassGrid(bool onlyUnlinked)
        {
            // With no classes, the method returns before clearing, leaving any existing rows.
            if (_classModels.IsEmpty())
            {
                return;
            }

            Classes.Rows.Clear();
            foreach (var classModel in _classModels)
            {
                // A class is linked to the location that has its ListId and whose ContainerFileId
                // is the current file. For example, a class with ListId "A" matches a location
                // with ClassListId "A" only when that location belongs to this file. Classes with
                // no match keep whatever LocationId they already had.
                var location = _locations.FirstOrDefault(x => (x.ClassListId == classModel.ListId) && (x.ContainerFileId == _currentFileId));
                    
                if (location != null)
                {
                    classModel.LocationId = location.Id;
                }
            }
            foreach (var classModel in _classModels)
            {
                // The un-linked filter tests only LocationId, so a class counts as linked once any
                // location id is stored on it.
                if (onlyUnlinked && classModel.LocationId != 0)
                    continue;

                Classes.Rows.Add(new object[] { classModel.FileId, classModel.ListId, classModel.FullName, classModel.LocationId });
            }
        }
        
        /// <summary>
        /// Links the selected location with the selected class.
        /// </summary>
        private void ListofLocations_ClickCellButton(object sender, CellEventArgs e)
        {
            //run address form when reset address button is pressed
            if (((UltraGrid)sender).ActiveCell.Column.Key.Equals("AddressReset"))
            {
                // With clearAddress false, the dialog opens with the current address. Cancelling
                // changes nothing, and this button never creates a link.
                RunAddressForm(e, false);
                return;
            }
            //if someone clicked on the button in a column besides Link, then exit
            if (!((UltraGrid)sender).ActiveCell.Column.Key.Equals("Link"))
                return;

            // The location id comes from the hidden Id cell of the row whose button was clicked.
            var locationId = Convert.ToInt32(e.Cell.Row.Cells["Id"].Text);
            // An empty value here means no class row was selected or active, and that case is
            // rejected below.
            var classListId = ClassSelectedRowListId;
            var className = ClassSelectedRowName;

            if (_locations == null || _classModels == null)
            {
                MessageBox.Show(
                    this,
                    "There don't appear to be any QuickBooks classes or company locations. Please re-link your company file and check your QuickBooks permissions.",
                    "Linking By Class",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (locationId == 0 || String.IsNullOrEmpty(classListId))
            {
                MessageBox.Show(this, "Please select a single class and a single location.",
                                "Linking By Class", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Linked locations are found by Id in the in-memory list, not in the grid row.
            var queriedLocation = _locations.FirstOrDefault(x => x.Id == locationId);

            // Finds the location in this file that currently holds the chosen class.
            var previouslyWithNewClassId =
                _locations.FirstOrDefault(
                    x => (x.ClassListId == classListId) && (x.ContainerFileId == _currentFileId));
            // The chosen class moves away from its old location. That location is stripped back to
            // an un-linked state (FileId 0, no class, empty address, not flagged) before the
            // address prompt runs.
            if (previouslyWithNewClassId != null && previouslyWithNewClassId.Id != queriedLocation.Id)
            {
                previouslyWithNewClassId.FileId = 0;
                previouslyWithNewClassId.ClassListId = null;
                previouslyWithNewClassId.ClassName = null;
                previouslyWithNewClassId.FilePath = null;
                previouslyWithNewClassId.Address = new AddressModel();
                previouslyWithNewClassId.ShouldUpdate = false;
            }

            // Linking a class to the location that already holds it changes nothing and shows no
            // address prompt.
            if (previouslyWithNewClassId?.Id == queriedLocation.Id)
            {
                return;
            }

            // if the cancel button was pressed then save nothing
            if (!RunAddressForm(e, true))
            {
                return;
            }

            if (queriedLocation.Id == locationId)
            {
                // Records the link on the location. ShouldUpdate marks it for GetClassModelsToLink
                // to send.
                queriedLocation.ClassListId = classListId;
                queriedLocation.ClassName = className;
                queriedLocation.FilePath = _currentFullFile;
                queriedLocation.ContainerFileId = _currentFileId;
                _unsavedChanges = true;
                queriedLocation.ShouldUpdate = true;

                LoadLocationGrid(ShowUnLinkedLocations.Checked);

                // Whichever class pointed at this location loses it, which keeps one class per
                // location. For example, if class A had location 7 and the user links B to 7,
                // A.LocationId becomes 0 and B's becomes 7.
                var previouslyWithLocationId = _classModels.FirstOrDefault(x => x.LocationId == locationId);
                if (previouslyWithLocationId != null)
                {
                    previouslyWithLocationId.LocationId = 0;
                }
                    
                // Matches on both ListId and the trimmed FullName text read from the class grid.
                var newlyLinkedClassToUpdate = _classModels.FirstOrDefault(x => x.ListId == classListId && x.FullName == className);
                if (newlyLinkedClassToUpdate != null)
                {
                    newlyLinkedClassToUpdate.LocationId = locationId;
                    // The class grid is reloaded only when the class was found. Otherwise it keeps
                    // showing the old state.
                    LoadClassGrid(ShowUnLinkedClasses.Checked);
                }
            }
        }

        /// <summary>
        /// Getter for the selected class' ListId.
        /// </summary>
        private string ClassSelectedRowListId
        {
            get
            {
                //some complicated checking because it does not seem to pick up the selection if it is
                //being processed prior to a cell click. 
                if (ClassGrid != null)
                {
                    // The selected row is preferred, with the active row as the fallback. An empty
                    // string is returned when neither exists.
                    if (ClassGrid.Selected != null && ClassGrid.Selected.Rows != null && ClassGrid.Selected.Rows.Count > 0)
                    {
                        return ClassGrid.Selected.Rows[0].Cells["ListId"].Text.Trim();
                    }
                    if (ClassGrid.ActiveRow != null)
                    {
                        return ClassGrid.ActiveRow.Cells["ListId"].Text.Trim();
                    }
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// Getter for the selected class' name.
        /// </summary>
        private string ClassSelectedRowName
        {
            get
            {
                //some complicated checking because it does not seem to pick up the selection if it is
                //being processed prior to a cell click. 
                if (ClassGrid != null)
                {
                    if (ClassGrid.Selected != null && ClassGrid.Selected.Rows != null && ClassGrid.Selected.Rows.Count > 0)
                    {
                        // Reads FullName by the same rules, so name and ListId come from the same
                        // row.
                        return ClassGrid.Selected.Rows[0].Cells["FullName"].Text.Trim();
                    }
                    if (ClassGrid.ActiveRow != null)
                    {
                        return ClassGrid.ActiveRow.Cells["FullName"].Text.Trim();
                    }
                }

                return String.Empty;
            }
        }

        private void ByClassForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if(_unsavedChanges)
            {
                var selected = MessageBox.Show(this, "Unsaved changes will be lost. Okay to close?", "Weltebex Multi-Location Linking", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                // Closing is cancelled only when the user answers No. Without unsaved changes, the
                // form closes with no prompt.
                e.Cancel = selected == DialogResult.No;
            }

            // Assigned even when the close was just cancelled. The caller sees OK only after a
            // save was started.
            DialogResult = _hasLinked ? DialogResult.OK : DialogResult.Cancel;
        }

        private void FinishSync_Click(object sender, EventArgs e)
        {
            // Save and Sync sets SyncAfterLink to true and the IdleWatcher flag to false, the
            // reverse of Button_JustSave_Click.
            SyncClientSettings.Instance.SyncAfterLink = true;
            IdleWatcher.NeedExtraTimeAfterLinking = false;
            // The button stays disabled unless starting the open throws, which also applies when
            // credentials are missing.
            FinishSync.Enabled = false;

            try
            {
                // Without stored credentials the click does nothing further, and _hasLinked stays
                // false.
                if (WeltebexLoginControl.ContributorUsername == null || WeltebexLoginControl.ContributorPassword == null)
                {
                    return;
                }

                // BeginOpen only starts the open. The actual linking happens later in
                // ChannelOpenend, which is passed as the callback.
                CustomChannelFactory<IContributorService>.BeginOpen(ChannelOpenend, WeltebexLoginControl.ContributorUsername, WeltebexLoginControl.ContributorPassword);
                _hasLinked = true;
            }
            catch (Exception ex)
            {
                OnLinkError(ex);
                FinishSync.Enabled = true; 
            }
            
        }

        private void Button_JustSave_Click(object sender, EventArgs e)
        {
            // Same flow as FinishSync_Click, except this path asks for no sync after the link and
            // sets the IdleWatcher flag to true.
            SyncClientSettings.Instance.SyncAfterLink = false;
            IdleWatcher.NeedExtraTimeAfterLinking = true;
            FinishSync.Enabled = false;
            try
            {
                if (WeltebexLoginControl.ContributorUsername == null || WeltebexLoginControl.ContributorPassword == null)
                {
                    return;
                }

                CustomChannelFactory<IContributorService>.BeginOpen(ChannelOpenend, WeltebexLoginControl.ContributorUsername, WeltebexLoginControl.ContributorPassword);
                _hasLinked = true;
            }
            catch (Exception ex)
            {
                OnLinkError(ex);
                FinishSync.Enabled = true;
            }

            //close this modal, save the info the the client and then update the locations from the server--this may result in some changes
            // to the email provider, which cannot be closed while this modal is open
            WeltebexLoginControl.UpdateLocationsFromServer();
        }

        /// <summary>
        /// Runs once the contributor channel is open. Whether it succeeds or fails, the finally
        /// block refreshes the locations and closes the form.
        /// </summary>
        private void ChannelOpenend(ChannelMetadata<IContributorService> metadata)
        {
            try
            {
                // The QuickBooks connection is opened up front so the file id returned by the
                // server can be written into the company file.
                using (var qbCn = QbConnection.GetConnection(Logger, false, QBXMLRPConnectionType.localQBD))
                {
                    // A null result means nothing is sent to the server, but the finally block
                    // still refreshes and closes.
                    var classesToLink = GetClassModelsToLink();
                    if (classesToLink != null)
                    {
                        // A new Guid or sync key is generated only when the form received none. Id
                        // is passed as is, which is 0 for a file that had no id.
                        var fileIdModel =
                            new FileIdModel
                            {
                                Id = _currentFileId,
                                Guid = _currentFileGuid == Guid.Empty
                                    ? FileIdUtility.GenerateGuid()
                                    : _currentFileGuid,
                                SyncKey = _currentFileSyncKey == string.Empty
                                    ? FileIdUtility.GenerateSyncKey(_currentFullFile)
                                    : _currentFileSyncKey
                            };

                        // Both arguments are passed by ref, and fileIdModel.Id is read afterwards
                        // as the server-assigned file id.
                        metadata.Channel.LinkClasses(ref classesToLink, ref fileIdModel, _currentFullFile);
                        PlaceNewFileIdInFile(qbCn, fileIdModel);
                        _currentFileId = fileIdModel.Id;
                    }
                }
                // Skipped when an exception is thrown, so the Close call in finally still raises
                // the unsaved-changes prompt.
                _unsavedChanges = false;
            }
            catch (Exception ex)
            {
                OnLinkError(ex);
            }finally
            {
                WeltebexLoginControl.UpdateLocationsFromServer();
                // Close goes through ControlExtensions.Invoke, the same way OnLinkError shows its
                // message.
                ControlExtensions.Invoke(this, new Action(Close));
            }
        }

        /// <summary>
        /// Using the new file id received from the server, update the info received from the server. 
        /// </summary>
        /// <param name="qbCn">QbConnection object.</param>
        /// <param name="fileIdModel">FileId object received from the server.</param>
        private static void PlaceNewFileIdInFile(QbConnection qbCn, FileIdModel fileIdModel)
        {
            // Opens a multi-user session on the file, then FileIdProvider writes the id, Guid and
            // sync key into it.
            using (var qbSession = qbCn.BeginSession(null, QBFileMode.qbFileOpenMultiUser))
            {
                var fileIdProvider = new FileIdProvider(qbSession);
                fileIdProvider.PlaceFileId(new FileId(fileIdModel.Id, fileIdModel.Guid, fileIdModel.SyncKey));
            }
        }

        private IList<ClassModel> GetClassModelsToLink()
        {
            // Re-flags locations already linked in this file, so those links are sent to the
            // server again along with the new ones.
            setUnchangedClassesToUpdate();
            var locations = _locations.Where(x => x.ShouldUpdate).ToArray();
            // Null here tells ChannelOpenend to skip the server call.
            if (!locations.Any())
            {
                return null;
            }
            var classModelsToLink = new List<ClassModel>(locations.Count());

            foreach (var location in locations)
            {
                // Each flagged location must have a class whose LocationId points at it. If even
                // one has none, the whole batch returns null and nothing is sent.
                var classModel = _classModels.FirstOrDefault(x => x.LocationId == location.Id);

                if (classModel == null)
                {
                    return null;
                }
                // The address entered in the dialog travels to the server on the class model.
                classModel.Address = location.Address;
                classModelsToLink.Add(classModel);
            }
            return classModelsToLink;
        }

        /// <summary>
        ///  Locations that are already marked for updating because they have had a QB class
        /// assigned already will lose their flag when closed or refreshed. This ensures that
        /// any locations that were marked as should update, stay that way when sending them to the server.
        /// </summary>
        private void setUnchangedClassesToUpdate()
        {
            foreach (var location in _locations)
            {
                // Flags a location when a class points at it and the location belongs to the
                // current file. For example, a location with ContainerFileId 5 is flagged only
                // while _currentFileId is 5.
                var linkedClass = _classModels.FirstOrDefault(x => x.LocationId == location.Id && location.ContainerFileId == _currentFileId);

                if (linkedClass != null)
                {
                    location.ShouldUpdate = true;
                }
            }
        }

        private void OnLinkError(Exception exception)
        {
            // Shown on the form's thread, not thrown: ChannelOpenend runs on a pool thread, where an
            // exception would end the program.
            ControlExtensions.Invoke(this, new Action(() => MessageBox.Show(this, exception.Message, "Error Linking", MessageBoxButtons.OK, MessageBoxIcon.Error)));
        }

        private void ListofLocations_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Rows are re-added on every reload, so each new row gets its captions here once, not
            // again on re-initialization.
            if (!e.ReInitialize)
            {
                e.Row.Cells["Link"].Value = "Link";
                e.Row.Cells["AddressReset"].Value = "Reset Address";
                // Rows without a class name hide the Reset Address button, so only linked
                // locations can edit their address.
                if (String.IsNullOrEmpty(e.Row.Cells["ClassName"].Value.ToString()))
                {
                    e.Row.Cells["AddressReset"].Hidden = true;
                }
            }
        }

        /// <summary>
        /// Method to run the modal form to modify the location address. 
        /// </summary>
        /// <param name="e">Grid event arguments.</param>
        /// <param name="clearAddress">True: the form starts empty and an address is required. False: the form shows the current address.</param>
        /// <returns>True: The DialogResult == DialogResult.OK. False: DialogResult.Cancel</returns>
        private bool RunAddressForm(CellEventArgs e, bool clearAddress)
        {
            using (AddressEntryForm form = new AddressEntryForm())
            {
                // The location is found by the hidden Id cell, the same way the link handler finds
                // it.
                var locIdForAddress = Convert.ToInt32(e.Cell.Row.Cells["Id"].Text);
                var locForAddress = _locations.FirstOrDefault(x => x.Id == locIdForAddress);
                if (!clearAddress)
                {
                    form.SetAddress(locForAddress);
                }
                form.ShowDialog();
                // For a new link (clearAddress true), cancelling shows an error and returns false,
                // which aborts the link.
                if (form.DialogResult == DialogResult.Cancel && clearAddress)
                {
                    MessageBox.Show(this, "You must enter an address in order to link a QuickBooks class to a location.",
                                    "Address for Location", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                if (form.DialogResult == DialogResult.Cancel && !clearAddress)
                {
                    return false;
                }
                // When the location id is not in _locations, the entered address is discarded and
                // the method returns false.
                if (locForAddress != null)
                {
                    locForAddress.Address = form.GetAddress();
                    // The class that already holds this location's ListId, compared with ordinal
                    // matching, is pointed back at the location.
                    var classToFind = _classModels.FirstOrDefault(x => String.Equals(x.ListId, locForAddress.ClassListId,
                                                                                     StringComparison.Ordinal));
                    if (classToFind != null)
                    {
                        classToFind.LocationId = locForAddress.Id;
                    }
                    return true;
                }
            }

            return false;
        }

        private void ShowUnLinkedClasses_CheckedChanged(object sender, EventArgs e)
        {
            // Filters only the in-memory lists. The server is not contacted again.
            LoadClassGrid(ShowUnLinkedClasses.Checked);
        }

        private void ShowUnLinkedLocations_CheckedChanged(object sender, EventArgs e)
        {
            // Rebuilds the location rows from _locations, so links made in this session stay
            // visible under either filter.
            LoadLocationGrid(ShowUnLinkedLocations.Checked);
        }
    }
}
