using System;
using System.Drawing;
using System.Drawing.Printing;
using Infragistics.Win.UltraWinChart;

namespace TorsaTo.Stash.UserInterface.Common
{
	/// <summary>
	/// Prints a chart under its title and sub title, on one page.
	/// </summary>
	internal class ChartPrintDocument : PagePrintDocument
	{
		private UltraChart _chart = null;

		#region Properties

		public UltraChart Chart
		{
			get { return _chart; }
			set { _chart = value; }
		}

		#endregion

		#region Overrides

		protected override void DrawPage(Graphics g, PrintPageEventArgs e)
		{
			Rectangle bounds = e.MarginBounds;
			float y = DrawTitle(g, bounds);

			// the chart as it shows, scaled to the rest of the page
			if (_chart != null && _chart.Width > 0 && _chart.Height > 0)
			{
				// A chart with no width or height is not drawn, so the page holds only the title.
				using (Bitmap image = new Bitmap(_chart.Width, _chart.Height))
				{
					_chart.DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
					// The chart keeps its proportions because the smaller ratio wins. A 400 by 200
					// chart with 800 by 300 left below the title scales by 1.5 to 600 by 300.
					float scale = Math.Min(bounds.Width / (float)image.Width, (bounds.Bottom - y) / image.Height);
					g.DrawImage(image, bounds.Left, y, image.Width * scale, image.Height * scale);
				}
			}
			e.HasMorePages = false;
		}

		#endregion
	}
}
