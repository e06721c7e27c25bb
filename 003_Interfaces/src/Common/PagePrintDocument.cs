using System;
using System.Drawing;
using System.Drawing.Printing;

namespace TorsaTo.Stash.UserInterface.Common
{
	/// <summary>
	/// Draws each page on an image that is then placed on the printed page: Mono's printer graphics
	/// places text outside the page's units, an image where it belongs.
	/// </summary>
	internal abstract class PagePrintDocument : PrintDocument
	{
		// image pixels to a hundredth of an inch
		private const int Scale = 2;

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			using (Bitmap page = new Bitmap(e.PageBounds.Width * Scale, e.PageBounds.Height * Scale))
			{
				page.SetResolution(100, 100);
				using (Graphics g = Graphics.FromImage(page))
				{
					g.Clear(Color.White);
					g.ScaleTransform(Scale, Scale);
					DrawPage(g, e);
				}
				e.Graphics.DrawImage(page, e.PageBounds);
			}
		}

		/// <summary>
		/// Draws the page within e.MarginBounds and sets e.HasMorePages.
		/// </summary>
		protected abstract void DrawPage(Graphics g, PrintPageEventArgs e);
	}
}
