// Stand-in for the Infragistics WinForms controls (a commercial library that no registry here serves).
// Only the types and members the DorraNex client (DormeRa.SyncClient) uses, built on plain WinForms.
// This file: UltraWinDataSource (an in-memory table a grid binds to).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDataSource
{
    /// <summary>An in-memory table: one band of typed columns and its rows. Grids bound to it follow its changes.</summary>
    public class UltraDataSource : Component, ISupportInitialize
    {
        public UltraDataSource()
        {
            Band = new UltraDataBand(this);
            Rows = new UltraDataRowsCollection(Band);
        }

        public UltraDataSource(IContainer container) : this() => container?.Add(this);

        public UltraDataBand Band { get; }

        public UltraDataRowsCollection Rows { get; }

        /// <summary>
        /// AllowDelete is only stored, and nothing in this stub reads it. In Infragistics, a false
        /// value stops rows from being deleted through a bound control.
        /// </summary>
        public bool AllowDelete { get; set; } = true;

        /// <summary>Raised after rows or columns were added or removed.</summary>
        internal event EventHandler Reset;

        /// <summary>Raised after one value of a row changed.</summary>
        internal event EventHandler<UltraDataRow> RowChanged;

        internal void OnReset() => Reset?.Invoke(this, EventArgs.Empty);

        internal void OnRowChanged(UltraDataRow row) => RowChanged?.Invoke(this, row);

        public void BeginInit() { }

        public void EndInit() { }
    }

    public class UltraDataBand
    {
        internal UltraDataBand(UltraDataSource owner)
        {
            Owner = owner;
            Columns = new UltraDataColumnsCollection(this);
        }

        internal UltraDataSource Owner { get; }

        public UltraDataColumnsCollection Columns { get; }
    }

    public class UltraDataColumn
    {
        internal UltraDataColumn(string key, Type dataType)
        {
            Key = key;
            DataType = dataType;
        }

        internal string Key { get; }

        internal Type DataType { get; }

        public DefaultableBoolean ReadOnly { get; set; }
    }

    public class UltraDataColumnsCollection : IEnumerable<UltraDataColumn>
    {
        private readonly List<UltraDataColumn> _columns = new List<UltraDataColumn>();
        private readonly UltraDataBand _band;

        internal UltraDataColumnsCollection(UltraDataBand band) => _band = band;

        public int Count => _columns.Count;

        internal UltraDataColumn this[int index] => _columns[index];

        /// <summary>Adds a column of text.</summary>
        public UltraDataColumn Add(string key) => Add(key, typeof(string));

        public UltraDataColumn Add(string key, Type dataType)
        {
            if (_columns.Exists(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException($"A column with the key '{key}' already exists.", nameof(key));
            var column = new UltraDataColumn(key, dataType);
            _columns.Add(column);
            _band.Owner.OnReset();
            return column;
        }

        /// <summary>Removes every column and, with them, every row.</summary>
        public void Clear()
        {
            _columns.Clear();
            _band.Owner.Rows.ClearSilently();
            _band.Owner.OnReset();
        }

        internal int IndexOf(string key) => _columns.FindIndex(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));

        public IEnumerator<UltraDataColumn> GetEnumerator() => _columns.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraDataRow
    {
        private readonly Dictionary<UltraDataColumn, object> _values = new Dictionary<UltraDataColumn, object>();
        private readonly UltraDataBand _band;

        internal UltraDataRow(UltraDataBand band) => _band = band;

        internal object this[string key]
        {
            get => this[Column(key)];
            set => this[Column(key)] = value;
        }

        internal object this[UltraDataColumn column]
        {
            get => _values.TryGetValue(column, out object value) ? value : null;
            set
            {
                _values[column] = Values.Convert(value, column.DataType);
                _band.Owner.OnRowChanged(this);
            }
        }

        private UltraDataColumn Column(string key)
        {
            int index = _band.Columns.IndexOf(key);
            if (index < 0)
                throw new ArgumentException($"No column with the key '{key}'.", nameof(key));
            return _band.Columns[index];
        }
    }

    public class UltraDataRowsCollection
    {
        internal readonly List<UltraDataRow> List = new List<UltraDataRow>();

        internal UltraDataRowsCollection(UltraDataBand band) => Band = band;

        public UltraDataBand Band { get; }

        /// <summary>Adds a row whose values are given in column order; missing values stay empty.</summary>
        public UltraDataRow Add(params object[] values)
        {
            values = values ?? new object[0];
            if (values.Length > Band.Columns.Count)
                throw new ArgumentException("More values than columns.", nameof(values));
            var row = new UltraDataRow(Band);
            for (int i = 0; i < values.Length; i++)
                row[Band.Columns[i]] = values[i];
            List.Add(row);
            Band.Owner.OnReset();
            return row;
        }

        public void Clear()
        {
            ClearSilently();
            Band.Owner.OnReset();
        }

        internal void ClearSilently() => List.Clear();
    }
}
