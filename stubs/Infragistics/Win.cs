// Stands in for Infragistics NetAdvantage (Infragistics.Win, Infragistics.Shared): appearances, value lists and UI elements.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	// Base of the non-visual components: joins the designer's container.
	public class UltraComponentBase : Component, ISupportInitialize
	{
		public UltraComponentBase() { }
		public UltraComponentBase(IContainer container) { if (container != null) container.Add(this); }
		public virtual void BeginInit() { }
		public virtual void EndInit() { }
	}
}

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }
	public enum HAlign { Default, Left, Center, Right }
	public enum VAlign { Default, Top, Middle, Bottom }
	public enum GradientStyle { Default, None, Vertical, Horizontal }
	public enum UIElementBorderStyle { Default, None, Solid }
	public enum UIElementButtonStyle { Default, Button3D, ButtonSoft, FlatBorderless, Office2003Button, WindowsVistaButton }
	public enum DropDownStyle { Default, DropDown, DropDownList }

	public class FontData
	{
		public string BoldAsString { get; set; }
		public string UnderlineAsString { get; set; }
		public float SizeInPoints { get; set; }

		// The font these settings make of the given one.
		internal Font Apply(Font font)
		{
			FontStyle style = font.Style;
			if (BoldAsString == "True") style |= FontStyle.Bold;
			if (BoldAsString == "False") style &= ~FontStyle.Bold;
			if (UnderlineAsString == "True") style |= FontStyle.Underline;
			float size = SizeInPoints > 0 ? SizeInPoints : font.SizeInPoints;
			return style == font.Style && size == font.SizeInPoints ? font : new Font(font.FontFamily, size, style);
		}
	}

	public class Appearance
	{
		public Color BackColor { get; set; }
		public Color BackColor2 { get; set; }
		public GradientStyle BackGradientStyle { get; set; }
		public Color BorderColor { get; set; }
		public Color ForeColor { get; set; }
		public Color ForeColorDisabled { get; set; }
		public object Image { get; set; }
		public HAlign TextHAlign { get; set; }
		public VAlign TextVAlign { get; set; }
		public FontData FontData { get; } = new FontData();

		internal static TextFormatFlags Flags(Appearance a, HAlign h, VAlign v)
		{
			if (a != null && a.TextHAlign != HAlign.Default) h = a.TextHAlign;
			if (a != null && a.TextVAlign != VAlign.Default) v = a.TextVAlign;
			TextFormatFlags f = TextFormatFlags.WordBreak;
			f |= h == HAlign.Center ? TextFormatFlags.HorizontalCenter : h == HAlign.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
			f |= v == VAlign.Middle ? TextFormatFlags.VerticalCenter : v == VAlign.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.Top;
			return f;
		}
	}

	public class ValueListItem
	{
		private string _displayText;
		public ValueListItem() { }
		public ValueListItem(object dataValue) { DataValue = dataValue; }
		public ValueListItem(object dataValue, string displayText) { DataValue = dataValue; _displayText = displayText; }
		public object DataValue { get; set; }
		public string DisplayText
		{
			get { return _displayText ?? (DataValue == null ? string.Empty : DataValue.ToString()); }
			set { _displayText = value; }
		}
		public override string ToString() { return DisplayText; }
	}

	public class ValueListItemsCollection : Collection<ValueListItem>
	{
		internal event EventHandler Changed;
		public new ValueListItem Add(ValueListItem item) { base.Add(item); return item; }
		public ValueListItem Add(object dataValue) { return Add(new ValueListItem(dataValue)); }
		public ValueListItem Add(object dataValue, string displayText) { return Add(new ValueListItem(dataValue, displayText)); }
		public void AddRange(ValueListItem[] items) { foreach (ValueListItem item in items) Add(item); }
		internal int IndexOfValue(object value)
		{
			for (int i = 0; i < Count; i++)
				if (Equals(this[i].DataValue, value)) return i;
			return -1;
		}
		private void OnChanged() { if (Changed != null) Changed(this, EventArgs.Empty); }
		protected override void InsertItem(int index, ValueListItem item) { base.InsertItem(index, item); OnChanged(); }
		protected override void SetItem(int index, ValueListItem item) { base.SetItem(index, item); OnChanged(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
		protected override void ClearItems() { base.ClearItems(); OnChanged(); }
	}

	public class ValueList
	{
		public ValueList() { }
		public ValueList(int key) { }
		public int DropDownListMinWidth { get; set; }
		public ValueListItemsCollection ValueListItems { get; } = new ValueListItemsCollection();
	}

	// A place on a control: gives the object (e.g. a grid row) found at a point.
	public class UIElement
	{
		private readonly Func<Point, object> _hitTest;
		private readonly object _context;
		internal UIElement(Func<Point, object> hitTest, object context) { _hitTest = hitTest; _context = context; }
		public UIElement ElementFromPoint(Point point) { return new UIElement(_hitTest, _hitTest(point)); }
		public object GetContext(Type type) { return type.IsInstanceOfType(_context) ? _context : null; }
	}
}

namespace Infragistics.Win.Layout
{
	public enum FlowLayoutAlignment { Near, Center, Far }
}

namespace Infragistics.Win.Resources
{
	// Strings that the controls show; kept for whatever control asks for them.
	public static class Customizer
	{
		private static readonly System.Collections.Hashtable _strings = new System.Collections.Hashtable();
		/// <summary>
		/// Strings set here are only kept in the table, and nothing in this stub reads them, so no
		/// control's text changes, unlike Infragistics, where a customized string replaces the one
		/// its controls show.
		/// </summary>
		public static void SetCustomizedString(string name, string value) { _strings[name] = value; }
	}
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
	public enum MaskedEditTabNavigation { NextControl, NextSection }
	public enum MaskMode { Raw, IncludeLiterals, IncludePromptChars, IncludeBoth }
}

namespace Infragistics.Win.UltraWinTree
{
	public class UltraTreeNode : TreeNode
	{
	}
}
