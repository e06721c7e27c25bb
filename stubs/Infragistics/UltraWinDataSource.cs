// Stands in for Infragistics NetAdvantage (Infragistics.Win.UltraWinDataSource): an in-memory table of rows for the grid.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinDataSource
{
	// Tells the grid what changed: every row (row null), a new row (column null) or one cell.
	internal delegate void DataChangedHandler(UltraDataRow row, UltraDataColumn column);

	public class UltraDataSource : UltraComponentBase
	{
		/// <summary>
		/// Changes reach listeners only through this internal event, not through the data binding
		/// list-change notifications by which the real UltraDataSource informs bound controls.
		/// </summary>
		internal event DataChangedHandler Changed;

		public UltraDataSource()
		{
			Band = new UltraDataBand(this);
			Rows = new UltraDataRowsCollection(this);
		}
		public UltraDataSource(IContainer container) : this() { if (container != null) container.Add(this); }

		public UltraDataBand Band { get; }
		public UltraDataRowsCollection Rows { get; }

		internal void OnChanged(UltraDataRow row, UltraDataColumn column)
		{
			if (Changed != null) Changed(row, column);
		}
	}

	public class UltraDataBand
	{
		internal UltraDataBand(UltraDataSource source) { Columns = new UltraDataColumnsCollection(source); }
		public string Key { get; set; }
		public UltraDataColumnsCollection Columns { get; }
	}

	public class UltraDataColumn
	{
		public UltraDataColumn(string key) { Key = key; }
		public string Key { get; set; }
		public Type DataType { get; set; } = typeof(string);
	}

	public class UltraDataColumnsCollection : Collection<UltraDataColumn>
	{
		private readonly UltraDataSource _source;
		internal UltraDataColumnsCollection(UltraDataSource source) { _source = source; }

		public UltraDataColumn this[string key]
		{
			get { return this[IndexOf(key)]; }
		}
		public UltraDataColumn Add(string key, Type dataType)
		{
			UltraDataColumn column = new UltraDataColumn(key);
			column.DataType = dataType;
			Add(column);
			return column;
		}
		public void AddRange(object[] columns) { foreach (UltraDataColumn column in columns) Add(column); }
		internal int IndexOf(string key)
		{
			for (int i = 0; i < Count; i++)
				if (string.Equals(this[i].Key, key, StringComparison.OrdinalIgnoreCase)) return i;
			throw new ArgumentException("No column has the key " + key + ".", "key");
		}
		protected override void InsertItem(int index, UltraDataColumn item) { base.InsertItem(index, item); _source.OnChanged(null, null); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); _source.OnChanged(null, null); }
		protected override void ClearItems() { base.ClearItems(); _source.OnChanged(null, null); }
	}

	public class UltraDataRow
	{
		private readonly UltraDataSource _source;
		private object[] _values = new object[0];

		internal UltraDataRow(UltraDataSource source) { _source = source; }

		public object Tag { get; set; }
		public int Index { get { return _source.Rows.IndexOf(this); } }

		public object this[int index]
		{
			get { return index < _values.Length ? _values[index] : null; }
			set
			{
				if (index >= _values.Length) Array.Resize(ref _values, _source.Band.Columns.Count);
				_values[index] = value;
				_source.OnChanged(this, _source.Band.Columns[index]);
			}
		}
		public object this[string key]
		{
			get { return this[_source.Band.Columns.IndexOf(key)]; }
			set { this[_source.Band.Columns.IndexOf(key)] = value; }
		}
	}

	public class UltraDataRowsCollection : Collection<UltraDataRow>
	{
		private readonly UltraDataSource _source;
		internal UltraDataRowsCollection(UltraDataSource source) { _source = source; }

		public UltraDataRow Add()
		{
			UltraDataRow row = new UltraDataRow(_source);
			Add(row);
			return row;
		}
		protected override void InsertItem(int index, UltraDataRow item)
		{
			base.InsertItem(index, item);
			_source.OnChanged(index == Count - 1 ? item : null, null);
		}
		protected override void RemoveItem(int index) { base.RemoveItem(index); _source.OnChanged(null, null); }
		protected override void ClearItems() { base.ClearItems(); _source.OnChanged(null, null); }
	}
}
