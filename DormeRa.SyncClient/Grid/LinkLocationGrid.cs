/*
 * Wraps a single-selection, read-only grid bound to an in-memory data source of location rows. The
 * constructor defines the data source's columns, then binds the grid, then adjusts the bound
 * columns by key, so those keys must exist before binding. LoadGrid clears the rows and refills
 * them in sorted order. SelectedLocationId reads the hidden Id cell of the chosen row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DormeRa.SyncClient.ResizableControls;
using DormeRa.SyncService.Shared.GenericQueries;

namespace DormeRa.SyncClient.Grid
{
    /// <summary>
    /// Lists locations to pick one from; SelectedLocationId is 0 while no location row is chosen.
    /// </summary>
    public class LinkLocationGrid : WeltebexUserControl
    {
        public LinkLocationGrid()
        {
            // Creates Locations and LocationGrid, so it must run before either is used below.
            InitializeComponent();

            // The column order here must match the value order in Rows.Add in LoadGrid.
            Locations.Band.Columns.Add("Id", typeof(int));
            Locations.Band.Columns.Add("Name", typeof(string));
            Locations.Band.Columns.Add("CompanyName", typeof(string));
            Locations.Band.Columns.Add("FilePath", typeof(string));
            Locations.Band.Columns.Add("ClassName", typeof(string));
            Locations.Band.Columns.Add("FileType", typeof(string));

            // A click on any cell selects the whole row, and only one row can be selected, so
            // SelectedLocationId has at most one selected row to read.
            LocationGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            LocationGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            LocationGrid.DataSource = Locations;

            // Id stays in the data so SelectedLocationId can read it, but the user never sees it.
            LocationGrid.DisplayLayout.Bands[0].Columns["Id"].Hidden = true;
            LocationGrid.DisplayLayout.Bands[0].Columns["Name"].Header.Caption = "Location";
            LocationGrid.DisplayLayout.Bands[0].Columns["CompanyName"].Header.Caption = "Company";
            LocationGrid.DisplayLayout.Bands[0].Columns["FilePath"].Header.Caption = "Accounting File";
            LocationGrid.DisplayLayout.Bands[0].Columns["ClassName"].Header.Caption = "Reporting Class";
            LocationGrid.DisplayLayout.Bands[0].Columns["FileType"].Header.Caption = "File Type";
            // Every column is made non-editable, so clicks only select rows.
            foreach (var column in LocationGrid.DisplayLayout.Bands[0].Columns)
            {
                column.CellActivation = Infragistics.Win.UltraWinGrid.Activation.NoEdit;
            }
            LocationGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
        }

        public int SelectedLocationId
        {
            get
            {
                // The selected row wins, and the active row is the fallback. With neither one
                // present the result is 0.
                var row = LocationGrid.Selected.Rows.Count > 0 ? LocationGrid.Selected.Rows[0] : LocationGrid.ActiveRow;
                return row == null ? 0 : Convert.ToInt32(row.GetCellValue("Id"));
            }
        }

        public void LoadGrid(IEnumerable<Location> locations)
        {
            // Clearing first makes each call replace the list, so repeated loads don't pile up
            // duplicate rows.
            Locations.Rows.Clear();
            // Sorts by company, then by location name. For example, (B, Alpha), (A, Zulu), (A,
            // Bravo) show as A/Bravo, A/Zulu, B/Alpha. A null locations argument throws here.
            foreach (Location l in locations.OrderBy(x => x.CompanyName).ThenBy(x => x.Name))
            {
                // A null FileType leaves the File Type cell null instead of throwing.
                Locations.Rows.Add(l.Id, l.Name, l.CompanyName, l.FilePath, l.ClassName, l.FileType?.DisplayName);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.LocationGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.Locations = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.LocationGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Locations)).BeginInit();
            this.SuspendLayout();
            // 
            // LocationGrid
            // 
            this.LocationGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.LocationGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.LocationGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LocationGrid.Location = new System.Drawing.Point(0, 0);
            this.LocationGrid.Name = "LocationGrid";
            this.LocationGrid.Size = new System.Drawing.Size(755, 418);
            this.LocationGrid.TabIndex = 0;
            // 
            // LinkLocationGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LocationGrid);
            this.Name = "LinkLocationGrid";
            this.Size = new System.Drawing.Size(755, 418);
            ((System.ComponentModel.ISupportInitialize)(this.LocationGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Locations)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Infragistics.Win.UltraWinGrid.UltraGrid LocationGrid;
        private Infragistics.Win.UltraWinDataSource.UltraDataSource Locations;
    }
}
