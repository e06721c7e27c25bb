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

		private string _title = string.Empty;
		private string _subTitle = string.Empty;

		#region Properties

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public string SubTitle
		{
			get { return _subTitle; }
			set { _subTitle = value; }
		}

		#endregion

		protected override void OnPrintPage(PrintPageEventArgs e)
		{
			base.OnPrintPage(e);
			// The image has Scale pixels for each page unit, so with Scale 2 a page 850 units wide
			// becomes a 1700 pixel image.
			using (Bitmap page = new Bitmap(e.PageBounds.Width * Scale, e.PageBounds.Height * Scale))
			{
				page.SetResolution(100, 100);
				using (Graphics g = Graphics.FromImage(page))
				{
					g.Clear(Color.White);
					// Subclasses draw in page units, and this transform maps them onto the larger
					// image.
					g.ScaleTransform(Scale, Scale);
					DrawPage(g, e);
				}
				// The image is shrunk back into the page bounds, which gives the page twice the
				// detail of drawing at one pixel a unit.
				e.Graphics.DrawImage(page, e.PageBounds);
			}
		}

		/// <summary>
		/// Draws the title and sub title at the top of the bounds; returns where the page goes on below them.
		/// </summary>
		protected float DrawTitle(Graphics g, Rectangle bounds)
		{
			float y = bounds.Top;
			using (Font titleFont = new Font("Arial", 14F, FontStyle.Bold))
			using (Font font = new Font("Arial", 9F))
			{
				g.DrawString(_title, titleFont, Brushes.Black, bounds.Left, y);
				y += titleFont.GetHeight(g);
				g.DrawString(_subTitle, font, Brushes.Black, bounds.Left, y);
				// The extra height leaves a blank line between the sub title and what follows.
				y += font.GetHeight(g) * 2;
			}
			return y;
		}

		/// <summary>
		/// Draws the page within e.MarginBounds and sets e.HasMorePages.
		/// </summary>
		protected abstract void DrawPage(Graphics g, PrintPageEventArgs e);
	}
}
