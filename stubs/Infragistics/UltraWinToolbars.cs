// Stands in for Infragistics NetAdvantage (Infragistics.Win.UltraWinToolbars): a toolbars manager building tool strips in its dock areas.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum DockedPosition { Top, Bottom, Left, Right }
	public enum ToolDisplayStyle { Default, ImageAndText, ImageOnlyOnToolbars, TextOnlyAlways, TextOnlyInMenus, DefaultForToolType }

	public class ToolEventArgs : EventArgs
	{
		public ToolEventArgs(ToolBase tool) { Tool = tool; }
		public ToolBase Tool { get; }
	}
	public class ToolClickEventArgs : ToolEventArgs
	{
		public ToolClickEventArgs(ToolBase tool) : base(tool) { }
	}
	public delegate void ToolEventHandler(object sender, ToolEventArgs e);
	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public class ToolbarSettings
	{
		/// <summary>
		/// These settings are only stored in this stub. The library uses them to allow or forbid
		/// customizing, docking on each edge, floating and hiding, and to choose how tools show
		/// image and text.
		/// </summary>
		public DefaultableBoolean AllowCustomize { get; set; }
		public DefaultableBoolean AllowDockBottom { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
		public DefaultableBoolean AllowDockTop { get; set; }
		public DefaultableBoolean AllowFloating { get; set; }
		public DefaultableBoolean AllowHiding { get; set; }
		public ToolDisplayStyle ToolDisplayStyle { get; set; }
	}

	// Settings shared by every instance of a tool; a change shows on each of them.
	public class SharedProps
	{
		private readonly ToolBase _tool;
		private string _caption;
		private bool _enabled = true;
		private bool _visible = true;
		internal SharedProps(ToolBase tool) { _tool = tool; }

		public string Caption { get { return _caption; } set { _caption = value; _tool.Refresh(); } }
		public bool Enabled { get { return _enabled; } set { _enabled = value; _tool.Refresh(); } }
		public bool Visible { get { return _visible; } set { _visible = value; _tool.Refresh(); } }
		public int Width { get; set; }
	}

	public class InstanceProps
	{
		public int Width { get; set; }
		public bool IsFirstInGroup { get; set; }
	}

	public abstract class ToolBase
	{
		private readonly List<ToolStripItem> _items = new List<ToolStripItem>();

		protected ToolBase(string key)
		{
			Key = key;
			SharedProps = new SharedProps(this);
		}

		public string Key { get; }
		public SharedProps SharedProps { get; }
		public InstanceProps InstanceProps { get; } = new InstanceProps();
		internal UltraToolbarsManager Manager { get; set; }

		// Adds the items showing this tool to a strip or menu; the instance gives the width and group.
		internal void AddTo(ToolStripItemCollection items, ToolBase instance, bool menu)
		{
			if (instance.InstanceProps.IsFirstInGroup && items.Count > 0) items.Add(new ToolStripSeparator());
			int width = instance.InstanceProps.Width > 0 ? instance.InstanceProps.Width : SharedProps.Width;
			foreach (ToolStripItem item in CreateItems(menu, width))
			{
				_items.Add(item);
				items.Add(item);
			}
			Refresh();
		}
		internal abstract IEnumerable<ToolStripItem> CreateItems(bool menu, int width);

		// A caption shown as a label before a tool hosting a control.
		internal IEnumerable<ToolStripItem> CaptionLabel()
		{
			if (!string.IsNullOrEmpty(SharedProps.Caption)) yield return new ToolStripLabel();
		}

		internal void Refresh()
		{
			foreach (ToolStripItem item in _items)
			{
				item.Enabled = SharedProps.Enabled;
				item.Visible = SharedProps.Visible;
				if (!(item is ToolStripControlHost)) item.Text = SharedProps.Caption;
			}
		}

		internal void OnClick()
		{
			if (Manager != null) Manager.OnToolClick(this);
		}
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
		internal override IEnumerable<ToolStripItem> CreateItems(bool menu, int width)
		{
			ToolStripItem item = menu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			item.Click += delegate { OnClick(); };
			yield return item;
		}
	}

	public class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key) { }
		internal override IEnumerable<ToolStripItem> CreateItems(bool menu, int width)
		{
			ToolStripLabel label = new ToolStripLabel();
			if (width > 0)
			{
				label.AutoSize = false;
				label.Width = width;
			}
			yield return label;
		}
	}

	// Hosts its control on the toolbar.
	public class ControlContainerTool : ToolBase
	{
		public ControlContainerTool(string key) : base(key) { }
		public Control Control { get; set; }
		internal override IEnumerable<ToolStripItem> CreateItems(bool menu, int width)
		{
			foreach (ToolStripItem label in CaptionLabel()) yield return label;
			if (Control == null) yield break;
			ToolStripControlHost host = new ToolStripControlHost(Control);
			host.AutoSize = false;
			host.Size = new Size(width > 0 ? width : Control.Width, Control.Height);
			yield return host;
		}
	}

	// A drop down list of a ValueList; its Value is the DataValue of the chosen item.
	public class ComboBoxTool : ToolBase
	{
		private readonly List<ToolStripComboBox> _combos = new List<ToolStripComboBox>();
		private ValueList _valueList;
		private object _value;
		private bool _filling;

		public event ToolEventHandler ToolValueChanged;

		public ComboBoxTool(string key) : base(key) { ValueList = new ValueList(); }

		public ValueList ValueList
		{
			get { return _valueList; }
			set
			{
				if (_valueList != null) _valueList.ValueListItems.Changed -= Items_Changed;
				_valueList = value;
				_valueList.ValueListItems.Changed += Items_Changed;
				Fill();
			}
		}
		public object Value
		{
			get { return _value; }
			set
			{
				if (Equals(_value, value)) return;
				_value = value;
				Fill();
				if (ToolValueChanged != null) ToolValueChanged(this, new ToolEventArgs(this));
			}
		}
		public int SelectedIndex
		{
			get { return _valueList.ValueListItems.IndexOfValue(_value); }
			set { Value = value < 0 ? null : _valueList.ValueListItems[value].DataValue; }
		}
		public string Text
		{
			get { return SelectedIndex < 0 ? string.Empty : _valueList.ValueListItems[SelectedIndex].DisplayText; }
		}

		private void Items_Changed(object sender, EventArgs e) { Fill(); }

		// Shows the list and the chosen item in each combo.
		private void Fill()
		{
			_filling = true;
			foreach (ToolStripComboBox combo in _combos)
			{
				combo.Items.Clear();
				foreach (ValueListItem item in _valueList.ValueListItems) combo.Items.Add(item);
				combo.SelectedIndex = SelectedIndex;
			}
			_filling = false;
		}

		internal override IEnumerable<ToolStripItem> CreateItems(bool menu, int width)
		{
			foreach (ToolStripItem label in CaptionLabel()) yield return label;
			ToolStripComboBox combo = new ToolStripComboBox();
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			if (width > 0)
			{
				combo.AutoSize = false;
				combo.Width = width;
			}
			combo.SelectedIndexChanged += delegate { if (!_filling) SelectedIndex = combo.SelectedIndex; };
			_combos.Add(combo);
			Fill();
			yield return combo;
		}
	}

	public class PopupMenuTool : ToolBase
	{
		public PopupMenuTool(string key) : base(key) { }
		public ToolsCollection Tools { get; } = new ToolsCollection();

		internal override IEnumerable<ToolStripItem> CreateItems(bool menu, int width)
		{
			ToolStripDropDownItem item = menu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			AddToolsTo(item.DropDownItems);
			yield return item;
		}

		internal void AddToolsTo(ToolStripItemCollection items)
		{
			foreach (ToolBase tool in Tools) Manager.Root(tool).AddTo(items, tool, true);
		}
	}

	/// <summary>
	/// An option set groups nothing in this stub, since no tool refers to one. In the library, its
	/// state buttons act as a single choice, and AllowAllUp lets all of them be up at once.
	/// </summary>
	public class OptionSet
	{
		public OptionSet(string key) { Key = key; }
		public string Key { get; }
		public bool AllowAllUp { get; set; }
	}

	public class ToolsCollection : Collection<ToolBase>
	{
		public ToolBase this[string key]
		{
			get
			{
				foreach (ToolBase tool in this)
					if (string.Equals(tool.Key, key, StringComparison.OrdinalIgnoreCase)) return tool;
				throw new KeyNotFoundException("No tool has the key " + key + ".");
			}
		}
		public void AddRange(ToolBase[] tools) { foreach (ToolBase tool in tools) Add(tool); }
	}

	public class UltraToolbar
	{
		private bool _visible = true;
		public UltraToolbar(string key) { Key = key; }

		public string Key { get; }
		public string Text { get; set; }
		public int DockedColumn { get; set; }
		public int DockedRow { get; set; }
		/// <summary>
		/// A toolbar marked as the main menu bar is built as an ordinary tool strip here, unlike
		/// the library, which shows it as a menu bar.
		/// </summary>
		public bool IsMainMenuBar { get; set; }
		public ToolbarSettings Settings { get; } = new ToolbarSettings();
		public ToolsCollection Tools { get; } = new ToolsCollection();
		internal ToolStrip Strip { get; set; }
		public bool Visible
		{
			get { return _visible; }
			set
			{
				_visible = value;
				if (Strip == null) return;
				Strip.Visible = value;
				((UltraToolbarsDockArea)Strip.Parent).Fit();
			}
		}
	}

	public class ToolbarsCollection : Collection<UltraToolbar>
	{
		public UltraToolbar this[string key]
		{
			get
			{
				foreach (UltraToolbar toolbar in this)
					if (string.Equals(toolbar.Key, key, StringComparison.OrdinalIgnoreCase)) return toolbar;
				throw new KeyNotFoundException("No toolbar has the key " + key + ".");
			}
		}
		public void AddRange(UltraToolbar[] toolbars) { foreach (UltraToolbar toolbar in toolbars) Add(toolbar); }
	}

	public class OptionSetsCollection : Collection<OptionSet>
	{
	}

	// Builds a tool strip for each toolbar in its top dock area, and menus for the controls given context menus.
	public class UltraToolbarsManager : UltraComponentBase
	{
		private readonly List<UltraToolbarsDockArea> _dockAreas = new List<UltraToolbarsDockArea>();
		private readonly Dictionary<Control, string> _contextMenus = new Dictionary<Control, string>();
		private bool _initializing;

		public event ToolClickEventHandler ToolClick;

		public UltraToolbarsManager() { }
		public UltraToolbarsManager(IContainer container) : base(container) { }

		/// <summary>
		/// Appearance and ShowFullMenusDelay are only stored here and change nothing shown, while
		/// the library's manager acts on them.
		/// </summary>
		public Appearance Appearance { get; set; }
		public int DesignerFlags { get; set; }
		public Control DockWithinContainer { get; set; }
		public bool LockToolbars { get; set; }
		public int ShowFullMenusDelay { get; set; }
		public ToolbarSettings ToolbarSettings { get; } = new ToolbarSettings();
		public ToolsCollection Tools { get; } = new ToolsCollection();
		public ToolbarsCollection Toolbars { get; } = new ToolbarsCollection();
		public OptionSetsCollection OptionSets { get; } = new OptionSetsCollection();

		public void SetContextMenuUltra(Control control, string key)
		{
			_contextMenus[control] = key;
			if (!_initializing) Build();
		}

		internal void AddDockArea(UltraToolbarsDockArea area)
		{
			_dockAreas.Add(area);
			if (!_initializing) Build();
		}

		// The tool of the manager that a toolbar's or menu's instance of the same key stands for.
		internal ToolBase Root(ToolBase instance)
		{
			foreach (ToolBase tool in Tools)
				if (string.Equals(tool.Key, instance.Key, StringComparison.OrdinalIgnoreCase)) return tool;
			instance.Manager = this;
			return instance;
		}

		internal void OnToolClick(ToolBase tool)
		{
			if (ToolClick != null) ToolClick(this, new ToolClickEventArgs(tool));
		}

		private void Build()
		{
			foreach (ToolBase tool in Tools) tool.Manager = this;
			// Only the dock area at the top gets tool strips, and areas on the other edges stay
			// empty. The library can dock toolbars on any edge or float them.
			UltraToolbarsDockArea top = _dockAreas.Find(delegate(UltraToolbarsDockArea a) { return a.DockedPosition == DockedPosition.Top; });
			if (top != null)
			{
				top.Controls.Clear();
				List<UltraToolbar> toolbars = new List<UltraToolbar>(Toolbars);
				toolbars.Sort(delegate(UltraToolbar a, UltraToolbar b) { return b.DockedRow != a.DockedRow ? b.DockedRow - a.DockedRow : b.DockedColumn - a.DockedColumn; });
				foreach (UltraToolbar toolbar in toolbars)
				{
					ToolStrip strip = new ToolStrip();
					strip.Dock = DockStyle.Top;
					strip.GripStyle = LockToolbars ? ToolStripGripStyle.Hidden : ToolStripGripStyle.Visible;
					strip.Text = toolbar.Text;
					strip.Visible = toolbar.Visible;
					foreach (ToolBase tool in toolbar.Tools) Root(tool).AddTo(strip.Items, tool, false);
					toolbar.Strip = strip;
					top.Controls.Add(strip);
				}
				top.Fit();
			}
			foreach (KeyValuePair<Control, string> pair in _contextMenus)
			{
				ContextMenuStrip menu = new ContextMenuStrip();
				((PopupMenuTool)Tools[pair.Value]).AddToolsTo(menu.Items);
				pair.Key.ContextMenuStrip = menu;
			}
		}

		public override void BeginInit() { _initializing = true; }
		public override void EndInit()
		{
			_initializing = false;
			Build();
		}
	}

	// The edge of the container where the manager puts its toolbars.
	public class UltraToolbarsDockArea : Panel
	{
		private DockedPosition _position;
		private UltraToolbarsManager _manager;

		public DockedPosition DockedPosition
		{
			get { return _position; }
			set
			{
				_position = value;
				Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
				Fit();
			}
		}
		public UltraToolbarsManager ToolbarsManager
		{
			get { return _manager; }
			set
			{
				_manager = value;
				if (value != null) value.AddDockArea(this);
			}
		}

		// As high (or wide) as the visible tool strips it holds.
		internal void Fit()
		{
			int size = 0;
			if (_manager != null)
				foreach (UltraToolbar toolbar in _manager.Toolbars)
					if (toolbar.Visible && toolbar.Strip != null && toolbar.Strip.Parent == this)
						size += Dock == DockStyle.Top || Dock == DockStyle.Bottom ? toolbar.Strip.PreferredSize.Height : toolbar.Strip.PreferredSize.Width;
			if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) Height = size;
			else Width = size;
		}
	}
}
