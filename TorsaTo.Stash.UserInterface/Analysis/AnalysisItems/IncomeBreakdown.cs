/*
 * Draws a pie chart of income per item for one chosen month, showing either scheduled or actual
 * amounts depending on the "Type" combo box. The constructor selects the first type, starts at the
 * current month, binds the chart and subscribes to the plan data's budget and cash-flow update
 * events. Every change path (type change, month spin, data events, OnBudgetUpdated) ends in
 * BindChart, which rebuilds the breakdown from the shared plan data and shows either the chart or
 * the message label. The month and year fields are read by BindChart, DisplayMonthChoiceText and
 * Print, and Dispose removes the event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;

using TorsaTo.Stash.Library;

namespace TorsaTo.Stash.UserInterface.Analysis.AnalysisItems
{
    public class IncomeBreakdown : UserControl
    {
        private UltraToolbarsManager m_Toolbars;
        private System.Windows.Forms.Panel IncomeBreakdown_Fill_Panel;
        private UltraToolbarsDockArea _IncomeBreakdown_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _IncomeBreakdown_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _IncomeBreakdown_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _IncomeBreakdown_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinChart.UltraChart m_Chart;
        private Label _ErrorLabel;
        /// <summary>
        /// Read-only editor hosted in the toolbar's "For:" container tool; its spin button is the
        /// only way the month changes.
        /// </summary>
        private Infragistics.Win.UltraWinEditors.UltraTextEditor _monthChoice;

        public IncomeBreakdown()
        {
            // Must run first, because the following lines read the "Type" tool and the month
            // editor's spin button that it creates.
            InitializeComponent();

            (m_Toolbars.Tools["Type"] as ComboBoxTool).SelectedIndex = 0;
            ((ComboBoxTool)m_Toolbars.Tools["Type"]).ToolValueChanged += new ToolEventHandler(IncomeBreakdown_ToolValueChanged);
            
            DateTime now = DateTime.Now;
            _monthChoiceMonth = now.Month;
            _monthChoiceYear = now.Year;
            DisplayMonthChoiceText();
            // Index 0 is the SpinEditorButton added to ButtonsRight in InitializeComponent.
            SpinEditorButton monthChoiceButton = _monthChoice.ButtonsRight[0] as SpinEditorButton;
            monthChoiceButton.SpinButtonClick += new SpinButtonClickEventHandler(MonthChoiceButton_SpinButtonClick);

            // Runs before the data event subscriptions, so the first chart shows the data as it
            // stands at construction.
            BindChart();
            StashApplication.GetStashApplication().Plan.Data.BudgetUpdated += new EventHandler(Data_BudgetUpdated);
            StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated += new EventHandler(Data_CashFlowUpdated);
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed only when components is non-null; unsubscribing with a new
            // delegate works because delegates compare equal on target and method.
            if (disposing && (components != null))
            {
                components.Dispose();
                StashApplication.GetStashApplication().Plan.Data.BudgetUpdated -= new EventHandler(Data_BudgetUpdated);
                StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated -= new EventHandler(Data_CashFlowUpdated);
            }
            base.Dispose(disposing);
        }

        private void BindChart()
        {
            Interfaces.IData data = StashApplication.GetStashApplication().Plan.Data;
            // The breakdown covers budget income for the selected year and month only.
            Library.Analysis.Breakdown breakdown = Library.Analysis.Breakdown.GetBreakdown(data.FinancialPlan.Filename, data.Budget, data.Budget.Income, _monthChoiceYear, _monthChoiceMonth);
            // Index 1 is the second value list item, "Actual Income", which charts Amount; any
            // other index charts Scheduled.
            if ((m_Toolbars.Tools["Type"] as ComboBoxTool).SelectedIndex == 1)
            {
                // An empty breakdown shows the message label and leaves the chart hidden.
                if (breakdown.Total == 0 && breakdown.Count == 0)
                {
                    m_Chart.Hide();
                    _ErrorLabel.Text = "There is no data available for\tthe criteria you have chosen,\tyou may have no data\tentered or nothing scheduled in Income\tfor the current month.";
                    _ErrorLabel.Show();
                    return;
                }
                else if (breakdown.Total == 0)
                {
                    // Check that the individual amounts are true as well
                    // ie: there could be two items, one with 1,0 as values and one with -1,0 as the values
                    bool nonZero = false;
                    foreach (Library.Analysis.BreakdownItem b in breakdown)
                    {
                        if (b.Amount != 0)
                        {
                            nonZero = true;
                            break;
                        }
                    }
                    if (!nonZero)
                    {
                        m_Chart.Hide();
                        _ErrorLabel.Text = "There is no data available for\tthe criteria you have chosen,\tyou may have no data\tentered or nothing scheduled in Income\tfor the current month.";
                        _ErrorLabel.Show();
                        return;
                    }
                }
            }
            else
            {
                // Same two checks as the actual branch, but on TotalScheduled and each item's
                // Scheduled value.
                if (breakdown.TotalScheduled == 0 && breakdown.Count == 0)
                {
                    m_Chart.Hide();
                    _ErrorLabel.Text = "There is no data available for\tthe criteria you have chosen,\tyou may have no data\tentered or nothing scheduled in Income\tfor the current month.";
                    _ErrorLabel.Show();
                    return;
                }
                else if (breakdown.TotalScheduled == 0)
                {
                    // Check that the individual amounts are true as well
                    // ie: there could be two items, one with 1,0 as values and one with -1,0 as the values
                    bool nonZero = false;
                    foreach (Library.Analysis.BreakdownItem b in breakdown)
                    {
                        if (b.Scheduled != 0)
                        {
                            nonZero = true;
                            break;
                        }
                    }
                    if (!nonZero)
                    {
                        m_Chart.Hide();
                        _ErrorLabel.Text = "There is no data available for\tthe criteria you have chosen,\tyou may have no data\tentered or nothing scheduled in Income\tfor the current month.";
                        _ErrorLabel.Show();
                        return;
                    }
                }
            }

            // Rebuilt on every call, so the chart never keeps rows from an earlier month or type.
            DataTable dt = new DataTable();
            dt.Columns.Add("Item", typeof(string));
            dt.Columns.Add("Value", typeof(decimal));
            foreach (Library.Analysis.BreakdownItem bi in breakdown)
            {
                DataRow dr = dt.NewRow();
                dr[0] = bi.Name;
                if ((m_Toolbars.Tools["Type"] as ComboBoxTool).SelectedIndex == 1)
                {
                    dr[1] = bi.Amount;
                }
                else
                {
                    dr[1] = bi.Scheduled;
                }
                // Zero rows are left out, so the pie has no empty slices; items A=100, B=0, C=-20
                // give rows A and C.
                if (((decimal)dr[1]) != 0)
                {
                    dt.Rows.Add(dr);
                }
            }
            // Column 1 is the decimal Value column, so slice sizes come from the chosen amount
            // rather than the name.
            m_Chart.PieChart.ColumnIndex = 1;
            m_Chart.DataSource = dt;
            m_Chart.DataBind();
            m_Chart.Show();
            _ErrorLabel.Hide();
        }

        #region Designer

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(IncomeBreakdown));
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("On");
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet2 = new Infragistics.Win.UltraWinToolbars.OptionSet("Off");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Toolbar");
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("Income Breakdown");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Type");
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("For:");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("Income Breakdown");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Type");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("For:");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            this._monthChoice = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.m_Chart = new Infragistics.Win.UltraWinChart.UltraChart();
            this.m_Toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.IncomeBreakdown_Fill_Panel = new System.Windows.Forms.Panel();
            this._ErrorLabel = new System.Windows.Forms.Label();
            this._IncomeBreakdown_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._IncomeBreakdown_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._IncomeBreakdown_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._IncomeBreakdown_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this._monthChoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Toolbars)).BeginInit();
            this.IncomeBreakdown_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            this._monthChoice.ButtonsRight.Add(new Infragistics.Win.UltraWinEditors.SpinEditorButton());
            this._monthChoice.Location = new System.Drawing.Point(211, 186);
            this._monthChoice.Name = "_monthChoice";
            this._monthChoice.ReadOnly = true;
            this._monthChoice.Size = new System.Drawing.Size(120, 21);
            this._monthChoice.TabIndex = 5;
            
            this.m_Chart.ChartType = Infragistics.UltraChart.Shared.Styles.ChartType.PieChart;
            this.m_Chart.Axis.X.Labels.Flip = false;
            this.m_Chart.Axis.X.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.m_Chart.Axis.X.Labels.ItemFormatString = "<ITEM_LABEL>";
            this.m_Chart.Axis.X.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.m_Chart.Axis.X.Labels.OrientationAngle = 0;
            this.m_Chart.Axis.X.Labels.SeriesLabels.FormatString = "";
            this.m_Chart.Axis.X.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.m_Chart.Axis.X.ScrollScale.Height = 10;
            this.m_Chart.Axis.X.ScrollScale.Visible = false;
            this.m_Chart.Axis.X.ScrollScale.Width = 15;
            this.m_Chart.Axis.X.TickmarkInterval = 0;
            this.m_Chart.Axis.X2.Labels.Flip = false;
            this.m_Chart.Axis.X2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.m_Chart.Axis.X2.Labels.ItemFormatString = "";
            this.m_Chart.Axis.X2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.m_Chart.Axis.X2.Labels.OrientationAngle = 0;
            this.m_Chart.Axis.X2.Labels.SeriesLabels.FormatString = "";
            this.m_Chart.Axis.X2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.m_Chart.Axis.X2.ScrollScale.Height = 10;
            this.m_Chart.Axis.X2.ScrollScale.Visible = false;
            this.m_Chart.Axis.X2.ScrollScale.Width = 15;
            this.m_Chart.Axis.X2.TickmarkInterval = 0;
            this.m_Chart.Axis.Y.Labels.Flip = false;
            this.m_Chart.Axis.Y.Labels.ItemFormatString = "<DATA_VALUE:00.00>";
            this.m_Chart.Axis.Y.Labels.OrientationAngle = 0;
            this.m_Chart.Axis.Y.Labels.SeriesLabels.FormatString = "";
            this.m_Chart.Axis.Y.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.m_Chart.Axis.Y.ScrollScale.Height = 10;
            this.m_Chart.Axis.Y.ScrollScale.Visible = false;
            this.m_Chart.Axis.Y.ScrollScale.Width = 15;
            this.m_Chart.Axis.Y.TickmarkInterval = 0;
            this.m_Chart.Axis.Y2.Labels.Flip = false;
            this.m_Chart.Axis.Y2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.m_Chart.Axis.Y2.Labels.ItemFormatString = "";
            this.m_Chart.Axis.Y2.Labels.OrientationAngle = 0;
            this.m_Chart.Axis.Y2.Labels.SeriesLabels.FormatString = "";
            this.m_Chart.Axis.Y2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.m_Chart.Axis.Y2.ScrollScale.Height = 10;
            this.m_Chart.Axis.Y2.ScrollScale.Visible = false;
            this.m_Chart.Axis.Y2.ScrollScale.Width = 15;
            this.m_Chart.Axis.Y2.TickmarkInterval = 0;
            this.m_Chart.Axis.Z.Labels.Flip = false;
            this.m_Chart.Axis.Z.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.m_Chart.Axis.Z.Labels.ItemFormatString = "<ITEM_LABEL>";
            this.m_Chart.Axis.Z.Labels.OrientationAngle = 0;
            this.m_Chart.Axis.Z.Labels.SeriesLabels.FormatString = "";
            this.m_Chart.Axis.Z.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.m_Chart.Axis.Z.ScrollScale.Height = 10;
            this.m_Chart.Axis.Z.ScrollScale.Visible = false;
            this.m_Chart.Axis.Z.ScrollScale.Width = 15;
            this.m_Chart.Axis.Z.TickmarkInterval = 0;
            this.m_Chart.Axis.Z2.Labels.Flip = false;
            this.m_Chart.Axis.Z2.Labels.HorizontalAlign = System.Drawing.StringAlignment.Near;
            this.m_Chart.Axis.Z2.Labels.ItemFormatString = "";
            this.m_Chart.Axis.Z2.Labels.Orientation = Infragistics.UltraChart.Shared.Styles.TextOrientation.VerticalLeftFacing;
            this.m_Chart.Axis.Z2.Labels.OrientationAngle = 0;
            this.m_Chart.Axis.Z2.Labels.SeriesLabels.FormatString = "";
            this.m_Chart.Axis.Z2.Labels.VerticalAlign = System.Drawing.StringAlignment.Center;
            this.m_Chart.Axis.Z2.ScrollScale.Height = 10;
            this.m_Chart.Axis.Z2.ScrollScale.Visible = false;
            this.m_Chart.Axis.Z2.ScrollScale.Width = 15;
            this.m_Chart.Axis.Z2.TickmarkInterval = 0;
            this.m_Chart.BackColor = System.Drawing.Color.WhiteSmoke;
            this.m_Chart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_Chart.BackgroundImage")));
            this.m_Chart.ColorModel.ColorBegin = System.Drawing.Color.White;
            this.m_Chart.ColorModel.ColorEnd = System.Drawing.Color.Black;
            this.m_Chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Chart.ForeColor = System.Drawing.SystemColors.ControlText;
            this.m_Chart.Legend.AlphaLevel = ((byte)(0));
            this.m_Chart.Legend.BackgroundColor = System.Drawing.Color.Gold;
            this.m_Chart.Legend.BorderColor = System.Drawing.Color.Red;
            this.m_Chart.Legend.BorderStyle = Infragistics.UltraChart.Shared.Styles.LineDrawStyle.Solid;
            this.m_Chart.Legend.BorderThickness = 0;
            this.m_Chart.Legend.Margins.Bottom = 0;
            this.m_Chart.Legend.Margins.Left = 0;
            this.m_Chart.Legend.Margins.Right = 0;
            this.m_Chart.Legend.Margins.Top = 0;
            this.m_Chart.Legend.Visible = true;
            this.m_Chart.Location = new System.Drawing.Point(0, 0);
            this.m_Chart.Name = "m_Chart";
            this.m_Chart.PieChart.ColumnIndex = 1;
            this.m_Chart.PieChart.OthersCategoryPercent = 0;
            this.m_Chart.PieChart.RadiusFactor = 80;
            this.m_Chart.Size = new System.Drawing.Size(528, 343);
            this.m_Chart.TabIndex = 0;
            this.m_Chart.TitleBottom.Visible = false;
            this.m_Chart.TitleTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.m_Chart.TitleTop.Text = "Income Breakdown";
            this.m_Chart.Tooltips.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.m_Chart.Tooltips.FormatString = "<SERIES_LABEL> <DATA_VALUE:c>";
            this.m_Chart.Tooltips.HighlightDataPoint = false;
            this.m_Chart.Tooltips.UseControl = false;
            this.m_Toolbars.DesignerFlags = 1;
            this.m_Toolbars.DockWithinContainer = this;
            this.m_Toolbars.LockToolbars = true;
            optionSet1.AllowAllUp = false;
            optionSet2.AllowAllUp = false;
            this.m_Toolbars.OptionSets.Add(optionSet1);
            this.m_Toolbars.OptionSets.Add(optionSet2);
            this.m_Toolbars.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            ultraToolbar1.Text = "Toolbar";
            comboBoxTool1.InstanceProps.Width = 162;
            controlContainerTool1.Control = this._monthChoice;
            ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            labelTool1,
            comboBoxTool1,
            controlContainerTool1,
            buttonTool1});
            this.m_Toolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            labelTool2.SharedProps.Caption = "Choose Type:";
            valueList1.DropDownListMinWidth = 0;
            valueListItem1.DataValue = "ValueListItem0";
            valueListItem1.DisplayText = "Scheduled Income";
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem2.DisplayText = "Actual Income";
            valueList1.ValueListItems.Add(valueListItem1);
            valueList1.ValueListItems.Add(valueListItem2);
            comboBoxTool2.ValueList = valueList1;
            controlContainerTool2.Control = this._monthChoice;
            controlContainerTool2.SharedProps.Caption = "For:";
            buttonTool2.SharedProps.Caption = "Print";
            this.m_Toolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            labelTool2,
            comboBoxTool2,
            controlContainerTool2,
            buttonTool2});
            this.m_Toolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.m_Toolbars_ToolClick);
            this.IncomeBreakdown_Fill_Panel.Controls.Add(this.m_Chart);
            this.IncomeBreakdown_Fill_Panel.Controls.Add(this._ErrorLabel);
            this.IncomeBreakdown_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.IncomeBreakdown_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.IncomeBreakdown_Fill_Panel.Location = new System.Drawing.Point(0, 49);
            this.IncomeBreakdown_Fill_Panel.Name = "IncomeBreakdown_Fill_Panel";
            this.IncomeBreakdown_Fill_Panel.Size = new System.Drawing.Size(528, 343);
            this.IncomeBreakdown_Fill_Panel.TabIndex = 0;
            this._ErrorLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._ErrorLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ErrorLabel.Location = new System.Drawing.Point(0, 0);
            this._ErrorLabel.Name = "_ErrorLabel";
            this._ErrorLabel.Size = new System.Drawing.Size(528, 343);
            this._ErrorLabel.TabIndex = 1;
            this._ErrorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._IncomeBreakdown_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._IncomeBreakdown_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._IncomeBreakdown_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._IncomeBreakdown_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._IncomeBreakdown_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 49);
            this._IncomeBreakdown_Toolbars_Dock_Area_Left.Name = "_IncomeBreakdown_Toolbars_Dock_Area_Left";
            this._IncomeBreakdown_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 343);
            this._IncomeBreakdown_Toolbars_Dock_Area_Left.ToolbarsManager = this.m_Toolbars;
            this._IncomeBreakdown_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._IncomeBreakdown_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._IncomeBreakdown_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._IncomeBreakdown_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._IncomeBreakdown_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(528, 49);
            this._IncomeBreakdown_Toolbars_Dock_Area_Right.Name = "_IncomeBreakdown_Toolbars_Dock_Area_Right";
            this._IncomeBreakdown_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 343);
            this._IncomeBreakdown_Toolbars_Dock_Area_Right.ToolbarsManager = this.m_Toolbars;
            this._IncomeBreakdown_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._IncomeBreakdown_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._IncomeBreakdown_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._IncomeBreakdown_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._IncomeBreakdown_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._IncomeBreakdown_Toolbars_Dock_Area_Top.Name = "_IncomeBreakdown_Toolbars_Dock_Area_Top";
            this._IncomeBreakdown_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(528, 24);
            this._IncomeBreakdown_Toolbars_Dock_Area_Top.ToolbarsManager = this.m_Toolbars;
            this._IncomeBreakdown_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._IncomeBreakdown_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._IncomeBreakdown_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._IncomeBreakdown_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._IncomeBreakdown_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 392);
            this._IncomeBreakdown_Toolbars_Dock_Area_Bottom.Name = "_IncomeBreakdown_Toolbars_Dock_Area_Bottom";
            this._IncomeBreakdown_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(528, 0);
            this._IncomeBreakdown_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.m_Toolbars;
            this.Controls.Add(this._monthChoice);
            this.Controls.Add(this.IncomeBreakdown_Fill_Panel);
            this.Controls.Add(this._IncomeBreakdown_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._IncomeBreakdown_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._IncomeBreakdown_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._IncomeBreakdown_Toolbars_Dock_Area_Bottom);
            this.Name = "IncomeBreakdown";
            this.Size = new System.Drawing.Size(528, 392);
            ((System.ComponentModel.ISupportInitialize)(this._monthChoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Chart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Toolbars)).EndInit();
            this.IncomeBreakdown_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Fires when the Type combo value changes, switching the chart between scheduled and
        /// actual amounts.
        /// </summary>
        private void IncomeBreakdown_ToolValueChanged(object sender, ToolEventArgs e)
        {
            BindChart();
        }

        #endregion

        /// <summary>
        /// Month is 1 to 12 and always stored with its year; set in the constructor and changed
        /// only by the spin handler.
        /// </summary>
        private int _monthChoiceMonth;
        private int _monthChoiceYear;

        /// <summary>
        /// Called when Budget data has been updated
        /// and we need to update the data binding
        /// </summary>
        public void OnBudgetUpdated()
        {
            // Same rebuild as the data update handlers, for callers that signal budget changes
            // directly.
            BindChart();
        }

        private void MonthChoiceButton_SpinButtonClick(object sender, SpinButtonClickEventArgs e)
        {
            // Building the date on day 1 lets AddMonths step cleanly; month 12 plus one becomes
            // month 1 of the next year, and month 1 minus one becomes month 12 of the year before.
            DateTime newDate = new DateTime(_monthChoiceYear, _monthChoiceMonth, 1);
            // Any button type other than NextItem steps back one month.
            if (e.ButtonType == SpinButtonItem.NextItem)
            {
                newDate = newDate.AddMonths(1);
            }
            else
            {
                newDate = newDate.AddMonths(-1);
            }
            _monthChoiceMonth = newDate.Month;
            _monthChoiceYear = newDate.Year;
            DisplayMonthChoiceText();
            BindChart();
        }

        private void DisplayMonthChoiceText()
        {
            // The month name follows the current UI culture, so month 3 under an English culture
            // displays as "March, " followed by the year.
            string month = Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetMonthName(_monthChoiceMonth);
            _monthChoice.Text = month + ", " + _monthChoiceYear.ToString();
        }

        private void m_Toolbars_ToolClick(object sender, ToolClickEventArgs e)
        {
            // Only the "Print" tool acts here; clicks on other tools are ignored.
            if (e.Tool.Key == "Print")
            {
                Print();
            }
        }

        private void Print()
        {
            Common.ChartPrintDocument doc = new Common.ChartPrintDocument();
            doc.Title = string.Empty;
            // Index 0 is "Scheduled Income", giving "Scheduled Income Breakdown"; the actual type
            // gives just "Income Breakdown".
            if ((m_Toolbars.Tools["Type"] as ComboBoxTool).SelectedIndex == 0)
            {
                doc.Title = "Scheduled ";
            }
            doc.Title += "Income Breakdown";
            // The subtitle reuses the month text shown in the toolbar, so it matches the charted
            // month.
            doc.SubTitle = _monthChoice.Text;
            doc.Chart = m_Chart;

            PrintDialog pd = new PrintDialog();
            pd.Document = doc;
            // Printing happens only when the dialog returns OK; the dialog and document are
            // disposed either way.
            if (pd.ShowDialog() == DialogResult.OK)
            {
                doc.Print();
            }
            pd.Dispose();
            doc.Dispose();
        }

        /// <summary>
        /// Budget changes may alter the income items, so the chart is rebuilt for the current month
        /// and type.
        /// </summary>
        private void Data_BudgetUpdated(object sender, EventArgs e)
        {
            BindChart();
        }

        private void Data_CashFlowUpdated(object sender, EventArgs e)
        {
            // Cash-flow changes can affect the breakdown's amounts, so the chart is rebuilt the
            // same way.
            BindChart();
        }
    }
}
