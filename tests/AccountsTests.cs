/*
 * Drives the Accounts part of the My Stash module through a UiSession: each test writes its
 * starting accounts, transactions and cash flows straight through the library, opens the module,
 * then clicks tools and fills fields found by control name, and checks the grids' rows, the
 * messages the session recorded and what the plan file holds afterwards. The Rules region calls
 * the library alone to pin down balances, date ranges and when an account may be deleted. Dates
 * are built from the current month, which the transaction viewer is expected to open on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.Accounts;
using Xunit;

namespace TorsaTo.Stash.Tests
{
	// My Stash as the user runs it: the Accounts module, its viewers and editors, driven through their tools.
	public class AccountsTests
	{
		/// <summary>
		/// Read once when the class loads; First is the first day of the current month, and the
		/// data is dated from it so the month the viewer opens on holds it.
		/// </summary>
		private static readonly DateTime Today = DateTime.Today;
		private static readonly DateTime First = new DateTime(Today.Year, Today.Month, 1);

		[Fact]
		public void MyStashListsAccountsWithDrCrAndBalanceUpToToday()
		{
			using (UiSession session = new UiSession())
			{
				// Cheque is a debit account: 100 opening less the 30 fee dated today gives 70,
				// while the -1000 dated tomorrow lies past today and is left out. Visa is a credit
				// account stored at -50, which the grid lists as Cr 50.
				Account cheque = NewAccount(session, "Cheque", true, 100m);
				NewAccount(session, "Visa", false, -50m);
				AddTransaction(session, cheque, Today, -30m, "Fee");
				AddTransaction(session, cheque, Today.AddDays(1), -1000m, "Tomorrow");

				Assert.Equal(new[] { "Cheque Dr 70", "Visa Cr 50" }, UiSession.Rows(OpenMyStash(session).Grid, "Name", "DrCr", "Value"));
			}
		}

		[Fact]
		public void AddAccountRefusesEmptyNameThenListsTheAccount()
		{
			using (UiSession session = new UiSession())
			{
				Stash stash = OpenMyStash(session);
				UiSession.Click(stash.Viewer, "Add Account");
				AccountEditor editor = stash.Find<AccountEditor>("m_AccountEditor");
				// Add with the name still empty must give one message and an error on the name
				// field; the error is reached through the editor's m_ErrorManager field and its
				// _errorProvider field, so renaming either breaks this check.
				UiSession.Click(editor, "m_Add");
				Assert.Equal(new[] { "Unable to continue." }, session.Messages);
				ErrorProvider errors = UiSession.Field<ErrorProvider>(UiSession.Field<object>(editor, "m_ErrorManager"), "_errorProvider");
				Assert.Equal("A name is required.", errors.GetError(UiSession.Find<Control>(editor, "m_Name")));

				UiSession.Find<Control>(editor, "m_Name").Text = "Loan";
				// Index 1 of the option set makes the account a credit one, as the Cr in the grid
				// shows; the amounts are typed positive.
				UiSession.Find<UltraOptionSet>(editor, "m_DebitCredit").CheckedIndex = 1;
				UiSession.Find<UltraDateTimeEditor>(editor, "m_OpeningDate").Value = new DateTime(2026, 1, 15);
				UiSession.Find<UltraCurrencyEditor>(editor, "m_OpeningBalance").Value = 1500m;
				UiSession.Find<UltraCurrencyEditor>(editor, "_TargetBalance").Value = 100m;
				UiSession.Click(editor, "m_Add");

				Assert.False(editor.Visible);
				Assert.Equal(new[] { "Loan Cr 1500" }, UiSession.Rows(stash.Grid, "Name", "DrCr", "Value"));
				// For a credit account the editor stores the opening and target balances negated:
				// 1500 and 100 as typed are saved as -1500 and -100, and the grid lists the
				// opening balance back as Cr 1500.
				Account saved = AccountList.GetAccountList(session.Filename)[0];
				Assert.Equal(new object[] { new DateTime(2026, 1, 15), -1500m, -100m }, new object[] { saved.OpeningDate, saved.OpeningBalance, saved.TargetBalance });
			}
		}

		[Fact]
		public void EditAccountListsNewNameAndBalanceAndSavesNoCancelledNewAccount()
		{
			using (UiSession session = new UiSession())
			{
				NewAccount(session, "Savings", true, 50m);
				Stash stash = OpenMyStash(session);
				AccountEditor editor = stash.Find<AccountEditor>("m_AccountEditor");
				// The cancelled Add must save nothing, so the file still holds one account at the
				// end; Edit Account then works on the only account, Savings.
				UiSession.Click(stash.Viewer, "Add Account");
				UiSession.Click(editor, "m_Cancel");

				UiSession.Click(stash.Viewer, "Edit Account");
				UiSession.Find<Control>(editor, "m_Name").Text = "Rainy day";
				UiSession.Find<UltraCurrencyEditor>(editor, "m_OpeningBalance").Value = 75m;
				UiSession.Click(editor, "m_Add");

				// Both name and opening balance are replaced: Dr 75, with no transactions to add
				// to it.
				Assert.Equal(new[] { "Rainy day Dr 75" }, UiSession.Rows(stash.Grid, "Name", "DrCr", "Value"));
				Assert.Equal(1, AccountList.GetAccountList(session.Filename).Count);
			}
		}

		[Fact]
		public void DeleteAccountIsRefusedWhileInUseAndDoneAfterConfirmation()
		{
			using (UiSession session = new UiSession())
			{
				AddTransaction(session, NewAccount(session, "Cheque", true, 0m), Today, 5m, "Interest");
				NewAccount(session, "Spare", true, 0m);
				Stash stash = OpenMyStash(session);
				// Every confirmation is answered Yes, yet the first delete still fails because the
				// active first row, Cheque, has a transaction; its refusal comes with no
				// confirmation before it, as the two messages show.
				session.Answer = DialogResult.Yes;

				UiSession.Click(stash.Viewer, "Delete Account");
				// Spare is used by nothing, so its delete reaches the confirmation and goes ahead.
				stash.Grid.ActiveRow = stash.Grid.Rows[1];
				UiSession.Click(stash.Viewer, "Delete Account");

				Assert.Equal(new[] { "Unable to delete account...", "Confirm that you want to delete this account..." }, session.Messages);
				Assert.Equal(new[] { "Cheque" }, UiSession.Rows(stash.Grid, "Name"));
				Assert.Equal(1, AccountList.GetAccountList(session.Filename).Count);
			}
		}

		[Fact]
		public void AccountEditorTellsItsParentOfEachCancelAddSaveAndDelete()
		{
			using (UiSession session = new UiSession())
			{
				Stash stash = OpenMyStash(session);
				AccountEditor editor = stash.Find<AccountEditor>("m_AccountEditor");
				List<string> told = new List<string>();
				editor.AccountAdded += delegate { told.Add("Added"); };
				editor.AccountSaved += delegate { told.Add("Saved"); };
				editor.AccountDeleted += delegate { told.Add("Deleted"); };
				editor.Cancelled += delegate { told.Add("Cancelled"); };
				// One pass through the editor's four outcomes in order: m_Add raises AccountAdded
				// for a new account and AccountSaved for an edited one, and the confirmed delete
				// leaves the grid empty.
				session.Answer = DialogResult.Yes;

				UiSession.Click(stash.Viewer, "Add Account");
				UiSession.Click(editor, "m_Cancel");
				UiSession.Click(stash.Viewer, "Add Account");
				UiSession.Find<Control>(editor, "m_Name").Text = "Cheque";
				UiSession.Click(editor, "m_Add");
				UiSession.Click(stash.Viewer, "Edit Account");
				UiSession.Click(editor, "m_Add");
				UiSession.Click(stash.Viewer, "Edit Account");
				UiSession.Click(editor, "m_Delete");

				Assert.Equal(new[] { "Cancelled", "Added", "Saved", "Deleted" }, told);
				Assert.Empty(UiSession.Rows(stash.Grid, "Name"));
			}
		}

		[Fact]
		public void ActivatingAnotherAccountTellsOfTheSelectedAccount()
		{
			using (UiSession session = new UiSession())
			{
				NewAccount(session, "Cheque", true, 0m);
				NewAccount(session, "Visa", false, 0m);
				Stash stash = OpenMyStash(session);
				int told = 0;
				// Subscribed after the module opens, so only the activation below is counted, and
				// it must be counted once.
				stash.Viewer.SelectedAccountChanged += delegate { told++; };

				stash.Grid.ActiveRow = stash.Grid.Rows[1];
				Assert.Equal(1, told);
				Assert.Equal("Visa", stash.Viewer.SelectedAccount.Name);
			}
		}

		[Fact]
		public void ViewTransactionsMergesCashFlowByDateForTheMonthSpunOrTheRangeChosen()
		{
			using (UiSession session = new UiSession())
			{
				// Around the current month: a fee on the 3rd, interest on the last day of last
				// month, cash out of Cheque on the 5th, pay into Cheque on the 1st and cash out on
				// the 1st of next month; for this debit account cash out shows negative and cash
				// in positive.
				Account cheque = NewAccount(session, "Cheque", true, 0m);
				AddTransaction(session, cheque, First.AddDays(2), -5m, "Fee");
				AddTransaction(session, cheque, First.AddDays(-1), 7m, "Interest");
				AddCashFlow(session, First.AddDays(4), 20m, "Shop", cheque.Id, Guid.Empty);
				AddCashFlow(session, First, 100m, "Pay", Guid.Empty, cheque.Id);
				AddCashFlow(session, First.AddMonths(1), 9m, "Later", cheque.Id, Guid.Empty);
				Stash stash = OpenMyStash(session);
				UiSession.Click(stash.Viewer, "View Transactions");
				AccountTransactionViewer viewer = stash.Find<AccountTransactionViewer>("m_TransactionViewer");
				UltraGrid grid = UiSession.Find<UltraGrid>(viewer, "m_Transactions");

				// The opening view covers the current month only, transactions and cash flow
				// merged in date order: Pay on the 1st, Fee on the 3rd, Shop on the 5th.
				Assert.Equal(new[] { "Pay 100", "Fee -5", "Shop -20" }, UiSession.Rows(grid, "Description", "Amount"));
				// Spin with true moves to the previous month, which holds only the interest; two
				// spins with false then reach next month.
				UiSession.Spin(UiSession.Field<Control>(viewer, "_monthChoice"), true);
				Assert.Equal(new[] { "Interest 7" }, UiSession.Rows(grid, "Description", "Amount"));
				UiSession.Spin(UiSession.Field<Control>(viewer, "_monthChoice"), false);
				UiSession.Spin(UiSession.Field<Control>(viewer, "_monthChoice"), false);
				Assert.Equal(new[] { "Later -9" }, UiSession.Rows(grid, "Description", "Amount"));

				// The range from the last day of last month to the 1st takes in both ends, the
				// interest and the pay, and nothing dated later; the dates are set before the
				// range option is checked.
				UiSession.Field<UltraDateTimeEditor>(viewer, "_dateFrom").Value = First.AddDays(-1);
				UiSession.Field<UltraDateTimeEditor>(viewer, "_dateTo").Value = First;
				UiSession.Field<RadioButton>(viewer, "_dateOption").Checked = true;
				Assert.Equal(new[] { "Interest 7", "Pay 100" }, UiSession.Rows(grid, "Description", "Amount"));
			}
		}

		[Fact]
		public void CashFlowSignInTheTransactionListFollowsDebitOrCredit()
		{
			using (UiSession session = new UiSession())
			{
				Account cheque = NewAccount(session, "Cheque", true, 0m);
				Account visa = NewAccount(session, "Visa", false, 0m);
				// Payment moves 300 from Cheque into Visa and Market spends 80 from Visa. Cheque,
				// a debit account, shows the payment as -300; Visa, a credit account, shows money
				// in as -300 and money out as +80.
				AddCashFlow(session, First, 300m, "Payment", cheque.Id, visa.Id);
				AddCashFlow(session, First.AddDays(1), 80m, "Market", visa.Id, Guid.Empty);
				Stash stash = OpenMyStash(session);
				AccountTransactionViewer viewer = stash.Find<AccountTransactionViewer>("m_TransactionViewer");
				UltraGrid grid = UiSession.Find<UltraGrid>(viewer, "m_Transactions");

				UiSession.Click(stash.Viewer, "View Transactions");
				Assert.Equal(new[] { "Payment -300" }, UiSession.Rows(grid, "Description", "Amount"));
				UiSession.Click(viewer, "Back to Accounts");
				// Back in the account list, the second row is Visa.
				stash.Grid.ActiveRow = stash.Grid.Rows[1];
				UiSession.Click(stash.Viewer, "View Transactions");
				Assert.Equal(new[] { "Payment -300", "Market 80" }, UiSession.Rows(grid, "Description", "Amount"));
			}
		}

		[Fact]
		public void TransactionsAreAddedEditedAndDeletedAndTheBalanceFollows()
		{
			using (UiSession session = new UiSession())
			{
				NewAccount(session, "Cheque", true, 100m);
				Stash stash = OpenMyStash(session);
				AccountTransactionViewer viewer = stash.Find<AccountTransactionViewer>("m_TransactionViewer");
				TransactionEditor editor = stash.Find<TransactionEditor>("m_TransactionEditor");
				UltraGrid grid = UiSession.Find<UltraGrid>(viewer, "m_Transactions");

				// A transaction added from the account viewer counts in the balance at once: 100 -
				// 12.5 = 87.5.
				UiSession.Click(stash.Viewer, "Add Transaction");
				UiSession.Find<UltraCurrencyEditor>(editor, "m_Amount").Value = -12.5m;
				UiSession.Find<Control>(editor, "m_Description").Text = "Fee";
				UiSession.Click(editor, "m_Add");
				Assert.Equal(new[] { "Cheque Dr 87.5" }, UiSession.Rows(stash.Grid, "Name", "DrCr", "Value"));

				UiSession.Click(stash.Viewer, "View Transactions");
				UiSession.Click(viewer, "Add Transaction");
				UiSession.Find<UltraCurrencyEditor>(editor, "m_Amount").Value = 2.5m;
				UiSession.Find<Control>(editor, "m_Description").Text = "Refund";
				UiSession.Click(editor, "m_Add");
				Assert.Equal(new[] { "Fee -12.5", "Refund 2.5" }, UiSession.Rows(grid, "Description", "Amount"));

				// Fee goes from -12.5 to -20, so the balance becomes 100 - 20 + 2.5 = 82.5.
				grid.ActiveRow = grid.Rows[0];
				UiSession.Click(viewer, "Edit Transaction");
				UiSession.Find<UltraCurrencyEditor>(editor, "m_Amount").Value = -20m;
				UiSession.Click(editor, "m_Add");
				Assert.Equal(new[] { "Fee -20", "Refund 2.5" }, UiSession.Rows(grid, "Description", "Amount"));
				Assert.Equal(new[] { "Cheque Dr 82.5" }, UiSession.Rows(stash.Grid, "Name", "DrCr", "Value"));

				// The confirmed delete removes Fee, leaving 100 + 2.5 = 102.5, and the
				// confirmation is the only message recorded.
				session.Answer = DialogResult.Yes;
				UiSession.Click(grid, "Delete Transaction");
				Assert.Equal(new[] { "Confirm Delete Transaction" }, session.Messages);
				Assert.Equal(new[] { "Refund 2.5" }, UiSession.Rows(grid, "Description", "Amount"));
				Assert.Equal(new[] { "Cheque Dr 102.5" }, UiSession.Rows(stash.Grid, "Name", "DrCr", "Value"));
			}
		}

		[Fact]
		public void PrintedTransactionListShowsTitleSubtitleHeadersAndEachRow()
		{
			using (UiSession session = new UiSession())
			{
				// Two transactions and one cash flow into the account, all in the current month,
				// make the three rows counted below.
				Account cheque = NewAccount(session, "Cheque", true, 0m);
				AddTransaction(session, cheque, First, 1m, "One");
				AddTransaction(session, cheque, First.AddDays(1), 2m, "Two");
				AddCashFlow(session, First.AddDays(2), 3m, "Three", Guid.Empty, cheque.Id);
				Stash stash = OpenMyStash(session);
				UiSession.Click(stash.Viewer, "View Transactions");
				AccountTransactionViewer viewer = stash.Find<AccountTransactionViewer>("m_TransactionViewer");
				// The Print tool's prompt is answered Cancel, and its message must be the only
				// one.
				session.Answer = DialogResult.Cancel;
				UiSession.Click(viewer, "Print");
				Assert.Equal(new[] { "Print" }, session.Messages);

				// title, sub title, headers, the rule under them and three rows
				Assert.Equal(7, UiSession.PrintedLines(UiSession.Find<UltraGrid>(viewer, "m_Transactions")));
			}
		}

		#region Rules

		[Fact]
		public void BalanceIsOpeningPlusTransactionsPlusCashInLessCashOutUpToTheDate()
		{
			using (UiSession session = new UiSession())
			{
				// Cheque: 1000 opening + 200 interest + 3000 pay in - 300 payment out = 3900.
				// Visa, a credit account stored negative: -500 + 300 in - 80 out = -280. Entries
				// dated the next day fall outside, and on the day before the month only the 1000
				// opening remains; credit balances take the same raw sum.
				Account cheque = NewAccount(session, "Cheque", true, 1000m);
				Account visa = NewAccount(session, "Visa", false, -500m);
				AddTransaction(session, cheque, First, 200m, "Interest");
				AddCashFlow(session, First, 3000m, "Pay", Guid.Empty, cheque.Id);
				AddCashFlow(session, First, 300m, "Payment", cheque.Id, visa.Id);
				AddCashFlow(session, First, 80m, "Market", visa.Id, Guid.Empty);
				AddTransaction(session, cheque, First.AddDays(1), -999m, "Later");
				AddCashFlow(session, First.AddDays(1), 40m, "Later", visa.Id, Guid.Empty);

				AccountList accounts = AccountList.GetAccountList(session.Filename, First);
				Assert.Equal(3900m, accounts.GetAccount(cheque.Id).Balance);
				Assert.Equal(-280m, accounts.GetAccount(visa.Id).Balance);
				Assert.Equal(1000m, AccountList.GetAccountList(session.Filename, First.AddDays(-1)).GetAccount(cheque.Id).Balance);
			}
		}

		[Fact]
		public void TransactionListHoldsBothEndsOfTheDateRangeAndOnlyTheAccount()
		{
			using (UiSession session = new UiSession())
			{
				Account cheque = NewAccount(session, "Cheque", true, 0m);
				Account visa = NewAccount(session, "Visa", false, 0m);
				// Transactions of 0, 1, 5 and 6 on those days and cash flows of one more; even
				// days pay out of Cheque and odd days move money from Visa into Cheque, so every
				// day touches Cheque.
				foreach (int day in new[] { 0, 1, 5, 6 })
				{
					AddTransaction(session, cheque, First.AddDays(day), day, "Day " + day);
					AddCashFlow(session, First.AddDays(day), day + 1, "Day " + day, day % 2 == 0 ? cheque.Id : visa.Id, day % 2 == 0 ? Guid.Empty : cheque.Id);
				}
				AddTransaction(session, visa, First.AddDays(3), 3m, "Visa");

				// The range from the 2nd to the 6th keeps days 1 and 5 at its ends and drops days
				// 0 and 6 and the Visa transaction on day 3: transactions 1 and 5, cash flows 2
				// and 6.
				AccountTransactionList transactions = AccountTransactionList.GetAccountTransactionList(session.Filename, cheque.Id, First.AddDays(1), First.AddDays(5));
				CashFlowList cashFlow = CashFlowList.GetCashFlowList(session.Filename, cheque, First.AddDays(1), First.AddDays(5));
				Assert.Equal(new[] { 1m, 5m }, new[] { transactions[0].Amount, transactions[1].Amount });
				Assert.Equal(2, transactions.Count);
				Assert.Equal(new[] { 2m, 6m }, new[] { cashFlow[0].Amount, cashFlow[1].Amount });
				Assert.Equal(2, cashFlow.Count);
			}
		}

		[Fact]
		public void AccountCanBeDeletedOnlyWhileNoTransactionCashFlowOrScheduleUsesIt()
		{
			using (UiSession session = new UiSession())
			{
				string file = session.Filename;
				Account spare = NewAccount(session, "Spare", true, 0m);
				Account withTransaction = NewAccount(session, "Transaction", true, 0m);
				Account withCashIn = NewAccount(session, "Cash in", true, 0m);
				Account withCashOut = NewAccount(session, "Cash out", true, 0m);
				Account withSchedule = NewAccount(session, "Schedule", true, 0m);
				AddTransaction(session, withTransaction, Today, 1m, "Fee");
				AddCashFlow(session, Today, 1m, "In", Guid.Empty, withCashIn.Id);
				AddCashFlow(session, Today, 1m, "Out", withCashOut.Id, Guid.Empty);
				// A budget item whose schedule pays out of an account also holds it, as a
				// transaction or a cash flow at either end does.
				Budget budget = Budget.GetBudget(file);
				Item rent = budget.Expenses.Items.NewItem();
				rent.Name = "Rent";
				rent.Schedule.NewSchedule().AccountOut = withSchedule.Id;
				budget.Save();

				Assert.True(spare.CanBeDeleted(file));
				// The account's name is the failure message, so a failing case names itself.
				Assert.All(new[] { withTransaction, withCashIn, withCashOut, withSchedule }, account => Assert.False(account.CanBeDeleted(file), account.Name));
			}
		}

		#endregion

		#region Helpers

		// The My Stash module as MainForm shows it, its account viewer and the viewer's grid.
		private sealed class Stash
		{
			public Control Module;
			public AccountViewer Viewer;
			public UltraGrid Grid;

			public T Find<T>(string name) where T : Control
			{
				return UiSession.Find<T>(Module, name);
			}
		}

		/// <summary>
		/// Callers write their starting data first and open the module afterwards; the viewer and
		/// its grid are found by control name, so renaming m_AccountViewer or m_Accounts breaks
		/// every test that uses them.
		/// </summary>
		private static Stash OpenMyStash(UiSession session)
		{
			session.Plan.DisplayModule("My Stash");
			session.DoEvents();
			Stash stash = new Stash();
			stash.Module = (Control)session.Plan.MyStash;
			stash.Viewer = stash.Find<AccountViewer>("m_AccountViewer");
			stash.Grid = UiSession.Find<UltraGrid>(stash.Viewer, "m_Accounts");
			return stash;
		}

		// Saves through the library, then tells the open views as the editors do.
		private static Account NewAccount(UiSession session, string name, bool debit, decimal openingBalance)
		{
			// The list is read from session.Filename; the returned account keeps its Id, which
			// transactions and cash flows are then linked to.
			AccountList accounts = AccountList.GetAccountList(session.Filename);
			Account account = accounts.NewAccount();
			account.Name = name;
			account.Debit = debit;
			account.OpeningBalance = openingBalance;
			accounts.Save();
			session.Plan.Data.OnAccountListUpdated();
			return account;
		}

		private static void AddTransaction(UiSession session, Account account, DateTime date, decimal amount, string description)
		{
			// A transaction belongs to one account, and its signed amount is added to that
			// account's balance as it stands.
			AccountTransaction transaction = AccountTransaction.NewAccountTransaction(session.Filename);
			transaction.Account = account.Id;
			transaction.Date = date;
			transaction.Amount = amount;
			transaction.Description = description;
			transaction.Save();
			session.Plan.Data.OnAccountTransactionUpdated();
		}

		private static void AddCashFlow(UiSession session, DateTime date, decimal amount, string description, Guid accountOut, Guid accountIn)
		{
			CashFlow cashFlow = CashFlow.NewCashFlow(session.Filename);
			// Every cash flow is filed under the budget's Expenses item; Guid.Empty for accountOut
			// or accountIn leaves that end with no account, as for pay coming in or spending going
			// out.
			cashFlow.Item = session.Plan.Data.Budget.Expenses.Id;
			cashFlow.Date = date;
			cashFlow.Amount = amount;
			cashFlow.Description = description;
			cashFlow.AccountOut = accountOut;
			cashFlow.AccountIn = accountIn;
			cashFlow.Save();
			session.Plan.Data.OnCashFlowUpdated();
		}

		#endregion
	}
}
