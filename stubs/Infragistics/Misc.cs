// Stands in for Infragistics NetAdvantage (Infragistics.Win.Misc): label, button and flow layout manager.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win.Layout;

namespace Infragistics.Win.Misc
{
	// A label that paints its Appearance: back colour or gradient, image and aligned text.
	public class UltraLabel : Label
	{
		private Appearance _appearance = new Appearance();
		private Size _padding;

		public Appearance Appearance
		{
			get { return _appearance; }
			set { _appearance = value ?? new Appearance(); Invalidate(); }
		}
		public UIElementBorderStyle BorderStyleOuter
		{
			// Any style but Solid gives no border in this stub, while Infragistics draws each
			// border style.
			get { return BorderStyle == BorderStyle.FixedSingle ? UIElementBorderStyle.Solid : UIElementBorderStyle.None; }
			set { BorderStyle = value == UIElementBorderStyle.Solid ? BorderStyle.FixedSingle : BorderStyle.None; }
		}
		public Size ImageSize { get; set; }
		public new Size Padding
		{
			get { return _padding; }
			set { _padding = value; base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Appearance a = _appearance;
			Rectangle r = ClientRectangle;
			if (r.Width <= 0 || r.Height <= 0) return;
			if (!a.BackColor.IsEmpty && !a.BackColor2.IsEmpty && a.BackGradientStyle != GradientStyle.None)
			{
				using (Brush b = new LinearGradientBrush(r, a.BackColor, a.BackColor2, a.BackGradientStyle == GradientStyle.Horizontal ? 0f : 90f))
					e.Graphics.FillRectangle(b, r);
			}
			else if (!a.BackColor.IsEmpty)
			{
				using (Brush b = new SolidBrush(a.BackColor))
					e.Graphics.FillRectangle(b, r);
			}
			r = new Rectangle(r.X + _padding.Width, r.Y + _padding.Height, r.Width - 2 * _padding.Width, r.Height - 2 * _padding.Height);
			bool rightToLeft = RightToLeft == RightToLeft.Yes;
			Image image = a.Image as Image;
			if (image != null)
			{
				Size s = ImageSize.IsEmpty ? image.Size : ImageSize;
				int x = rightToLeft ? r.Right - s.Width : r.X;
				e.Graphics.DrawImage(image, x, r.Y + (r.Height - s.Height) / 2, s.Width, s.Height);
				r.Width -= s.Width + 4;
				if (!rightToLeft) r.X += s.Width + 4;
			}
			Font font = a.FontData.Apply(Font);
			Color color = !Enabled ? SystemColors.GrayText : a.ForeColor.IsEmpty ? ForeColor : a.ForeColor;
			TextRenderer.DrawText(e.Graphics, Text, font, r, color, Appearance.Flags(a, rightToLeft ? HAlign.Right : HAlign.Left, VAlign.Top));
			if (font != Font) font.Dispose();
		}
	}

	public class UltraButton : Button
	{
		private Appearance _appearance = new Appearance();

		public Appearance Appearance
		{
			get { return _appearance; }
			set { _appearance = value ?? new Appearance(); Invalidate(); }
		}
		/// <summary>
		/// ButtonStyle, ShowFocusRect, ShowOutline and SupportThemes are only stored here;
		/// Infragistics draws the button by them.
		/// </summary>
		public UIElementButtonStyle ButtonStyle { get; set; }
		public Size ImageSize { get; set; }
		public bool ShowFocusRect { get; set; }
		public bool ShowOutline { get; set; }
		public bool SupportThemes { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			// The appearance's image may be given after the button is built.
			Image image = _appearance.Image as Image;
			if (image != null && Image != image)
			{
				Image = image;
				ImageAlign = ContentAlignment.MiddleLeft;
				TextAlign = ContentAlignment.MiddleRight;
			}
			base.OnPaint(e);
		}
	}

	// Lays out the children of its container one after another, as a column or a row.
	public class UltraFlowLayoutManager : UltraComponentBase
	{
		private const int Gap = 5;
		private Control _container;

		public UltraFlowLayoutManager() { }
		public UltraFlowLayoutManager(IContainer container) : base(container) { }

		/// <summary>
		/// Alignment is stored but never used in this stub, whereas Infragistics aligns the items
		/// by it.
		/// </summary>
		public FlowLayoutAlignment Alignment { get; set; }
		public Orientation Orientation { get; set; }
		public Control ContainerControl
		{
			get { return _container; }
			set
			{
				if (_container != null) _container.Layout -= Container_Layout;
				_container = value;
				if (_container != null)
				{
					_container.Layout += Container_Layout;
					_container.PerformLayout();
				}
			}
		}

		private void Container_Layout(object sender, LayoutEventArgs e)
		{
			Point scroll = _container is ScrollableControl ? ((ScrollableControl)_container).AutoScrollPosition : Point.Empty;
			int offset = Gap;
			foreach (Control child in _container.Controls)
			{
				if (Orientation == Orientation.Vertical)
				{
					child.Location = new Point(Gap + scroll.X, offset + scroll.Y);
					offset += child.Height + Gap;
				}
				else
				{
					child.Location = new Point(offset + scroll.X, Gap + scroll.Y);
					offset += child.Width + Gap;
				}
			}
		}
	}
}
