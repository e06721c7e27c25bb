/*
 * Draws a line chart of budget cash flow per item over the last 12 or 24 months plus the current
 * month, with a toolbar to pick the span and to print. BindChart does the work: it reads the month
 * count from the Show combo, asks CashFlowSeries for that many months plus one, and reshapes the
 * result into a DataTable with one row per item and one column per month for the chart. A span
 * change binds at once when the control is visible; otherwise it sets _needsRebind so that
 * OnVisibleChanged binds later. Cash flow updates from the plan data bind immediately.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Threading;

using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

using TorsaTo.Stash.Library;
using TorsaTo.Stash.Library.Analysis;
using TorsaTo.Stash.UserInterface.Common;

namespace TorsaTo.Stash.UserInterface.Analysis.AnalysisItems
{
	public class CashFlowAnalysis : System.Windows.Forms.UserControl
	{
		#region Private Members

		private Infragistics.Win.UltraWinChart.UltraChart _Chart;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _toolbars;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CashFlowAnalysis_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CashFlowAnalysis_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CashFlowAnalysis_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CashFlowAnalysis_Toolbars_Dock_Area_Bottom;

		private System.ComponentModel.IContainer components;

		#endregion

		#region Private Variables
		/// <summary>
		/// Set when the span changes while the control is hidden, and cleared by each completed
		/// BindChart, so OnVisibleChanged binds only once.
		/// </summary>
		private bool _needsRebind = false;
		#endregion

		#region UI Construction

		public CashFlowAnalysis()
		{

			InitializeComponent();
			// The value list is still empty here, so BindChart should stop at its SelectedIndex
			// check; data arrives once OnLoad selects an item.
			BindChart();

			this.ShowCombo.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(ShowCombo_ToolValueChanged);

			// Item values are month counts: BindChart uses them as the span, and Print divides
			// them by 12 for its subtitle.
			this.ShowCombo.ValueList.ValueListItems.Add(12, "Last year.");
			this.ShowCombo.ValueList.ValueListItems.Add(24, "Last 2 years.");

			StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated += new EventHandler(Data_CashFlowUpdated);

		}

		protected override void OnLoad(EventArgs e)
		{

			base.OnLoad(e);

			this.ShowCombo.SelectedIndex = 0;

		}

		private ComboBoxTool ShowCombo
		{
			// Uses the same key the tool was created with in InitializeComponent, so renaming one
			// means renaming the other.
			get { return (ComboBoxTool)this._toolbars.Tools["Show:"]; }
		}
		

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
				// Unhooks from the application-wide plan data, which would otherwise keep this
				// control alive and call BindChart after disposal. A new delegate for the same
				// method and instance compares equal to the one added.
				StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated -= new EventHandler(Data_CashFlowUpdated);
			}
			base.Dispose(disposing);
		}

		private void BindChart()
		{
			// No data then don't supply any to the chart.
			if (this.ShowCombo.SelectedIndex == -1) {
				return;
			}

			// How many months should the chart show?
			int months = (int)this.ShowCombo.Value;	// Says how many back to go.

			// Make Current Month the furthest right point.
			DateTime toMonth = DateTime.Now.Date;

			// Work out how many years, months we are going to show in the chart.
			// Get the date <months> months ago (Start one month before to include
			// that full month in the chart).
			DateTime fromMonth = new DateTime(toMonth.Year, toMonth.Month, 1);
			// For example, on 15 March 2024 with 12 months this gives 1 March 2023, so the columns
			// run from Mar 2023 to Mar 2024: thirteen columns, matching the months + 1 passed
			// below.
			fromMonth = fromMonth.AddMonths(-months);

			// Each item's Amounts must hold at least months + 1 values, because the row loop
			// indexes up to months.
			CashFlowSeries cashFlows = CashFlowSeries.GetCashFlowSeries(StashApplication.GetStashApplication().Plan.Data.Budget, toMonth.Year, toMonth.Month, months + 1);

			// Convert it to a data table so it can be easily plumbed into the chart's databind function.
			DataTable outputTable = new DataTable();
			outputTable.Columns.Add("Item", typeof(string));

			// Add the column headings (We walk forwards from the first month).
			DateTime month = fromMonth;
			month = new DateTime(month.Year, month.Month, 1);

			for (int i = 0; i < months + 1; i++) {
				string monthName = Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetMonthName(month.Month);
				// A culture month name such as "March" becomes "Mar"; the year keeps column names
				// distinct across a 24-month span.
				string shortName = monthName.Length > 3 ? monthName.Substring(0, 3) : monthName;
				outputTable.Columns.Add(shortName + " " + month.Year, typeof(decimal));
				month = month.AddMonths(1);
			}
			// Add an empty column, which the lines do not plot, as a margin.
			outputTable.Columns.Add(" ", typeof(decimal));

			// Convert each CashFlowItem to a row in this table for output.
			foreach (CashFlowItem cashFlow in cashFlows) {
				
				DataRow row = outputTable.NewRow();
				row[0] = cashFlow.Name;
				for (int i = 0; i < months + 1; i++) {
					// Column 0 holds the item name, so amount i goes to column i + 1.
					row[i + 1] = cashFlow.Amounts[i];
				}
				
				// Add the completed row to the table for output to the chart.
				outputTable.Rows.Add(row);
			}

			// Set the colors of the chart.
			this._Chart.ColorModel.ModelStyle = ColorModels.CustomLinear;
			this._Chart.ColorModel.CustomPalette = new Color[] { Color.Green, Color.Red };
			
			// Databind the chart to the table.
			this._Chart.DataSource = outputTable;
			this._Chart.DataBind();

			this._Chart.Show();
			this._needsRebind = false;
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CashFlowAnalysis));
			Infragistics.Win.UltraWinToolbars.UltraToolbar _toolbars_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Toolbar");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool __toolbars_Toolbar_Toolbar_Toolbars_0 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Show:");
			Infragistics.Win.UltraWinToolbars.ButtonTool __toolbars_Toolbar_Toolbar_Toolbars_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool _ComboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Show:");
			Infragistics.Win.ValueList _ValueList1 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.UltraWinToolbars.ButtonTool _ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");

			this._Chart = new Infragistics.Win.UltraWinChart.UltraChart();
			this._toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._CashFlowAnalysis_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CashFlowAnalysis_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CashFlowAnalysis_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._CashFlowAnalysis_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this._Chart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._toolbars)).BeginInit();
			this.SuspendLayout();
			// 
			// _Chart
			// 
			this._Chart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.LineChart;
			this._Chart.Axis.X.Labels.Flip = false;
			this._Chart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this._Chart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
			this._Chart.Axis.X.Labels.OrientationAngle = 0;
			this._Chart.Axis.X.Labels.SeriesLabels.FormatString = "";
			this._Chart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._Chart.Axis.X.LineThickness = 1;
			this._Chart.Axis.X.ScrollScale.Height = 10;
			this._Chart.Axis.X.ScrollScale.Visible = false;
			this._Chart.Axis.X.ScrollScale.Width = 15;
			this._Chart.Axis.X.TickmarkInterval = 0;
			this._Chart.Axis.X2.Labels.Flip = false;
			this._Chart.Axis.X2.Labels.ItemFormatString = "<ITEM_LABEL>";
			this._Chart.Axis.X2.Labels.OrientationAngle = 0;
			this._Chart.Axis.X2.Labels.SeriesLabels.FormatString = "";
			this._Chart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._Chart.Axis.X2.ScrollScale.Height = 10;
			this._Chart.Axis.X2.ScrollScale.Visible = false;
			this._Chart.Axis.X2.ScrollScale.Width = 15;
			this._Chart.Axis.X2.TickmarkInterval = 0;
			this._Chart.Axis.Y.Labels.Flip = false;
			this._Chart.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
			this._Chart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:c>";
			this._Chart.Axis.Y.Labels.OrientationAngle = 0;
			this._Chart.Axis.Y.Labels.SeriesLabels.FormatString = "";
			this._Chart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._Chart.Axis.Y.LineThickness = 1;
			this._Chart.Axis.Y.ScrollScale.Height = 10;
			this._Chart.Axis.Y.ScrollScale.Visible = false;
			this._Chart.Axis.Y.ScrollScale.Width = 15;
			this._Chart.Axis.Y.TickmarkInterval = 0;
			this._Chart.Axis.Y2.Labels.Flip = false;
			this._Chart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this._Chart.Axis.Y2.Labels.ItemFormatString = "<DATA_VALUE:00.00>";
			this._Chart.Axis.Y2.Labels.OrientationAngle = 0;
			this._Chart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
			this._Chart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._Chart.Axis.Y2.ScrollScale.Height = 10;
			this._Chart.Axis.Y2.ScrollScale.Visible = false;
			this._Chart.Axis.Y2.ScrollScale.Width = 15;
			this._Chart.Axis.Y2.TickmarkInterval = 0;
			this._Chart.Axis.Z.Labels.Flip = false;
			this._Chart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this._Chart.Axis.Z.Labels.ItemFormatString = "";
			this._Chart.Axis.Z.Labels.OrientationAngle = 0;
			this._Chart.Axis.Z.Labels.SeriesLabels.FormatString = "";
			this._Chart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._Chart.Axis.Z.ScrollScale.Height = 10;
			this._Chart.Axis.Z.ScrollScale.Visible = false;
			this._Chart.Axis.Z.ScrollScale.Width = 15;
			this._Chart.Axis.Z.TickmarkInterval = 0;
			this._Chart.Axis.Z2.Labels.Flip = false;
			this._Chart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this._Chart.Axis.Z2.Labels.ItemFormatString = "";
			this._Chart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
			this._Chart.Axis.Z2.Labels.OrientationAngle = 0;
			this._Chart.Axis.Z2.Labels.SeriesLabels.FormatString = "";
			this._Chart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._Chart.Axis.Z2.ScrollScale.Height = 10;
			this._Chart.Axis.Z2.ScrollScale.Visible = false;
			this._Chart.Axis.Z2.ScrollScale.Width = 15;
			this._Chart.Axis.Z2.TickmarkInterval = 0;
			this._Chart.BackColor = System.Drawing.Color.WhiteSmoke;
			this._Chart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_Chart.BackgroundImage")));
			this._Chart.Dock = System.Windows.Forms.DockStyle.Fill;
			this._Chart.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Chart.Legend.AlphaLevel = ((byte)(0));
			this._Chart.Legend.BackgroundColor = System.Drawing.Color.WhiteSmoke;
			this._Chart.Legend.BorderThickness = 0;
			this._Chart.Legend.Visible = true;
			this._Chart.LineChart.NullHandling = Infragistics.UltraChart.Shared.Styles.NullHandling.DontPlot;
			this._Chart.LineChart.Thickness = 2;
			this._Chart.Location = new System.Drawing.Point(0, 49);
			this._Chart.Name = "_Chart";
			this._Chart.Size = new System.Drawing.Size(592, 375);
			this._Chart.TabIndex = 0;
			this._Chart.TitleBottom.Text = "";
			this._Chart.TitleLeft.Text = "";
			this._Chart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._Chart.TitleTop.Text = "Cash Flow History";
			this._Chart.Tooltips.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this._Chart.Tooltips.FormatString = "<SERIES_LABEL> <DATA_VALUE:c>";
			this._Chart.Tooltips.UseControl = false;
			// 
			// _toolbars
			// 
			this._toolbars.DesignerFlags = 1;
			this._toolbars.DockWithinContainer = this;
			this._toolbars.LockToolbars = true;
			this._toolbars.ShowFullMenusDelay = 500;
			_toolbars_Toolbar.DockedColumn = 0;
			_toolbars_Toolbar.DockedRow = 0;
			_toolbars_Toolbar.Text = "Toolbar";
			__toolbars_Toolbar_Toolbar_Toolbars_0.InstanceProps.Width = 198;
			_toolbars_Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            __toolbars_Toolbar_Toolbar_Toolbars_0,
            __toolbars_Toolbar_Toolbar_Toolbars_1});
			this._toolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            _toolbars_Toolbar});
			this._toolbars.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			this._toolbars.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			this._toolbars.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			this._toolbars.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			this._toolbars.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			this._toolbars.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			this._toolbars.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			_ComboBoxTool1.SharedProps.Caption = "Show:";
			_ValueList1.DropDownListMinWidth = 0;
			_ComboBoxTool1.ValueList = _ValueList1;
			_ButtonTool1.SharedProps.Caption = "Print";
			this._toolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _ComboBoxTool1,
            _ButtonTool1});
			this._toolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this._toolbars_ToolClick);
			// 
			// _CashFlowAnalysis_Toolbars_Dock_Area_Left
			// 
			this._CashFlowAnalysis_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 49);
			this._CashFlowAnalysis_Toolbars_Dock_Area_Left.Name = "_CashFlowAnalysis_Toolbars_Dock_Area_Left";
			this._CashFlowAnalysis_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 375);
			this._CashFlowAnalysis_Toolbars_Dock_Area_Left.ToolbarsManager = this._toolbars;
			// 
			// _CashFlowAnalysis_Toolbars_Dock_Area_Right
			// 
			this._CashFlowAnalysis_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(592, 49);
			this._CashFlowAnalysis_Toolbars_Dock_Area_Right.Name = "_CashFlowAnalysis_Toolbars_Dock_Area_Right";
			this._CashFlowAnalysis_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 375);
			this._CashFlowAnalysis_Toolbars_Dock_Area_Right.ToolbarsManager = this._toolbars;
			// 
			// _CashFlowAnalysis_Toolbars_Dock_Area_Top
			// 
			this._CashFlowAnalysis_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._CashFlowAnalysis_Toolbars_Dock_Area_Top.Name = "_CashFlowAnalysis_Toolbars_Dock_Area_Top";
			this._CashFlowAnalysis_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(592, 24);
			this._CashFlowAnalysis_Toolbars_Dock_Area_Top.ToolbarsManager = this._toolbars;
			// 
			// _CashFlowAnalysis_Toolbars_Dock_Area_Bottom
			// 
			this._CashFlowAnalysis_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CashFlowAnalysis_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 424);
			this._CashFlowAnalysis_Toolbars_Dock_Area_Bottom.Name = "_CashFlowAnalysis_Toolbars_Dock_Area_Bottom";
			this._CashFlowAnalysis_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(592, 0);
			this._CashFlowAnalysis_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._toolbars;
			// 
			// CashFlowAnalysis
			// 
			this.Controls.Add(this._Chart);
			this.Controls.Add(this._CashFlowAnalysis_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._CashFlowAnalysis_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._CashFlowAnalysis_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._CashFlowAnalysis_Toolbars_Dock_Area_Bottom);
			this.Name = "CashFlowAnalysis";
			this.Size = new System.Drawing.Size(592, 424);
			((System.ComponentModel.ISupportInitialize)(this._Chart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._toolbars)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region Event Raisers

		public void OnCashFlowUpdated()
		{
			BindChart();
		}
		#endregion

		#region Event Handlers

		private void ShowCombo_ToolValueChanged(object sender, ToolEventArgs e)
		{
			QueueBindChart();
		}

		private void QueueBindChart()
		{
			// While the control is hidden, binding is deferred to OnVisibleChanged instead of
			// being done now.
			if (this.Visible) {
				this.BindChart();
			} else {
				this._needsRebind = true;
			}
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (this.Visible && this._needsRebind) {
				this.BindChart();
			}
		}

		private void _toolbars_ToolClick(object sender, ToolClickEventArgs e)
		{

			// See which button was clicked.
			if (e.Tool.Key == "Print") {
				Print();
			}

		}

		/// <summary>
		/// Handles the creation and output of the print document.
		/// </summary>
		private void Print()
		{

			// Create the print document
			ChartPrintDocument printDocument = new ChartPrintDocument();

			// Fill in some header details
			printDocument.Title = "Cash Flow History";
			// A value of 12 gives "1 year history" and 24 gives "2 year history"; integer division
			// drops any remainder.
			printDocument.SubTitle = ((int)this.ShowCombo.Value / 12).ToString() + " year history";
			printDocument.Chart = this._Chart;

			// Print either to file or printer, depending on what was selected.
			PrintDialog dialog = new PrintDialog();
			dialog.Document = printDocument;

			// Prints only when the user confirms the dialog; both objects are disposed either way.
			if (dialog.ShowDialog() == DialogResult.OK) {
				printDocument.Print();
			}
			dialog.Dispose();
			printDocument.Dispose();

		}

		private void Data_CashFlowUpdated(object sender, EventArgs e)
		{
			// Unlike QueueBindChart, this binds straight away even while the control is hidden.
			this.BindChart();
		}

		#endregion

	}
}
