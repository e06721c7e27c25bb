using System.Collections;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// List of account balances.
	/// </summary>
	public class AccountSummaryList : CSLA.ReadOnlyCollectionBase
	{
		private AccountSummaryList()
		{
			// require use of factory method
		}

		internal static AccountSummaryList NewAccountSummaryList()
		{
			return new AccountSummaryList();
		}

		/// <summary>
		/// Allows indexed access to the list
		/// </summary>
		public AccountSummary this[int index]
		{
			get
			{
				return (AccountSummary)List[index];
			}
		}

		internal void Add(AccountSummary account)
		{
			// The read-only base rejects changes while locked. It is unlocked only for this add
			// and then locked again.
			locked = false;
			List.Add(account);
			locked = true;
		}
	}
}
