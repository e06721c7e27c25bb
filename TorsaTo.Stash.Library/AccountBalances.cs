using System;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// Summary description for AccountBalances.
	/// </summary>
	public class AccountBalances : CSLA.ReadOnlyBase
	{
		private ScheduledCashFlowList _scheduledCashFlow;
		private System.Collections.Hashtable _accountBalances =
			new System.Collections.Hashtable();

		private AccountBalances(ScheduledCashFlowList scheduledCashFlow)
		{
			_scheduledCashFlow = scheduledCashFlow;
		}

		internal static AccountBalances NewAccountBalances(
			ScheduledCashFlowList scheduledCashFlow)
		{
			return new AccountBalances(scheduledCashFlow);
		}

		internal void SetStartingBalance(Guid account, decimal balance)
		{
			// A second call replaces the earlier balance, because Hashtable.Add throws on a
			// duplicate key.
			if (_accountBalances.Contains(account))
			{
				_accountBalances.Remove(account);
			}
			_accountBalances.Add(account, balance);
		}

		/// <summary>
		/// Gets the projected account balance at a given date.
		/// </summary>
		/// <param name="account">The account Id.</param>
		/// <param name="date">The date of the projected balance.</param>
		/// <returns>The projected balance.</returns>
		public decimal GetBalance(Guid account, DateTime date)
		{
			try
			{
				// SetStartingBalance must have run for this account, or the cast from the table
				// fails.
				decimal result = (decimal)_accountBalances[account];
				// The loop stops at the first flow dated after the requested date, so the list
				// must be in date order. Flows on the date itself are counted.
				foreach (ScheduledCashFlow s in _scheduledCashFlow)
				{
					if (s.Date > date) break;
					if (s.AccountOut == account)
					{
						result -= s.Amount;
					}
					if (s.AccountIn == account)
					{
						result += s.Amount;
					}
				}
				return result;
			}
			catch (OverflowException)
			{
				// A total outside the decimal range is reported as zero instead of throwing.
				return 0;
			}
		}
	}
}
