using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface;
using TorsaTo.Stash.UserInterface.Common;
using TorsaTo.Stash.UserInterface.Interfaces;
using Xunit;

// Windows Forms on Mono allows one UI thread: test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorsaTo.Stash.Tests
{
	// Starts Stash behind the licence: the session makes StashApplication's main form itself instead of
	// calling Run, and opens a new plan through StashApplication.OpenPlan. Each message box is noted and
	// answered with Answer, so that none can block a test.
	internal sealed class UiSession : IDisposable
	{
		public readonly string Filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sfp");
		public readonly IStashApplication Application = StashApplication.GetStashApplication();
		public readonly MainForm Form = new MainForm();
		public readonly List<string> Messages = new List<string>();
		public DialogResult Answer = DialogResult.OK;
		/// <summary>
		/// Answers modal windows with Answer; tests that type into a dialog stop it first.
		/// </summary>
		private readonly Timer _watcher = new Timer();

		public UiSession() : this(false)
		{
		}

		public UiSession(bool sample)
		{
			if (sample)
			{
				FinancialPlan.CreateSampleFinancialPlan(Filename);
			}
			else
			{
				FinancialPlan.CreateFinancialPlan(Filename);
			}
			// The session's form is set as StashApplication's main form without calling Run.
			typeof(StashApplication).GetField("_mainForm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Application, Form);
			_watcher.Interval = 100;
			_watcher.Tick += delegate
			{
				foreach (Form open in System.Windows.Forms.Application.OpenForms)
				{
					// One modal window is answered per tick; it is noted before being answered.
					if (open != Form && open.Modal)
					{
						Messages.Add(open.Text);
						open.DialogResult = Answer;
						break;
					}
				}
			};
			_watcher.Start();
			// The form is shown before the plan opens, so the plan has a window to show in.
			Form.Show();
			Application.OpenPlan(Filename);
			DoEvents();
		}

		public IPlan Plan
		{
			get { return Application.Plan; }
		}

		public void DoEvents()
		{
			System.Windows.Forms.Application.DoEvents();
		}

		// The control of the given name and type anywhere under the root.
		public static T Find<T>(Control root, string name) where T : Control
		{
			// Searches all descendants; the first match of the type wins, and others with the same
			// name are skipped.
			foreach (Control control in root.Controls.Find(name, true))
			{
				if (control is T)
				{
					return (T)control;
				}
			}
			// Throws instead of returning null, so a renamed control fails the test at once.
			throw new ArgumentException("No control " + name + " under " + root.Name);
		}

		// A private field of a control, for the parts that the tests drive.
		public static T Field<T>(object owner, string name)
		{
			// The field must be declared on the owner's own type: GetField with these flags does
			// not find private fields of base classes.
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		// Clicks the button of that name, or the tool of that caption on a toolbar or right-click menu under the root.
		public static void Click(Control root, string name)
		{
			foreach (Control control in root.Controls.Find(name, true))
			{
				// A button takes precedence over a tool with the same caption.
				if (control is Button)
				{
					((Button)control).PerformClick();
					return;
				}
			}
			foreach (ToolStripItem item in Tools(root))
			{
				// Hidden or disabled tools are passed over, as a user could not click them.
				if (item.Text == name && item.Available && item.Enabled)
				{
					item.PerformClick();
					return;
				}
			}
			throw new ArgumentException("Nothing to click for " + name + " under " + root.Name);
		}

		// The tools of the toolbars and right-click menus under the root.
		public static IEnumerable<ToolStripItem> Tools(Control root)
		{
			// The control itself when it is a toolbar, else its right-click menu; then its
			// children, depth first.
			ToolStrip strip = root as ToolStrip ?? root.ContextMenuStrip;
			if (strip != null)
			{
				foreach (ToolStripItem item in strip.Items)
				{
					yield return item;
				}
			}
			foreach (Control child in root.Controls)
			{
				foreach (ToolStripItem item in Tools(child))
				{
					yield return item;
				}
			}
		}

		// Presses the up arrow (the month before) or the down arrow (the month after) of a month's spin buttons.
		public static void Spin(Control month, bool up)
		{
			// The arrows must be the month's second child control.
			Control arrows = month.Controls[1];
			// Pressed at the top edge for up and at the bottom edge for down, four pixels in.
			MouseEventArgs press = new MouseEventArgs(MouseButtons.Left, 1, 4, up ? 0 : arrows.Height - 1, 0);
			typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(arrows, new object[] { press });
		}

		// The shown rows, each as its cells joined by spaces; dates as MM/dd.
		public static string[] Rows(UltraGrid grid, params string[] columns)
		{
			List<string> rows = new List<string>();
			foreach (UltraGridRow row in grid.Rows)
			{
				if (row.Hidden)
				{
					continue;
				}
				List<string> cells = new List<string>();
				foreach (string column in columns)
				{
					object value = row.Cells[column].Value;
					// Invariant culture, so that the rows read the same on every machine.
					cells.Add(value is DateTime ? ((DateTime)value).ToString("MM/dd", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture));
				}
				rows.Add(string.Join(" ", cells.ToArray()));
			}
			return rows.ToArray();
		}

		// Prints the grid as the viewers do, onto one page kept as an image, and counts the separate
		// bands of pixel rows that hold ink on it.
		public static int PrintedLines(UltraGrid grid)
		{
			GridPrintDocument document = new GridPrintDocument();
			document.Title = "Title";
			document.SubTitle = "Sub title";
			document.Grid = grid;
			PreviewPrintController controller = new PreviewPrintController();
			document.PrintController = controller;
			// The preview controller draws the page into an image instead of sending it to a
			// printer.
			document.Print();
			PreviewPageInfo[] pages = controller.GetPreviewPageInfo();
			// The grid must fit on one page.
			Assert.Single(pages);
			using (Bitmap page = new Bitmap(pages[0].Image))
			{
				int lines = 0;
				bool inked = false;
				for (int y = 0; y < page.Height; y++)
				{
					bool row = false;
					for (int x = 0; x < page.Width && !row; x++)
					{
						// A pixel darker than half brightness counts as ink; one is enough for the
						// row.
						row = page.GetPixel(x, y).GetBrightness() < 0.5f;
					}
					// Only the step from a blank row to an inked row counts; for example, inked
					// rows 10 to 14 and 20 to 22 give 2.
					if (row && !inked)
					{
						lines++;
					}
					inked = row;
				}
				return lines;
			}
		}

		public void Dispose()
		{
			// The watcher goes first, so that nothing is answered once the form closes.
			_watcher.Dispose();
			Form.Close();
			Form.Dispose();
			File.Delete(Filename);
		}
	}
}
