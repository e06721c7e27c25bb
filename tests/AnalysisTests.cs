/*
 * Tests the Analysis module through a live UI session and the library's analysis calculations
 * against a small plan built by Fill, whose balances and schedules give every expected number.
 * AnalysisTests opens that plan, moves between items as a user would, and reads private toolbar
 * and chart fields by name through UiSession to compare each chart's bound DataTable with expected
 * text. AnalysisRuleTests writes the same plan to its own temporary file and checks Breakdown,
 * CashFlowSeries and Forecast directly. Every date is relative to the first of the current month,
 * so the expected values hold in any month.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win.UltraWinChart;
using Infragistics.Win.UltraWinToolbars;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.Library.Analysis;
using TorsaTo.Stash.UserInterface.Common;
using TorsaTo.Stash.UserInterface.Interfaces;
using Xunit;
using AnalysisModule = TorsaTo.Stash.UserInterface.Analysis.Analysis;

namespace TorsaTo.Stash.Tests
{
	// The analysis items as the Analysis module shows them, each reached the way a user can: first shown,
	// its sub-command, the drop down, or the < and > buttons.
	public class AnalysisTests
	{
		/// <summary>
		/// Read once when the class is first used; the expected column headings are built from it.
		/// </summary>
		private static readonly DateTime m = AnalysisRuleTests.ThisMonth;

		// Opens the hand-made plan and shows the Analysis module.
		private static AnalysisModule Open(UiSession session)
		{
			// Fill adds the accounts, schedules and flows to the session's file before it is
			// opened, so the module loads them.
			AnalysisRuleTests.Fill(session.Filename);
			session.Application.OpenPlan(session.Filename);
			session.Plan.DisplayModule("Analysis");
			// Lets queued UI work run so the first item is built and bound before it is read.
			session.DoEvents();
			return (AnalysisModule)session.Plan.Analysis;
		}

		// Clicks a button of the module's toolbar.
		private static void Click(Control module, string text)
		{
			// The top dock area's first child is taken as the toolbar strip.
			ToolStrip strip = (ToolStrip)UiSession.Find<Control>(module, "_m_Container_Toolbars_Dock_Area_Top").Controls[0];
			// Single throws if no button, or more than one, has this text.
			strip.Items.Cast<ToolStripItem>().Single(tool => tool.Text == text).PerformClick();
		}

		/// <summary>
		/// Finds a combo tool by key in the toolbar manager held in the owner's m_Toolbars field.
		/// </summary>
		private static ComboBoxTool Combo(Control owner, string key)
		{
			return (ComboBoxTool)UiSession.Field<UltraToolbarsManager>(owner, "m_Toolbars").Tools[key];
		}

		// The rows that the shown item's chart is bound to, a line each: "name value value ...".
		private static string Rows(UiSession session, Control module, string item, string chart)
		{
			// Pending events run first, so a chart that rebinds after a switch is read in its new
			// state.
			session.DoEvents();
			Control control = UiSession.Find<Control>(module, item);
			// Fails with the item's name when it is not the item on show.
			Assert.True(control.Visible, item);
			DataTable table = (DataTable)UiSession.Field<UltraChart>(control, chart).DataSource;
			// Decimals print with at most two decimals in the invariant culture, so 120.50 reads
			// "120.5" and 2000.00 reads "2000"; a DBNull cell prints as an empty string, which
			// leaves a trailing space.
			return string.Join("; ", table.Rows.Cast<DataRow>().Select(row => string.Join(" ", row.ItemArray.Select(cell =>
				cell is decimal ? ((decimal)cell).ToString("0.##", CultureInfo.InvariantCulture) : cell.ToString()).ToArray())).ToArray());
		}

		private static string Repeat(string value, int times)
		{
			// For example, Repeat("0", 3) gives "0 0 0".
			return string.Join(" ", Enumerable.Repeat(value, times).ToArray());
		}

		[Fact]
		public void IncomeBreakdownShowsFirstWithThisMonthsScheduledThenActualIncome()
		{
			using (UiSession session = new UiSession())
			{
				AnalysisModule module = Open(session);
				// Salary is the only income scheduled this month.
				Assert.Equal("Salary 2000", Rows(session, module, "IncomeBreakdown", "m_Chart"));
				// The item's own Type combo; index 1 switches the chart from scheduled to actual
				// amounts, where only the 500 Bonus flow falls in this month.
				Combo(UiSession.Find<Control>(module, "IncomeBreakdown"), "Type").SelectedIndex = 1;
				Assert.Equal("Bonus 500", Rows(session, module, "IncomeBreakdown", "m_Chart"));
				Assert.Equal("Income Breakdown", Combo(module, "Choose Analysis").Value);
			}
		}

		[Fact]
		public void NextButtonShowsExpenseBreakdownOfThisMonthsScheduledExpenses()
		{
			using (UiSession session = new UiSession())
			{
				AnalysisModule module = Open(session);
				// From the first item, ">" moves to Expense Breakdown: Rent's 800 and Groceries'
				// 300 are scheduled this month.
				Click(module, ">");
				Assert.Equal("Groceries 300; Rent 800", Rows(session, module, "ExpenseBreakdown", "m_Chart"));
			}
		}

		[Fact]
		public void CashFlowHistorySubCommandShowsIncomeAndExpensesOfTheLastYearByMonth()
		{
			using (UiSession session = new UiSession())
			{
				AnalysisModule module = Open(session);
				module.OnSubCommandClicked(new SubCommandEventArgs(module.SubCommands.Cast<SubCommand>().Single(command => command.Text == "Cash Flow History")));
				// Thirteen months ending with this one: Salary 2000 last month and Bonus 500 now;
				// Groceries 40 twelve months back, both Rent flows (1600) last month and 120.5
				// now. The 99 thirteen months back falls outside the range.
				Assert.Equal("Income " + Repeat("0", 11) + " 2000 500 ; Expenses 40 " + Repeat("0", 10) + " 1600 120.5 ",
					Rows(session, module, "CashFlowAnalysis", "_Chart"));
				// the empty last column is a margin: the lines plot no point in it
				Assert.Equal(NullHandling.DontPlot, UiSession.Field<UltraChart>(UiSession.Find<Control>(module, "CashFlowAnalysis"), "_Chart").LineChart.NullHandling);
				Assert.Equal("Cash Flow History", Combo(module, "Choose Analysis").Value);
			}
		}

		[Fact]
		public void AccountForecastFromTheDropDownShowsEachAccountsMonthEndBalances()
		{
			using (UiSession session = new UiSession())
			{
				AnalysisModule module = Open(session);
				// Index 4 of the Choose Analysis combo is Account Forecast.
				Combo(module, "Choose Analysis").SelectedIndex = 4;
				// a credit account's balance shows as owed
				Assert.Equal("Cheque 2500 3600 4700 5800 6900 8000 9900 11800 13700 15600 17500 19400 ; Visa 339 539 739 939 1139 1339 1539 1739 1939 2139 2339 2539 ",
					Rows(session, module, "AccountForecast", "_chart"));
			}
		}

		[Fact]
		public void PreviousButtonShowsCashFlowForecastOfScheduledIncomeAndExpensesFromThisMonth()
		{
			using (UiSession session = new UiSession())
			{
				AnalysisModule module = Open(session);
				Combo(module, "Choose Analysis").SelectedIndex = 4;
				Click(module, "<");
				// Salary gives 2000 each month. Expenses are Rent 800 plus Groceries 300 for the
				// six months through m+5, when Rent ends, then Groceries alone; the neutral card
				// payment counts as neither.
				Assert.Equal("Income " + Repeat("2000", 12) + " ; Expenses " + Repeat("1100", 6) + " " + Repeat("300", 6) + " ",
					Rows(session, module, "CashFlowForecast", "_Chart"));
				DataTable table = (DataTable)UiSession.Field<UltraChart>(UiSession.Find<Control>(module, "CashFlowForecast"), "_Chart").DataSource;
				// Column 0 holds the row names; the first month heading is the month name cut to
				// three characters plus the year.
				Assert.Equal(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(m.Month).Substring(0, 3) + " " + m.Year, table.Columns[1].ColumnName);
			}
		}

		[Fact]
		public void CashFlowForecastHeadsItsMonthsInACultureOfShortMonthNames()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// A culture whose month names can be shorter than three characters, where cutting the
			// name to three would fail.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("ja-JP");
			try
			{
				using (UiSession session = new UiSession())
				{
					AnalysisModule module = Open(session);
					Combo(module, "Choose Analysis").SelectedIndex = 3;
					Assert.Equal("Income " + Repeat("2000", 12) + " ; Expenses " + Repeat("1100", 6) + " " + Repeat("300", 6) + " ",
						Rows(session, module, "CashFlowForecast", "_Chart"));
					DataTable table = (DataTable)UiSession.Field<UltraChart>(UiSession.Find<Control>(module, "CashFlowForecast"), "_Chart").DataSource;
					// Here the heading carries the whole month name.
					Assert.Equal(CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(m.Month) + " " + m.Year, table.Columns[1].ColumnName);
					// No error message was raised while the item was built.
					Assert.Empty(session.Messages);
				}
			}
			finally
			{
				// Restored in finally so a failed assertion leaves later tests in the original
				// culture.
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		// A closed item no longer rebinds its chart when the plan's data changes.
		[Fact]
		public void ClosedIncomeBreakdownAndAccountForecastNoLongerFollowThePlansData()
		{
			using (UiSession session = new UiSession())
			{
				AnalysisModule module = Open(session);
				Combo(module, "Choose Analysis").SelectedIndex = 4;
				session.DoEvents();
				UltraChart[] charts = new UltraChart[2];
				// Each pair names an item and the private field that holds its chart.
				string[][] items = { new[] { "IncomeBreakdown", "m_Chart" }, new[] { "AccountForecast", "_chart" } };
				for (int item = 0; item < 2; item++)
				{
					Control control = UiSession.Find<Control>(module, items[item][0]);
					charts[item] = UiSession.Field<UltraChart>(control, items[item][1]);
					// Disposing the control closes the item; its DataSource is then cleared so any
					// rebind would show.
					control.Dispose();
					charts[item].DataSource = null;
				}
				// Raises each plan data change event that an open item could rebind on.
				session.Plan.Data.OnBudgetUpdated();
				session.Plan.Data.OnAccountListUpdated();
				session.Plan.Data.OnAccountTransactionUpdated();
				session.Plan.Data.OnCashFlowUpdated();
				// Both stay null, so the disposed items reacted to none of the events.
				Assert.Null(charts[0].DataSource);
				Assert.Null(charts[1].DataSource);
			}
		}

		[Fact]
		public void PlanWithNothingToShowSaysSoInEachItem()
		{
			using (UiSession session = new UiSession())
			{
				// The plan is not filled, so it has no accounts, budget items or flows.
				session.Plan.DisplayModule("Analysis");
				AnalysisModule module = (AnalysisModule)session.Plan.Analysis;
				// Four clicks step from the first item to the fifth, so each item is built once on
				// the way.
				for (int item = 1; item < 5; item++)
				{
					Click(module, ">");
				}
				session.DoEvents();
				foreach (string item in new[] { "IncomeBreakdown", "ExpenseBreakdown" })
				{
					Label message = UiSession.Field<Label>(UiSession.Find<Control>(module, item), "_ErrorLabel");
					Assert.StartsWith("There is no data available", message.Text);
					Assert.Contains(item == "IncomeBreakdown" ? "Income" : "Expenses", message.Text);
				}
				// Account Forecast's chart is hidden when there are no accounts to show.
				Assert.False(UiSession.Find<UltraChart>(module, "_chart").Visible);
				Assert.Empty(session.Messages);
			}
		}

		[Fact]
		public void PrintedChartPageHoldsTheTitleAndTheChart()
		{
			using (UiSession session = new UiSession())
			{
				AnalysisModule module = Open(session);
				ChartPrintDocument document = new ChartPrintDocument();
				document.Title = "Income Breakdown";
				document.Chart = UiSession.Field<UltraChart>(UiSession.Find<Control>(module, "IncomeBreakdown"), "m_Chart");
				// the page as the printer gets it: 827 x 1169 hundredths of an inch with one inch margins
				using (Bitmap page = new Bitmap(827, 1169))
				using (Graphics graphics = Graphics.FromImage(page))
				{
					graphics.Clear(Color.White);
					// Margin bounds start at 100,100 and end at 727,1069, one inch in from each
					// edge of the 827 x 1169 page.
					PrintPageEventArgs args = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 627, 969), new Rectangle(0, 0, 827, 1169), null);
					// OnPrintPage is protected, so it is called by reflection to draw into the
					// bitmap without a printer.
					typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(document, new object[] { args });
					Assert.False(args.HasMorePages);
					// True when any pixel between the margins, in rows top up to but not including
					// bottom, is darker than brightness 0.9 on the white page.
					Func<int, int, bool> inked = (top, bottom) => Enumerable.Range(top, bottom - top).Any(y => Enumerable.Range(100, 627).Any(x => page.GetPixel(x, y).GetBrightness() < 0.9f));
					Assert.True(inked(100, 120), "title");
					// The band from 160 to the bottom margin must hold chart ink, below the title
					// band from 100 to 120.
					Assert.True(inked(160, 1069), "chart");
				}
			}
		}
	}

	// The rules the analysis items rest on, over the hand-made plan.
	public class AnalysisRuleTests : IDisposable
	{
		internal static DateTime ThisMonth
		{
			// Midnight on the first day of the current month, worked out on each read.
			get { return new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1); }
		}

		/// <summary>
		/// A fresh GUID-named file in the temp folder; xUnit builds a new instance for each test,
		/// so each test gets its own plan and Dispose deletes it.
		/// </summary>
		private readonly string _filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sfp");
		private readonly DateTime m = ThisMonth;

		public AnalysisRuleTests()
		{
			// Fill writes into a plan file that must already exist.
			FinancialPlan.CreateFinancialPlan(_filename);
			Fill(_filename);
		}

		public void Dispose()
		{
			// Removes the plan file this instance created.
			File.Delete(_filename);
		}

		// From the first of this month (m): Cheque opens at 1000, Visa (a credit account) at 0. Schedules: Salary 2000
		// on the 25th into Cheque; Rent 800 on the 1st from Cheque until the end of month m+5; Food/Groceries 300 on the
		// 15th from Visa; a neutral card payment of 100 on the 28th from Cheque to Visa. Cash flow: Salary 2000 on m-1
		// month's 25th, Rent 800 on its 1st and on its last day, Bonus 500 and Groceries 120.50 on m, Groceries 40 on
		// m-12 months and 99 on m-13 months.
		internal static void Fill(string filename)
		{
			// Every schedule begins twelve months before m, so each one covers the whole range the
			// tests read.
			DateTime m = ThisMonth;
			AccountList accounts = AccountList.GetAccountList(filename);
			Account cheque = accounts.NewAccount();
			cheque.Name = "Cheque";
			cheque.Debit = true;
			cheque.OpeningBalance = 1000m;
			Account visa = accounts.NewAccount();
			visa.Name = "Visa";
			// A credit account, whose balance the forecast holds as negative when owed.
			visa.Debit = false;
			accounts.Save();

			Budget budget = Budget.GetBudget(filename);
			// m plus 24 days is the 25th; Guid.Empty as the out account makes this an inflow into
			// Cheque.
			Item salary = Add(budget.Income, "Salary", m.AddMonths(-12).AddDays(24), 2000m, Guid.Empty, cheque.Id);
			Item bonus = budget.Income.Items.NewItem();
			bonus.Name = "Bonus";
			// m+6 less a day is the last day of month m+5, so Rent is scheduled in months m to
			// m+5.
			Item rent = Add(budget.Expenses, "Rent", m.AddMonths(-12), 800m, cheque.Id, Guid.Empty, m.AddMonths(6).AddDays(-1));
			Item food = budget.Expenses.Items.NewItem();
			food.Name = "Food";
			// Groceries is a sub item under Food, which has no schedule of its own.
			Item groceries = Add(food, "Groceries", m.AddMonths(-12).AddDays(14), 300m, visa.Id, Guid.Empty);
			// Neutral, out of Cheque and into Visa, so it moves both balances but counts as
			// neither income nor expense.
			Add(budget.Neutral, "Card payment", m.AddMonths(-12).AddDays(27), 100m, cheque.Id, visa.Id);
			budget.Save();

			// Cheque before m: 1000 + 2000 - 800 - 800 = 1400.
			Flow(filename, salary, m.AddMonths(-1).AddDays(24), 2000m, Guid.Empty, cheque.Id);
			Flow(filename, rent, m.AddMonths(-1), 800m, cheque.Id, Guid.Empty);
			// The day before m, so it still belongs to last month and to the balance before m.
			Flow(filename, rent, m.AddDays(-1), 800m, cheque.Id, Guid.Empty);
			Flow(filename, bonus, m, 500m, Guid.Empty, cheque.Id);
			Flow(filename, groceries, m, 120.50m, visa.Id, Guid.Empty);
			Flow(filename, groceries, m.AddMonths(-12), 40m, visa.Id, Guid.Empty);
			// Thirteen months back lies just outside a thirteen-month history ending at m.
			Flow(filename, groceries, m.AddMonths(-13), 99m, visa.Id, Guid.Empty);
		}

		// An item with a monthly schedule from its first date, to its last date if given.
		private static Item Add(Item parent, string name, DateTime begins, decimal amount, Guid accountOut, Guid accountIn, DateTime? ends = null)
		{
			Item item = parent.Items.NewItem();
			item.Name = name;
			Schedule schedule = item.Schedule.NewSchedule();
			schedule.Begins = begins;
			// The schedule repeats on its start date's day of the month.
			schedule.DayOfMonth = begins.Day;
			schedule.Amount = amount;
			schedule.AccountOut = accountOut;
			schedule.AccountIn = accountIn;
			// Without an end date, the end type is left as NewSchedule set it.
			if (ends.HasValue)
			{
				schedule.EndType = ScheduleEndType.Date;
				schedule.EndDate = ends.Value;
			}
			return item;
		}

		private static void Flow(string filename, Item item, DateTime date, decimal amount, Guid accountOut, Guid accountIn)
		{
			// Each flow is saved on its own at once, straight into the plan file.
			CashFlow flow = CashFlow.NewCashFlow(filename);
			flow.Item = item.Id;
			flow.Date = date;
			flow.Amount = amount;
			flow.AccountOut = accountOut;
			flow.AccountIn = accountIn;
			flow.Save();
		}

		private static string Items(Breakdown breakdown)
		{
			// Each item reads "name actual scheduled", with decimals as in Rows.
			return string.Join("; ", breakdown.Cast<BreakdownItem>().Select(item => item.Name + " " + item.Amount.ToString("0.##", CultureInfo.InvariantCulture) + " " + item.Scheduled.ToString("0.##", CultureInfo.InvariantCulture)).ToArray());
		}

		// Each item of the branch with its actual and scheduled amounts in the month, from its first to its last day.
		[Fact]
		public void BreakdownHoldsEachItemOfTheBranchForTheChosenMonth()
		{
			Budget budget = Budget.GetBudget(_filename);
			DateTime last = m.AddMonths(-1), later = m.AddMonths(7);
			Breakdown breakdown = Breakdown.GetBreakdown(_filename, budget, budget.Expenses, last.Year, last.Month);
			// Last month's Rent flows sit on its first and last days and both count, so the month
			// includes both ends; Groceries had no flow then but a 300 schedule.
			Assert.Equal("Expenses 0 0; Food 0 0; Groceries 0 300; Rent 1600 800", Items(breakdown));
			Assert.Equal(1600m, breakdown.Total);
			// 800 + 300, the schedules; the card payment is neutral and not among the expenses.
			Assert.Equal(1100m, breakdown.TotalScheduled);

			breakdown = Breakdown.GetBreakdown(_filename, budget, budget.Expenses, m.Year, m.Month);
			Assert.Equal("Expenses 0 0; Food 0 0; Groceries 120.5 300; Rent 0 800", Items(breakdown));
			breakdown = Breakdown.GetBreakdown(_filename, budget, budget.Income, later.Year, later.Month);
			Assert.Equal("Income 0 0; Bonus 0 0; Salary 0 2000", Items(breakdown));
			breakdown = Breakdown.GetBreakdown(_filename, budget, budget.Expenses, later.Year, later.Month);
			// By m+7 Rent has ended, so only Groceries' 300 remains.
			Assert.Equal(300m, breakdown.TotalScheduled);
		}

		// Income and expenses (with their sub items) for each month back from the given one, that month last.
		[Fact]
		public void CashFlowSeriesGoesTheGivenMonthsBackToTheGivenMonth()
		{
			Budget budget = Budget.GetBudget(_filename);
			CashFlowSeries series = CashFlowSeries.GetCashFlowSeries(budget, m.Year, m.Month, 13);
			Assert.Equal(new[] { "Income", "Expenses" }, series.Cast<CashFlowItem>().Select(item => item.Name));
			// The last two months of a thirteen-month series: Salary last month and Bonus now.
			Assert.Equal(new[] { 2000m, 500m }, series[0].Amounts.Skip(11));
			// Thirteen values, oldest first, with the given month last.
			Assert.Equal(new[] { 40m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 1600m, 120.50m }, series[1].Amounts);
			Assert.Equal(new[] { 1600m, 120.50m }, CashFlowSeries.GetCashFlowSeries(budget, m.Year, m.Month, 2)[1].Amounts);
			// Ending a month earlier brings the 99 in at the front and drops this month's 120.50.
			Assert.Equal(new[] { 99m, 40m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 0m, 1600m }, CashFlowSeries.GetCashFlowSeries(budget, m.AddMonths(-1).Year, m.AddMonths(-1).Month, 13)[1].Amounts);
			// no months back: the given month alone
			Assert.Equal(new[] { 120.50m }, CashFlowSeries.GetCashFlowSeries(budget, m.Year, m.Month, 0)[1].Amounts);
		}

		// From the balances of the day before, each scheduled flow moves its accounts on its date, in date order.
		[Fact]
		public void ForecastRunsEachAccountsBalanceOnThroughTheSchedules()
		{
			DateTime end = m.AddMonths(8).AddDays(-1);
			Forecast forecast = Forecast.GetForecast(_filename, m, end);
			AccountList accounts = AccountList.GetAccountList(_filename);
			Guid cheque = accounts.Cast<Account>().Single(account => account.Name == "Cheque").Id;
			Guid visa = accounts.Cast<Account>().Single(account => account.Name == "Visa").Id;
			// From 1400 the day before m: Rent on the 1st gives 600, Salary on the 25th 2600, and
			// the card payment on the 28th 2500. Each later month adds 2000 - 800 - 100 = 1100
			// through m+5 and 1900 after, so 2500 + 5×1100 + 2×1900 = 11800; Bonus 500 on m is an
			// actual flow and no schedule moves it.
			Assert.Equal(new[] { 1400m, 600m, 2600m, 2500m, 11800m },
				new[] { m.AddDays(-1), m.AddDays(23), m.AddDays(24), m.AddDays(27), end }.Select(date => forecast.AccountBalances.GetBalance(cheque, date)));
			// Visa starts at -139 (the 40 and 99 flows); Groceries 300 and the card payment 100
			// make -339, then each month adds another -200 to reach -1739.
			Assert.Equal(new[] { -339m, -1739m }, new[] { m.AddDays(27), end }.Select(date => forecast.AccountBalances.GetBalance(visa, date)));
		}
	}
}
