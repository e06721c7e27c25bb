using System;
using System.Data;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// Models an account in the ledger.
	/// </summary>
	[Serializable()]
	public class Account : CSLA.BusinessBase
	{
		#region Criteria
		/// <summary>
		/// Used as the criteria for creating/fetching an object.
		/// </summary>
		[Serializable()]
		private class Criteria
		{			
			public Criteria()
			{
			}
		}
		#endregion

		/// <summary>
		/// A new account gets a fresh Id here; Fetch replaces it with the stored one.
		/// </summary>
		private Guid m_Id = Guid.NewGuid();
		private string m_Name = string.Empty;
		private bool m_Debit = true;
		private DateTime m_OpeningDate = DateTime.Now;
		private decimal m_OpeningBalance = 0;
		private bool m_Closed = false;
		/// <summary>
		/// The balance is never stored. AccountList derives it from the opening balance,
		/// transactions and cash flow, and it stays zero until then.
		/// </summary>
		private decimal m_Balance = 0;
		private decimal _TargetBalance = 0;

		/// <summary>
		/// MarkAsChild makes this a CSLA child object. It is saved only through Update, which
		/// AccountList calls inside the list's transaction, never on its own.
		/// </summary>
		private Account() 
		{
			//require use of factory method
			MarkAsChild();
		}

		#region Methods
		/// <summary>
		/// Checks the plan file for data tied to this account's Id. The file name must be the plan
		/// this account was loaded from.
		/// </summary>
		public bool CanBeDeleted(string filename)
		{
			AccountDeleteTest test = AccountDeleteTest.GetAccountDeleteTest(filename, m_Id);
			return (test.CanDelete);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the Id for the account.
		/// Id property is the unique account identifier.
		/// </summary>
		public Guid Id
		{
			get { return m_Id; }
		}

		/// <summary>
		/// Gets or sets the account name.
		/// </summary>
		public string Name 
		{
			get
			{
				return m_Name;
			}
			set
			{
				if (value == string.Empty)
				{
					value = string.Empty;
				}

				if (value != m_Name)
				{
					m_Name = value;
					MarkDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether account is a debit
		/// account.
		/// </summary>
		public bool Debit
		{
			get
			{
				return m_Debit;
			}
			set
			{
				if (value != m_Debit)
				{
					m_Debit = value;
					MarkDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating the start date for the account.
		/// </summary>
		public DateTime OpeningDate 
		{
			get
			{
				return m_OpeningDate;
			}
			set
			{
				if (value != m_OpeningDate)
				{
					// Only the date part is kept, as in Fetch.
					m_OpeningDate = value.Date;
					MarkDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets the opening balance.  Changing the opening balance
		/// will also adjust the account balance by the amount difference.
		/// </summary>
		public decimal OpeningBalance
		{
			get
			{
				return m_OpeningBalance;
			}
			set
			{
				if (value != m_OpeningBalance)
				{
					// Shifts the balance by the same difference, so no reload is needed. Example:
					// opening 100 and balance 150; setting opening to 120 gives a change of 20 and
					// a balance of 170.
					decimal change = value - m_OpeningBalance;
					m_OpeningBalance = value;
					m_Balance += change;

					MarkDirty();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating that the account is closed.
		/// </summary>
		public bool Closed
		{
			get
			{
				return m_Closed;
			}
			set
			{
				if (value != m_Closed)
				{
					m_Closed = value;
					MarkDirty();
				}
			}
		}

		/// <summary>
		/// Gets the current account balance.
		/// </summary>
		public decimal Balance
		{
			get
			{
				return m_Balance;
			}
		}
		#endregion

		/// <summary>
		/// Does not mark the account dirty, because Balance is never written to the database.
		/// </summary>
		internal void SetBalance(decimal balance)
		{
			m_Balance = balance;
		}

		/// <summary>
		/// Gets or sets the target balance for the account.
		/// </summary>
		public decimal TargetBalance
		{
			get
			{
				return _TargetBalance;
			}
			set
			{
				if (value != _TargetBalance)
				{
					_TargetBalance = value;
					MarkDirty();
				}
			}
		}

		#region System.Object Overrides
		/// <summary>
		/// Converts the object into a string representation.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			return "Account/" + m_Id.ToString();
		}

		/// <summary>
		/// Compares two Account objects based on the Id
		/// </summary>
		public bool Equals(Account obj)
		{
			// Compares Ids only, so two loaded copies of one account are equal.
			return m_Id.Equals(obj.m_Id);
		}
		/// <summary>
		/// Returns a hashcode for this object
		/// </summary>
		/// <returns>A hashcode for this object.</returns>
		public override int GetHashCode()
		{
			// return the hashcode of the Id property
			return m_Id.GetHashCode();
		}
		#endregion

		#region Factory Methods
		/// <summary>
		/// Factory method. Gets a new account for use.
		/// </summary>
		internal static Account NewAccount()
		{
			return new Account();
		}

		/// <summary>
		/// Factory method. Loads an <see cref="Account" /> object from the database.
		/// </summary>
		/// <param name="dr">The SafeDataReader to use.</param>
		internal static Account GetAccount(IDataReader dr)
		{
			Account result = new Account();
			result.Fetch(dr);
			return result;
		}

		/// <summary>
		/// Loads an <see cref="Account" /> object from the database.
		/// </summary>
		/// <param name="dr">The SafeDataReader to use.</param>
		private void Fetch(IDataReader dr)
		{
			// Column order must match the SELECT in AccountList.DataPortal_Fetch: Id, Name, Debit,
			// OpeningDate, OpeningBalance, Closed, TargetBalance.
			m_Id = dr.GetGuid(0);
			m_Name = dr.GetString(1).Trim();
			m_Debit = dr.GetBoolean(2);
			m_OpeningDate = dr.GetDateTime(3).Date;
			m_OpeningBalance = dr.GetDecimal(4);
			m_Closed = dr.GetBoolean(5);
			_TargetBalance = dr.GetDecimal(6);
			// Balance starts at zero; AccountList sets it after loading every account.
			m_Balance = 0;
			MarkOld();
		}
		#endregion

		#region Data Access
		internal void Update(OleDbTransaction transaction)
		{
			using (OleDbCommand command = transaction.Connection.CreateCommand())
			{
				command.Transaction = transaction;
				if (IsDeleted)
				{
					// A deleted account that was never saved has no row, so only its flags change.
					if (!IsNew)
					{
						// delete an existing account
						command.CommandText = "DELETE FROM [Accounts] " + 
							"WHERE [Id]=?";
						command.Parameters.Add("@Id", OleDbType.Guid).Value = m_Id;
						command.ExecuteNonQuery();
					}
					// if we're new then don't do anything 
					// mark the object as being new
					MarkNew();
				}
				else
				{
					if (IsNew)
					{
						// insert new account
						command.CommandText = "INSERT INTO [Accounts]" + 
							"([Id],[Name],[Debit],[OpeningDate],[OpeningBalance],[Closed],[TargetBalance]) " + 
							"VALUES(?,?,?,?,?,?,?)";
						// OleDb binds ? markers by position and ignores the names. Each Add must
						// therefore follow the column list in the SQL.
						command.Parameters.Add("@Id", OleDbType.Guid).Value = m_Id;
						// Length 30 matches the VARCHAR(30) Name column in Accounts.
						command.Parameters.Add("@Name", OleDbType.VarWChar, 30).Value = m_Name;
						command.Parameters.Add("@Debit", OleDbType.Boolean).Value = m_Debit;
						command.Parameters.Add("@OpeningDate", OleDbType.Date).Value = m_OpeningDate;
						command.Parameters.Add("@OpeningBalance", OleDbType.Decimal).Value = m_OpeningBalance;
						command.Parameters.Add("@Closed", OleDbType.Boolean).Value = m_Closed;
						command.Parameters.Add("@TargetBalance", OleDbType.Decimal).Value = _TargetBalance;
					}
					else
					{
						// update existing account
						command.CommandText = "UPDATE [Accounts] SET " + 
							"[Name]=?,[Debit]=?,[OpeningDate]=?,[OpeningBalance]=?,[Closed]=?,[TargetBalance]=? " + 
							"WHERE [Id]=?";
						command.Parameters.Add("@Name", OleDbType.VarWChar, 30).Value = m_Name;
						command.Parameters.Add("@Debit", OleDbType.Boolean).Value = m_Debit;
						command.Parameters.Add("@OpeningDate", OleDbType.Date).Value = m_OpeningDate;
						command.Parameters.Add("@OpeningBalance", OleDbType.Decimal).Value = m_OpeningBalance;
						command.Parameters.Add("@Closed", OleDbType.Boolean).Value = m_Closed;
						command.Parameters.Add("@TargetBalance", OleDbType.Decimal).Value = _TargetBalance;
						// Id goes last to match the ? in the WHERE clause.
						command.Parameters.Add("@Id", OleDbType.Guid).Value = m_Id;
					}
					command.ExecuteNonQuery();

					// mark ourselves as not being new since the data is now in 
					// the database
					MarkOld();
				}
			}
		}
		#endregion
	}
}
