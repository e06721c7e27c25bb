/*
 * Draws a month-by-month line chart of forecast income against expenses for the next 12, 24 or 60
 * months, as chosen in the toolbar's "Show:" combo. BindChart builds a two-row DataTable from a
 * Forecast for the plan file and binds it to the chart; each cell sums a budget item and all its
 * sub-items through GetTotalForItem. The chart is rebuilt when the combo changes, when the plan
 * raises CashFlowUpdated (unsubscribed in Dispose), or when the control becomes visible after a
 * combo change arrived while it was hidden. The Print button sends the chart to a
 * ChartPrintDocument through a print dialog.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.Common;

namespace TorsaTo.Stash.UserInterface.Analysis.AnalysisItems
{
    public partial class CashFlowForecast : UserControl
    {
        /// <summary>
        /// Set when a combo change arrives while the control is hidden; OnVisibleChanged then
        /// rebinds, and BindChart clears it.
        /// </summary>
        private Boolean _needsRebind = false;

        public CashFlowForecast()
        {
            InitializeComponent();
            // The combo has no entries yet, so this call returns at the SelectedIndex check; the
            // first real bind follows the selection made in OnLoad.
            BindChart();

            ShowCombo.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(ShowCombo_ToolValueChanged);
            // Each entry's data value is a month count, which BindChart and Print cast to Int32.
            ShowCombo.ValueList.ValueListItems.Add(12, "Next year.");
            ShowCombo.ValueList.ValueListItems.Add(24, "Next 2 years.");
            ShowCombo.ValueList.ValueListItems.Add(60, "Next 5 years.");

            StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated += new EventHandler(Data_CashFlowUpdated);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Picks the first entry, 12 months, as the default range.
            ShowCombo.SelectedIndex = 0;
        }

        private Infragistics.Win.UltraWinToolbars.ComboBoxTool ShowCombo
        {
            get
            {
                // Fetches the shared tool registered under the "Show:" key, which holds the value
                // list the constructor fills.
                return (Infragistics.Win.UltraWinToolbars.ComboBoxTool)_toolbars.Tools["Show:"];
            }
        }

        private void BindChart()
        {
            // With nothing selected there is no month count to chart.
            if (ShowCombo.SelectedIndex == -1) return;

            int numberOfMonths = (Int32)ShowCombo.Value;

            // We want to start from the begining of the current month
            DateTime now = DateTime.Now.Date;
            DateTime fromDate = new DateTime(now.Year, now.Month, 1);
            // With 12 months, the window runs from the first of this month to the last day of the
            // same month a year later.
            DateTime toDate = fromDate.AddMonths(numberOfMonths);
            // Set to the last day of the month.
            toDate = new DateTime(toDate.Year, toDate.Month, DateTime.DaysInMonth(toDate.Year, toDate.Month));

            Forecast forecast = Forecast.GetForecast(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.
                Filename, fromDate, toDate);
            DataTable datatable = new DataTable();

            datatable.Columns.Add("Item", typeof(string));

            DateTime columnValue = fromDate;
            for (Int32 x = 0; x < numberOfMonths; x++)
            {
                string monthName = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetMonthName(columnValue.Month);
                // Each header is the culture's month name cut to at most three letters, plus the
                // year, so names stay distinct across the 60-month span.
                datatable.Columns.Add(monthName.Substring(0, Math.Min(3, monthName.Length)) + ' ' + columnValue.Year, typeof(decimal));
                columnValue = columnValue.AddMonths(1);
            }
            // This trailing column is never filled, so its cells stay null and the chart's
            // DontPlot null handling leaves them unplotted.
            datatable.Columns.Add(" ", typeof(decimal));

            DataRow incomeRow = datatable.NewRow();
            incomeRow["Item"] = "Income";
            datatable.Rows.Add(incomeRow);

            DataRow expenseRow = datatable.NewRow();
            expenseRow["Item"] = "Expenses";
            datatable.Rows.Add(expenseRow);

            Item income = StashApplication.GetStashApplication().Plan.Data.Budget.Income;
            Item expenses = StashApplication.GetStashApplication().Plan.Data.Budget.Expenses;

            for (Int32 col = 0; col < numberOfMonths; col++)
            {
                DateTime checkDate = fromDate.AddMonths(col);

                Decimal total = GetTotalForItem(forecast, income, checkDate.Year, checkDate.Month);

                // The index is offset by one because column 0 holds the row label.
                incomeRow[col + 1] = total;

                total = GetTotalForItem(forecast, expenses, checkDate.Year, checkDate.Month);

                expenseRow[col + 1] = total;
            }

            _Chart.ColorModel.ModelStyle = Infragistics.UltraChart.Shared.Styles.ColorModels.CustomSkin;
            // The two palette colours are applied in row order: green for Income, then red for
            // Expenses.
            _Chart.ColorModel.CustomPalette = new System.Drawing.Color[] { Color.Green, Color.Red };

            _Chart.DataSource = datatable;
            _Chart.DataBind();
            _Chart.Show();

            _needsRebind = false;
        }

        private decimal GetTotalForItem(Forecast forecast, Item item, Int32 year, Int32 month)
        {
            Decimal result = 0.0M;

            // Adds the item's own scheduled total, then recurses into each sub-item, so a parent's
            // figure is the sum of its whole subtree; an item with no sub-items ends the
            // recursion.
            result += forecast.ScheduledTotals.GetTotal(item.Id, year, month);
            foreach (Item subitem in item.Items)
            {
                result += GetTotalForItem(forecast, subitem, year, month);
            }
            return result;
        }

        public void OnCashFlowUpdated()
        {
            BindChart();
        }

        void ShowCombo_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
        {
            QueueBindChart();
        }

        private void QueueBindChart()
        {
            // A hidden control defers the rebuild; Data_CashFlowUpdated and OnCashFlowUpdated skip
            // this check and rebind at once.
            if (this.Visible)
            {
                BindChart();
            }
            else
            {
                _needsRebind = true;
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (this.Visible && _needsRebind)
            {
                BindChart();
            }
        }

        private void _toolbars_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            if (e.Tool.Key == "Print")
            {
                Print();
            }
        }

        private void Print()
        {
            ChartPrintDocument cpd = new ChartPrintDocument();
            cpd.Title = "Cash Flow Forecast";
            // Integer division of the month count: 12, 24 and 60 give 1, 2 and 5.
            cpd.SubTitle = ((Int32)ShowCombo.Value / 12).ToString() + " year forecast";
            cpd.Chart = _Chart;

            PrintDialog printDialog = new PrintDialog();
            printDialog.Document = cpd;

            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                cpd.Print();
            }
            // Both objects are disposed whether or not the user printed.
            printDialog.Dispose();
            cpd.Dispose();
        }

        private void Data_CashFlowUpdated(object sender, EventArgs e)
        {
            BindChart();
        }

    }
}
