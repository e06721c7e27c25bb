// Stands in for Infragistics NetAdvantage (Infragistics.Win.UltraWinGrid): a grid showing the rows of an UltraDataSource.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDataSource;

namespace Infragistics.Win.UltraWinGrid
{
	public enum AllowAddNew { Default, Yes, No }
	public enum SelectType { Default, None, Single, Extended }
	public enum CellClickAction { Default, Edit, RowSelect, CellSelect }
	public enum ColumnAutoSizeMode { Default, None, VisibleRows, AllRowsInBand }
	public enum HeaderClickAction { Default, Select, SortSingle, SortMulti }
	public enum RowConnectorStyle { Default, None, Dotted, Solid }
	public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
	public enum ScrollStyle { Default, Deferred, Immediate }
	public enum TabNavigation { NextCell, NextControl }
	public enum ViewStyle { SingleBand, MultiBand }
	public enum SortIndicator { None, Ascending, Descending, Disabled }

	public class InitializeLayoutEventArgs : EventArgs
	{
		public InitializeLayoutEventArgs(UltraGridLayout layout) { Layout = layout; }
		public UltraGridLayout Layout { get; }
	}
	public class InitializeRowEventArgs : EventArgs
	{
		public InitializeRowEventArgs(UltraGridRow row) { Row = row; }
		public UltraGridRow Row { get; }
	}
	public class FilterRowEventArgs : EventArgs
	{
		public FilterRowEventArgs(UltraGridRow row) { Row = row; }
		public UltraGridRow Row { get; }
		public bool RowFilteredOut { get; set; }
	}
	public class DoubleClickRowEventArgs : EventArgs
	{
		public DoubleClickRowEventArgs(UltraGridRow row) { Row = row; }
		public UltraGridRow Row { get; }
	}
	public delegate void DoubleClickRowEventHandler(object sender, DoubleClickRowEventArgs e);
	public delegate void InitializeLayoutEventHandler(object sender, InitializeLayoutEventArgs e);
	public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);
	public delegate void FilterRowEventHandler(object sender, FilterRowEventArgs e);

	// The grid: a read-only DataGridView holding a row for each row of its UltraDataSource.
	public class UltraGrid : DataGridView, ISupportInitialize
	{
		private object _dataSource;
		private bool _initializing;
		private bool _binding;
		private UltraGridRow _activeRow;

		public event InitializeLayoutEventHandler InitializeLayout;
		public event InitializeRowEventHandler InitializeRow;
		public event FilterRowEventHandler FilterRow;
		public event EventHandler AfterRowActivate;
		public event DoubleClickRowEventHandler DoubleClickRow;

		public UltraGrid()
		{
			// The grid stays read-only and never adds or deletes rows in this stub, whatever the
			// Override's AllowUpdate, AllowAddNew and AllowDelete say. In the library, those
			// settings let the user edit, add and delete rows.
			ReadOnly = true;
			AllowUserToAddRows = false;
			AllowUserToDeleteRows = false;
			AllowUserToResizeRows = false;
			SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			MultiSelect = false;
			RowHeadersVisible = false;
			BackgroundColor = SystemColors.Window;
			DisplayLayout = new UltraGridLayout(this);
			Rows = new RowsCollection(this);
			Selected = new SelectedRows(this);
		}

		public UltraGridLayout DisplayLayout { get; }
		public new RowsCollection Rows { get; }
		public SelectedRows Selected { get; }

		public new object DataSource
		{
			get { return _dataSource; }
			set
			{
				UltraDataSource old = _dataSource as UltraDataSource;
				if (old != null) old.Changed -= Source_Changed;
				_dataSource = value;
				UltraDataSource source = value as UltraDataSource;
				if (source != null) source.Changed += Source_Changed;
				DataBind();
			}
		}

		public UltraGridRow ActiveRow
		{
			get { return CurrentRow == null ? null : (UltraGridRow)CurrentRow.Tag; }
			set
			{
				if (value == null || value.Row.DataGridView != this || !value.Row.Visible || ColumnCount == 0) CurrentCell = null;
				else CurrentCell = value.Row.Cells[FirstDisplayedColumn()];
				OnActiveRowChanged();
			}
		}

		// Builds the columns and rows from the data source again.
		public void DataBind()
		{
			if (_initializing) return;
			_binding = true;
			try
			{
				base.Rows.Clear();
				Columns.Clear();
				DisplayLayout.Bands.Clear();
				UltraDataSource source = _dataSource as UltraDataSource;
				if (source != null)
				{
					// Only the root band of the UltraDataSource becomes columns here, and
					// ViewStyle is never read. The library's grid can also show child bands as a
					// hierarchy.
					UltraGridBand band = DisplayLayout.BandFor(source.Band.Key);
					foreach (UltraDataColumn dataColumn in source.Band.Columns)
					{
						DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
						column.Name = dataColumn.Key;
						column.ValueType = dataColumn.DataType;
						Columns.Add(column);
						band.ColumnFor(dataColumn.Key).Attach(column);
					}
					DisplayLayout.Bands.Add(band);
					if (InitializeLayout != null) InitializeLayout(this, new InitializeLayoutEventArgs(DisplayLayout));
					foreach (UltraDataRow dataRow in source.Rows) AddRow(dataRow);
				}
			}
			finally
			{
				_binding = false;
			}
			ActivateFirstRow();
		}

		private int FirstDisplayedColumn()
		{
			DataGridViewColumn column = Columns.GetFirstColumn(DataGridViewElementStates.Visible);
			return column == null ? 0 : column.Index;
		}

		private void ActivateFirstRow()
		{
			foreach (DataGridViewRow row in base.Rows)
			{
				if (row.Visible)
				{
					ActiveRow = (UltraGridRow)row.Tag;
					return;
				}
			}
			ActiveRow = null;
		}

		private void AddRow(UltraDataRow dataRow)
		{
			DataGridViewRow row = new DataGridViewRow();
			row.CreateCells(this);
			UltraGridRow gridRow = new UltraGridRow(this, row, dataRow);
			row.Tag = gridRow;
			for (int i = 0; i < ColumnCount; i++) row.Cells[i].Value = dataRow[i];
			if (InitializeRow != null) InitializeRow(this, new InitializeRowEventArgs(gridRow));
			row.Visible = !FilteredOut(gridRow);
			base.Rows.Add(row);
		}

		private bool FilteredOut(UltraGridRow row)
		{
			if (FilterRow == null) return false;
			FilterRowEventArgs e = new FilterRowEventArgs(row);
			FilterRow(this, e);
			return e.RowFilteredOut;
		}

		private void Source_Changed(UltraDataRow dataRow, UltraDataColumn column)
		{
			UltraDataSource source = (UltraDataSource)_dataSource;
			if (_initializing || dataRow == null || source.Band.Columns.Count != ColumnCount)
			{
				DataBind();
				return;
			}
			if (column == null)
			{
				AddRow(dataRow);
				if (base.Rows.Count == 1) ActivateFirstRow();
				return;
			}
			foreach (DataGridViewRow row in base.Rows)
			{
				UltraGridRow gridRow = (UltraGridRow)row.Tag;
				if (gridRow.ListObject != dataRow) continue;
				row.Cells[column.Key].Value = dataRow[column.Key];
				if (InitializeRow != null) InitializeRow(this, new InitializeRowEventArgs(gridRow));
				bool visible = !FilteredOut(gridRow);
				if (row.Visible != visible)
				{
					if (!visible && row == CurrentRow) CurrentCell = null;
					row.Visible = visible;
				}
			}
		}

		private void OnActiveRowChanged()
		{
			UltraGridRow row = ActiveRow;
			if (_binding || row == _activeRow) return;
			_activeRow = row;
			if (AfterRowActivate != null) AfterRowActivate(this, EventArgs.Empty);
		}

		// The underlying grid goes to its first cell when it binds again; the active row stays as it was.
		protected override void OnHandleCreated(EventArgs e) { KeepActiveRow(delegate { base.OnHandleCreated(e); }); }
		protected override void OnBindingContextChanged(EventArgs e) { KeepActiveRow(delegate { base.OnBindingContextChanged(e); }); }
		private void KeepActiveRow(Action action)
		{
			UltraGridRow active = _activeRow;
			bool binding = _binding;
			_binding = true;
			try
			{
				action();
			}
			finally
			{
				_binding = binding;
			}
			if (!binding && ActiveRow != active) ActiveRow = active;
		}

		// A row the user (or the grid) makes current is activated; losing it only counts when asked for.
		protected override void OnCurrentCellChanged(EventArgs e)
		{
			base.OnCurrentCellChanged(e);
			if (CurrentRow != null) OnActiveRowChanged();
		}

		// Applies each column's format and alignment as its cells are shown.
		protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
		{
			UltraGridColumn column = e.ColumnIndex < 0 ? null : Columns[e.ColumnIndex].Tag as UltraGridColumn;
			if (column != null)
			{
				if (!string.IsNullOrEmpty(column.Format)) e.CellStyle.Format = column.Format;
				else if (e.Value is DateTime) e.CellStyle.Format = "d";
				HAlign align = column.CellAppearance == null ? HAlign.Default : column.CellAppearance.TextHAlign;
				if (align != HAlign.Default)
					e.CellStyle.Alignment = align == HAlign.Right ? DataGridViewContentAlignment.MiddleRight : align == HAlign.Center ? DataGridViewContentAlignment.MiddleCenter : DataGridViewContentAlignment.MiddleLeft;
			}
			base.OnCellFormatting(e);
		}

		protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
		{
			base.OnCellDoubleClick(e);
			if (e.RowIndex >= 0 && DoubleClickRow != null) DoubleClickRow(this, new DoubleClickRowEventArgs((UltraGridRow)base.Rows[e.RowIndex].Tag));
		}

		internal UltraGridRow RowAt(Point point)
		{
			HitTestInfo hit = HitTest(point.X, point.Y);
			return hit.RowIndex < 0 ? null : (UltraGridRow)base.Rows[hit.RowIndex].Tag;
		}

		internal DataGridViewRowCollection GridRows { get { return base.Rows; } }

		void ISupportInitialize.BeginInit() { _initializing = true; }
		void ISupportInitialize.EndInit()
		{
			_initializing = false;
			DataBind();
		}
	}

	public class RowsCollection : IEnumerable
	{
		private readonly UltraGrid _grid;
		internal RowsCollection(UltraGrid grid) { _grid = grid; }

		public int Count { get { return _grid.GridRows.Count; } }
		public int VisibleRowCount { get { return _grid.GridRows.GetRowCount(DataGridViewElementStates.Visible); } }
		public UltraGridRow this[int index] { get { return (UltraGridRow)_grid.GridRows[index].Tag; } }
		public IEnumerator GetEnumerator()
		{
			foreach (DataGridViewRow row in _grid.GridRows) yield return row.Tag;
		}
	}

	public class SelectedRows
	{
		private readonly UltraGrid _grid;
		internal SelectedRows(UltraGrid grid) { _grid = grid; }

		/// <summary>
		/// Selected rows come back as a plain array in this stub, while the library's Selected.Rows
		/// is a collection of selected rows.
		/// </summary>
		public UltraGridRow[] Rows
		{
			get
			{
				List<UltraGridRow> rows = new List<UltraGridRow>();
				foreach (DataGridViewRow row in _grid.SelectedRows) rows.Insert(0, (UltraGridRow)row.Tag);
				return rows.ToArray();
			}
		}
	}

	public class UltraGridRow
	{
		private readonly UltraGrid _grid;
		internal UltraGridRow(UltraGrid grid, DataGridViewRow row, UltraDataRow dataRow)
		{
			_grid = grid;
			Row = row;
			ListObject = dataRow;
			Cells = new CellsCollection(this);
		}

		internal DataGridViewRow Row { get; }
		public object ListObject { get; }
		public int ListIndex { get { return ((UltraDataRow)ListObject).Index; } }
		public int Index { get { return Row.Index; } }
		public bool Hidden { get { return !Row.Visible; } }
		public CellsCollection Cells { get; }
		public bool Selected
		{
			get { return Row.Selected; }
			set { Row.Selected = value; }
		}
	}

	public class CellsCollection
	{
		private readonly UltraGridRow _row;
		internal CellsCollection(UltraGridRow row) { _row = row; }

		public UltraGridCell this[int index] { get { return new UltraGridCell(_row.Row.Cells[index]); } }
		public UltraGridCell this[string key] { get { return new UltraGridCell(_row.Row.Cells[key]); } }
		public int Count { get { return _row.Row.Cells.Count; } }
	}

	public class UltraGridCell
	{
		private readonly DataGridViewCell _cell;
		internal UltraGridCell(DataGridViewCell cell) { _cell = cell; }
		/// <summary>
		/// A cell's Value can only be read in this stub; the library's UltraGridCell lets it be set
		/// as well.
		/// </summary>
		public object Value { get { return _cell.Value; } }
		public string Text { get { return Convert.ToString(_cell.FormattedValue); } }
	}

	public class UltraGridLayout
	{
		private readonly UltraGrid _grid;
		internal UltraGridLayout(UltraGrid grid)
		{
			_grid = grid;
			Override = new UltraGridOverride(grid);
			UIElement = new UIElement(grid.RowAt, null);
		}

		public BandsCollection Bands { get; } = new BandsCollection();
		// The bands the designer laid out: their columns' settings apply to the bound columns of the same key.
		public BandsCollection BandsSerializer { get; } = new BandsCollection();
		public UltraGridOverride Override { get; }
		public UIElement UIElement { get; }
		public Appearance Appearance { get; set; }
		public bool AutoFitColumns
		{
			get { return _grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill; }
			set { _grid.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
		}
		/// <summary>
		/// Appearance, RowConnectorStyle, ScrollBounds, ScrollStyle, UseFixedHeaders and ViewStyle
		/// are only stored here and change nothing on screen. In the library they shape the grid's
		/// look and scrolling.
		/// </summary>
		public RowConnectorStyle RowConnectorStyle { get; set; }
		public ScrollBounds ScrollBounds { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public TabNavigation TabNavigation
		{
			get { return _grid.StandardTab ? TabNavigation.NextControl : TabNavigation.NextCell; }
			set { _grid.StandardTab = value == TabNavigation.NextControl; }
		}
		public bool UseFixedHeaders { get; set; }
		public ViewStyle ViewStyle { get; set; }

		internal UltraGridBand BandFor(string key)
		{
			foreach (UltraGridBand band in BandsSerializer)
				if (string.Equals(band.Key, key, StringComparison.OrdinalIgnoreCase)) return band;
			return new UltraGridBand(key, -1);
		}
	}

	public class BandsCollection : Collection<UltraGridBand>
	{
	}

	public class UltraGridOverride
	{
		private readonly UltraGrid _grid;
		private HeaderClickAction _headerClickAction;
		private Appearance _selectedRowAppearance;
		internal UltraGridOverride(UltraGrid grid) { _grid = grid; }

		/// <summary>
		/// Apart from RowSelectors, HeaderClickAction and SelectedRowAppearance, these Override
		/// settings are only stored and have no effect in this stub. The library applies them to
		/// editing, selection, borders, padding and appearance.
		/// </summary>
		public AllowAddNew AllowAddNew { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
		public DefaultableBoolean AllowUpdate { get; set; }
		public UIElementBorderStyle BorderStyleCell { get; set; }
		public Appearance CardAreaAppearance { get; set; }
		public CellClickAction CellClickAction { get; set; }
		public int CellPadding { get; set; }
		public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
		public Appearance HeaderAppearance { get; set; }
		public Appearance RowAppearance { get; set; }
		public SelectType SelectTypeCell { get; set; }
		public SelectType SelectTypeCol { get; set; }
		public SelectType SelectTypeRow { get; set; }
		public DefaultableBoolean RowSelectors
		{
			get { return _grid.RowHeadersVisible ? DefaultableBoolean.True : DefaultableBoolean.False; }
			set { _grid.RowHeadersVisible = value == DefaultableBoolean.True; }
		}
		// Clicking a header sorts, unless it only selects.
		public HeaderClickAction HeaderClickAction
		{
			get { return _headerClickAction; }
			set
			{
				_headerClickAction = value;
				foreach (DataGridViewColumn column in _grid.Columns) column.SortMode = SortMode;
			}
		}
		internal DataGridViewColumnSortMode SortMode
		{
			get { return _headerClickAction == HeaderClickAction.Select ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic; }
		}
		public Appearance SelectedRowAppearance
		{
			get { return _selectedRowAppearance; }
			set
			{
				_selectedRowAppearance = value;
				if (!value.BackColor.IsEmpty) _grid.DefaultCellStyle.SelectionBackColor = value.BackColor;
				if (!value.ForeColor.IsEmpty) _grid.DefaultCellStyle.SelectionForeColor = value.ForeColor;
			}
		}
	}

	public class UltraGridBand
	{
		/// <summary>
		/// The parent index is ignored, so a band never has a parent here, whereas the library uses
		/// it to nest a child band under another.
		/// </summary>
		public UltraGridBand(string key, int parentIndex) { Key = key; }

		public string Key { get; set; }
		public ColumnsCollection Columns { get; } = new ColumnsCollection();
		public GroupsCollection Groups { get; } = new GroupsCollection();
		/// <summary>
		/// Groups, GroupHeadersVisible, LevelCount and UseRowLayout are kept but never applied to
		/// the grid's columns. In the library they arrange columns into groups, levels or a row
		/// layout.
		/// </summary>
		public bool GroupHeadersVisible { get; set; }
		public int LevelCount { get; set; }
		public bool UseRowLayout { get; set; }

		internal UltraGridColumn ColumnFor(string key)
		{
			foreach (UltraGridColumn column in Columns)
				if (string.Equals(column.Key, key, StringComparison.OrdinalIgnoreCase)) return column;
			UltraGridColumn added = new UltraGridColumn(key);
			Columns.Add(added);
			return added;
		}
	}

	public class ColumnsCollection : Collection<UltraGridColumn>
	{
		public UltraGridColumn this[string key]
		{
			get
			{
				foreach (UltraGridColumn column in this)
					if (string.Equals(column.Key, key, StringComparison.OrdinalIgnoreCase)) return column;
				throw new ArgumentException("No column has the key " + key + ".", "key");
			}
		}
		public void AddRange(object[] columns) { foreach (UltraGridColumn column in columns) Add(column); }
	}

	public class GroupsCollection : Collection<UltraGridGroup>
	{
		public void AddRange(UltraGridGroup[] groups) { foreach (UltraGridGroup group in groups) Add(group); }
	}

	public class UltraGridGroup
	{
		public UltraGridGroup(string key, int id) { Key = key; }
		public string Key { get; set; }
	}

	public class ColumnHeader
	{
		private readonly UltraGridColumn _column;
		private string _caption;
		internal ColumnHeader(UltraGridColumn column) { _column = column; }
		public string Caption
		{
			get { return _caption ?? _column.Key; }
			set { _caption = value; _column.Apply(); }
		}
	}

	public class RowLayoutColumnInfo
	{
		public Size PreferredCellSize { get; set; }
		public Size PreferredLabelSize { get; set; }
	}

	// A column's settings; once bound they show on the grid column of the same key.
	public class UltraGridColumn
	{
		private DataGridViewColumn _column;
		private int _width;
		private bool _hidden;
		private SortIndicator _sortIndicator;

		public UltraGridColumn(string key) { Key = key; Header = new ColumnHeader(this); }
		/// <summary>
		/// This constructor keeps only the key and drops the index, value list, id, visible
		/// position and level. The library uses those to set the column's place and its value list.
		/// </summary>
		public UltraGridColumn(string key, int index, object valueList, int id, int visiblePosition, int level) : this(key) { }
		public UltraGridColumn(string key, int index, object valueList, int id, int visiblePosition, int level, int span, SortIndicator sortIndicator, bool hidden)
			: this(key)
		{
			_sortIndicator = sortIndicator;
			_hidden = hidden;
		}

		public string Key { get; }
		public ColumnHeader Header { get; }
		public RowLayoutColumnInfo RowLayoutColumnInfo { get; } = new RowLayoutColumnInfo();
		public Appearance CellAppearance { get; set; } = new Appearance();
		public string Format { get; set; }
		public int Width
		{
			get { return _column == null ? _width : _column.Width; }
			set { _width = value; Apply(); }
		}
		public bool Hidden
		{
			get { return _hidden; }
			set { _hidden = value; Apply(); }
		}
		public SortIndicator SortIndicator
		{
			get { return _sortIndicator; }
			set
			{
				_sortIndicator = value;
				UltraGrid grid = _column == null ? null : (UltraGrid)_column.DataGridView;
				if (grid != null && _column.SortMode != DataGridViewColumnSortMode.NotSortable && (value == SortIndicator.Ascending || value == SortIndicator.Descending))
					grid.Sort(_column, value == SortIndicator.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
			}
		}

		internal void Attach(DataGridViewColumn column)
		{
			_column = column;
			column.Tag = this;
			column.SortMode = ((UltraGrid)column.DataGridView).DisplayLayout.Override.SortMode;
			Apply();
		}

		internal void Apply()
		{
			if (_column == null) return;
			_column.HeaderText = Header.Caption;
			_column.Visible = !_hidden;
			if (_width <= 0) return;
			// Columns that fill the grid share its width in proportion to their widths.
			if (_column.DataGridView.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill) _column.FillWeight = _width;
			else _column.Width = _width;
		}
	}
}
