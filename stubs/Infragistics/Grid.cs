// Stand-in for the Infragistics WinForms controls (a commercial library that no registry here serves).
// Only the types and members the DorraNex client (DormeRa.SyncClient) uses, built on plain WinForms.
// This file: UltraWinGrid, a grid over a WinForms DataGridView (virtual mode) bound to an
// UltraDataSource, a DataTable/DataView or a list, with sorting, group-by rows, selection and the active row.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation { AllowEdit, NoEdit, Disabled }

    public enum AutoFitStyle { None, ResizeAllColumns }

    public enum ButtonDisplayStyle { Default, Always }

    public enum CellClickAction { Default, EditAndSelectText, RowSelect }

    public enum ColumnStyle { Default, CheckBox, Button }

    public enum HeaderCheckBoxVisibility { Default, Always }

    public enum HeaderClickAction { Default, SortMulti }

    public enum LoadStyle { Default, LoadOnDemand }

    public enum ScrollBounds { Default, ScrollToFill }

    public enum ScrollStyle { Default, Immediate }

    public enum SelectType { Default, Single }

    public enum ViewStyleBand { Vertical, OutlookGroupBy }

    /// <summary>
    /// Its settings are only stored, because this stub draws no group-by box. Infragistics shows
    /// this box above the grid in the OutlookGroupBy view, and users drag column headers into it to
    /// group rows.
    /// </summary>
    public class GroupByBox
    {
        internal GroupByBox() { }

        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
    }

    /// <summary>Settings for every band; the grid reads them when it lays out its rows and columns.</summary>
    public class UltraGridOverride
    {
        private readonly UltraGrid _grid;
        private DefaultableBoolean _rowSelectors;
        private CellClickAction _cellClickAction;
        private SelectType _selectTypeRow;

        internal UltraGridOverride(UltraGrid grid) => _grid = grid;

        /// <summary>
        /// Of these appearances, the grid in this stub reads only a few values: the back color of
        /// RowAppearance, the back and fore colors of ActiveRowAppearance, the back color of
        /// GroupByRowAppearance, the border color of CellAppearance and the alignment of
        /// HeaderAppearance. ActiveCellAppearance, CardAreaAppearance, TemplateAddRowAppearance,
        /// BorderStyleRow, CellPadding, HeaderStyle and SelectTypeCell are stored and never read.
        /// Infragistics applies all of them when it draws the grid.
        /// </summary>
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public int CellPadding { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public SelectType SelectTypeCell { get; set; }

        public DefaultableBoolean RowSelectors
        {
            get => _rowSelectors;
            set { _rowSelectors = value; _grid.ApplyLayout(); }
        }

        public CellClickAction CellClickAction
        {
            get => _cellClickAction;
            set { _cellClickAction = value; _grid.ApplyLayout(); }
        }

        public SelectType SelectTypeRow
        {
            get => _selectTypeRow;
            set { _selectTypeRow = value; _grid.ApplyLayout(); }
        }
    }

    public class UltraGridLayout
    {
        private readonly UltraGrid _grid;
        private AutoFitStyle _autoFitStyle;
        private UIElementBorderStyle _borderStyle;
        private ViewStyleBand _viewStyleBand;

        internal UltraGridLayout(UltraGrid grid)
        {
            _grid = grid;
            Override = new UltraGridOverride(grid);
            Bands = new BandsCollection(new UltraGridBand(grid));
        }

        public BandsCollection Bands { get; }
        public UltraGridOverride Override { get; }
        public GroupByBox GroupByBox { get; } = new GroupByBox();
        /// <summary>
        /// Of Appearance, only the back color reaches the view. CaptionVisible, LoadStyle, the
        /// scroll region limits, ScrollBounds and ScrollStyle are stored and have no effect in this
        /// stub, unlike Infragistics, where they change the caption, row loading and scrolling.
        /// </summary>
        public Appearance Appearance { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public LoadStyle LoadStyle { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyleBand ViewStyleBand
        {
            get => _viewStyleBand;
            set { _viewStyleBand = value; _grid.Rebuild(); }
        }

        public AutoFitStyle AutoFitStyle
        {
            get => _autoFitStyle;
            set { _autoFitStyle = value; _grid.ApplyLayout(); }
        }

        public UIElementBorderStyle BorderStyle
        {
            get => _borderStyle;
            set { _borderStyle = value; _grid.ApplyLayout(); }
        }
    }

    public class BandsCollection
    {
        private readonly UltraGridBand _band;

        internal BandsCollection(UltraGridBand band) => _band = band;

        /// <summary>The grid shows a single band: index 0.</summary>
        public UltraGridBand this[int index] => index == 0 ? _band : throw new ArgumentOutOfRangeException(nameof(index));
    }

    public class UltraGridBand
    {
        internal UltraGridBand(UltraGrid grid)
        {
            Grid = grid;
            Columns = new ColumnsCollection();
            SortedColumns = new SortedColumnsCollection(this);
        }

        internal UltraGrid Grid { get; }
        public ColumnsCollection Columns { get; }
        public SortedColumnsCollection SortedColumns { get; }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        internal readonly List<UltraGridColumn> List = new List<UltraGridColumn>();

        internal ColumnsCollection() { }

        public UltraGridColumn this[string key] => Find(key) ?? throw new ArgumentException($"No column with the key '{key}'.", nameof(key));

        internal UltraGridColumn Find(string key) => List.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));

        public IEnumerator<UltraGridColumn> GetEnumerator() => List.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Sort keys of a band; group-by keys also split the rows into group-by rows.</summary>
    public class SortedColumnsCollection
    {
        internal readonly List<(UltraGridColumn column, bool descending, bool groupBy)> List = new List<(UltraGridColumn, bool, bool)>();
        private readonly UltraGridBand _band;

        internal SortedColumnsCollection(UltraGridBand band) => _band = band;

        public UltraGridColumn Add(string key, bool descending) => Add(key, descending, false);

        public UltraGridColumn Add(string key, bool descending, bool groupBy)
        {
            UltraGridColumn column = _band.Columns[key];
            List.RemoveAll(s => s.column == column);
            List.Add((column, descending, groupBy));
            _band.Grid.Rebuild();
            return column;
        }
    }

    public class ColumnHeader
    {
        private readonly UltraGridColumn _column;
        private string _caption;
        private int _visiblePosition = -1;

        internal ColumnHeader(UltraGridColumn column) => _column = column;

        public string Caption
        {
            get => _caption ?? _column.Key;
            set { _caption = value; _column.Changed(); }
        }

        public HeaderCheckBoxVisibility CheckBoxVisibility
        {
            get => _column.CheckBoxVisibility;
            set { _column.CheckBoxVisibility = value; _column.Changed(); }
        }

        /// <summary>Position among the band's columns; -1 until set keeps the data source's order.</summary>
        public int VisiblePosition
        {
            get => _visiblePosition;
            set { _visiblePosition = value; _column.Changed(); }
        }
    }

    public class UltraGridColumn
    {
        private readonly UltraGridBand _band;
        private bool _hidden;
        private int _width;
        private ColumnStyle _style;
        private Activation _activation;
        internal HeaderCheckBoxVisibility CheckBoxVisibility;

        internal UltraGridColumn(UltraGridBand band, string key, Type dataType, bool readOnly, Func<object, object> get, Action<object, object> set)
        {
            _band = band;
            Key = key;
            DataType = dataType;
            SourceReadOnly = readOnly;
            Get = get;
            Set = set;
            Header = new ColumnHeader(this);
        }

        internal Type DataType;
        internal bool SourceReadOnly;
        internal Func<object, object> Get;
        internal Action<object, object> Set;

        public string Key { get; }
        public ColumnHeader Header { get; }
        /// <summary>
        /// ButtonDisplayStyle is stored and never read here. Button columns always show their
        /// buttons through the DataGridView button column, whatever this value is.
        /// </summary>
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }

        public bool Hidden
        {
            get => _hidden;
            set { _hidden = value; Changed(); }
        }

        public int Width
        {
            get => _width > 0 ? _width : 100;
            set { _width = value; Changed(); }
        }

        public ColumnStyle Style
        {
            get => _style;
            set { _style = value; Changed(); }
        }

        public Activation CellActivation
        {
            get => _activation;
            set { _activation = value; Changed(); }
        }

        internal bool IsCheckBox => _style == ColumnStyle.CheckBox || (_style == ColumnStyle.Default && (Nullable.GetUnderlyingType(DataType) ?? DataType) == typeof(bool));

        internal void Changed() => _band.Grid.ApplyLayout();
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly UltraGrid _grid;
        internal readonly List<UltraGridRow> List;

        internal RowsCollection(UltraGrid grid, List<UltraGridRow> rows)
        {
            _grid = grid;
            List = rows;
        }

        public UltraGridRow this[int index] => List[index];

        /// <summary>Expands the group-by rows of this collection (and, when recursive, those under them).</summary>
        public void ExpandAll(bool recursive)
        {
            Expand(List, recursive);
            _grid.RefreshView();
        }

        private void Expand(IEnumerable<UltraGridRow> rows, bool recursive)
        {
            foreach (UltraGridGroupByRow group in rows.OfType<UltraGridGroupByRow>())
            {
                group.Expanded = true;
                if (recursive)
                    Expand(group.ChildRows.List, true);
            }
        }

        public IEnumerator<UltraGridRow> GetEnumerator() => List.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraGridRow
    {
        private readonly Dictionary<UltraGridColumn, UltraGridCell> _cells = new Dictionary<UltraGridColumn, UltraGridCell>();

        internal UltraGridRow(UltraGridBand band, object listObject)
        {
            Band = band;
            ListObject = listObject;
            Cells = new CellsCollection(this);
        }

        internal UltraGridBand Band { get; }
        internal object ListObject { get; }

        public CellsCollection Cells { get; }

        public object GetCellValue(string key) => Cells[key].Value;

        /// <summary>Makes this the grid's active row.</summary>
        public void Activate() => Band.Grid.ActivateRow(this);

        internal UltraGridCell Cell(UltraGridColumn column)
        {
            if (!_cells.TryGetValue(column, out UltraGridCell cell))
                _cells[column] = cell = new UltraGridCell(this, column);
            return cell;
        }
    }

    /// <summary>A row standing for the rows that share one value of a group-by column.</summary>
    public class UltraGridGroupByRow : UltraGridRow
    {
        internal UltraGridGroupByRow(UltraGridBand band, UltraGridColumn column, object value, string path, int level, RowsCollection children) : base(band, null)
        {
            Level = level;
            Column = column;
            Value = value;
            Path = path;
            ChildRows = children;
            ChildBands = new ChildBandsCollection(new UltraGridChildBand(children));
        }

        internal UltraGridColumn Column { get; }
        internal object Value { get; }
        public ChildBandsCollection ChildBands { get; }

        internal string Path { get; }
        internal int Level { get; }
        internal RowsCollection ChildRows { get; }

        internal bool Expanded
        {
            get => Band.Grid.ExpandedGroups.Contains(Path);
            set { if (value) Band.Grid.ExpandedGroups.Add(Path); else Band.Grid.ExpandedGroups.Remove(Path); }
        }

        internal int DataRowCount => ChildRows.Sum(r => r is UltraGridGroupByRow g ? g.DataRowCount : 1);
    }

    public class UltraGridChildBand
    {
        internal UltraGridChildBand(RowsCollection rows) => Rows = rows;

        public RowsCollection Rows { get; }
    }

    public class ChildBandsCollection : IEnumerable<UltraGridChildBand>
    {
        private readonly UltraGridChildBand[] _bands;

        internal ChildBandsCollection(params UltraGridChildBand[] bands) => _bands = bands;

        public IEnumerator<UltraGridChildBand> GetEnumerator() => ((IEnumerable<UltraGridChildBand>)_bands).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class CellsCollection
    {
        private readonly UltraGridRow _row;

        internal CellsCollection(UltraGridRow row) => _row = row;

        public UltraGridCell this[string key] => _row.Cell(_row.Band.Columns[key]);
    }

    public class UltraGridCell
    {
        private bool _hidden;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; }
        public UltraGridColumn Column { get; }

        /// <summary>The value in the data source; an empty value reads as DBNull.</summary>
        public object Value
        {
            get => Row.ListObject == null ? DBNull.Value : Column.Get(Row.ListObject) ?? DBNull.Value;
            set => Row.Band.Grid.WriteCell(this, value);
        }

        public string Text => Value is DBNull ? "" : Convert.ToString(Value, CultureInfo.CurrentCulture);

        /// <summary>A hidden cell shows nothing and its button does not respond.</summary>
        public bool Hidden
        {
            get => _hidden;
            set { _hidden = value; Row.Band.Grid.RefreshView(); }
        }
    }

    public class SelectedRowsCollection
    {
        internal readonly List<UltraGridRow> List;

        internal SelectedRowsCollection(List<UltraGridRow> rows) => List = rows;

        public int Count => List.Count;

        public UltraGridRow this[int index] => List[index];
    }

    public class Selected
    {
        internal Selected(List<UltraGridRow> rows) => Rows = new SelectedRowsCollection(rows);

        public SelectedRowsCollection Rows { get; }
    }

    public class InitializeRowEventArgs : EventArgs
    {
        internal InitializeRowEventArgs(UltraGridRow row, bool reInitialize)
        {
            Row = row;
            ReInitialize = reInitialize;
        }

        public UltraGridRow Row { get; }
        public bool ReInitialize { get; }
    }

    public class CellEventArgs : EventArgs
    {
        internal CellEventArgs(UltraGridCell cell) => Cell = cell;

        public UltraGridCell Cell { get; }
    }

    public class AfterSelectChangeEventArgs : EventArgs
    {
        internal AfterSelectChangeEventArgs() { }
    }

    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public delegate void CellEventHandler(object sender, CellEventArgs e);

    public delegate void AfterSelectChangeEventHandler(object sender, AfterSelectChangeEventArgs e);

    /// <summary>
    /// The grid: rows of its DataSource (an UltraDataSource, a DataTable/DataView or a list) sorted
    /// and grouped by the band's SortedColumns, shown in a DataGridView with column captions, hidden
    /// columns, check-box and button columns, selection and the active row.
    /// </summary>
    public class UltraGrid : Control, ISupportInitialize
    {
        private readonly View _view;
        private object _dataSource;
        private IBindingList _bindingList;
        private Func<IEnumerable> _items = () => new object[0];
        private Dictionary<object, UltraGridRow> _dataRows = new Dictionary<object, UltraGridRow>();
        private RowsCollection _rows;
        private List<UltraGridRow> _shown = new List<UltraGridRow>();
        private UltraGridRow _active;
        private UltraGridCell _activeCell;
        private List<UltraGridRow> _selected = new List<UltraGridRow>();
        private int _suppress, _initializing, _writing;
        private bool _restorePending;
        internal readonly HashSet<string> ExpandedGroups = new HashSet<string>();

        public UltraGrid()
        {
            _rows = new RowsCollection(this, new List<UltraGridRow>());
            _view = new View
            {
                Dock = DockStyle.Fill,
                VirtualMode = true,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToResizeRows = false,
                AutoGenerateColumns = false,
                RowHeadersWidth = 24,
            };
            _view.CellValueNeeded += ViewCellValueNeeded;
            _view.CellValuePushed += ViewCellValuePushed;
            _view.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (_view.IsCurrentCellDirty && _view.CurrentCell is DataGridViewCheckBoxCell)
                    _view.CommitEdit(DataGridViewDataErrorContexts.Commit);
            };
            _view.CellPainting += ViewCellPainting;
            _view.RowPostPaint += ViewRowPostPaint;
            _view.CellClick += ViewCellClick;
            _view.CellContentClick += ViewCellContentClick;
            _view.ColumnHeaderMouseClick += ViewColumnHeaderMouseClick;
            _view.CurrentCellChanged += ViewCurrentCellChanged;
            _view.SelectionChanged += ViewSelectionChanged;
            _view.DataError += (s, e) => e.ThrowException = false;
            Controls.Add(_view);
            DisplayLayout = new UltraGridLayout(this);
            ApplyLayout();
        }

        public event InitializeRowEventHandler InitializeRow;
        public event CellEventHandler ClickCellButton;
        public event AfterSelectChangeEventHandler AfterSelectChange;
        public event EventHandler AfterRowActivate;

        public UltraGridLayout DisplayLayout { get; }

        /// <summary>Top-level rows: group-by rows when the band groups, else the data rows in sort order.</summary>
        public RowsCollection Rows => _rows;

        public UltraGridRow ActiveRow => _active;

        public UltraGridCell ActiveCell => _activeCell;

        /// <summary>The selected data rows, in display order.</summary>
        public Selected Selected => new Selected(_selected.ToList());

        private UltraGridBand Band => DisplayLayout.Bands[0];

        public object DataSource
        {
            get => _dataSource;
            set
            {
                if (_dataSource is UltraDataSource oldSource)
                {
                    oldSource.Reset -= SourceReset;
                    oldSource.RowChanged -= SourceRowChanged;
                }
                if (_bindingList != null)
                    _bindingList.ListChanged -= SourceListChanged;
                _bindingList = null;
                _dataSource = value;
                if (value is UltraDataSource source)
                {
                    source.Reset += SourceReset;
                    source.RowChanged += SourceRowChanged;
                    _items = () => source.Rows.List;
                }
                else if (value != null)
                {
                    IList list = ListBindingHelper.GetList(value) as IList ?? new object[0];
                    _bindingList = list as IBindingList;
                    if (_bindingList != null)
                        _bindingList.ListChanged += SourceListChanged;
                    _items = () => ListBindingHelper.GetList(_dataSource) as IList ?? new object[0];
                }
                else
                    _items = () => new object[0];
                _dataRows = new Dictionary<object, UltraGridRow>();
                Rebuild();
            }
        }

        private void OnInitializeRow(InitializeRowEventArgs e) => InitializeRow?.Invoke(this, e);

        private void OnClickCellButton(CellEventArgs e) => ClickCellButton?.Invoke(this, e);

        private void OnAfterSelectChange(AfterSelectChangeEventArgs e) => AfterSelectChange?.Invoke(this, e);

        private void OnAfterRowActivate(EventArgs e) => AfterRowActivate?.Invoke(this, e);

        /// <summary>Columns as the data source defines them; existing grid columns keep their settings.</summary>
        private List<UltraGridColumn> SourceColumns()
        {
            var columns = new List<UltraGridColumn>();
            if (_dataSource is UltraDataSource source)
            {
                foreach (UltraDataColumn c in source.Band.Columns)
                {
                    UltraDataColumn dataColumn = c;
                    columns.Add(Column(c.Key, c.DataType, c.ReadOnly == DefaultableBoolean.True,
                        item => ((UltraDataRow)item)[dataColumn], (item, v) => ((UltraDataRow)item)[dataColumn] = v));
                }
            }
            else if (_dataSource != null)
            {
                foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(_dataSource))
                {
                    PropertyDescriptor property = p;
                    columns.Add(Column(p.Name, p.PropertyType, p.IsReadOnly,
                        item => property.GetValue(item), (item, v) => property.SetValue(item, Values.Convert(v, property.PropertyType))));
                }
            }
            return columns;
        }

        /// <summary>The grid column for a source column: the existing one of that key (keeping its settings) or a new one.</summary>
        private UltraGridColumn Column(string key, Type dataType, bool readOnly, Func<object, object> get, Action<object, object> set)
        {
            UltraGridColumn column = Band.Columns.Find(key);
            if (column == null)
                return new UltraGridColumn(Band, key, dataType, readOnly, get, set);
            column.DataType = dataType;
            column.SourceReadOnly = readOnly;
            column.Get = get;
            column.Set = set;
            return column;
        }

        /// <summary>Re-reads columns and rows from the data source, sorts and groups them and shows them.</summary>
        internal void Rebuild()
        {
            List<UltraGridColumn> columns = SourceColumns();
            Band.Columns.List.Clear();
            Band.Columns.List.AddRange(columns);
            Band.SortedColumns.List.RemoveAll(s => !columns.Contains(s.column));

            var rows = new List<UltraGridRow>();
            var added = new List<UltraGridRow>();
            var known = new Dictionary<object, UltraGridRow>();
            foreach (object item in _items())
            {
                if (!_dataRows.TryGetValue(item, out UltraGridRow row))
                    added.Add(row = new UltraGridRow(Band, item));
                known[item] = row;
                rows.Add(row);
            }
            _dataRows = known;
            _selected.RemoveAll(r => !known.ContainsKey(r.ListObject));
            if (_active != null && !known.ContainsKey(_active.ListObject))
            {
                _active = null;
                _activeCell = null;
            }

            var sorts = Band.SortedColumns.List.Where(s => s.groupBy).Concat(Band.SortedColumns.List.Where(s => !s.groupBy)).ToList();
            rows = rows.Select((r, i) => (r, i)).OrderBy(x => x, Comparer<(UltraGridRow r, int i)>.Create((a, b) =>
            {
                foreach (var s in sorts)
                {
                    int c = Values.Compare(s.column.Get(a.r.ListObject), s.column.Get(b.r.ListObject));
                    if (c != 0)
                        return s.descending ? -c : c;
                }
                return a.i.CompareTo(b.i);
            })).Select(x => x.r).ToList();
            List<UltraGridColumn> groupBy = DisplayLayout.ViewStyleBand == ViewStyleBand.OutlookGroupBy
                ? sorts.Where(s => s.groupBy).Select(s => s.column).ToList()
                : new List<UltraGridColumn>();
            _rows = Group(rows, groupBy, 0, "");

            _initializing++;
            try
            {
                foreach (UltraGridRow row in added)
                    OnInitializeRow(new InitializeRowEventArgs(row, false));
            }
            finally
            {
                _initializing--;
            }
            ApplyLayout();
        }

        private RowsCollection Group(List<UltraGridRow> rows, List<UltraGridColumn> groupBy, int level, string path)
        {
            if (level == groupBy.Count)
                return new RowsCollection(this, rows);
            var result = new List<UltraGridRow>();
            UltraGridColumn column = groupBy[level];
            for (int start = 0; start < rows.Count;)
            {
                object value = column.Get(rows[start].ListObject);
                int end = start + 1;
                while (end < rows.Count && Values.Compare(value, column.Get(rows[end].ListObject)) == 0)
                    end++;
                string groupPath = path + "/" + column.Key + "=" + value;
                result.Add(new UltraGridGroupByRow(Band, column, value, groupPath, level, Group(rows.GetRange(start, end - start), groupBy, level + 1, groupPath)));
                start = end;
            }
            return new RowsCollection(this, result);
        }

        private void SourceReset(object sender, EventArgs e) => Rebuild();

        private void SourceRowChanged(object sender, UltraDataRow item) => RowValueChanged(item);

        private void SourceListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < _bindingList.Count)
                RowValueChanged(_bindingList[e.NewIndex]);
            else if (e.ListChangedType != ListChangedType.ItemChanged)
                Rebuild();
        }

        internal void WriteCell(UltraGridCell cell, object value)
        {
            if (cell.Row.ListObject == null)
                throw new InvalidOperationException("A group-by row has no cell values.");
            _writing++;
            try
            {
                cell.Column.Set(cell.Row.ListObject, value);
            }
            finally
            {
                _writing--;
            }
            RowValueChanged(cell.Row.ListObject);
        }

        /// <summary>A value of a row changed: redraw it and raise InitializeRow again for it.</summary>
        private void RowValueChanged(object item)
        {
            if (_writing > 0 || item == null || !_dataRows.TryGetValue(item, out UltraGridRow row))
                return;
            if (_initializing == 0)
            {
                _initializing++;
                try
                {
                    OnInitializeRow(new InitializeRowEventArgs(row, true));
                }
                finally
                {
                    _initializing--;
                }
            }
            _view.Invalidate();
        }

        internal void ActivateRow(UltraGridRow row)
        {
            if (row is UltraGridGroupByRow || row == _active)
                return;
            _active = row;
            _activeCell = null;
            ShowState();
            OnAfterRowActivate(EventArgs.Empty);
        }

        /// <summary>Shows the grid's own active row and selected rows in the view.</summary>
        private void ShowState()
        {
            _suppress++;
            try
            {
                int index = _active == null ? -1 : _shown.IndexOf(_active);
                DataGridViewColumn first = _view.Columns.GetFirstColumn(DataGridViewElementStates.Visible);
                _view.CurrentCell = index >= 0 && first != null ? _view[first.Index, index] : null;
                _view.ClearSelection();
                foreach (UltraGridRow row in _selected.Where(_shown.Contains))
                    _view.Rows[_shown.IndexOf(row)].Selected = true;
            }
            finally
            {
                _suppress--;
            }
        }

        /// <summary>The view moved its current cell or selection by itself (not by the user): put the grid's state back.</summary>
        private void RestoreState()
        {
            if (_restorePending || !_view.IsHandleCreated)
                return;
            _restorePending = true;
            _view.BeginInvoke(new Action(() =>
            {
                _restorePending = false;
                ShowState();
            }));
        }

        /// <summary>Applies layout, column settings and appearances to the view and shows the current rows.</summary>
        internal void ApplyLayout()
        {
            if (DisplayLayout == null)
                return;
            UltraGridOverride o = DisplayLayout.Override;
            _view.RowHeadersVisible = o.RowSelectors != DefaultableBoolean.False;
            _view.SelectionMode = o.CellClickAction == CellClickAction.RowSelect ? DataGridViewSelectionMode.FullRowSelect
                : _view.RowHeadersVisible ? DataGridViewSelectionMode.RowHeaderSelect : DataGridViewSelectionMode.CellSelect;
            _view.MultiSelect = o.SelectTypeRow != SelectType.Single;
            _view.EditMode = o.CellClickAction == CellClickAction.EditAndSelectText ? DataGridViewEditMode.EditOnEnter : DataGridViewEditMode.EditOnKeystrokeOrF2;
            _view.BorderStyle = DisplayLayout.BorderStyle == UIElementBorderStyle.None ? BorderStyle.None : BorderStyle.FixedSingle;
            _view.CellBorderStyle = o.BorderStyleCell == UIElementBorderStyle.None ? DataGridViewCellBorderStyle.None : DataGridViewCellBorderStyle.Single;
            if (DisplayLayout.Appearance != null && !DisplayLayout.Appearance.BackColor.IsEmpty)
                _view.BackgroundColor = DisplayLayout.Appearance.BackColor;
            if (o.RowAppearance != null && !o.RowAppearance.BackColor.IsEmpty)
                _view.DefaultCellStyle.BackColor = o.RowAppearance.BackColor;
            if (o.CellAppearance != null && !o.CellAppearance.BorderColor.IsEmpty)
                _view.GridColor = o.CellAppearance.BorderColor;
            if (o.ActiveRowAppearance != null && !o.ActiveRowAppearance.BackColor.IsEmpty)
                _view.DefaultCellStyle.SelectionBackColor = o.ActiveRowAppearance.BackColor;
            if (o.ActiveRowAppearance != null && !o.ActiveRowAppearance.ForeColor.IsEmpty)
                _view.DefaultCellStyle.SelectionForeColor = o.ActiveRowAppearance.ForeColor;
            if (o.HeaderAppearance != null)
                _view.ColumnHeadersDefaultCellStyle.Alignment = (DataGridViewContentAlignment)o.HeaderAppearance.Align(ContentAlignment.MiddleLeft);

            _suppress++;
            try
            {
                List<UltraGridColumn> order = Band.Columns.List.ToList();
                foreach (UltraGridColumn column in Band.Columns.List.Where(c => c.Header.VisiblePosition >= 0).OrderBy(c => c.Header.VisiblePosition))
                {
                    order.Remove(column);
                    order.Insert(Math.Min(column.Header.VisiblePosition, order.Count), column);
                }
                foreach (DataGridViewColumn stale in _view.Columns.Cast<DataGridViewColumn>().Where(v => Band.Columns.Find(v.Name) == null).ToList())
                    _view.Columns.Remove(stale);
                foreach (UltraGridColumn column in Band.Columns.List)
                {
                    Type type = column.IsCheckBox ? typeof(DataGridViewCheckBoxColumn) : column.Style == ColumnStyle.Button ? typeof(DataGridViewButtonColumn) : typeof(DataGridViewTextBoxColumn);
                    DataGridViewColumn view = _view.Columns[column.Key];
                    if (view == null || view.GetType() != type)
                    {
                        if (view != null)
                            _view.Columns.Remove(view);
                        view = (DataGridViewColumn)Activator.CreateInstance(type);
                        view.Name = column.Key;
                        view.SortMode = DataGridViewColumnSortMode.NotSortable;
                        _view.Columns.Add(view);
                    }
                    view.HeaderText = column.Header.Caption;
                    view.Visible = !column.Hidden;
                    view.ReadOnly = column.CellActivation != Activation.AllowEdit || (column.SourceReadOnly && column.Style != ColumnStyle.Button);
                    view.MinimumWidth = 5;
                    if (DisplayLayout.AutoFitStyle == AutoFitStyle.ResizeAllColumns)
                    {
                        view.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                        view.FillWeight = column.Width;
                    }
                    else
                    {
                        view.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                        view.Width = column.Width;
                    }
                }
                for (int i = 0; i < order.Count; i++)
                    _view.Columns[order[i].Key].DisplayIndex = i;
            }
            finally
            {
                _suppress--;
            }
            RefreshView();
        }

        /// <summary>Shows the top-level rows and, under each expanded group-by row, its rows.</summary>
        internal void RefreshView()
        {
            var shown = new List<UltraGridRow>();
            Flatten(_rows, shown);
            _suppress++;
            try
            {
                _shown = shown;
                _view.RowCount = 0;
                _view.RowCount = shown.Count;
            }
            finally
            {
                _suppress--;
            }
            ShowState();
            _view.Invalidate();
        }

        private static void Flatten(IEnumerable<UltraGridRow> rows, List<UltraGridRow> into)
        {
            foreach (UltraGridRow row in rows)
            {
                into.Add(row);
                if (row is UltraGridGroupByRow group && group.Expanded)
                    Flatten(group.ChildRows, into);
            }
        }

        private UltraGridCell ViewCell(int rowIndex, int columnIndex)
        {
            if (rowIndex < 0 || rowIndex >= _shown.Count || columnIndex < 0 || _shown[rowIndex] is UltraGridGroupByRow)
                return null;
            UltraGridColumn column = Band.Columns.Find(_view.Columns[columnIndex].Name);
            return column == null ? null : _shown[rowIndex].Cell(column);
        }

        private void ViewCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            UltraGridCell cell = ViewCell(e.RowIndex, e.ColumnIndex);
            if (cell == null || cell.Hidden)
                e.Value = null;
            else if (cell.Column.IsCheckBox)
                e.Value = cell.Value is bool on && on;
            else
                e.Value = cell.Text;
        }

        private void ViewCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            UltraGridCell cell = ViewCell(e.RowIndex, e.ColumnIndex);
            if (cell != null && !cell.Hidden)
                cell.Value = e.Value;
        }

        private void ViewCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                UltraGridColumn column = e.ColumnIndex < 0 ? null : Band.Columns.Find(_view.Columns[e.ColumnIndex].Name);
                if (column == null || column.CheckBoxVisibility != HeaderCheckBoxVisibility.Always || !column.IsCheckBox)
                    return;
                e.Paint(e.CellBounds, DataGridViewPaintParts.All & ~DataGridViewPaintParts.ContentForeground);
                var box = new Rectangle(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(e.Graphics, box, AllChecked(column) ? ButtonState.Checked : ButtonState.Normal);
                e.Handled = true;
                return;
            }
            if (e.ColumnIndex < 0 || e.RowIndex >= _shown.Count)
                return;
            UltraGridCell cell = ViewCell(e.RowIndex, e.ColumnIndex);
            if (cell == null || cell.Hidden)
            {
                using (var brush = new SolidBrush(e.CellStyle.BackColor))
                    e.Graphics.FillRectangle(brush, e.CellBounds);
                e.Paint(e.CellBounds, DataGridViewPaintParts.Border);
                e.Handled = true;
            }
        }

        private void ViewRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            if (e.RowIndex >= _shown.Count || !(_shown[e.RowIndex] is UltraGridGroupByRow group))
                return;
            int left = _view.RowHeadersVisible ? _view.RowHeadersWidth : 0;
            int x = left + 4 + 16 * group.Level;
            var bounds = new Rectangle(x, e.RowBounds.Y, Math.Max(0, _view.DisplayRectangle.Width - x), e.RowBounds.Height - 1);
            Appearance appearance = DisplayLayout.Override.GroupByRowAppearance;
            using (var brush = new SolidBrush(appearance == null || appearance.BackColor.IsEmpty ? SystemColors.Control : appearance.BackColor))
                e.Graphics.FillRectangle(brush, left, bounds.Y, Math.Max(0, _view.DisplayRectangle.Width - left), bounds.Height);
            int count = group.DataRowCount;
            string text = $"{(group.Expanded ? "\u25BC" : "\u25B6")} {group.Column.Header.Caption}: {group.Value} ({count} item{(count == 1 ? "" : "s")})";
            TextRenderer.DrawText(e.Graphics, text, _view.Font, bounds, SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        private void ViewCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _shown.Count || !(_shown[e.RowIndex] is UltraGridGroupByRow group))
                return;
            group.Expanded = !group.Expanded;
            RefreshView();
        }

        private void ViewCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            UltraGridCell cell = ViewCell(e.RowIndex, e.ColumnIndex);
            if (cell == null || cell.Hidden || cell.Column.Style != ColumnStyle.Button)
                return;
            _activeCell = cell;
            OnClickCellButton(new CellEventArgs(cell));
        }

        private void ViewColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            UltraGridColumn column = Band.Columns.Find(_view.Columns[e.ColumnIndex].Name);
            if (column == null || e.Button != MouseButtons.Left)
                return;
            if (column.IsCheckBox && column.CheckBoxVisibility == HeaderCheckBoxVisibility.Always && column.CellActivation == Activation.AllowEdit)
            {
                bool check = !AllChecked(column);
                foreach (UltraGridRow row in _dataRows.Values.ToList())
                    row.Cell(column).Value = check;
                _view.InvalidateColumn(e.ColumnIndex);
                return;
            }
            if (DisplayLayout.Override.HeaderClickAction != HeaderClickAction.SortMulti)
                return;
            List<(UltraGridColumn column, bool descending, bool groupBy)> sorts = Band.SortedColumns.List;
            int at = sorts.FindIndex(s => s.column == column);
            if (at >= 0)
                sorts[at] = (column, !sorts[at].descending, sorts[at].groupBy);
            else
            {
                if ((ModifierKeys & Keys.Control) == 0)
                    sorts.RemoveAll(s => !s.groupBy);
                sorts.Add((column, false, false));
            }
            Rebuild();
        }

        private bool AllChecked(UltraGridColumn column) => _dataRows.Count > 0 && _dataRows.Values.All(r => r.Cell(column).Value is bool on && on);

        private void ViewSelectionChanged(object sender, EventArgs e)
        {
            if (_suppress > 0)
                return;
            if (_view.Input == 0)
            {
                RestoreState();
                return;
            }
            _selected = _view.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i)
                .Select(i => _shown[i]).Where(r => !(r is UltraGridGroupByRow)).ToList();
            OnAfterSelectChange(new AfterSelectChangeEventArgs());
        }

        private void ViewCurrentCellChanged(object sender, EventArgs e)
        {
            if (_suppress > 0)
                return;
            if (_view.Input == 0)
            {
                RestoreState();
                return;
            }
            DataGridViewCell current = _view.CurrentCell;
            _activeCell = current == null ? null : ViewCell(current.RowIndex, current.ColumnIndex);
            if (_activeCell != null && _activeCell.Row != _active)
            {
                _active = _activeCell.Row;
                OnAfterRowActivate(EventArgs.Empty);
            }
        }

        public void BeginInit() => _suppress++;

        public void EndInit()
        {
            _suppress--;
            ApplyLayout();
        }

        /// <summary>The view, counting the mouse and key input it is handling so the grid can tell the user's changes from its own.</summary>
        private sealed class View : DataGridView
        {
            internal int Input;

            private T Handle<T>(Func<T> action)
            {
                Input++;
                try
                {
                    return action();
                }
                finally
                {
                    Input--;
                }
            }

            protected override void OnMouseDown(MouseEventArgs e) => Handle(() => { base.OnMouseDown(e); return 0; });

            protected override void OnMouseUp(MouseEventArgs e) => Handle(() => { base.OnMouseUp(e); return 0; });

            protected override void OnKeyDown(KeyEventArgs e) => Handle(() => { base.OnKeyDown(e); return 0; });

            protected override bool ProcessDialogKey(Keys keyData) => Handle(() => base.ProcessDialogKey(keyData));
        }
    }
}
