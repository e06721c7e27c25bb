/*
 * Checks the budget library's scheduling rules directly, without the user interface: when
 * schedules recur, how the forecast stops and sizes their amounts, how a schedule describes
 * itself, and how the summary rolls totals up to parents. Each test gets its own temporary plan
 * file, which the constructor creates and Dispose deletes, and the shared _budget and _accounts
 * are loaded from it. Tests build items, schedules and accounts in memory with NewSchedule and
 * NewAccount. They save them before anything that reads the plan by file name, such as
 * Forecast.GetForecast or CashFlow, looks at them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TorsaTo.Stash.Library;
using Xunit;

namespace TorsaTo.Stash.Tests
{
	// The rules My Budget rests on: when schedules occur, what they forecast, and the summary's totals
	public class BudgetRulesTests : IDisposable
	{
		/// <summary>
		/// A new file name for each instance; xUnit builds a fresh instance for each test, so no
		/// two tests share a plan file.
		/// </summary>
		private readonly string _filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sfp");
		private readonly Budget _budget;
		private readonly AccountList _accounts;

		public BudgetRulesTests()
		{
			// The plan file is created first, since the budget and account list below are fetched
			// from that same path.
			FinancialPlan.CreateFinancialPlan(_filename);
			_budget = Budget.GetBudget(_filename);
			_accounts = AccountList.GetAccountList(_filename);
		}

		public void Dispose()
		{
			// xUnit calls Dispose after each test, so the temporary plan is removed even when an
			// assertion fails.
			File.Delete(_filename);
		}

		/// <summary>
		/// Adds a child item under parent, named after the recurrence type, with one schedule.
		/// Nothing is saved here, so tests that read the plan file save _budget themselves.
		/// </summary>
		private Schedule NewSchedule(Item parent, ScheduleRecurrenceType type, DateTime begins, int frequency)
		{
			Item item = parent.Items.NewItem();
			item.Name = type.ToString();
			Schedule schedule = item.Schedule.NewSchedule();
			schedule.RecurrenceType = type;
			schedule.Begins = begins;
			// The day of month follows the start date, so a monthly schedule begun on the 31st
			// keeps asking for the 31st.
			schedule.DayOfMonth = begins.Day;
			schedule.RecurrenceFrequency = frequency;
			return schedule;
		}

		private Account NewAccount(string name, decimal balance)
		{
			Account account = _accounts.NewAccount();
			account.Name = name;
			account.OpeningBalance = balance;
			return account;
		}

		// The occurrences from a date on, found as the forecast finds them.
		private static IEnumerable<DateTime> Occurrences(Schedule schedule, DateTime from, int count)
		{
			// Starting a day before from lets an occurrence on from itself come back first: for
			// the daily case, asked after 2029-12-31 it returns 2030-01-01.
			DateTime date = from.AddDays(-1);
			for (int i = 0; i < count; i++)
			{
				// Each result is fed back in as the date to search after; the sequence is lazy and
				// only runs when the assertion enumerates it.
				yield return date = schedule.NextScheduleDate(date);
			}
		}

		private static DateTime[] Dates(params string[] dates)
		{
			// The expected dates are written year first, as in 2030-01-09.
			return dates.Select(DateTime.Parse).ToArray();
		}

		[Fact]
		public void NextOccurrencesFollowEachRecurrenceType()
		{
			// A one-off answers with its single date both from an earlier day and from that date
			// itself, hence 2030-01-09 twice.
			Schedule once = NewSchedule(_budget.Income, ScheduleRecurrenceType.None, new DateTime(2030, 1, 9), 0);
			Assert.Equal(Dates("2030-01-09", "2030-01-09"), Occurrences(once, new DateTime(2030, 1, 1), 2));

			// Frequency 3 means every third day: 1, 4, 7 and 10 January.
			Schedule daily = NewSchedule(_budget.Income, ScheduleRecurrenceType.Daily, new DateTime(2030, 1, 1), 3);
			Assert.Equal(Dates("2030-01-01", "2030-01-04", "2030-01-07", "2030-01-10"), Occurrences(daily, daily.Begins, 4));

			// Monday and Thursday every other week
			Schedule weekly = NewSchedule(_budget.Income, ScheduleRecurrenceType.Weekly, new DateTime(2030, 1, 7), 2);
			// From Monday 7 January the two ticked days give the 7th and 10th. The week of the
			// 14th is skipped, then come the 21st and 24th.
			weekly.SetDays(DayOfWeek.Monday, DayOfWeek.Thursday);
			Assert.Equal(Dates("2030-01-07", "2030-01-10", "2030-01-21", "2030-01-24"), Occurrences(weekly, weekly.Begins, 4));

			// the 31st falls back to the last day of shorter months
			Schedule monthlyDay = NewSchedule(_budget.Income, ScheduleRecurrenceType.Monthly, new DateTime(2030, 1, 31), 1);
			// After 28 February the next month returns to the 31st, because DayOfMonth is still 31
			// and March has one.
			Assert.Equal(Dates("2030-01-31", "2030-02-28", "2030-03-31", "2030-04-30"), Occurrences(monthlyDay, monthlyDay.Begins, 4));

			Schedule lastFriday = NewSchedule(_budget.Income, ScheduleRecurrenceType.MonthlySpecialized, new DateTime(2030, 1, 25), 1);
			// The last Fridays of 2030 are 25 January, 22 February and 29 March.
			lastFriday.RecurrenceOrdinal = ScheduleMonthlyOrdinal.Last;
			lastFriday.RecurrenceWeekDay = ScheduleMonthlyWeekDay.Friday;
			Assert.Equal(Dates("2030-01-25", "2030-02-22", "2030-03-29"), Occurrences(lastFriday, lastFriday.Begins, 3));

			// Asked from 2031-03-15, the yearly schedule returns that same day and then the day a
			// year on; its frequency is left at 0.
			Schedule yearlyDay = NewSchedule(_budget.Income, ScheduleRecurrenceType.Yearly, new DateTime(2030, 3, 15), 0);
			Assert.Equal(Dates("2031-03-15", "2032-03-15"), Occurrences(yearlyDay, new DateTime(2031, 3, 15), 2));

			// the first Monday of September, seen from a year where it is the 1st
			Schedule yearlyWeek = NewSchedule(_budget.Income, ScheduleRecurrenceType.YearlySpecialized, new DateTime(2030, 9, 2), 0);
			// The ordinal is left unset and the expected dates are first Mondays; the month comes
			// from the September start.
			yearlyWeek.RecurrenceWeekDay = ScheduleMonthlyWeekDay.Monday;
			Assert.Equal(Dates("2031-09-01", "2032-09-06"), Occurrences(yearlyWeek, new DateTime(2031, 9, 1), 2));

			// counted up to a later date, a one-off occurs once and a weekly schedule with no day ticked never
			Schedule noDay = NewSchedule(_budget.Income, ScheduleRecurrenceType.Weekly, new DateTime(2030, 1, 7), 1);
			// The counts run on a task with a five second wait, so a count that never returns
			// fails the test instead of stalling the run.
			Task<int[]> counts = Task.Run(() => new[] { once.TimesOccuredUntilDate(new DateTime(2030, 2, 1)), noDay.TimesOccuredUntilDate(new DateTime(2030, 2, 1)) });
			Assert.True(counts.Wait(5000));
			// Up to 1 February, the one-off on 9 January counts once and the weekly schedule with
			// no day counts zero.
			Assert.Equal(new[] { 1, 0 }, counts.Result);
		}

		[Fact]
		public void ForecastStopsEachScheduleAtItsEnd()
		{
			// Savings starts empty, with a target of 250 for the account-ended schedule below.
			Account savings = NewAccount("Savings", 0m);
			savings.TargetBalance = 250m;
			// The accounts are saved because the forecast reads the plan by file name.
			_accounts.Save();
			Schedule never = NewSchedule(_budget.Income, ScheduleRecurrenceType.Monthly, new DateTime(2030, 1, 1), 1);
			Schedule date = NewSchedule(_budget.Income, ScheduleRecurrenceType.Monthly, new DateTime(2030, 1, 1), 1);
			date.EndType = ScheduleEndType.Date;
			date.EndDate = new DateTime(2030, 3, 15);
			Schedule times = NewSchedule(_budget.Expenses, ScheduleRecurrenceType.Monthly, new DateTime(2030, 1, 1), 1);
			times.EndType = ScheduleEndType.NumberOfTimes;
			times.EndNumberOfTimes = 2;
			// paid into the account until it reaches its target balance
			Schedule account = NewSchedule(_budget.Neutral, ScheduleRecurrenceType.Monthly, new DateTime(2030, 1, 1), 1);
			account.EndType = ScheduleEndType.Account;
			// The schedule both ends on Savings and pays into it, so its own payments raise the
			// balance that stops it.
			account.EndAccount = savings.Id;
			account.AccountIn = savings.Id;
			foreach (Schedule schedule in new[] { never, date, times, account })
			{
				schedule.Amount = 100m;
			}
			_budget.Save();

			// From January to June each monthly schedule can occur six times, once on the 1st.
			ScheduledTotals totals = Forecast.GetForecast(_filename, new DateTime(2030, 1, 1), new DateTime(2030, 6, 30)).ScheduledTotals;
			// Never ending gives 6 × 100 = 600; ending on 15 March leaves January to March, 300;
			// ending after two times gives 200.
			Assert.Equal(600m, totals.GetTotal(never.Item.Id));
			Assert.Equal(300m, totals.GetTotal(date.Item.Id));
			Assert.Equal(200m, totals.GetTotal(times.Item.Id));
			// Savings goes to 100, then 200. The March payment is cut to the 50 that reaches the
			// 250 target, and April pays nothing.
			Assert.Equal(new[] { 100m, 100m, 50m, 0m }, Enumerable.Range(1, 4).Select(month => totals.GetTotal(account.Item.Id, 2030, month)));
		}

		[Fact]
		public void ForecastWorksOutInterestAndPercentageOfAnAccountBalance()
		{
			Account savings = NewAccount("Savings", 1200m);
			Account cheque = NewAccount("Cheque", 500m);
			_accounts.Save();
			// 6% a year of the savings paid into them each month
			Schedule interest = NewSchedule(_budget.Income, ScheduleRecurrenceType.Monthly, new DateTime(2030, 1, 1), 1);
			// An annual rate of the AmountAccount's balance, paid monthly into that same account,
			// so each payment adds to the balance the next one is worked from.
			interest.AmountType = ScheduleAmountType.Interest;
			interest.Amount = 0.06m;
			interest.AmountAccount = savings.Id;
			interest.AccountIn = savings.Id;
			// a tenth of the cheque account spent each month
			Schedule percent = NewSchedule(_budget.Expenses, ScheduleRecurrenceType.Monthly, new DateTime(2030, 1, 15), 1);
			// A fraction of Cheque's balance, taken out of Cheque each month from the 15th.
			percent.AmountType = ScheduleAmountType.Percent;
			percent.Amount = 0.1m;
			percent.AmountAccount = cheque.Id;
			percent.AccountOut = cheque.Id;
			_budget.Save();

			Forecast forecast = Forecast.GetForecast(_filename, new DateTime(2030, 1, 1), new DateTime(2030, 3, 31));
			// Ordering on a bool puts the interest flows (false) before the percentage flows, and
			// OrderBy is stable, so each group keeps forecast order. Interest is 1200 × 0.06 / 12
			// = 6, then 6.03 on 1206 and 6.06 on 1212.03. The percentage starts at 50 and 45, on
			// 500 and 450.
			Assert.Equal(new[] { 6m, 6.03m, 6.06m, 50m, 45m, 40m }, forecast.ScheduledCashFlow.Cast<ScheduledCashFlow>().OrderBy(f => f.Item == percent.Item.Id).Select(f => f.Amount));
			// 1200 + 6 + 6.03 + 6.06 = 1218.09, and Cheque ends at 500 − 50 − 45 − 40 = 365.
			Assert.Equal(1218.09m, forecast.AccountBalances.GetBalance(savings.Id, new DateTime(2030, 3, 31)));
			Assert.Equal(365m, forecast.AccountBalances.GetBalance(cheque.Id, new DateTime(2030, 3, 31)));
		}

		[Fact]
		public void DescriptionTellsAmountAndRecurrence()
		{
			Schedule monthly = NewSchedule(_budget.Income, ScheduleRecurrenceType.Monthly, new DateTime(2030, 1, 21), 2);
			monthly.Amount = 12.5m;
			// Money and dates use the current culture's c and d formats, so the expected text is
			// built the same way. Frequency 2 reads as every 2 months, and day 21 as the 21st.
			Assert.Equal(12.5m.ToString("c") + " starting on " + monthly.Begins.ToString("d") + " and recurring on the 21st day of every 2 months.", monthly.ToDescriptiveString());

			Schedule weekly = NewSchedule(_budget.Income, ScheduleRecurrenceType.Weekly, new DateTime(2030, 1, 7), 1);
			weekly.AmountType = ScheduleAmountType.Interest;
			weekly.Amount = 0.05m;
			weekly.SetDays(DayOfWeek.Monday, DayOfWeek.Wednesday, DayOfWeek.Friday);
			// Only the end is compared, leaving out the rate. An interest schedule names its
			// account by id and joins several weekdays with commas and a final and.
			Assert.EndsWith(" pa of account " + Guid.Empty + " starting on " + weekly.Begins.ToString("d") + " and recurring on Monday, Wednesday and Friday weekly.", weekly.ToDescriptiveString());

			Schedule once = NewSchedule(_budget.Income, ScheduleRecurrenceType.None, new DateTime(2030, 1, 9), 0);
			// A one-off with no amount set gives 0 and an on clause, with no recurrence part.
			Assert.Equal(0m.ToString("c") + " on " + once.Begins.ToString("d"), once.ToDescriptiveString());
		}

		[Fact]
		public void SummaryGrandTotalsAddEachItemToItsParents()
		{
			// Starting both schedules on the first of this month makes them fall in the current
			// month whatever today is.
			DateTime monthStart = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			Schedule salary = NewSchedule(_budget.Income, ScheduleRecurrenceType.Monthly, monthStart, 1);
			salary.Amount = 100m;
			// Bonus is a child of Salary, so its amounts belong to Salary's and Income's grand
			// totals.
			Schedule bonus = NewSchedule(salary.Item, ScheduleRecurrenceType.Monthly, monthStart, 1);
			bonus.Amount = 10m;
			_budget.Save();
			foreach (Item item in new[] { salary.Item, bonus.Item })
			{
				// Each cash flow is saved on its own, dated today: 1 on Salary and 5 on Bonus.
				CashFlow cashFlow = CashFlow.NewCashFlow(_filename);
				cashFlow.Item = item.Id;
				cashFlow.Amount = item == bonus.Item ? 5m : 1m;
				cashFlow.Date = DateTime.Today;
				cashFlow.Save();
			}

			ItemSummaryList summaries = BudgetSummary.GetBudgetSummary(_budget, _accounts).ItemSummaryList;
			foreach (Item item in new[] { _budget.Income, salary.Item })
			{
				ItemSummary summary = summaries[item];
				// For Income and Salary alike: actual 1 + 5 = 6, scheduled 100 + 10 = 110 this
				// month and next, and 110 × 12 = 1320 over a year.
				Assert.Equal(new[] { 6m, 110m, 110m, 1320m }, new[] { summary.CurrentMonthGrandTotal, summary.CurrentMonthScheduledGrandTotal, summary.NextMonthScheduledGrandTotal, summary.NextYearScheduledGrandTotal });
			}
			// CurrentMonth holds only the item's own cash flow, without its children's.
			Assert.Equal(1m, summaries[salary.Item].CurrentMonth);
			// A leaf's grand total is just its own schedule.
			Assert.Equal(10m, summaries[bonus.Item].CurrentMonthScheduledGrandTotal);
		}
	}
}
