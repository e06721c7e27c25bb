/*
 * Prints the visible columns of the grid's first band as a table, one text line for each visible
 * row, over as many pages as the rows need. The base class's OnPrintPage calls DrawPage once for
 * each page. _nextRow carries the position from one page to the next, and OnBeginPrint resets it
 * to the first row. Each column's share of the page width matches its share of the grid's width.
 * Column headers repeat on every page, and the title appears only on a page that starts at row 0.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace TorsaTo.Stash.UserInterface.Common
{
	/// <summary>
	/// Prints a grid: the title and sub title, then the grid's rows page by page.
	/// </summary>
	internal class GridPrintDocument : PagePrintDocument
	{
		private UltraGrid _grid = null;
		/// <summary>
		/// Index into _grid.Rows of the next row to take. It survives between DrawPage calls, and
		/// HasMorePages is set from it.
		/// </summary>
		private int _nextRow = 0;

		#region Properties

		public UltraGrid Grid
		{
			get { return _grid; }
			set { _grid = value; }
		}

		#endregion

		#region Overrides

		protected override void OnBeginPrint(PrintEventArgs e)
		{
			base.OnBeginPrint(e);
			// Without this reset, a second print of the same document would start where the last
			// one ended and print nothing.
			_nextRow = 0;
		}

		protected override void DrawPage(Graphics g, PrintPageEventArgs e)
		{
			Rectangle bounds = e.MarginBounds;
			float y = bounds.Top;

			using (Font headerFont = new Font("Arial", 9F, FontStyle.Bold))
			using (Font font = new Font("Arial", 9F))
			{
				// the title and sub title head the first page
				if (_nextRow == 0)
				{
					// Only a page that starts at row 0 gets the title. Later pages start their
					// headers at the top margin.
					y = DrawTitle(g, bounds);
				}

				List<UltraGridColumn> columns = new List<UltraGridColumn>();
				float totalWidth = 0;
				if (_grid != null && _grid.DisplayLayout.Bands.Count > 0)
				{
					foreach (UltraGridColumn column in _grid.DisplayLayout.Bands[0].Columns)
					{
						if (!column.Hidden)
						{
							columns.Add(column);
							// Math.Max(1, ...) still gives a zero-width column a sliver of the
							// page, and it keeps totalWidth above zero for the division below.
							totalWidth += Math.Max(1, column.Width);
						}
					}
				}
				// With no grid, no band, or every column hidden, the page ends here and no further
				// page is asked for.
				if (columns.Count == 0)
				{
					e.HasMorePages = false;
					return;
				}

				// the columns share the page's width as they share the grid's
				float[] lefts = new float[columns.Count + 1];
				lefts[0] = bounds.Left;
				for (int i = 0; i < columns.Count; i++)
				{
					// Example: grid widths 100 and 300 on a margin width of 600 give columns 150
					// and 450 wide.
					lefts[i + 1] = lefts[i] + bounds.Width * Math.Max(1, columns[i].Width) / totalWidth;
				}

				// column headers on every page
				float lineHeight = font.GetHeight(g) + 4;
				for (int i = 0; i < columns.Count; i++)
				{
					DrawCell(g, columns[i].Header.Caption, headerFont, columns[i], lefts[i], y, lefts[i + 1] - lefts[i], lineHeight);
				}
				y += lineHeight;
				g.DrawLine(Pens.Black, bounds.Left, y, bounds.Right, y);
				y += 2;

				// then as many rows as the page holds
				while (_nextRow < _grid.Rows.Count && (y + lineHeight <= bounds.Bottom || _grid.Rows[_nextRow].Hidden))
				{
					UltraGridRow row = _grid.Rows[_nextRow];
					_nextRow++;
					// A hidden row is consumed without using space. The loop condition lets hidden
					// rows through even once the page is full, so trailing hidden rows don't cause
					// an empty extra page.
					if (row.Hidden)
					{
						continue;
					}
					for (int i = 0; i < columns.Count; i++)
					{
						DrawCell(g, row.Cells[columns[i].Key].Text, font, columns[i], lefts[i], y, lefts[i + 1] - lefts[i], lineHeight);
					}
					y += lineHeight;
				}
				// Another page is asked for only while rows remain unread.
				e.HasMorePages = _nextRow < _grid.Rows.Count;
			}
		}

		#endregion

		/// <summary>
		/// Draws the text on one line inside a 2-unit inset, cut with an ellipsis when too long. It
		/// is right-aligned only when the column's cell appearance is right-aligned.
		/// </summary>
		private void DrawCell(Graphics g, string text, Font font, UltraGridColumn column, float x, float y, float width, float height)
		{
			using (StringFormat format = new StringFormat(StringFormatFlags.NoWrap))
			{
				format.Trimming = StringTrimming.EllipsisCharacter;
				if (column.CellAppearance != null && column.CellAppearance.TextHAlign == HAlign.Right)
				{
					format.Alignment = StringAlignment.Far;
				}
				g.DrawString(text, font, Brushes.Black, new RectangleF(x + 2, y + 2, width - 4, height - 2), format);
			}
		}
	}
}
