// Stands in for Infragistics NetAdvantage (Infragistics.Win.UltraWinEditors): text, numeric, currency, date, combo, check and option editors.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinEditors
{
	// The down arrow moves to the next item, the up arrow to the previous one.
	public enum SpinButtonItem { NextItem, PreviousItem }

	public class SpinButtonClickEventArgs : EventArgs
	{
		public SpinButtonClickEventArgs(SpinButtonItem buttonType) { ButtonType = buttonType; }
		public SpinButtonItem ButtonType { get; }
	}
	public delegate void SpinButtonClickEventHandler(object sender, SpinButtonClickEventArgs e);

	public abstract class EditorButtonBase
	{
		internal abstract Control CreateControl(Control editor);
	}

	// Up and down arrows at the side of an editor.
	public class SpinEditorButton : EditorButtonBase
	{
		public event SpinButtonClickEventHandler SpinButtonClick;

		internal void OnSpinButtonClick(Control editor, SpinButtonItem item)
		{
			if (SpinButtonClick != null) SpinButtonClick(editor, new SpinButtonClickEventArgs(item));
		}

		internal override Control CreateControl(Control editor) { return new Arrows(this, editor); }

		private class Arrows : Control
		{
			private readonly SpinEditorButton _button;
			private readonly Control _editor;
			public Arrows(SpinEditorButton button, Control editor)
			{
				_button = button;
				_editor = editor;
				Dock = DockStyle.Right;
				Width = 16;
				SetStyle(ControlStyles.Selectable, false);
			}
			protected override void OnPaint(PaintEventArgs e)
			{
				int half = Height / 2;
				ControlPaint.DrawScrollButton(e.Graphics, 0, 0, Width, half, ScrollButton.Up, ButtonState.Normal);
				ControlPaint.DrawScrollButton(e.Graphics, 0, half, Width, Height - half, ScrollButton.Down, ButtonState.Normal);
			}
			protected override void OnMouseDown(MouseEventArgs e)
			{
				base.OnMouseDown(e);
				if (e.Button == MouseButtons.Left && _editor.Enabled)
					_button.OnSpinButtonClick(_editor, e.Y < Height / 2 ? SpinButtonItem.PreviousItem : SpinButtonItem.NextItem);
			}
		}
	}

	public class EditorButtonsCollection : Collection<EditorButtonBase>
	{
		private readonly Control _editor;
		internal EditorButtonsCollection(Control editor) { _editor = editor; }
		protected override void InsertItem(int index, EditorButtonBase item)
		{
			base.InsertItem(index, item);
			_editor.Controls.Add(item.CreateControl(_editor));
		}
	}

	// A text box with buttons at its right.
	public class TextEditorControlBase : UserControl, ISupportInitialize
	{
		protected readonly TextBox _textBox = new TextBox();

		public TextEditorControlBase()
		{
			_textBox.Dock = DockStyle.Fill;
			_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			_textBox.TextChanged += delegate { OnTextChanged(EventArgs.Empty); };
			Controls.Add(_textBox);
			BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			BackColor = SystemColors.Window;
			ButtonsRight = new EditorButtonsCollection(this);
		}

		/// <summary>
		/// Appearance is only stored here; Infragistics applies it to the editor's colours and
		/// fonts.
		/// </summary>
		public Appearance Appearance { get; set; }
		public EditorButtonsCollection ButtonsRight { get; }
		public bool ReadOnly
		{
			get { return _textBox.ReadOnly; }
			set { _textBox.ReadOnly = value; _textBox.BackColor = SystemColors.Window; }
		}
		public int MaxLength
		{
			get { return _textBox.MaxLength; }
			set { _textBox.MaxLength = value; }
		}
		[Browsable(true)]
		public override string Text
		{
			get { return _textBox.Text; }
			set { _textBox.Text = value; }
		}
		public void SelectAll() { _textBox.SelectAll(); }
		// The editor keeps the size it is given, also on a tool strip.
		public override Size GetPreferredSize(Size proposedSize) { return Size; }
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class UltraTextEditor : TextEditorControlBase
	{
	}

	// An editor whose text stands for a typed value.
	public abstract class ValueEditorBase : TextEditorControlBase
	{
		private bool _showing;

		protected ValueEditorBase()
		{
			_textBox.TextAlign = HorizontalAlignment.Right;
			_textBox.TextChanged += delegate { if (!_showing) Parse(_textBox.Text); };
		}

		/// <summary>
		/// The mask properties are only stored, so typed text is not held to MaskInput as
		/// Infragistics does; UltraCurrencyEditor reads MaskInput only to pick its display format.
		/// </summary>
		public string MaskInput { get; set; }
		public char PromptChar { get; set; }
		public MaskMode MaskClipMode { get; set; }
		public MaskedEditTabNavigation TabNavigation { get; set; }

		protected abstract void Parse(string text);
		protected abstract string Format();

		// Shows the value as text without reading it back.
		protected void ShowValue()
		{
			_showing = true;
			_textBox.Text = Format();
			_showing = false;
		}
		protected override void OnLeave(EventArgs e)
		{
			ShowValue();
			base.OnLeave(e);
		}
	}

	public class UltraNumericEditor : ValueEditorBase
	{
		private object _value = 0;

		public UltraNumericEditor() { ShowValue(); }

		public object MinValue { get; set; } = int.MinValue;
		public object MaxValue { get; set; } = int.MaxValue;
		public object Value
		{
			get { return _value; }
			// This stub keeps every value as an int (anything not IConvertible becomes 0) and
			// checks neither MinValue nor MaxValue here; Infragistics can hold Double or Decimal
			// values by its NumericType.
			set { _value = value is IConvertible ? Convert.ToInt32(value) : 0; ShowValue(); }
		}
		protected override void Parse(string text)
		{
			int value;
			if (int.TryParse(text.Trim(), NumberStyles.Integer | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out value)
				&& value >= Convert.ToInt32(MinValue) && value <= Convert.ToInt32(MaxValue))
				_value = value;
		}
		protected override string Format() { return _value.ToString(); }
	}

	public class UltraCurrencyEditor : ValueEditorBase
	{
		private decimal _value;

		public UltraCurrencyEditor() { ShowValue(); }

		public decimal Value
		{
			get { return _value; }
			set { _value = value; ShowValue(); }
		}
		protected override void Parse(string text)
		{
			decimal value;
			text = text.Replace("%", "").Trim();
			if (text.Length == 0) _value = 0;
			else if (decimal.TryParse(text, NumberStyles.Currency, CultureInfo.CurrentCulture, out value)) _value = value;
		}
		// A mask without a currency sign (e.g. a rate) shows a plain number.
		protected override string Format() { return _value.ToString(MaskInput != null && MaskInput.IndexOf('$') < 0 ? "N2" : "C"); }
	}

	public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
	{
		public event EventHandler AfterCloseUp;
		public event EventHandler AfterExitEditMode;

		public UltraDateTimeEditor()
		{
			Format = DateTimePickerFormat.Short;
			DropDown += Editor_DropDown;
		}

		public Appearance Appearance { get; set; }
		public char PromptChar { get; set; }
		public new object Value
		{
			get { return base.Value; }
			// Null or any non-date becomes today here, whereas Infragistics accepts null and shows
			// an empty editor.
			set { DateTime = value is DateTime ? (DateTime)value : System.DateTime.Today; }
		}
		public DateTime DateTime
		{
			get { return base.Value; }
			set { base.Value = value < MinDate ? MinDate : value > MaxDate ? MaxDate : value; }
		}
		// The picker holds nothing but dates.
		public bool IsDateValid { get { return true; } }
		public void SelectAll() { Focus(); }
		// Mono's picker raises DropDown without OnDropDown, and no CloseUp: its calendar hands the focus back when it closes.
		private void Editor_DropDown(object sender, EventArgs e) { _droppedDown = true; }
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (_droppedDown) OnCloseUp(e);
		}
		protected override void OnCloseUp(EventArgs e)
		{
			base.OnCloseUp(e);
			if (!_droppedDown) return;
			_droppedDown = false;
			if (AfterCloseUp != null) AfterCloseUp(this, e);
		}
		private bool _droppedDown;
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			if (AfterExitEditMode != null) AfterExitEditMode(this, e);
		}
		public void BeginInit() { }
		public void EndInit() { }
	}

	// A drop down list of ValueListItems; its Value is the DataValue of the chosen item.
	public class UltraComboEditor : ComboBox, ISupportInitialize
	{
		private object _value;

		public event EventHandler ValueChanged;

		public UltraComboEditor()
		{
			Items.Changed += delegate
			{
				base.Items.Clear();
				foreach (ValueListItem item in Items) base.Items.Add(item);
				base.SelectedIndex = Items.IndexOfValue(_value);
			};
		}

		public Appearance Appearance { get; set; }
		public Appearance ItemAppearance { get; set; }
		public new ValueListItemsCollection Items { get; } = new ValueListItemsCollection();
		public new DropDownStyle DropDownStyle
		{
			get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? DropDownStyle.DropDownList : DropDownStyle.DropDown; }
			set { base.DropDownStyle = value == DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
		}
		// An index past the items (a list not filled yet) selects nothing.
		public new int SelectedIndex
		{
			get { return base.SelectedIndex; }
			set { base.SelectedIndex = value < Items.Count ? value : -1; }
		}
		public new ValueListItem SelectedItem
		{
			get { return (ValueListItem)base.SelectedItem; }
			set { base.SelectedItem = value; }
		}
		public object Value
		{
			get { return _value; }
			set
			{
				base.SelectedIndex = Items.IndexOfValue(value);
				SetValue(value);
			}
		}
		private void SetValue(object value)
		{
			if (Equals(_value, value)) return;
			_value = value;
			if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
		}
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (SelectedIndex >= 0) SetValue(Items[SelectedIndex].DataValue);
		}
		public void BeginInit() { }
		public void EndInit() { }
	}

	public class UltraCheckEditor : CheckBox, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }
	}

	// A row of option buttons, one for each item.
	public class UltraOptionSet : FlowLayoutPanel, ISupportInitialize
	{
		private int _checkedIndex = -1;

		public event EventHandler ValueChanged;

		public UltraOptionSet()
		{
			Items.Changed += delegate
			{
				Controls.Clear();
				for (int i = 0; i < Items.Count; i++)
				{
					RadioButton button = new RadioButton();
					button.Text = Items[i].DisplayText;
					button.AutoSize = true;
					button.Margin = new Padding(TextIndentation, 0, ItemSpacingHorizontal, 0);
					button.Checked = i == _checkedIndex;
					int index = i;
					button.CheckedChanged += delegate { if (button.Checked) CheckedIndex = index; };
					Controls.Add(button);
				}
			};
		}

		public Appearance Appearance { get; set; }
		public Appearance ItemAppearance { get; set; }
		public int ItemSpacingHorizontal { get; set; }
		public int TextIndentation { get; set; }
		/// <summary>
		/// BorderStyle, like Appearance and ItemAppearance, is only stored; Infragistics draws by
		/// them.
		/// </summary>
		public new UIElementBorderStyle BorderStyle { get; set; }
		public ValueListItemsCollection Items { get; } = new ValueListItemsCollection();
		public int CheckedIndex
		{
			get { return _checkedIndex; }
			set
			{
				if (_checkedIndex == value) return;
				_checkedIndex = value;
				// Setting -1 leaves the checked button checked in this stub; Infragistics clears
				// the selection.
				if (value >= 0 && value < Controls.Count) ((RadioButton)Controls[value]).Checked = true;
				if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
			}
		}
		public void BeginInit() { }
		public void EndInit() { }
	}
}
