using System;
using TorsaTo.Stash.Library;

namespace TorsaTo.Stash.UserInterface.Interfaces
{
	/// <summary>
	/// The data of the open plan, shared by the views. Each On method raises the event of the same
	/// name, and the account events reload the accounts first.
	/// </summary>
	internal interface IData
	{
		// sets the financial plan object
        void SetFinancialPlan(TorsaTo.Stash.Library.FinancialPlan financialPlan);	
		// returns the current financial plan
        TorsaTo.Stash.Library.FinancialPlan FinancialPlan{get;}
		// returns the current budget
		TorsaTo.Stash.Library.Budget Budget{get;}
		// returns the current account list
		AccountList AccountList{get;}
		// event fired when budget is updated
		event EventHandler BudgetUpdated;
		// method called when budget is updated
		void OnBudgetUpdated();
		// event fired when account list is updated
		event EventHandler AccountListUpdated;
		// method called when account list is updated
		void OnAccountListUpdated();
		// event fired when cash flow is updated
		event EventHandler CashFlowUpdated;
		// method called when cash flow is updated
		void OnCashFlowUpdated();
		// event fired when account transaction list is updated
		event EventHandler AccountTransactionUpdated;
		// method called when account transaction list is updated
		void OnAccountTransactionUpdated();
	}
}
