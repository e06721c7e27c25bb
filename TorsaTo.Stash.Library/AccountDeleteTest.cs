/*
 * Decides whether an account can be deleted by counting the rows that refer to its Id in the
 * CashFlow, Schedules and AccountTransactions tables. The static factory passes the filename and
 * account Id through the data portal as a Criteria. DataPortal_Fetch opens the database, runs
 * three COUNT queries on one reused command, and stores a flag for each table. CanDelete is true
 * only when all three counts are zero.
 */
using System;
using System.Data.OleDb;
using CSLA;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// Summary description for AccountDeleteTest.
	/// </summary>
	[Serializable()]
	internal class AccountDeleteTest : ReadOnlyBase
	{
		#region Criteria
		/// <summary>
		/// Used as the criteria for creating/fetching an object.
		/// </summary>
		[Serializable()]
		private class Criteria
		{
			public string Filename;
			public Guid AccountId;

			public Criteria(string filename, Guid accountId)
			{
				this.Filename = filename;
				this.AccountId = accountId;
			}
		}
		#endregion

		bool _canDelete;
		bool _hasSchedules;
		bool _hasCashFlow;
		bool _hasTransactions;

		private AccountDeleteTest() 
		{}

		#region Properties

		public bool CanDelete { get { return _canDelete; }}

		public bool HasSchedules { get { return _hasSchedules; }}

		public bool HasCashFlow { get { return _hasCashFlow; }}

		public bool HasTransactions { get { return _hasTransactions; }}

		#endregion

		#region Factory Methods

		public static AccountDeleteTest GetAccountDeleteTest(string filename, Guid accountId)
		{
			return (AccountDeleteTest)CSLA.DataPortal.Fetch(new Criteria(filename, accountId));
		}

		protected override void DataPortal_Fetch (object criteria)
		{
			Criteria crit = (Criteria)criteria;

			using (OleDbConnection cn = new OleDbConnection(ConnectionString.GetConnectionString(crit.Filename)))
			{
				cn.Open();
				OleDbCommand command = cn.CreateCommand();

				// OleDb binds parameters by position, not by name, so the account Id is added once
				// for each placeholder, in the same order.
				command.CommandText = "SELECT COUNT(*) FROM CashFlow WHERE AccountIn=? OR AccountOut=?";
				command.Parameters.Add("@AccountIn", OleDbType.Guid).Value = crit.AccountId;
				command.Parameters.Add("@AccountOut", OleDbType.Guid).Value = crit.AccountId;
				// ExecuteScalar returns an object, so the count is converted before it is compared
				// with zero.
				int count = Convert.ToInt32(command.ExecuteScalar());
				_hasCashFlow = count > 0;

				// The parameters from the previous query must be cleared; otherwise they would be
				// bound to this query's placeholders first.
				command.Parameters.Clear();
				command.CommandText = "SELECT COUNT(*) FROM Schedules WHERE AmountAccount=? " +
					"OR AccountOut=? OR AccountIn=? OR EndAccount=?";
				command.Parameters.Add("@AmountAccount", OleDbType.Guid).Value = crit.AccountId;
				command.Parameters.Add("@AccountOut", OleDbType.Guid).Value = crit.AccountId;
				command.Parameters.Add("@AccountIn", OleDbType.Guid).Value = crit.AccountId;
				command.Parameters.Add("@EndAccount", OleDbType.Guid).Value = crit.AccountId;
				count = Convert.ToInt32(command.ExecuteScalar());
				_hasSchedules = count > 0;

				command.Parameters.Clear();
				command.CommandText = "SELECT COUNT(*) FROM AccountTransactions WHERE Account=?";
				command.Parameters.Add("@Account", OleDbType.Guid).Value = crit.AccountId;
				count = Convert.ToInt32(command.ExecuteScalar());
				_hasTransactions = count > 0;

				// For example, an account with no cash flow and no transactions but one schedule
				// gives false.
				_canDelete = !_hasCashFlow && !_hasSchedules && !_hasTransactions;
			}
		}

		#endregion
	}
}
