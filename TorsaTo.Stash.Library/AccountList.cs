using System;
using System.Data;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// Collection object representing a list of accounts.
	/// </summary>
	[Serializable()]
	public class AccountList : CSLA.BusinessCollectionBase
	{
		#region Criteria
		/// <summary>
		/// Used as the criteria for creating/fetching an object.
		/// </summary>
		[Serializable()]
		private class Criteria
		{
			public string Filename;
			public DateTime BalanceDate;
			
			public Criteria(string filename, DateTime balanceDate)
			{
				this.Filename = filename;
				this.BalanceDate = balanceDate;
			}
		}
		#endregion

		/// <summary>
		/// Kept from the fetch, so DataPortal_Update writes back to the same plan file.
		/// </summary>
		private string m_Filename;

		public AccountList() 
		{ }

		#region Properties
		/// <summary>
		/// Allows indexed access to the list
		/// </summary>
		public Account this[int index]
		{
			get
			{
				return (Account) List[index];
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Adds a new account to the list.
		/// </summary>
		/// <returns>The newly added account.</returns>
		public Account NewAccount()
		{
			// The account joins the list, so it is inserted when the list is saved.
			Account acc = Account.NewAccount();
			List.Add(acc);
			return acc;
		}

		/// <summary>
		/// Removes and account from the list.
		/// </summary>
		/// <param name="item">The account to remove.</param>
		public void Remove(Account item)
		{
			// The CSLA collection keeps removed items in deletedList. DataPortal_Update then
			// deletes their rows.
			List.Remove(item);
		}

		/// <summary>
		/// Gets an account with a given Id
		/// </summary>
		/// <param name="id">The account Id.</param>
		/// <returns>The desired account, or <b>null</b> if the 
		/// account isn't found.</returns>
		public Account GetAccount(Guid id)
		{
			foreach (Account account in List)
			{
				if (account.Id.Equals(id))
				{
					return account;
				}
			}
			return null;
		}

		/// <summary>
		/// Checks to see if a specific account is contained in the list.
		/// </summary>
		/// <param name="item">The item to check.</param>
		/// <returns><b>true</b> if the item was found.</returns>
		public bool Contains(Account item)
		{
			foreach (Account account in List)
			{
				if (account.Equals(item))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks to see if a specific account is contained in the deleted list.
		/// </summary>
		/// <param name="item">The item to check.</param>
		/// <returns><b>true</b> if the item was found.</returns>
		public bool ContainsDeleted(Account item)
		{
			foreach (Account account in deletedList)
			{
				if (account.Equals(item))
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Factory Methods
		/// <summary>
		/// Loads a list of all accounts.
		/// </summary>
		/// <param name="filename">The filename of the budget database.</param>
		/// <returns>The list of all accounts.</returns>
		public static AccountList GetAccountList(string filename)
		{
			// DateTime.MaxValue as the cut-off takes every transaction and cash flow into the
			// balances.
			return (AccountList) CSLA.DataPortal.Fetch(
				new Criteria(filename, DateTime.MaxValue));
		}

		/// <summary>
		/// Loads a list of all accounts, calculating balances
		/// at the specified date.
		/// </summary>
		/// <param name="filename">The filename of the budget database.</param>
		/// <param name="balanceDate">The date to calculate balances across.</param>
		/// <returns>The list of all accounts.</returns>
		public static AccountList GetAccountList(string filename, DateTime balanceDate)
		{
			// Only the date part is passed on as the cut-off.
			return (AccountList) CSLA.DataPortal.Fetch(
				new Criteria(filename, balanceDate.Date));
		}

		/// <summary>
		/// Called by the server-side DataPortal to Create/Fetch data.
		/// </summary>
		/// <param name="criteria">The criteria, holding the filename of the
		/// budget database and the date to calculate balances across.</param>
		protected override void DataPortal_Fetch(object criteria)
		{
			Criteria crit = (Criteria)criteria;

			this.m_Filename = crit.Filename;

			// get all accounts
			using (OleDbConnection cn = new OleDbConnection(
				ConnectionString.GetConnectionString(crit.Filename)))
			{
				cn.Open();
				using (OleDbCommand command = cn.CreateCommand())
				{
					// Ordering by Id after Name gives a fixed order when names repeat. Column
					// order is what Account.Fetch reads.
					command.CommandText = "SELECT ID, " + 
						"Name, Debit, OpeningDate, OpeningBalance, Closed, " +
						"TargetBalance " +
						"FROM Accounts ORDER BY Name, ID";

					using (OleDbDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							List.Add(Account.GetAccount(reader));
						}
					}

					// set initial balances
					foreach (Account account in List)
					{
						// Every account starts at its opening balance. The query below returns
						// only accounts that have transactions.
						account.SetBalance(account.OpeningBalance);
					}

					// get balances from transactions
					command.CommandText = "SELECT Account, SUM(Amount) AS Balance " + 
						"FROM AccountTransactions WHERE [Date] <= ? GROUP BY Account";
					// This @Date stays on the command, so it also fills the ? in both cash flow
					// queries below.
					command.Parameters.Add("@Date", OleDbType.Date).Value = crit.BalanceDate;

					using (OleDbDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							Account account = GetAccount(reader.GetGuid(0));
							// Replaces the balance rather than adding to it. Example: opening 100,
							// transactions 50, cash flow out 30 and in 20 give 100+50=150, then
							// 120, then 140.
							account.SetBalance(reader.GetDecimal(1) + account.OpeningBalance);
						}
					}

					// modify balances based on cash flow
					command.CommandText = "SELECT AccountOut,SUM(Amount) FROM " + 
						"CashFlow WHERE [Date]<=? GROUP BY AccountOut HAVING AccountOut IS NOT NULL";
					// Cash flowing out of an account lowers its balance; the next query adds cash
					// flowing in.
					using (OleDbDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							Account account = GetAccount(reader.GetGuid(0));
							account.SetBalance(account.Balance - reader.GetDecimal(1));
						}
					}

					command.CommandText = "SELECT AccountIn,SUM(Amount) FROM " + 
						"CashFlow WHERE [Date]<=? " + 
						"GROUP BY AccountIn HAVING AccountIn IS NOT NULL";
					using (OleDbDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							Account account = GetAccount(reader.GetGuid(0));
							account.SetBalance(account.Balance + reader.GetDecimal(1));
						}
					}
				}
			}
		}

		/// <summary>
		/// Called by the server-side DataPortal to update the business objects.
		/// </summary>
		protected override void DataPortal_Update()
		{
			using (OleDbConnection cn = new OleDbConnection(
				ConnectionString.GetConnectionString(m_Filename)))
			{
				cn.Open();
				// All account writes share one transaction. Any failure rolls back every change
				// and rethrows.
				OleDbTransaction tr = cn.BeginTransaction();
				try
				{
					// Deletions are written before inserts and updates.
					foreach (Account account in deletedList)
					{
						account.Update(tr);
					}
					this.deletedList.Clear();

					foreach (Account account in List)
					{
						account.Update(tr);
					}

					tr.Commit();
				}
				catch
				{
					tr.Rollback();
					throw;
				}
			}
		}
		#endregion
	}
}
