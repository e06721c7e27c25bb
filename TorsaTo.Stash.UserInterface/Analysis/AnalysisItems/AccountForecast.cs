/*
 * Draws a line chart of projected month-end account balances for every account, or for one account
 * picked in the filter, over one to ten years from the current month. The constructor connects the
 * two toolbar combos and four plan data events to rebuilding, and Dispose disconnects the data
 * events. OnLoad fills the filter before it picks a length, because BindChart does nothing while
 * either combo has no selection. BindChart asks Forecast.GetForecast for the date range, builds a
 * DataTable with one row per account and one decimal column per sampled month, and binds it to the
 * chart.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using TorsaTo.Stash.UserInterface.Common;
using TorsaTo.Stash.UserInterface.Navigation;
using TorsaTo.Stash.Library;
using TorsaTo.Conjecture;
using Infragistics.Win.UltraWinChart;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.UltraChart.Core.Layers;
using Infragistics.UltraChart.Data;
using Infragistics.UltraChart.Data.Series;
using Infragistics.UltraChart.Resources;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

namespace TorsaTo.Stash.UserInterface.Analysis.AnalysisItems
{
	/// <summary>
	/// Analysis item to display a forecast of account balances.
	/// </summary>
	public class AccountForecast : UserControl
	{
		private UltraToolbarsManager _toolbars;
		private Panel AccountForecast_Fill_Panel;
		private UltraToolbarsDockArea _AccountForecast_Toolbars_Dock_Area_Left;
		private UltraToolbarsDockArea _AccountForecast_Toolbars_Dock_Area_Right;
		private UltraToolbarsDockArea _AccountForecast_Toolbars_Dock_Area_Top;
		private UltraToolbarsDockArea _AccountForecast_Toolbars_Dock_Area_Bottom;
		private UltraChart _chart;
		private Infragistics.Win.Misc.UltraLabel _accountMessage;
		private System.ComponentModel.IContainer components;

		public AccountForecast()
		{
			InitializeComponent();
			// A change in either combo rebuilds the chart from the current selections.
			ForecastLengthCombo.ToolValueChanged += new ToolEventHandler(ForecastLengthCombo_ToolValueChanged);
			AccountCombo.ToolValueChanged += new ToolEventHandler(AccountCombo_ToolValueChanged);

			// Register for events
			StashApplication.GetStashApplication().Plan.Data.BudgetUpdated += new EventHandler(Data_BudgetUpdated);
			StashApplication.GetStashApplication().Plan.Data.AccountListUpdated += new EventHandler(Data_AccountListUpdated);
			StashApplication.GetStashApplication().Plan.Data.AccountTransactionUpdated += new EventHandler(Data_AccountTransactionUpdated);
			StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated += new EventHandler(Data_CashFlowUpdated);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The filter must have a selection before the length is set, or BindChart returns
			// early.
			BindAccounts();
			ForecastLengthCombo.SelectedIndex = 0;
		}

		private ComboBoxTool ForecastLengthCombo
		{
			// Tools are looked up by key, so these strings must match the keys created in
			// InitializeComponent.
			get { return (ComboBoxTool)_toolbars.Tools["Forecast Length:"]; }
		}

		private ComboBoxTool AccountCombo
		{
			get { return (ComboBoxTool)_toolbars.Tools["Filter:"]; }
		}
	
		/// <summary>
		/// Keep the filter combo in sync with the account list
		/// </summary>
		private void BindAccounts()
		{
			// Hiding the chart uncovers the _accountMessage label that shares the fill panel, and
			// the filter keeps its old items.
			if (StashApplication.GetStashApplication().Plan.Data.AccountList.Count == 0)
			{
				_chart.Hide();
				return;
			}

			_chart.Show();

			// Store current item
			Guid current = Guid.Empty;
			if (AccountCombo.Value != null)
			{
				// Item values are account Guids, and Guid.Empty stands for all accounts.
				current = (Guid)AccountCombo.Value;
			}

			// Put the current item back if it still exists
			bool newSelection = false;
			
			// Rebuilding the list clears the selection, so the saved Guid is used to restore it.
			AccountCombo.ValueList.ValueListItems.Clear();
			AccountCombo.ValueList.ValueListItems.Add(Guid.Empty, "(All Accounts)");

			foreach (Account account in StashApplication.GetStashApplication().Plan.Data.AccountList)
			{
				AccountCombo.ValueList.ValueListItems.Add(account.Id, account.Name);

				// Change the selected item back if it still exists
				if (account.Id == current)
				{
					AccountCombo.Value = account.Id;
					newSelection = true;
				}
			}

			if (!newSelection)
			{
				// Index 0, "(All Accounts)", is chosen when the previous account is gone or when
				// all accounts were already selected, since Guid.Empty matches no account.
				AccountCombo.SelectedIndex = 0;
			}
		}
	
		/// <summary>
		/// Bind our chart to the forecast
		/// </summary>
		private void BindChart()
		{
			// Check we're selected, particularly when initializing
			if (ForecastLengthCombo.SelectedIndex < 0 || AccountCombo.SelectedIndex < 0)
			{
				return;
			}

			// Setup interval
			int columns = 13;
			int rows = 1;

			// columns is the span in months and rows is the step in months between plotted points.
			// Tracing the loops below: 1 year gives offsets 0 to 11 (12 points), 2 years gives 0
			// to 22 in steps of 2, 5 years gives 0 to 54 in steps of 6, and 10 years gives 0 to
			// 108 in steps of 12.
			switch ((int)ForecastLengthCombo.Value)
			{
				case 2:
					rows = 2;
					columns = 25;
					break;
				case 5:
					rows = 6;
					columns = 61;
					break;
				case 10:
					rows = 12;
					columns = 121;
					break;
			}

			DateTime startDate = DateTime.Now;
			// The range starts on the first day of the current month.
			startDate = new DateTime(startDate.Year, startDate.Month, 1);

			DateTime endDate = startDate.AddMonths(columns);
			// The end is the last day of the month that lies columns months after the start. For 1
			// year that is 13 months on.
			endDate = new DateTime(endDate.Year, endDate.Month, DateTime.DaysInMonth(endDate.Year, endDate.Month));

			// Get forecast
			Forecast forecast = Forecast.GetForecast(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename, startDate, endDate);

			// Create datatable to bind
			DataTable dt = new DataTable();
			dt.Columns.Add("Account", typeof(string));

			for (int i = 0; i < columns -1; i += rows)
			{
				DateTime actualDate = startDate.AddMonths(i);
				// The header is the UI culture's month name cut to three letters, followed by the
				// year.
				string col = Thread.CurrentThread.CurrentUICulture.DateTimeFormat.MonthNames[actualDate.Month - 1];
				if (col.Length > 3)
				{
					col = col.Substring(0, 3);
				}
				
				dt.Columns.Add(col + " " + actualDate.Year, typeof(decimal));
			}

			// This trailing column never gets a value in any row, so it stays null, and the chart
			// is set not to plot nulls.
			dt.Columns.Add(" ", typeof(decimal));

			// Filter
			AccountList accounts = StashApplication.GetStashApplication().Plan.Data.AccountList;

			foreach (Account account in accounts)
			{
				// Index 0 means all accounts; any other index keeps only the account whose Id
				// equals the selected Guid.
				if (AccountCombo.SelectedIndex != 0)
					if ((Guid)AccountCombo.Value != account.Id)
						continue;

				DataRow row = dt.NewRow();
				row["Account"] = account.Name;

				decimal multiply = 1;
				if (!(account.Debit))
				{
					// Balances of accounts whose Debit is false are negated before they are
					// plotted.
					multiply = -1;
				}

				for (int i = 0; i < columns -1; i += rows)
				{
					DateTime forDate = startDate.AddMonths(i);

					// Each point is the forecast balance on the last day of the sampled month.
					forDate = new DateTime(forDate.Year, forDate.Month, DateTime.DaysInMonth(forDate.Year, forDate.Month));

					// Column 0 holds the name, so offset i maps to column i / rows + 1. For
					// example, with rows 6 and i 18 the value goes to column 4.
					row[(i / rows) + 1] = multiply * forecast.AccountBalances.GetBalance(account.Id, forDate);
				}

				dt.Rows.Add(row);
			}

			// Setup chart
			_chart.DataSource = dt;

			// Bind
			_chart.DataBind();
		}

		/// <summary>
		/// Releases the unmanaged resources used by the AccountForecast and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
				// Removing a new delegate for the same target and method undoes the subscription
				// made in the constructor.
				StashApplication.GetStashApplication().Plan.Data.BudgetUpdated -= new EventHandler(Data_BudgetUpdated);
				StashApplication.GetStashApplication().Plan.Data.AccountListUpdated -= new EventHandler(Data_AccountListUpdated);
				StashApplication.GetStashApplication().Plan.Data.AccountTransactionUpdated -= new EventHandler(Data_AccountTransactionUpdated);
				StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated -= new EventHandler(Data_CashFlowUpdated);
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar AccountForecast = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Account Forecast");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Forecast Length:");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Filter:");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool3 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Forecast Length:");
			Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool4 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Filter:");
			Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AccountForecast));
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			this._toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.AccountForecast_Fill_Panel = new System.Windows.Forms.Panel();
			this._chart = new Infragistics.Win.UltraWinChart.UltraChart();
			this._AccountForecast_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._AccountForecast_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._AccountForecast_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._AccountForecast_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._accountMessage = new Infragistics.Win.Misc.UltraLabel();
			((System.ComponentModel.ISupportInitialize)(this._toolbars)).BeginInit();
			this.AccountForecast_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._chart)).BeginInit();
			this.SuspendLayout();
			// 
			// _toolbars
			// 
			this._toolbars.DesignerFlags = 1;
			this._toolbars.DockWithinContainer = this;
			this._toolbars.LockToolbars = true;
			this._toolbars.ShowFullMenusDelay = 500;
			AccountForecast.DockedColumn = 0;
			AccountForecast.DockedRow = 0;
			AccountForecast.IsMainMenuBar = true;
			AccountForecast.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			AccountForecast.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			AccountForecast.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			AccountForecast.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			AccountForecast.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			AccountForecast.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			AccountForecast.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			AccountForecast.Text = "Account Forecast";
			comboBoxTool2.InstanceProps.Width = 205;
			AccountForecast.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool1,
            comboBoxTool2,
            buttonTool1});
			this._toolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            AccountForecast});
			comboBoxTool3.SharedProps.Caption = "Forecast Length:";
			valueList1.DropDownListMinWidth = 0;
			valueListItem1.DataValue = 1;
			valueListItem1.DisplayText = "1 Year";
			valueListItem2.DataValue = 2;
			valueListItem2.DisplayText = "2 Years";
			valueListItem3.DataValue = 5;
			valueListItem3.DisplayText = "5 Years";
			valueListItem4.DataValue = 10;
			valueListItem4.DisplayText = "10 Years";
			valueList1.ValueListItems.Add(valueListItem1);
			valueList1.ValueListItems.Add(valueListItem2);
			valueList1.ValueListItems.Add(valueListItem3);
			valueList1.ValueListItems.Add(valueListItem4);
			comboBoxTool3.ValueList = valueList1;
			comboBoxTool4.SharedProps.Caption = "Filter:";
			valueList2.DropDownListMinWidth = 0;
			comboBoxTool4.ValueList = valueList2;
			buttonTool2.SharedProps.Caption = "Print";
			this._toolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool3,
            comboBoxTool4,
            buttonTool2});
			this._toolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this._toolbars_ToolClick);
			// 
			// _AccountForecastFill_Panel
			// 
			this.AccountForecast_Fill_Panel.Controls.Add(this._chart);
			this.AccountForecast_Fill_Panel.Controls.Add(this._accountMessage);
			this.AccountForecast_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.AccountForecast_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AccountForecast_Fill_Panel.Location = new System.Drawing.Point(0, 24);
			this.AccountForecast_Fill_Panel.Name = "AccountForecast_Fill_Panel";
			this.AccountForecast_Fill_Panel.Size = new System.Drawing.Size(608, 472);
			this.AccountForecast_Fill_Panel.TabIndex = 0;
			// 
			// _chart
			// 
			this._chart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.LineChart;
			this._chart.Axis.X.Extent = 60;
			this._chart.Axis.X.Labels.Flip = false;
			this._chart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this._chart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
			this._chart.Axis.X.Labels.OrientationAngle = 0;
			this._chart.Axis.X.Labels.SeriesLabels.Flip = false;
			this._chart.Axis.X.Labels.SeriesLabels.FormatString = "";
			this._chart.Axis.X.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
			this._chart.Axis.X.Labels.SeriesLabels.OrientationAngle = 0;
			this._chart.Axis.X.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.X.LineThickness = 1;
			this._chart.Axis.X.ScrollScale.Height = 10;
			this._chart.Axis.X.ScrollScale.Visible = false;
			this._chart.Axis.X.ScrollScale.Width = 15;
			this._chart.Axis.X.TickmarkInterval = 0D;
			this._chart.Axis.X2.Labels.Flip = false;
			this._chart.Axis.X2.Labels.ItemFormatString = "<ITEM_LABEL>";
			this._chart.Axis.X2.Labels.OrientationAngle = 0;
			this._chart.Axis.X2.Labels.SeriesLabels.Flip = false;
			this._chart.Axis.X2.Labels.SeriesLabels.FormatString = "";
			this._chart.Axis.X2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.Horizontal;
			this._chart.Axis.X2.Labels.SeriesLabels.OrientationAngle = 0;
			this._chart.Axis.X2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.X2.ScrollScale.Height = 10;
			this._chart.Axis.X2.ScrollScale.Visible = false;
			this._chart.Axis.X2.ScrollScale.Width = 15;
			this._chart.Axis.X2.TickmarkInterval = 0D;
			this._chart.Axis.Y.Labels.Flip = false;
			this._chart.Axis.Y.Labels.HorizontalAlign = System.Drawing.StringAlignment.Far;
			this._chart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:c>";
			this._chart.Axis.Y.Labels.OrientationAngle = 0;
			this._chart.Axis.Y.Labels.SeriesLabels.Flip = false;
			this._chart.Axis.Y.Labels.SeriesLabels.FormatString = "";
			this._chart.Axis.Y.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
			this._chart.Axis.Y.Labels.SeriesLabels.OrientationAngle = 0;
			this._chart.Axis.Y.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.Y.LineThickness = 1;
			this._chart.Axis.Y.ScrollScale.Height = 10;
			this._chart.Axis.Y.ScrollScale.Visible = false;
			this._chart.Axis.Y.ScrollScale.Width = 15;
			this._chart.Axis.Y.TickmarkInterval = 0D;
			this._chart.Axis.Y2.Labels.Flip = false;
			this._chart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this._chart.Axis.Y2.Labels.ItemFormatString = "<DATA_VALUE:00.00>";
			this._chart.Axis.Y2.Labels.OrientationAngle = 0;
			this._chart.Axis.Y2.Labels.SeriesLabels.Flip = false;
			this._chart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
			this._chart.Axis.Y2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this._chart.Axis.Y2.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
			this._chart.Axis.Y2.Labels.SeriesLabels.OrientationAngle = 0;
			this._chart.Axis.Y2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.Y2.ScrollScale.Height = 10;
			this._chart.Axis.Y2.ScrollScale.Visible = false;
			this._chart.Axis.Y2.ScrollScale.Width = 15;
			this._chart.Axis.Y2.TickmarkInterval = 0D;
			this._chart.Axis.Z.Labels.Flip = false;
			this._chart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this._chart.Axis.Z.Labels.ItemFormatString = "<ITEM_LABEL>";
			this._chart.Axis.Z.Labels.OrientationAngle = 0;
			this._chart.Axis.Z.Labels.SeriesLabels.Flip = false;
			this._chart.Axis.Z.Labels.SeriesLabels.FormatString = "";
			this._chart.Axis.Z.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this._chart.Axis.Z.Labels.SeriesLabels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
			this._chart.Axis.Z.Labels.SeriesLabels.OrientationAngle = 0;
			this._chart.Axis.Z.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.Z.ScrollScale.Height = 10;
			this._chart.Axis.Z.ScrollScale.Visible = false;
			this._chart.Axis.Z.ScrollScale.Width = 15;
			this._chart.Axis.Z.TickmarkInterval = 0D;
			this._chart.Axis.Z2.Labels.Flip = false;
			this._chart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this._chart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
			this._chart.Axis.Z2.Labels.OrientationAngle = 0;
			this._chart.Axis.Z2.Labels.SeriesLabels.Flip = false;
			this._chart.Axis.Z2.Labels.SeriesLabels.FormatString = "";
			this._chart.Axis.Z2.Labels.SeriesLabels.HorizontalAlign = System.Drawing.StringAlignment.Near;
			this._chart.Axis.Z2.Labels.SeriesLabels.OrientationAngle = 0;
			this._chart.Axis.Z2.Labels.SeriesLabels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
			this._chart.Axis.Z2.ScrollScale.Height = 10;
			this._chart.Axis.Z2.ScrollScale.Visible = false;
			this._chart.Axis.Z2.ScrollScale.Width = 15;
			this._chart.Axis.Z2.TickmarkInterval = 0D;
			this._chart.BackColor = System.Drawing.Color.WhiteSmoke;
			this._chart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("_chart.BackgroundImage")));
			this._chart.ColorModel.ColorBegin = System.Drawing.Color.White;
			this._chart.ColorModel.ColorEnd = System.Drawing.Color.Black;
			this._chart.Data.ZeroAligned = true;
			this._chart.Dock = System.Windows.Forms.DockStyle.Fill;
			this._chart.EmptyChartText = "";
			this._chart.ForeColor = System.Drawing.SystemColors.ControlText;
			this._chart.Legend.AlphaLevel = ((byte)(0));
			this._chart.Legend.BackgroundColor = System.Drawing.Color.Gold;
			this._chart.Legend.BorderColor = System.Drawing.Color.Red;
			this._chart.Legend.BorderStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
			this._chart.Legend.BorderThickness = 0;
			this._chart.Legend.Margins.Bottom = 0;
			this._chart.Legend.Margins.Left = 0;
			this._chart.Legend.Margins.Right = 0;
			this._chart.Legend.Margins.Top = 0;
			this._chart.Legend.Visible = true;
			this._chart.LineChart.NullHandling = Infragistics.UltraChart.Shared.Styles.NullHandling.DontPlot;
			this._chart.LineChart.Thickness = 2;
			this._chart.Location = new System.Drawing.Point(0, 0);
			this._chart.Name = "_chart";
			this._chart.Size = new System.Drawing.Size(608, 472);
			this._chart.TabIndex = 0;
			this._chart.TitleBottom.Text = "";
			this._chart.TitleBottom.Visible = false;
			this._chart.TitleLeft.Text = "";
			this._chart.TitleRight.Text = "";
			this._chart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this._chart.TitleTop.Text = "Account Forecast";
			this._chart.Tooltips.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this._chart.Tooltips.FormatString = "<SERIES_LABEL> <DATA_VALUE:c>";
			this._chart.Tooltips.HighlightDataPoint = false;
			this._chart.Tooltips.UseControl = false;
			// 
			// _AccountForecast_Toolbars_Dock_Area_Left
			// 
			this._AccountForecast_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._AccountForecast_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._AccountForecast_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._AccountForecast_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AccountForecast_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 24);
			this._AccountForecast_Toolbars_Dock_Area_Left.Name = "_AccountForecast_Toolbars_Dock_Area_Left";
			this._AccountForecast_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 472);
			this._AccountForecast_Toolbars_Dock_Area_Left.ToolbarsManager = this._toolbars;
			// 
			// _AccountForecast_Toolbars_Dock_Area_Right
			// 
			this._AccountForecast_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._AccountForecast_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._AccountForecast_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._AccountForecast_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AccountForecast_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(608, 24);
			this._AccountForecast_Toolbars_Dock_Area_Right.Name = "_AccountForecast_Toolbars_Dock_Area_Right";
			this._AccountForecast_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 472);
			this._AccountForecast_Toolbars_Dock_Area_Right.ToolbarsManager = this._toolbars;
			// 
			// _AccountForecast_Toolbars_Dock_Area_Top
			// 
			this._AccountForecast_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._AccountForecast_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._AccountForecast_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._AccountForecast_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AccountForecast_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._AccountForecast_Toolbars_Dock_Area_Top.Name = "_AccountForecast_Toolbars_Dock_Area_Top";
			this._AccountForecast_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(608, 24);
			this._AccountForecast_Toolbars_Dock_Area_Top.ToolbarsManager = this._toolbars;
			// 
			// _AccountForecast_Toolbars_Dock_Area_Bottom
			// 
			this._AccountForecast_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grip;
			this._AccountForecast_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._AccountForecast_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._AccountForecast_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AccountForecast_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 496);
			this._AccountForecast_Toolbars_Dock_Area_Bottom.Name = "_AccountForecast_Toolbars_Dock_Area_Bottom";
			this._AccountForecast_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(608, 0);
			this._AccountForecast_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._toolbars;
			// 
			// _accountMessage
			// 
			appearance4.TextHAlign = Infragistics.Win.HAlign.Center;
			appearance4.TextVAlign = Infragistics.Win.VAlign.Middle;
			this._accountMessage.Appearance = appearance4;
			this._accountMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this._accountMessage.Location = new System.Drawing.Point(0, 0);
			this._accountMessage.Name = "_accountMessage";
			this._accountMessage.Size = new System.Drawing.Size(608, 472);
			this._accountMessage.TabIndex = 1;
			this._accountMessage.Text = "Please setup accounts before viewing account forecast.";
			// 
			// AccountForecast
			// 
			this.Controls.Add(this.AccountForecast_Fill_Panel);
			this.Controls.Add(this._AccountForecast_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._AccountForecast_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._AccountForecast_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._AccountForecast_Toolbars_Dock_Area_Bottom);
			this.Name = "AccountForecast";
			this.Size = new System.Drawing.Size(608, 496);
			((System.ComponentModel.ISupportInitialize)(this._toolbars)).EndInit();
			this.AccountForecast_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._chart)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ForecastLengthCombo_ToolValueChanged(object sender, ToolEventArgs e)
		{
			BindChart();
		}

		private void AccountCombo_ToolValueChanged(object sender, ToolEventArgs e)
		{
			BindChart();
		}

		private void _toolbars_ToolClick(object sender, ToolClickEventArgs e)
		{
			// Only the Print button acts; the combo changes are handled through ToolValueChanged.
			if (e.Tool.Key == "Print")
			{
				Print();
			}
		}

		private void Print()
		{
			ChartPrintDocument document = new ChartPrintDocument();
			document.Title = "Account Forecast";
			// The subtitle uses the length value in years, for example "5 year forecast for "
			// followed by the account name.
			document.SubTitle = ForecastLengthCombo.Value.ToString() + " year forecast for ";
			if (AccountCombo.SelectedIndex == 0)
			{
				document.SubTitle += " all accounts";
			}
			else
			{
				document.SubTitle += AccountCombo.Text;
			}
			document.Chart = this._chart;

			PrintDialog dialog = new PrintDialog();
			dialog.Document = document;

			// The chart prints only if the dialog is confirmed, and both objects are disposed
			// either way.
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				document.Print();
			}		
			dialog.Dispose();
			document.Dispose();
		}

		private void Data_AccountListUpdated(object sender, System.EventArgs e)
		{
			// The filter is refreshed first so that BindChart reads a selection that still exists.
			BindAccounts();
			BindChart();
		}

		private void Data_AccountTransactionUpdated(object sender, System.EventArgs e)
		{
			BindChart();
		}

		private void Data_CashFlowUpdated(object sender, System.EventArgs e)
		{
			BindChart();
		}

		private void Data_BudgetUpdated(object sender, System.EventArgs e)
		{
			BindChart();
		}
	}
}
