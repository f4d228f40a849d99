/*
 * A WinForms control that lists sync locations in a grid grouped by file type and company, lets
 * the user tick rows, and marks rows as files finish. InitializeComponent creates the grid and its
 * data source and hooks the Load handler. The Load handler defines the columns and binds the grid.
 * LoadGrid then adds rows by column position, so it relies on Load having run first.
 * SyncGridSelectedRows reads the ticked rows back, and BulkFileCompleted writes a Status value
 * into matching rows. Both work through the one SyncGrid and Syncables pair the control owns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Enumeration;
using MelreNex.CyleBex.Shared.Reporting;
using MelreNex.CyleBex.Shared.SharedUtility;
using DormeRa.SyncClient.ResizableControls;
using DormeRa.SyncService.Shared.GenericQueries;

namespace DormeRa.SyncClient.Grid
{
    /// <summary>
    /// Each instance owns one grid bound to one data source; the Load handler's null-coalescing
    /// assignments keep the designer-made instances and only create new ones if those fields are
    /// null.
    /// </summary>
    public class BulkLocationGrid : WeltebexUserControl
    {
        /// <summary>
        /// Collection of SyncGrid rows that do not have their Select boolean set to true
        /// </summary>
        public IEnumerable<Infragistics.Win.UltraWinGrid.UltraGridRow> SyncGridUnselectedRows => SyncGrid?.FlattenedRows().Where(x => !Convert.ToBoolean(x.GetCellValue("Select"))) ?? Enumerable.Empty<Infragistics.Win.UltraWinGrid.UltraGridRow>();
        /// <summary>
        /// Collection of SyncGrid rows that have their Select boolean set to true
        /// </summary>
        [NotNull]
        public IEnumerable<Infragistics.Win.UltraWinGrid.UltraGridRow> SyncGridSelectedRows(params FileType[] fileType)
        {
            if (SyncGrid == null)
            {
                // With no grid there is nothing to select, so an empty sequence is returned rather
                // than null, which keeps the NotNull annotation true.
                return Enumerable.Empty<Infragistics.Win.UltraWinGrid.UltraGridRow>();
            }

            // A row counts as selected only when its Select cell converts to true.
            IEnumerable<Infragistics.Win.UltraWinGrid.UltraGridRow> rows = SyncGrid.FlattenedRows().Where(x => Convert.ToBoolean(x.GetCellValue("Select")));

            // Rows that share a FilePath collapse to the first one (compared case-sensitively), so
            // each file is returned once even when several locations use it. A null or empty
            // fileType (a call with no arguments) skips the type filter.
            return (fileType == null || fileType.Length == 0 ? rows : rows.Where(x => Enumeration.GuessFrom<FileType>(x.GetCellValue("FileType"), true).IsAny(fileType.Cast<Enumeration>().ToArray()))).DistinctBy(x => x.GetCellValue("FilePath"), (x, y) => StringComparer.Ordinal.Equals(x, y));
        }

        /// <summary>
        /// InitializeComponent also subscribes the Load handler, so column setup happens later,
        /// when the control first loads, not here.
        /// </summary>
        public BulkLocationGrid() => InitializeComponent();

        /// <summary>
        /// Adding the control to the container lets that container dispose it along with its other
        /// components.
        /// </summary>
        public BulkLocationGrid(System.ComponentModel.IContainer container) : this() => container.Add(this);

        /// <summary>
        /// The grid's layout, captions and hidden columns are all set here rather than in the
        /// designer, after the columns exist.
        /// </summary>
        private void WeltebexBulkLocationGrid_Load(object sender, EventArgs e)
        {
            // The column order here must match the value order in Rows.Add in LoadGrid, because
            // values are placed by position.
            Syncables ??= new Infragistics.Win.UltraWinDataSource.UltraDataSource();
            // Columns are cleared first so that reloading the control does not add a second copy
            // of each column.
            Syncables.Band.Columns.Clear();
            // Select holds the tick box; both selection members read it by this exact name through
            // Convert.ToBoolean.
            Syncables.Band.Columns.Add("Select", typeof(bool));
            Syncables.Band.Columns.Add("Id", typeof(int));
            Syncables.Band.Columns.Add("Name", typeof(string));
            Syncables.Band.Columns.Add("FileId", typeof(int));
            // FilePath is the key for de-duplicating selected rows and for matching completed
            // files in BulkFileCompleted.
            Syncables.Band.Columns.Add("FilePath", typeof(string));
            Syncables.Band.Columns.Add("CompanyId", typeof(int));
            Syncables.Band.Columns.Add("CompanyName", typeof(string));
            Syncables.Band.Columns.Add("ClassName", typeof(string));
            // Status starts empty and is only written by BulkFileCompleted; the column is hidden
            // below, so the value is kept in the data but not shown.
            Syncables.Band.Columns.Add("Status", typeof(string));
            // FileType holds the enumeration's DisplayName text, which SyncGridSelectedRows parses
            // back with GuessFrom to filter by type.
            Syncables.Band.Columns.Add("FileType", typeof(string));

            SyncGrid ??= new Infragistics.Win.UltraWinGrid.UltraGrid();

            SyncGrid.DisplayLayout.LoadStyle = Infragistics.Win.UltraWinGrid.LoadStyle.LoadOnDemand;
            // The band's columns only exist after the data source is bound, so every
            // Bands[0].Columns lookup below must come after this line.
            SyncGrid.DataSource = Syncables;

            // Hiding only affects display; these id values stay in each row for code that reads
            // cells by name.
            SyncGrid.DisplayLayout.Bands[0].Columns["Id"].Hidden = true;
            SyncGrid.DisplayLayout.Bands[0].Columns["FileId"].Hidden = true;
            SyncGrid.DisplayLayout.Bands[0].Columns["CompanyId"].Hidden = true;
            SyncGrid.DisplayLayout.Bands[0].Columns["Status"].Hidden = true;

            SyncGrid.DisplayLayout.Bands[0].Columns["Select"].Width = 20;
            SyncGrid.DisplayLayout.Bands[0].Columns["Select"].Header.Caption = "";
            SyncGrid.DisplayLayout.Bands[0].Columns["Select"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            SyncGrid.DisplayLayout.Bands[0].Columns["Select"].Header.CheckBoxVisibility = Infragistics.Win.UltraWinGrid.HeaderCheckBoxVisibility.Always;
            SyncGrid.DisplayLayout.Bands[0].Columns["Select"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;

            SyncGrid.DisplayLayout.Bands[0].Columns["Name"].Header.Caption = "Location";
            // The descriptive columns are disabled so users cannot edit them, while Select is left
            // editable as the tick box.
            SyncGrid.DisplayLayout.Bands[0].Columns["Name"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;

            SyncGrid.DisplayLayout.Bands[0].Columns["FilePath"].Header.Caption = "Accounting File";
            SyncGrid.DisplayLayout.Bands[0].Columns["FilePath"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;

            SyncGrid.DisplayLayout.Bands[0].Columns["ClassName"].Header.Caption = "Reporting Class";
            SyncGrid.DisplayLayout.Bands[0].Columns["ClassName"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;

            SyncGrid.DisplayLayout.Bands[0].Columns["CompanyName"].Header.Caption = "Company";
            SyncGrid.DisplayLayout.Bands[0].Columns["CompanyName"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.Disabled;

            // These two calls sort ascending and group, first by FileType and then by CompanyName,
            // which gives the nested file-type and company groups.
            SyncGrid.DisplayLayout.Bands[0].SortedColumns.Add("FileType", false, true);
            SyncGrid.DisplayLayout.Bands[0].SortedColumns.Add("CompanyName", false, true);

            SyncGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
        }

        /// <summary>
        /// Locations with no FilePath are skipped. A missing FileType throws, and any rows added
        /// before it stay in the grid. Every row starts ticked, with an empty Status.
        /// </summary>
        public void LoadGrid(IEnumerable<Location> locations)
        {
            // Clearing first makes each call replace the list, so calling again with the same
            // locations gives the same rows and no duplicates.
            Syncables.Rows.Clear();
            // For example, three locations where one has a null or empty FilePath yield two rows,
            // and that third location is never checked for a FileType.
            foreach (Location l in locations.Where(x => !string.IsNullOrEmpty(x.FilePath)))
            {
                if (l.FileType == null)
                {
                    throw new Exception($"Location {l.Id} - {l.Name} has no FileType. Unable to process");
                }

                // The ten values follow the column order from the Load handler: Select true, the
                // ids and names, an empty Status, then the FileType display name.
                Syncables.Rows.Add(true, l.Id, l.Name, l.FileId, l.FilePath, l.CompanyId, l.CompanyName, l.ClassName, "", l.FileType.DisplayName);
            }
            // Group-by rows are expanded so every location is visible without clicking into its
            // group.
            SyncGrid.Rows?.ExpandAll(true);
        }

        /// <summary>
        /// Marks every grid row whose file path matches the finished file; it can be called from
        /// any thread.
        /// </summary>
        public void BulkFileCompleted(string filepath)
        {
            if (SyncGrid == null)
            {
                return;
            }

            // This may be called from a sync thread, so the work is re-run on the grid's UI
            // thread.
            if (SyncGrid.InvokeRequired)
            {
                // Invoke re-enters this method on the UI thread, where InvokeRequired is false, so
                // the return stops the work running a second time on the calling thread.
                ControlExtensions.Invoke(SyncGrid, new Action(() => BulkFileCompleted(filepath)));
                return;
            }

            if (SyncGrid.Rows != null)
            {
                // Matching here ignores case, while SyncGridSelectedRows de-duplicates
                // case-sensitively. Rows with paths "X\f" and "x\F" come back as two selected
                // entries, yet one call here marks both.
                foreach (Infragistics.Win.UltraWinGrid.UltraGridRow x in SyncGrid.FlattenedRows())
                {
                    // The path is compared ignoring case, and every row for that file is marked,
                    // not just the first.
                    if (string.Equals(x.GetCellValue("FilePath") as string, filepath, StringComparison.OrdinalIgnoreCase))
                    {
                        // Only this row's cell changes, so rows for other files keep their current
                        // Status.
                        x.Cells["Status"].Value = "Complete";
                    }
                }
            }
            else
            {
                // When the grid has no rows collection, it reloads from the login control's
                // locations and marks nothing.
                LoadGrid(WeltebexLoginControl.Locations);
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The components container holds Syncables, which was created with it, so disposing the
        /// container disposes the data source. The grid is a child control and is released by the
        /// base Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.SyncGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.Syncables = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.SyncGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Syncables)).BeginInit();
            this.SuspendLayout();
            // 
            // SyncGrid
            // 
            this.SyncGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.SyncGrid.DisplayLayout.Appearance = appearance1;
            this.SyncGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.SyncGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.SyncGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.SyncGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.SyncGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.SyncGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.SyncGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.SyncGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SyncGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.SyncGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.SyncGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.SyncGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.SyncGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.SyncGrid.DisplayLayout.Override.CellAppearance = appearance8;
            this.SyncGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.SyncGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.SyncGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.SyncGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.SyncGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.SyncGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.SyncGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.SyncGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.SyncGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.SyncGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.SyncGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.SyncGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.SyncGrid.Location = new System.Drawing.Point(0, 0);
            this.SyncGrid.Name = "SyncGrid";
            this.SyncGrid.Size = new System.Drawing.Size(780, 350);
            this.SyncGrid.TabIndex = 0;
            this.SyncGrid.Text = "ultraGrid1";
            // 
            // BulkLocationGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SyncGrid);
            this.Name = "BulkLocationGrid";
            this.Size = new System.Drawing.Size(780, 350);
            this.Load += new System.EventHandler(this.WeltebexBulkLocationGrid_Load);
            ((System.ComponentModel.ISupportInitialize)(this.SyncGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Syncables)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Component Designer generated code

        /// <summary>
        /// The grid is created in InitializeComponent and added to Controls; the public members
        /// check it for null before use.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid SyncGrid;
        /// <summary>
        /// The bound data source; LoadGrid writes rows here, and the grid's columns come from the
        /// band defined in the Load handler.
        /// </summary>
        private Infragistics.Win.UltraWinDataSource.UltraDataSource Syncables;
    }
}
