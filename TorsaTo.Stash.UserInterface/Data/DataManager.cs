using System;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.Interfaces;

namespace TorsaTo.Stash.UserInterface.Data
{
	/// <summary>
	/// Holds the open financial plan's data and tells the views when it changes.
	/// </summary>
	internal class DataManager : IData
	{
		private FinancialPlan _financialPlan = null;
		private Library.Budget _budget = null;
		private AccountList _accountList = null;

		#region IData Members

		public void SetFinancialPlan(FinancialPlan financialPlan)
		{
			// Closing raises no events, so views that show the plan must be refreshed by the
			// caller.
			if (financialPlan == null)
			{
				// close the plan
				_financialPlan = null;
				_budget = null;
				_accountList = null;
				return;
			}

			// The plan is assigned only after its budget and accounts have been read, so the
			// handlers raised below see all three together.
			_budget = Library.Budget.GetBudget(financialPlan.Filename);
			LoadAccounts(financialPlan);
			_financialPlan = financialPlan;

			// every open view rebinds to the new plan
			Raise(BudgetUpdated);
			Raise(AccountListUpdated);
			Raise(CashFlowUpdated);
			Raise(AccountTransactionUpdated);
		}

		public FinancialPlan FinancialPlan
		{
			get { return _financialPlan; }
		}

		public Library.Budget Budget
		{
			get { return _budget; }
		}

		public AccountList AccountList
		{
			get { return _accountList; }
		}

		public event EventHandler BudgetUpdated;

		public void OnBudgetUpdated()
		{
			Raise(BudgetUpdated);
		}

		public event EventHandler AccountListUpdated;

		public void OnAccountListUpdated()
		{
			// LoadAccounts reads the plan's file name, so these methods need an open plan.
			LoadAccounts(_financialPlan);
			Raise(AccountListUpdated);
		}

		public event EventHandler CashFlowUpdated;

		public void OnCashFlowUpdated()
		{
			LoadAccounts(_financialPlan);
			Raise(CashFlowUpdated);
		}

		public event EventHandler AccountTransactionUpdated;

		public void OnAccountTransactionUpdated()
		{
			LoadAccounts(_financialPlan);
			Raise(AccountTransactionUpdated);
		}

		#endregion

		// The accounts with their balances as at today, which follow every change to the plan's accounts,
		// transactions and cash flow.
		private void LoadAccounts(FinancialPlan financialPlan)
		{
			_accountList = AccountList.GetAccountList(financialPlan.Filename, DateTime.Today);
		}

		private void Raise(EventHandler handler)
		{
			// The event is null while nobody subscribes.
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
	}
}
