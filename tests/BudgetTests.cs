/*
 * Drives the My Budget module through the running UI. Open writes a plan with a Cheque account
 * and, optionally, one scheduled Income item, then opens it in the application and shows the
 * module. Tests pick rows and toolbar tools with Click, fill the item and schedule editors through
 * their named fields, and press editor buttons with Press; session.DoEvents runs after each step.
 * Results are read back from the summary's data rows with Totals, from error marks with ErrorMark,
 * from the messages the session gathered, and from the plan file by loading a fresh Budget.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using TorsaTo.Conjecture.Validation;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.Budget;
using Xunit;
using Budget = TorsaTo.Stash.Library.Budget;
using BudgetSummary = TorsaTo.Stash.UserInterface.Budget.BudgetSummary;

namespace TorsaTo.Stash.Tests
{
	// My Budget as a user runs it: the summary, and items added, edited and deleted through the editors
	public class BudgetTests
	{
		/// <summary>
		/// Static, so it is worked out once when the class is first used; schedules begun here fall
		/// in the current month.
		/// </summary>
		private static readonly DateTime MonthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

		// A plan holding a Cheque account and, when named, an Income item paid into it monthly from this month
		private static UiSession Open(string item, decimal amount)
		{
			UiSession session = new UiSession();
			AccountList accounts = AccountList.GetAccountList(session.Filename);
			Account cheque = accounts.NewAccount();
			cheque.Name = "Cheque";
			// An opening balance of 1000, which the balance columns in the summary test build on.
			cheque.OpeningBalance = 1000m;
			accounts.Save();
			if (item != null)
			{
				Budget budget = Budget.GetBudget(session.Filename);
				Item income = budget.Income.Items.NewItem();
				income.Name = item;
				Schedule schedule = income.Schedule.NewSchedule();
				schedule.Begins = MonthStart;
				schedule.Amount = amount;
				schedule.AccountIn = cheque.Id;
				// The budget is saved to the file before the plan is opened, so the UI loads the
				// item with it.
				budget.Save();
			}
			session.Application.OpenPlan(session.Filename);
			session.Plan.DisplayModule("My Budget");
			// Lets pending UI work run, so the module's controls are in place before a test looks
			// them up.
			session.DoEvents();
			return session;
		}

		private static BudgetSummary Summary(UiSession session)
		{
			return UiSession.Find<BudgetSummary>(session.Form, "_budgetSummary");
		}

		private static ItemEditor Editor(UiSession session)
		{
			return UiSession.Find<ItemEditor>(session.Form, "_itemEditor");
		}

		// Activates the row of an item and clicks a tool of the summary's toolbar.
		private static void Click(UiSession session, string tool, string item)
		{
			// Each grid row's ListObject is an UltraDataRow whose Tag holds its Item. The matching
			// row becomes active; with no match, the active row is left unchanged.
			UltraGrid items = UiSession.Field<UltraGrid>(Summary(session), "_items");
			foreach (UltraGridRow row in items.Rows)
			{
				if (((Item)((UltraDataRow)row.ListObject).Tag).Name == item)
				{
					items.ActiveRow = row;
				}
			}
			// Every button in the top toolbar dock area whose text equals tool is clicked, so the
			// tool acts on the row made active above.
			foreach (ToolStrip strip in UiSession.Find<Control>(Summary(session), "_BudgetSummary_Toolbars_Dock_Area_Top").Controls)
			{
				foreach (ToolStripItem button in strip.Items)
				{
					if (button.Text == tool)
					{
						button.PerformClick();
					}
				}
			}
			session.DoEvents();
		}

		private static void Press(UiSession session, string button)
		{
			UiSession.Field<UltraButton>(Editor(session), button).PerformClick();
			session.DoEvents();
		}

		// The schedule editor of the selected tab
		private static ScheduleEditor Schedule(UiSession session)
		{
			// Each schedule tab holds its ScheduleEditor as the page's first control.
			return (ScheduleEditor)UiSession.Field<UltraTabControl>(Editor(session), "_scheduleTabs").SelectedTab.TabPage.Controls[0];
		}

		private static T Field<T>(ScheduleEditor editor, string name)
		{
			return UiSession.Field<T>(editor, name);
		}

		// An item's totals as the summary shows them: this month, scheduled this month, next month and over 12 months
		private static object[] Totals(UiSession session, string item)
		{
			// Reads the summary's data source rather than the grid, matching on the Item kept in
			// each row's Tag.
			foreach (UltraDataRow row in UiSession.Field<UltraDataSource>(Summary(session), "_itemsData").Rows)
			{
				if (((Item)row.Tag).Name == item)
				{
					return new[] { row["Actual"], row["Scheduled"], row["NextMonth"], row["NextYear"] };
				}
			}
			// Null means no row carries that name; tests use it to check that an item has left the
			// summary.
			return null;
		}

		private static string ErrorMark(Control owner, string control)
		{
			// The owner's ErrorManager keeps an ErrorProvider, and GetError gives the text marked
			// on the named control; tests only check whether that text is empty.
			ErrorProvider marks = UiSession.Field<ErrorProvider>(UiSession.Field<ErrorManager>(owner, "_errorManager"), "_errorProvider");
			return marks.GetError(UiSession.Field<Control>(owner, control));
		}

		[Fact]
		public void SummaryShowsItemTotalsAndAccountBalances()
		{
			using (UiSession session = Open("Salary", 3000m))
			{
				// The cash flow is saved straight to the file, outside the UI, so
				// OnCashFlowUpdated is raised to make the summary reload.
				CashFlow cashFlow = CashFlow.NewCashFlow(session.Filename);
				cashFlow.Item = session.Plan.Data.Budget.Income.Items[0].Id;
				cashFlow.AccountIn = session.Plan.Data.AccountList[0].Id;
				cashFlow.Amount = 2900m;
				cashFlow.Save();
				session.Plan.Data.OnCashFlowUpdated();

				// 2900 was received against 3000 scheduled this month and next, and 12 × 3000 =
				// 36000 over a year.
				Assert.Equal(new object[] { 2900m, 3000m, 3000m, 36000m }, Totals(session, "Salary"));
				// Salary is Income's only item, so Income's totals equal it.
				Assert.Equal(Totals(session, "Salary"), Totals(session, "Income"));
				UltraDataRow cheque = UiSession.Field<UltraDataSource>(Summary(session), "_accountsData").Rows[0];
				// Balance is 1000 + 2900 = 3900. The later columns are 1000 plus one, two and
				// twelve scheduled payments of 3000: 4000, 7000 and 37000.
				Assert.Equal(new object[] { "Cheque", 3900m, 4000m, 7000m, 37000m }, new[] { cheque["Account"], cheque["Balance"], cheque["EndOfMonth"], cheque["EndOfNextMonth"], cheque["EndOfNextYear"] });
			}
		}

		[Fact]
		public void AddedItemsShowTheTotalsOfTheirSchedules()
		{
			using (UiSession session = Open(null, 0m))
			{
				Account cheque = session.Plan.Data.AccountList[0];
				// With the Income row active, Add Item creates the new item under Income.
				Click(session, "Add Item", "Income");
				UiSession.Field<UltraTextEditor>(Editor(session), "_name").Text = "Salary";
				ScheduleEditor salary = Schedule(session);
				Field<UltraCurrencyEditor>(salary, "_fixedAmount").Value = 1000m;
				Field<UltraComboEditor>(salary, "_accountIn").Value = cheque;
				Field<UltraDateTimeEditor>(salary, "_occurrsOn").DateTime = MonthStart;
				Press(session, "_save");

				// the last Friday of each month, twice
				Click(session, "Add Item", "Expenses");
				UiSession.Field<UltraTextEditor>(Editor(session), "_name").Text = "Rent";
				ScheduleEditor rent = Schedule(session);
				Field<UltraCurrencyEditor>(rent, "_fixedAmount").Value = 400m;
				Field<UltraComboEditor>(rent, "_accountOut").Value = cheque;
				// The monthly special option with Last and Friday makes the rent fall on the last
				// Friday of the month.
				Field<RadioButton>(rent, "_monthlySpecial").Checked = true;
				Field<UltraComboEditor>(rent, "_monthlyOrdinal").Value = ScheduleMonthlyOrdinal.Last;
				Field<UltraComboEditor>(rent, "_monthlyWeekDay").Value = ScheduleMonthlyWeekDay.Friday;
				// End index 3 is the number-of-times end, as the total of two payments shows.
				Field<UltraComboEditor>(rent, "_endType").SelectedIndex = 3;
				Field<UltraNumericEditor>(rent, "_numberOfTimes").Value = 2;
				Press(session, "_save");

				// A successful save hides the editor.
				Assert.False(Editor(session).Visible);
				Assert.Equal(new object[] { 0m, 1000m, 1000m, 12000m }, Totals(session, "Salary"));
				// Rent pays 400 this month and next and then stops, so a year holds 2 × 400 = 800.
				Assert.Equal(new object[] { 0m, 400m, 400m, 800m }, Totals(session, "Rent"));
				Assert.Equal(Totals(session, "Rent"), Totals(session, "Expenses"));
				// No start date was entered for Rent, yet the stored start is a Friday: the saved
				// start follows the chosen weekday.
				Assert.Equal(DayOfWeek.Friday, Budget.GetBudget(session.Filename).Expenses.Items[0].Schedule[0].Begins.DayOfWeek);
			}
		}

		[Fact]
		public void EditedItemMovesAndFollowsItsSchedules()
		{
			using (UiSession session = Open("Salary", 1000m))
			{
				Click(session, "Edit Item", "Salary");
				UiSession.Field<UltraTextEditor>(Editor(session), "_name").Text = "Wages";
				UltraComboEditor parent = UiSession.Field<UltraComboEditor>(Editor(session), "_parentSelect");
				// Choosing Expenses as the parent moves the item out of Income when it is saved.
				parent.SelectedItem = parent.Items.First(listItem => listItem.DisplayText == "Expenses");
				// a second schedule, once on the 1st
				Press(session, "_newSchedule");
				Field<UltraCurrencyEditor>(Schedule(session), "_fixedAmount").Value = 50m;
				Field<UltraDateTimeEditor>(Schedule(session), "_occurrsOn").DateTime = MonthStart;
				// Unticking recurring makes the second schedule a one-off of 50 on the 1st of this
				// month.
				Field<UltraCheckEditor>(Schedule(session), "_recurringSchedule").Checked = false;
				Press(session, "_save");
				Assert.Null(Totals(session, "Salary"));
				// The old name is gone. This month holds 1000 + 50 = 1050, next month 1000 alone,
				// and a year 12 × 1000 + 50 = 12050.
				Assert.Equal(new object[] { 0m, 1050m, 1000m, 12050m }, Totals(session, "Wages"));
				Assert.Equal(Totals(session, "Wages"), Totals(session, "Expenses"));

				// the monthly schedule removed
				Click(session, "Edit Item", "Wages");
				UltraTabControl tabs = UiSession.Field<UltraTabControl>(Editor(session), "_scheduleTabs");
				// The first tab holds the monthly schedule, so selecting it makes Remove act on
				// that schedule.
				tabs.SelectedTab = tabs.Tabs[0];
				Press(session, "_removeSchedule");
				Press(session, "_save");
				// Only the one-off is left: 50 this month and over the year, none next month.
				Assert.Equal(new object[] { 0m, 50m, 0m, 50m }, Totals(session, "Wages"));
				Assert.Equal(1, Budget.GetBudget(session.Filename).Expenses.Items[0].Schedule.Count);
			}
		}

		[Fact]
		public void ItemIsNotMovedUnderItselfOrItsOwnItem()
		{
			using (UiSession session = Open("Salary", 1000m))
			{
				// Salary holds an item of its own
				session.Plan.Data.Budget.Income.Items[0].Items.NewItem().Name = "Bonus";
				// Saved to the file, then announced with OnBudgetUpdated so the editor's parent
				// list includes Bonus.
				session.Plan.Data.Budget.Save();
				session.Plan.Data.OnBudgetUpdated();
				Click(session, "Edit Item", "Salary");
				UltraComboEditor parent = UiSession.Field<UltraComboEditor>(Editor(session), "_parentSelect");
				// Moving an item under itself or under its own child is refused: each save shows a
				// message and nothing moves.
				foreach (string name in new[] { "Salary", "Bonus" })
				{
					parent.SelectedItem = parent.Items.First(listItem => listItem.DisplayText == name);
					Press(session, "_save");
				}
				Assert.Equal(new[] { "Unable to save item...", "Unable to save item..." }, session.Messages);
				// The file still has Bonus under Salary, under Income.
				Assert.Equal("Bonus", Budget.GetBudget(session.Filename).Income.Items[0].Items[0].Name);
			}
		}

		[Fact]
		public void CancelledEditKeepsTheRemovedSchedule()
		{
			using (UiSession session = Open("Salary", 1000m))
			{
				// A second, empty schedule is saved to the file, so the editor opens with two
				// tabs.
				session.Plan.Data.Budget.Income.Items[0].Schedule.NewSchedule();
				session.Plan.Data.Budget.Save();
				Click(session, "Edit Item", "Salary");
				// Remove and then Cancel; the cancel has to undo the removal on the shared budget
				// object.
				Press(session, "_removeSchedule");
				Press(session, "_cancel");

				// a later save leaves both schedules
				session.Plan.Data.Budget.Save();
				// Both schedules are still in the file after the shared Budget is saved again.
				Assert.Equal(2, Budget.GetBudget(session.Filename).Income.Items[0].Schedule.Count);
			}
		}

		[Fact]
		public void WeeklyScheduleBeginsOnItsNextDayAndEndsAtTheEnteredBalance()
		{
			using (UiSession session = Open(null, 0m))
			{
				// The number of days from the first of the month to the first Wednesday on or
				// after it. For a month starting on Friday, (3 − 5 + 7) % 7 = 5, giving the 6th.
				DateTime wednesday = MonthStart.AddDays(((int)DayOfWeek.Wednesday - (int)MonthStart.DayOfWeek + 7) % 7);
				Click(session, "Add Item", "Income");
				UiSession.Field<UltraTextEditor>(Editor(session), "_name").Text = "Savings";
				ScheduleEditor schedule = Schedule(session);
				Field<UltraDateTimeEditor>(schedule, "_occurrsOn").DateTime = wednesday;
				// Index 1 of the recurrence options is weekly, ticked here for Monday only.
				Field<UltraOptionSet>(schedule, "_recurringType").CheckedIndex = 1;
				Field<UltraCheckEditor>(schedule, "_monday").Checked = true;
				// End index 2 ends on an account balance, as the account and balance fields filled
				// next show.
				Field<UltraComboEditor>(schedule, "_endType").SelectedIndex = 2;
				Field<UltraComboEditor>(schedule, "_endAccount").Value = session.Plan.Data.AccountList[0];
				Field<UltraCurrencyEditor>(schedule, "_endAccountBalance").Value = 1500m;
				Press(session, "_save");
				Schedule saved = Budget.GetBudget(session.Filename).Income.Items[0].Schedule[0];
				// Entered as a Wednesday with only Monday ticked, the saved start moves five days
				// on, to the next Monday.
				Assert.Equal(wednesday.AddDays(5), saved.Begins);
				Assert.Equal(1500m, saved.EndAccountBalance);
			}
		}

		// A closed schedule editor no longer lists the accounts again when they change
		[Fact]
		public void ClosedScheduleEditorNoLongerFollowsTheAccounts()
		{
			using (UiSession session = Open(null, 0m))
			{
				Click(session, "Add Item", "Income");
				ScheduleEditor schedule = Schedule(session);
				UltraComboEditor accountOut = Field<UltraComboEditor>(schedule, "_accountOut");
				schedule.Dispose();
				// Emptying the list first makes any refill by the disposed editor visible.
				accountOut.Items.Clear();
				session.Plan.Data.OnAccountListUpdated();
				Assert.Empty(accountOut.Items);
			}
		}

		[Fact]
		public void DeletedItemLeavesTheSummaryAndThePlan()
		{
			using (UiSession session = Open("Salary", 1000m))
			{
				// refused while cash flow uses the item
				Item salary = session.Plan.Data.Budget.Income.Items[0];
				// A cash flow on Salary, saved to the file, which blocks the delete.
				Library.CashFlow cashFlow = Library.CashFlow.NewCashFlow(session.Filename);
				cashFlow.Item = salary.Id;
				cashFlow.Amount = 10m;
				cashFlow.Save();
				Click(session, "Edit Item", "Salary");
				Press(session, "_delete");
				Assert.Contains("Unable to delete item...", session.Messages);
				// The refused item keeps its row.
				Assert.NotNull(Totals(session, "Salary"));

				// After Delete and Save, the cash flow no longer blocks the item.
				cashFlow.Delete();
				cashFlow.Save();
				Click(session, "Edit Item", "Salary");
				Press(session, "_delete");
				Assert.Null(Totals(session, "Salary"));

				// and stays deleted when the budget is next saved
				session.Plan.Data.Budget.Save();
				// Saving the plan's Budget afterwards does not bring the item back.
				Assert.Equal(0, Budget.GetBudget(session.Filename).Income.Items.Count);
			}
		}

		[Fact]
		public void ItemWithoutNameOrWeeklyScheduleWithoutDayIsRefused()
		{
			using (UiSession session = Open(null, 0m))
			{
				Click(session, "Add Item", "Income");
				ScheduleEditor schedule = Schedule(session);
				// Weekly with no day ticked: the save is refused and the weekly options are
				// marked.
				Field<UltraOptionSet>(schedule, "_recurringType").CheckedIndex = 1;
				Press(session, "_save");
				Assert.NotEmpty(ErrorMark(schedule, "_weeklyOptions"));

				Field<UltraCheckEditor>(schedule, "_monday").Checked = true;
				Press(session, "_save");
				// With Monday ticked the weekly mark clears, but the empty name is now marked and
				// nothing reaches the file.
				Assert.Empty(ErrorMark(schedule, "_weeklyOptions"));
				Assert.NotEmpty(ErrorMark(Editor(session), "_name"));
				Assert.Equal(0, Budget.GetBudget(session.Filename).Income.Items.Count);

				UiSession.Field<UltraTextEditor>(Editor(session), "_name").Text = "Gym";
				Press(session, "_save");
				// Once named, the item saves with Monday as its schedule's first day.
				Assert.Equal(DayOfWeek.Monday, Budget.GetBudget(session.Filename).Income.Items[0].Schedule[0].Days[0]);
			}
		}
	}
}
