// Stands in for Infragistics NetAdvantage (Infragistics.Win.UltraWinChart, Infragistics.UltraChart.*): keeps the chart's settings and paints its bound rows as text lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Data;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Shared.Styles
{
	/// <summary>
	/// Five chart types only, where the real ChartType enum offers many more.
	/// </summary>
	public enum ChartType { ColumnChart, BarChart, LineChart, PieChart, AreaChart }
	public enum TextOrientation { Horizontal, VerticalLeftFacing, VerticalRightFacing, Custom }
	public enum LineDrawStyle { Solid, Dash, Dot, DashDot }
	public enum NullHandling { Zero, DontPlot, InterpolateSimple }
	public enum ColorModels { LinearRange, CustomLinear, CustomSkin, Office2007Style }
}

namespace Infragistics.UltraChart.Shared
{
	// The chart's margins and their like.
	public class Margins
	{
		public int Left { get; set; }
		public int Right { get; set; }
		public int Top { get; set; }
		public int Bottom { get; set; }
	}
}

namespace Infragistics.UltraChart.Resources
{
	// The text of a cell as the chart shows it.
	internal static class ChartText
	{
		internal static string Of(object value)
		{
			if (value is decimal || value is double || value is float) return Convert.ToDecimal(value).ToString("N2", CultureInfo.CurrentCulture);
			return value == null || value is DBNull ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture);
		}
	}
}

namespace Infragistics.UltraChart.Data
{
	using Infragistics.UltraChart.Data.Series;

	// Reads the rows of a chart's data source: a header line of column names, then a line for each row.
	internal static class ChartData
	{
		internal static SeriesCollection Lines(object source)
		{
			SeriesCollection lines = new SeriesCollection();
			if (source is DataSet && ((DataSet)source).Tables.Count > 0) source = ((DataSet)source).Tables[0];
			if (source is DataTable) source = ((DataTable)source).DefaultView;
			ITypedList typed = source as ITypedList;
			IEnumerable rows = source as IEnumerable;
			if (typed == null || rows == null) return lines;
			PropertyDescriptorCollection columns = typed.GetItemProperties(null);
			List<string> cells = new List<string>();
			foreach (PropertyDescriptor column in columns) cells.Add(column.Name);
			lines.Add(string.Join(" | ", cells.ToArray()));
			foreach (object row in rows)
			{
				cells.Clear();
				foreach (PropertyDescriptor column in columns) cells.Add(Infragistics.UltraChart.Resources.ChartText.Of(column.GetValue(row)));
				lines.Add(string.Join(" | ", cells.ToArray()));
			}
			return lines;
		}
	}
}

namespace Infragistics.UltraChart.Data.Series
{
	// The series a chart holds: one for each row of its data.
	internal class SeriesCollection : List<string>
	{
	}
}

namespace Infragistics.UltraChart.Core.Layers
{
	// Paints the chart's title and lines of text, one under another.
	internal static class TextLayer
	{
		internal static void Paint(Graphics g, Rectangle bounds, Font font, Color color, string title, Font titleFont, IEnumerable<string> lines)
		{
			int y = bounds.Top + 4;
			if (!string.IsNullOrEmpty(title))
			{
				TextRenderer.DrawText(g, title, titleFont, new Point(bounds.Left + 4, y), color);
				y += titleFont.Height + 4;
			}
			// a line wider than the chart goes on under itself
			TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.WordBreak;
			Size width = new Size(Math.Max(1, bounds.Width - 8), short.MaxValue);
			foreach (string line in lines)
			{
				Size size = TextRenderer.MeasureText(g, line, font, width, flags);
				TextRenderer.DrawText(g, line, font, new Rectangle(new Point(bounds.Left + 4, y), size), color, flags);
				y += size.Height + 2;
			}
		}
	}
}

namespace Infragistics.UltraChart.Resources.Appearance
{
	public class SeriesLabelAppearance
	{
		public string FormatString { get; set; }
		public StringAlignment HorizontalAlign { get; set; }
		public StringAlignment VerticalAlign { get; set; }
		public TextOrientation Orientation { get; set; }
		public int OrientationAngle { get; set; }
		public bool Flip { get; set; }
		public bool Visible { get; set; } = true;
	}

	public class AxisLabelAppearance : SeriesLabelAppearance
	{
		public string ItemFormatString { get; set; }
		public SeriesLabelAppearance SeriesLabels { get; } = new SeriesLabelAppearance();
	}

