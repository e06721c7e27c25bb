namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// Summary description for AccountSummary.
	/// </summary>
	public class AccountSummary
	{
		/// <summary>
		/// This holds one row of figures for an account. Nothing here derives the projected
		/// balances from the current one. They hold whatever the factory or the setters were given.
		/// </summary>
		private Account _account;
		private decimal _currentBalance;
		private decimal _scheduledEndOfMonthBalance;
		private decimal _scheduledEndOfNextMonthBalance;
		private decimal _scheduledEndOfNextYearBalance;

		private AccountSummary()
		{
			// require use of factory method
		}

		/// <summary>
		/// Factory method.  Used to create a new account balances row.
		/// </summary>
		/// <param name="account">The account.</param>
		/// <param name="currentBalance">The current balance.</param>
		/// <param name="scheduledEndOfMonthBalance">The scheduled balance at the end of the month.</param>
		/// <param name="scheduledEndOfNextMonthBalance">The scheduled balance at the end of next month.</param>
		/// <param name="scheduledEndOfNextYearBalance">The scheduled balance at the end of next year.</param>
		/// <returns>The new account summary.</returns>
		internal static AccountSummary NewAccountSummary(Account account, decimal currentBalance, 
			decimal scheduledEndOfMonthBalance, decimal scheduledEndOfNextMonthBalance,
			decimal scheduledEndOfNextYearBalance)
		{
			// The private constructor forces creation through this method, so every instance
			// starts with all four balances supplied.
			AccountSummary accountDetails = new AccountSummary();
			accountDetails._account = account;
			accountDetails._currentBalance = currentBalance;
			accountDetails._scheduledEndOfMonthBalance = scheduledEndOfMonthBalance;
			accountDetails._scheduledEndOfNextMonthBalance = scheduledEndOfNextMonthBalance;
			accountDetails._scheduledEndOfNextYearBalance = scheduledEndOfNextYearBalance;
			return accountDetails;
		}

		#region Properties
		/// <summary>
		/// Gets the account associated with this detail.
		/// </summary>
		public Account Account
		{
			get
			{
				return _account;
			}
		}

		/// <summary>
		/// Gets the current balance of the account.
		/// </summary>
		public decimal CurrentBalance
		{
			get
			{
				return _currentBalance;
			}
		}

		/// <summary>
		/// Gets the current balance of the account after
		/// all scheduled cash flows have been completed.
		/// </summary>
		public decimal ScheduledEndOfMonthBalance
		{
			get
			{
				return _scheduledEndOfMonthBalance;
			}
		}

		/// <summary>
		/// Gets the current balance of the account after
		/// all scheduled cash flows have been completed in all
		/// months through the end of next month.
		/// </summary>
		public decimal ScheduledEndOfNextMonthBalance
		{
			get
			{
				return _scheduledEndOfNextMonthBalance;
			}
		}

		/// <summary>
		/// Gets the current balance of the account after
		/// all scheduled cash flows have been completed in all
		/// months through the end of next year.
		/// </summary>
		public decimal ScheduledEndOfNextYearBalance
		{
			get
			{
				return _scheduledEndOfNextYearBalance;
			}
		}
		#endregion

		/// <summary>
		/// These setters are internal, so library code can revise a row after it is built. Callers
		/// outside the library see the balances as read-only.
		/// </summary>
		internal void SetCurrentBalance(decimal value)
		{
			_currentBalance = value;
		}

		internal void SetScheduledEndOfMonthBalance(decimal value)
		{
			_scheduledEndOfMonthBalance = value;
		}

		internal void SetScheduledEndOfNextMonthBalance(decimal value)
		{
			_scheduledEndOfNextMonthBalance = value;
		}

		internal void SetScheduledEndOfNextYearBalance(decimal value)
		{
			_scheduledEndOfNextYearBalance = value;
		}
	}
}
