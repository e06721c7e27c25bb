/*
 * Drives the My Cash Flow module of the running UI against a small plan that Plan writes before
 * opening it. Open then shows the module and gathers its viewer, editor, scheduled viewer and both
 * grids, found by control name, into a MyCashFlow. Tests switch views with Command, which clicks
 * the side links, fill the editor with Fill, and read grid rows through UiSession.Rows. Pick and
 * Filter set the date range and item filters. The Rules region checks those filters, the totals
 * views and the forecast's ScheduledTotals directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.CashFlow;
using Xunit;
using CashFlowModule = TorsaTo.Stash.UserInterface.CashFlow.CashFlow;

namespace TorsaTo.Stash.Tests
{
	// My Cash Flow as the user runs it: the module, its viewer, editor and scheduled viewer as MainForm shows them,
	// on a plan of one account, Salary under Income, Food and Housing > Rent under Expenses, each with a monthly schedule.
	public class CashFlowTests
	{
		/// <summary>
		/// First and Last are the first and last days of the current month, worked out once when
		/// the class is first used.
		/// </summary>
		private static readonly DateTime First = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
		private static readonly DateTime Last = First.AddMonths(1).AddDays(-1);

		[Fact]
		public void ShowActualListsTheMonthsCashFlowAndTheMonthsSpunTo()
		{
			using (UiSession session = new UiSession())
			{
				MyCashFlow cashFlow = Open(session);
				Command(session, "Show Actual");
				// This month holds Rent on the 1st, Bakery on the 2nd and Market on the last day,
				// listed in date order.
				Assert.Equal(new[] { "Rent 1200", "Bakery 20", "Market 80" }, UiSession.Rows(cashFlow.Actual, "Description", "Amount"));

				// Spinning up moves to the previous month, which holds only Old market; two spins
				// down reach next month and its Salary Pay.
				UiSession.Spin(UiSession.Find<Control>(cashFlow.Module, "_monthChoice"), true);
				Assert.Equal(new[] { "Food Old market" }, UiSession.Rows(cashFlow.Actual, "Item", "Description"));
				UiSession.Spin(UiSession.Find<Control>(cashFlow.Module, "_monthChoice"), false);
				UiSession.Spin(UiSession.Find<Control>(cashFlow.Module, "_monthChoice"), false);
				Assert.Equal(new[] { "Salary Pay" }, UiSession.Rows(cashFlow.Actual, "Item", "Description"));
			}
		}

		[Fact]
		public void EnterCashFlowListsTheEntryAndMyStashBalanceFollows()
		{
			using (UiSession session = new UiSession())
			{
				MyCashFlow cashFlow = Open(session);
				// The balance before the entry; Fill takes the new entry out of this Cheque
				// account.
				decimal balance = session.Plan.Data.AccountList[0].Balance;
				Command(session, "Show Actual");
				UiSession.Click(cashFlow.Viewer, "Add Cash Flow");
				Assert.True(cashFlow.Editor.Visible);
				Fill(session, cashFlow.Editor, "Food", First, 62.4m);
				// The description starts as the chosen item's name.
				Assert.Equal("Food", UiSession.Find<Control>(cashFlow.Editor, "m_Description").Text);
				UiSession.Find<Control>(cashFlow.Editor, "m_Description").Text = "Greengrocer";
				UiSession.Click(cashFlow.Editor, "m_Add");

				// No message means the entry was accepted.
				Assert.Empty(session.Messages);
				Command(session, "Show Actual");
				Assert.Equal(new[] { "Greengrocer", "Rent", "Bakery", "Market" }, UiSession.Rows(cashFlow.Actual, "Description"));
				// Cheque falls by the 62.4 entered.
				Assert.Equal(balance - 62.4m, session.Plan.Data.AccountList[0].Balance);
			}
		}

		[Fact]
		public void EditorRefusesNoItemOrAnAmountOfZero()
		{
			using (UiSession session = new UiSession())
			{
				MyCashFlow cashFlow = Open(session);
				Command(session, "Enter Cash Flow");
				// The first line of the item list stands for no item, and it is refused like the
				// zero amount below.
				Fill(session, cashFlow.Editor, "(Select an item)", First, 10m);
				UiSession.Find<Control>(cashFlow.Editor, "m_Description").Text = "Gift";
				UiSession.Click(cashFlow.Editor, "m_Add");
				Fill(session, cashFlow.Editor, "Food", First, 0m);
				UiSession.Click(cashFlow.Editor, "m_Add");

				// Each refusal shows a message and adds nothing: the file still holds only the
				// five entries from Plan.
				Assert.Equal(new[] { "Unable to continue...", "Unable to continue..." }, session.Messages);
				Assert.Equal(5, CashFlowList.GetCashFlowList(session.Filename, session.Plan.Data.Budget, DateTime.MinValue, DateTime.MaxValue).Count);
			}
		}

		[Fact]
		public void EditAndDeleteCashFlowFromTheList()
		{
			using (UiSession session = new UiSession())
			{
				MyCashFlow cashFlow = Open(session);
				Command(session, "Show Actual");
				// Row 2 is Market, raised here from 80 to 90.
				cashFlow.Actual.ActiveRow = cashFlow.Actual.Rows[2];
				UiSession.Click(cashFlow.Viewer, "Edit Cash Flow");
				Assert.True(cashFlow.Editor.Visible);
				UiSession.Find<UltraCurrencyEditor>(cashFlow.Editor, "m_Amount").Value = 90m;
				UiSession.Click(cashFlow.Editor, "m_Add");
				Command(session, "Show Actual");
				Assert.Equal(new[] { "Rent 1200", "Bakery 20", "Market 90" }, UiSession.Rows(cashFlow.Actual, "Description", "Amount"));

				// Yes answers the delete confirmation.
				session.Answer = DialogResult.Yes;
				decimal balance = session.Plan.Data.AccountList[0].Balance;
				// Row 0 is Rent, paid out of Cheque, so deleting it adds its 1200 back to the
				// balance.
				cashFlow.Actual.ActiveRow = cashFlow.Actual.Rows[0];
				UiSession.Click(cashFlow.Viewer, "Delete Cash Flow");
				Assert.Equal(new[] { "Bakery", "Market" }, UiSession.Rows(cashFlow.Actual, "Description"));
				Assert.Equal(balance + 1200m, session.Plan.Data.AccountList[0].Balance);
			}
		}

		[Fact]
		public void ShowScheduledListsWhatTheSchedulesForecastForTheMonth()
		{
			using (UiSession session = new UiSession())
			{
				MyCashFlow cashFlow = Open(session);
				Command(session, "Show Scheduled");
				Assert.True(cashFlow.Scheduled.Visible);
				// Expected dates are month, slash, day: Rent on the 1st, Food on the 10th and
				// Salary on the 15th, each from its schedule's DayOfMonth.
				string month = First.ToString("MM/", CultureInfo.InvariantCulture);
				Assert.Equal(new[] { month + "01 Rent 1200", month + "10 Food 400", month + "15 Salary 3000" }, UiSession.Rows(cashFlow.Schedule, "Date", "Item", "Amount"));
			}
		}

		[Fact]
		public void PrintShowsThePrintDialogAndPrintsEachRowOfTheLists()
		{
			using (UiSession session = new UiSession())
			{
				MyCashFlow cashFlow = Open(session);
				// Cancel closes each print dialog without printing, and both dialogs are recorded
				// as messages.
				session.Answer = DialogResult.Cancel;
				Command(session, "Show Actual");
				UiSession.Click(cashFlow.Viewer, "Print");
				Command(session, "Show Scheduled");
				UiSession.Click(cashFlow.Scheduled, "Print");
				Assert.Equal(new[] { "Print", "Print" }, session.Messages);

				// title, sub title, headers, the rule under them and each row
				Assert.Equal(4 + 3, UiSession.PrintedLines(cashFlow.Actual));
				// Four heading lines plus the three rows of each list.
				Assert.Equal(4 + 3, UiSession.PrintedLines(cashFlow.Schedule));
			}
		}

		#region Rules

		[Fact]
		public void RangeFilterHoldsBothEndsAndAnEndBeforeTheStartChangesNothing()
		{
			using (UiSession session = new UiSession())
			{
				MyCashFlow cashFlow = Open(session);
				Command(session, "Show Actual");
				cashFlow.Find<RadioButton>("_dateOption").Checked = true;
				// From the day before this month to the 2nd, the list holds Old market, Rent and
				// Bakery, but not Market on the last day.
				Pick(cashFlow.Find<UltraDateTimeEditor>("_dateFrom"), First.AddDays(-1));
				Pick(cashFlow.Find<UltraDateTimeEditor>("_dateTo"), First.AddDays(1));
				Assert.Equal(new[] { "Old market", "Rent", "Bakery" }, UiSession.Rows(cashFlow.Actual, "Description"));

				// An end before the start is ignored, and the list stays as it was.
				Pick(cashFlow.Find<UltraDateTimeEditor>("_dateTo"), First.AddDays(-2));
				Assert.Equal(new[] { "Old market", "Rent", "Bakery" }, UiSession.Rows(cashFlow.Actual, "Description"));
			}
		}

		[Fact]
		public void ItemFilterShowsTheItemAndItsChildren()
		{
			using (UiSession session = new UiSession())
			{
				MyCashFlow cashFlow = Open(session);
				Command(session, "Show Actual");
				// Expenses covers Food and Housing > Rent.
				Filter(cashFlow, "Expenses");
				Assert.Equal(new[] { "Rent", "Bakery", "Market" }, UiSession.Rows(cashFlow.Actual, "Description"));
				// Housing covers only Rent, and the filter also holds in the scheduled view.
				Filter(cashFlow, "Housing");
				Assert.Equal(new[] { "Rent" }, UiSession.Rows(cashFlow.Actual, "Description"));
				Command(session, "Show Scheduled");
				Assert.Equal(new[] { "Rent" }, UiSession.Rows(cashFlow.Schedule, "Item"));
			}
		}

		[Fact]
		public void TotalsSumEachItemUnderIncomeExpensesAndNeutral()
		{
			using (UiSession session = new UiSession())
			{
				MyCashFlow cashFlow = Open(session);
				Command(session, "Show Actual");
				UiSession.Click(cashFlow.Module, "Show Totals");
				// Each bullet is one level below the root. Food is 20 + 80 = 100, and Rent's 1200
				// sits two levels down under Housing, which has no line, for an Expenses total of
				// 1300. Salary's cash flow falls next month, so Income is 0.
				string[] totals = { "Income 0", "Income Total 0", " ", "Expenses 0", "• Food 100", "• • Rent 1200", "Expenses Total 1300", " ", "Neutral 0" };
				Assert.Equal(totals, UiSession.Rows(cashFlow.Actual, "Item", "Amount"));

				Command(session, "Show Scheduled");
				// Scheduled this month: Salary 3000, Food 400 and Rent 1200, giving an Expenses
				// total of 1600.
				totals = new[] { "Income 0", "• Salary 3000", "Income Total 3000", " ", "Expenses 0", "• Food 400", "• • Rent 1200", "Expenses Total 1600", " ", "Neutral 0" };
				Assert.Equal(totals, UiSession.Rows(cashFlow.Schedule, "Item", "Amount"));
			}
		}

		[Fact]
		public void ScheduledTotalsSumAnItemsForecastInAllAndByMonth()
		{
			using (UiSession session = new UiSession())
			{
				Plan(session);
				Budget budget = session.Plan.Data.Budget;
				Guid food = budget.Expenses.Items[0].Id;
				// A forecast over this month and next.
				ScheduledTotals totals = Forecast.GetForecast(session.Filename, First, First.AddMonths(2).AddDays(-1)).ScheduledTotals;

				// Food pays 400 in each of the two months, 800 in all; the month before the range
				// has none.
				Assert.Equal(800m, totals.GetTotal(food));
				Assert.Equal(400m, totals.GetTotal(food, Last.Year, Last.Month));
				Assert.Equal(0m, totals.GetTotal(food, First.AddMonths(-1).Year, First.AddMonths(-1).Month));
				// Expenses has no schedule of its own and its total is 0, so totals are kept per
				// item, not summed from children.
				Assert.Equal(0m, totals.GetTotal(budget.Expenses.Id));
			}
		}

		#endregion

		#region Helpers

		// The module as MainForm shows it and its parts.
		private sealed class MyCashFlow
		{
			/// <summary>
			/// Filled by Open from controls found by name; Actual is the cash flow grid and
			/// Schedule is the scheduled grid.
			/// </summary>
			public CashFlowModule Module;
			public Control Viewer;
			public CashFlowEditor Editor;
			public Control Scheduled;
			public UltraGrid Actual;
			public UltraGrid Schedule;

			public T Find<T>(string name) where T : Control
			{
				return UiSession.Find<T>(Module, name);
			}
		}

		// Cheque (opening 1000); Salary on the 15th, Rent on the 1st, Food on the 10th; cash flow on either side of this month.
		private static void Plan(UiSession session)
		{
			string file = session.Filename;
			AccountList accounts = AccountList.GetAccountList(file);
			Account cheque = accounts.NewAccount();
			cheque.Name = "Cheque";
			cheque.OpeningBalance = 1000m;
			accounts.Save();
			Budget budget = Budget.GetBudget(file);
			Item salary = NewItem(budget.Income, "Salary", 15, 3000m);
			// Housing gets amount 0, so it has no schedule and only groups Rent.
			Item rent = NewItem(NewItem(budget.Expenses, "Housing", 0, 0m), "Rent", 1, 1200m);
			Item food = NewItem(budget.Expenses, "Food", 10, 400m);
			budget.Save();
			// Three entries fall this month, one the day before it and one the day after it.
			AddCashFlow(file, rent, First, 1200m, "Rent", cheque.Id);
			AddCashFlow(file, food, First.AddDays(1), 20m, "Bakery", cheque.Id);
			AddCashFlow(file, food, Last, 80m, "Market", cheque.Id);
			AddCashFlow(file, food, First.AddDays(-1), 50m, "Old market", cheque.Id);
			AddCashFlow(file, salary, Last.AddDays(1), 3000m, "Pay", Guid.Empty);
			// The plan is opened after everything is saved, so the UI loads all of it.
			session.Application.OpenPlan(file);
		}

		private static Item NewItem(Item parent, string name, int day, decimal amount)
		{
			Item item = parent.Items.NewItem();
			item.Name = name;
			// Items with amount 0 get no schedule.
			if (amount != 0)
			{
				Schedule schedule = item.Schedule.NewSchedule();
				// Schedules begin a month before First, so this month and next fall within them;
				// DayOfMonth sets the day they fall on.
				schedule.Begins = First.AddMonths(-1);
				schedule.DayOfMonth = day;
				schedule.Amount = amount;
			}
			return item;
		}

		private static void AddCashFlow(string file, Item item, DateTime date, decimal amount, string description, Guid accountOut)
		{
			Library.CashFlow cashFlow = Library.CashFlow.NewCashFlow(file);
			cashFlow.Item = item.Id;
			cashFlow.Date = date;
			cashFlow.Amount = amount;
			cashFlow.Description = description;
			cashFlow.AccountOut = accountOut;
			cashFlow.Save();
		}

		private static MyCashFlow Open(UiSession session)
		{
			Plan(session);
			session.Plan.DisplayModule("My Cash Flow");
			session.DoEvents();
			MyCashFlow cashFlow = new MyCashFlow();
			// The plan's MyCashFlow is the module control itself.
			cashFlow.Module = (CashFlowModule)session.Plan.MyCashFlow;
			cashFlow.Viewer = cashFlow.Find<Control>("_viewer");
			cashFlow.Editor = cashFlow.Find<CashFlowEditor>("_editor");
			cashFlow.Scheduled = cashFlow.Find<Control>("_scheduled");
			cashFlow.Actual = cashFlow.Find<UltraGrid>("m_CashFlow");
			cashFlow.Schedule = cashFlow.Find<UltraGrid>("_schedule");
			return cashFlow;
		}

		// Clicks the sub-command's link beside the navigation.
		private static void Command(UiSession session, string text)
		{
			LinkLabel found = null;
			// Walks the whole control tree from the form; when several links match, the last one
			// visited is kept.
			Stack<Control> controls = new Stack<Control>(new Control[] { session.Form });
			while (controls.Count > 0)
			{
				Control control = controls.Pop();
				if (control is LinkLabel && control.Text == text)
				{
					found = (LinkLabel)control;
				}
				foreach (Control child in control.Controls)
				{
					controls.Push(child);
				}
			}
			// OnLinkClicked is protected, so it is invoked by reflection with the label's first
			// link, raising LinkClicked as a click would.
			typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(found, new object[] { new LinkLabelLinkClickedEventArgs(found.Links[0]) });
			session.DoEvents();
		}

		// Chooses the item of that name (or the first line) and the date and amount, and Cheque as the account out.
		private static void Fill(UiSession session, CashFlowEditor editor, string item, DateTime date, decimal amount)
		{
			UltraComboEditor items = UiSession.Find<UltraComboEditor>(editor, "m_Item");
			// Sets the item whose display text matches; with no match, the combo keeps its value.
			foreach (Infragistics.Win.ValueListItem line in items.Items)
			{
				if (line.DisplayText == item)
				{
					items.Value = line.DataValue;
				}
			}
			UiSession.Find<UltraDateTimeEditor>(editor, "m_Date").Value = date;
			UiSession.Find<UltraCurrencyEditor>(editor, "m_Amount").Value = amount;
			// The account out is Cheque, the plan's first account.
			UiSession.Find<UltraComboEditor>(editor, "_AccountOut").Value = session.Plan.Data.AccountList[0].Id;
		}

		// Chooses the item in the toolbar's Show list.
		private static void Filter(MyCashFlow cashFlow, string item)
		{
			// Every combo box among the module's tools is searched, and entries are trimmed before
			// comparing because they may carry spacing.
			foreach (ToolStripItem tool in UiSession.Tools(cashFlow.Module))
			{
				ToolStripComboBox combo = tool as ToolStripComboBox;
				if (combo != null)
				{
					for (int i = 0; i < combo.Items.Count; i++)
					{
						if (combo.Items[i].ToString().Trim() == item)
						{
							combo.SelectedIndex = i;
						}
					}
				}
			}
		}

		// Chooses the date in the editor's calendar.
		private static void Pick(UltraDateTimeEditor editor, DateTime date)
		{
			// The drop-down and close-up handlers are protected, so both are invoked by reflection
			// around setting the value, as happens when the calendar is used.
			typeof(DateTimePicker).GetMethod("OnDropDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
			editor.Value = date;
			typeof(DateTimePicker).GetMethod("OnCloseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
		}

		#endregion
	}
}