	public class ScrollScaleAppearance
	{
		public int Height { get; set; }
		public int Width { get; set; }
		public bool Visible { get; set; }
	}

	public class AxisItem
	{
		public AxisLabelAppearance Labels { get; } = new AxisLabelAppearance();
		public int LineThickness { get; set; }
		public ScrollScaleAppearance ScrollScale { get; } = new ScrollScaleAppearance();
		public double TickmarkInterval { get; set; }
		public int Extent { get; set; }
		public bool Visible { get; set; } = true;
	}

	public class AxisAppearance
	{
		public AxisItem X { get; } = new AxisItem();
		public AxisItem Y { get; } = new AxisItem();
		public AxisItem Z { get; } = new AxisItem();
		public AxisItem X2 { get; } = new AxisItem();
		public AxisItem Y2 { get; } = new AxisItem();
		public AxisItem Z2 { get; } = new AxisItem();
	}

	public class ColorAppearance
	{
		public Color ColorBegin { get; set; }
		public Color ColorEnd { get; set; }
		public Color[] CustomPalette { get; set; }
		public ColorModels ModelStyle { get; set; }
	}

	public class LegendAppearance
	{
		public byte AlphaLevel { get; set; }
		public Color BackgroundColor { get; set; }
		public Color BorderColor { get; set; }
		public LineDrawStyle BorderStyle { get; set; }
		public int BorderThickness { get; set; }
		public Infragistics.UltraChart.Shared.Margins Margins { get; } = new Infragistics.UltraChart.Shared.Margins();
		public bool Visible { get; set; }
	}

	public class LineChartAppearance
	{
		public NullHandling NullHandling { get; set; }
		public int Thickness { get; set; }
	}

	public class PieChartAppearance
	{
		public int ColumnIndex { get; set; }
		public double OthersCategoryPercent { get; set; }
		public double RadiusFactor { get; set; }
	}

	public class DataAppearance
	{
		public bool ZeroAligned { get; set; }
	}

	public class TitleAppearance
	{
		public string Text { get; set; }
		public Font Font { get; set; }
		public bool Visible { get; set; } = true;
	}

	public class ChartTooltipAppearance
	{
		public Font Font { get; set; }
		public string FormatString { get; set; }
		public bool HighlightDataPoint { get; set; }
		public bool UseControl { get; set; }
	}
}

namespace Infragistics.Win.UltraWinChart
{
	// A chart that shows the rows of its data source as lines of text under its title.
	public class UltraChart : Control, ISupportInitialize
	{
		private List<string> _lines = new List<string>();

		public UltraChart()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			BackColor = SystemColors.Window;
		}

		public object DataSource { get; set; }
		public ChartType ChartType { get; set; }
		public AxisAppearance Axis { get; } = new AxisAppearance();
		public ColorAppearance ColorModel { get; } = new ColorAppearance();
		public LegendAppearance Legend { get; } = new LegendAppearance();
		public LineChartAppearance LineChart { get; } = new LineChartAppearance();
		public PieChartAppearance PieChart { get; } = new PieChartAppearance();
		public TitleAppearance TitleTop { get; } = new TitleAppearance();
		public TitleAppearance TitleBottom { get; } = new TitleAppearance();
		public TitleAppearance TitleLeft { get; } = new TitleAppearance();
		public TitleAppearance TitleRight { get; } = new TitleAppearance();
		public DataAppearance Data { get; } = new DataAppearance();
		// Shown when there are no rows to show.
		public string EmptyChartText { get; set; }
		public ChartTooltipAppearance Tooltips { get; } = new ChartTooltipAppearance();

		// Reads the data source's rows for painting.
		public void DataBind()
		{
			_lines = ChartData.Lines(DataSource);
			Invalidate();
		}

		/// <summary>
		/// Unlike the real UltraChart, which draws the chosen chart, this paints only the top title
		/// and the bound rows as lines of text; ChartType, Axis, ColorModel, Legend, LineChart,
		/// PieChart, Data, Tooltips and the bottom, left and right titles are stored here and never
		/// used.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			string title = TitleTop.Visible ? TitleTop.Text : null;
			TextLayer.Paint(e.Graphics, ClientRectangle, Font, ForeColor, title, TitleTop.Font ?? Font, _lines.Count > 1 || string.IsNullOrEmpty(EmptyChartText) ? _lines : new List<string> { EmptyChartText });
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}
