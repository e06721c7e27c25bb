/*
 * Checks the library's plan objects against a plan file on disk. xUnit builds a new LibraryTests
 * for each test, so the constructor makes a blank plan at a fresh temp path and Dispose deletes it
 * afterwards. Each test saves objects through one instance and reads them back through a new Get
 * call, so the assertions see what reached the file rather than what stayed in memory.
 */
using System;
using System.IO;
using System.Linq;
using TorsaTo.Stash.Library;
using Xunit;

namespace TorsaTo.Stash.Tests
{
	// Each test works on a new blank plan in a temporary file
	public class LibraryTests : IDisposable
	{
		/// <summary>
		/// A new GUID per instance gives each test its own file.
		/// </summary>
		private readonly string _filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sfp");

		public LibraryTests()
		{
			FinancialPlan.CreateFinancialPlan(_filename);
		}

		public void Dispose()
		{
			File.Delete(_filename);
		}

		[Fact]
		public void NewPlanOpensWithoutConversion()
		{
			FinancialPlan plan = FinancialPlan.GetFinancialPlan(_filename);

			Assert.Equal(_filename, plan.Filename);
			// A plan read from an existing file is not new.
			Assert.False(plan.IsNew);
		}

		[Fact]
		public void OpeningMissingPlanThrowsFileNotFound()
		{
			// Opening does not create a missing file; GetFinancialPlan throws
			// FileNotFoundException.
			Assert.Throws<FileNotFoundException>(() => FinancialPlan.GetFinancialPlan(_filename + ".missing"));
		}

		[Fact]
		public void SavedAccountReadsBackWithBalanceOfTransactionsAndCashFlow()
		{
			AccountList accounts = AccountList.GetAccountList(_filename);
			Account account = accounts.NewAccount();
			account.Name = "Cheque";
			account.OpeningBalance = 100m;
			accounts.Save();

			AccountTransaction transaction = AccountTransaction.NewAccountTransaction(_filename);
			transaction.Account = account.Id;
			transaction.Amount = -25.5m;
			transaction.Save();
			CashFlow cashFlow = CashFlow.NewCashFlow(_filename);
			cashFlow.Item = Budget.GetBudget(_filename).Expenses.Id;
			cashFlow.AccountOut = account.Id;
			cashFlow.Amount = 10m;
			cashFlow.Save();

			Account read = AccountList.GetAccountList(_filename).GetAccount(account.Id);
			Assert.Equal("Cheque", read.Name);
			// Opening 100, plus the transaction's -25.5, less the 10 of cash flow out of the
			// account, gives 64.5.
			Assert.Equal(64.5m, read.Balance);
		}

		[Fact]
		public void MonthlyScheduleIsForecastInEachMonth()
		{
			Budget budget = Budget.GetBudget(_filename);
			Item rent = budget.Expenses.Items.NewItem();
			rent.Name = "Rent";
			Schedule schedule = rent.Schedule.NewSchedule();
			schedule.Begins = new DateTime(2024, 1, 15);
			schedule.DayOfMonth = 15;
			schedule.Amount = 800m;
			budget.Save();

			Assert.Equal("Rent", Budget.GetBudget(_filename).GetItem(rent.Id).Name);
			// A window from 1 January to 31 March holds the 15th of each of three months, one flow
			// each.
			Forecast forecast = Forecast.GetForecast(_filename, new DateTime(2024, 1, 1), new DateTime(2024, 3, 31));
			ScheduledCashFlow[] flows = forecast.ScheduledCashFlow.Cast<ScheduledCashFlow>().ToArray();
			Assert.Equal(new[] { new DateTime(2024, 1, 15), new DateTime(2024, 2, 15), new DateTime(2024, 3, 15) }, flows.Select(f => f.Date));
			Assert.All(flows, f => Assert.Equal(800m, f.Amount));
			Assert.All(flows, f => Assert.Equal(rent.Id, f.Item));
		}

		// An item taken out of its list and put back before the next save keeps its saved schedules
		[Fact]
		public void ItemPutBackKeepsItsSavedSchedule()
		{
			Budget budget = Budget.GetBudget(_filename);
			Item rent = budget.Expenses.Items.NewItem();
			rent.Name = "Rent";
			Schedule schedule = rent.Schedule.NewSchedule();
			schedule.Amount = 800m;
			budget.Save();

			rent.Schedule.Remove(schedule);
			budget.Expenses.Items.Remove(rent);
			budget.Expenses.Items.AddItem(rent);
			budget.Save();

			// The schedule read back has the saved Id, so the item kept it through the removal and
			// re-adding.
			Schedule read = Budget.GetBudget(_filename).GetItem(rent.Id).Schedule[0];
			Assert.Equal(schedule.Id, read.Id);
			Assert.Equal(800m, read.Amount);
		}
	}
}
