/*
 * Represents a financial plan stored as one OLE DB database file and identified only by its path.
 * The public static factory methods pass a Criteria object to the CSLA DataPortal. The DataPortal
 * then calls DataPortal_Create, DataPortal_Fetch or DataPortal_Delete on an instance built through
 * the private constructor. Create copies an embedded template file to the requested path. Fetch
 * reads the file's schema version, runs the ConvertFromXToY steps in order up to version 10, then
 * resets schedules that have a non-positive frequency, all in one transaction that is committed or
 * rolled back as a whole. Equality, hashing and ToString all use the filename.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.ComponentModel;
using System.IO;
using System.Collections.Specialized;
using System.Collections;
using CSLA;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// Serializable so CSLA can move the object across the data portal. The only state held is the
	/// filename. Opening a plan upgrades the file in place, and no table rows are kept in this
	/// object.
	/// </summary>
	[Serializable()]
	public class FinancialPlan : CSLA.BusinessBase
	{
		/// <summary>
		/// Private, so instances come only from the factory methods. The data portal builds the
		/// object and then one of the DataPortal_ methods sets _filename.
		/// </summary>
		private FinancialPlan()
		{
			/* require use of factory methods */
		}

		#region Instance attributes
		/// <summary>
		/// Path of the plan file. It stays empty until DataPortal_Create or DataPortal_Fetch sets
		/// it, and it is the key for Equals and GetHashCode.
		/// </summary>
		private string _filename = string.Empty;


		/// <summary>
		/// Read-only. Only the data portal methods assign the backing field.
		/// </summary>
		public string Filename
		{
			get
			{
				return _filename;
			}
		}
		#endregion
		
		#region Overrides
		/// <summary>
		/// Shows the file path, so an instance that has not been created or fetched renders as an
		/// empty string.
		/// </summary>
		public override string ToString()
		{
			return _filename;
		}

		/// <summary>
		/// Two plans are equal when their paths match as strings, using ordinal comparison. The
		/// same file reached through a relative path or different casing therefore counts as a
		/// different plan.
		/// </summary>
		public bool Equals(FinancialPlan obj)
		{
			return obj.Filename == this._filename;
		}

		/// <summary>
		/// Hides object.Equals(object, object). It returns true only when both arguments are
		/// FinancialPlan instances with the same filename, so two nulls give false here where the
		/// base method would give true.
		/// </summary>
		public static new bool Equals(object objA, object objB)
		{
			return (objA is FinancialPlan) && (objB is FinancialPlan) && (((FinancialPlan)objA).Equals((FinancialPlan)objB));
		}
		
		/// <summary>
		/// Any argument that is not a FinancialPlan, including null, yields false before the typed
		/// overload is reached.
		/// </summary>
		public override bool Equals(object obj)
		{
			return (obj is FinancialPlan) && this.Equals((FinancialPlan)obj);
		}

		/// <summary>
		/// Hashes the same string that Equals compares, so equal plans get the same hash code.
		/// </summary>
		public override int GetHashCode()
		{
			return _filename.GetHashCode();
		}
		#endregion

		#region Factory methods

		/// <summary>
		/// Creates a new plan file from the blank template. The argument is the file path and
		/// travels as Criteria.Filename.
		/// </summary>
		public static FinancialPlan CreateFinancialPlan(string name)
		{
			return (FinancialPlan)DataPortal.Create(new Criteria(name));
		}

		/// <summary>
		/// Works like CreateFinancialPlan, but the Sample flag makes DataPortal_Create copy the
		/// sample template instead of the blank one.
		/// </summary>
		public static FinancialPlan CreateSampleFinancialPlan(string name)
		{
			return (FinancialPlan)DataPortal.Create(new Criteria(name, true));
		}

		/// <summary>
		/// Opens an existing file. DataPortal_Fetch throws FileNotFoundException when the file is
		/// absent, and it upgrades the schema before the object is returned.
		/// </summary>
		public static FinancialPlan GetFinancialPlan(string filename)
		{
			return (FinancialPlan)DataPortal.Fetch(new Criteria(filename));
		}

		/// <summary>
		/// Returns a new, empty collection without looking at any files.
		/// </summary>
		public static StringCollection GetFinancialPlanNames()
		{
			return new StringCollection();
		}

		/// <summary>
		/// Removes the file through DataPortal_Delete without opening it or checking its version.
		/// </summary>
		public static void DeleteFinancialPlan(string filename)
		{
			DataPortal.Delete(new Criteria(filename));
		}

		#endregion

		#region Data Manipulation methods
		/// <summary>
		/// Reads the schema version of the open plan inside the caller's transaction.
		/// ConvertFinancialPlan uses the result to pick its first conversion step.
		/// </summary>
		private int GetVersion(OleDbTransaction transaction)
		{
			// Get ready
			string commandString = "SELECT VersionNumber FROM Version";
			OleDbCommand command = transaction.Connection.CreateCommand();
			// The command must be enlisted in the transaction, because OleDb refuses to run a
			// command on a connection that has a pending transaction unless that transaction is
			// assigned to it.
			command.Transaction = transaction;
			command.CommandText = commandString;

			// Try get version; a version 0 plan has no Version table
			int versionNumber;
			// Any OleDbException from this query is treated as version 0, such as the one raised
			// when the Version table is missing. The file then goes through every step from
			// ConvertFrom0To1 on.
			try
			{
				versionNumber = (int)command.ExecuteScalar();
			}
			catch (OleDbException)
			{
				versionNumber = 0;
			}
			// A file whose Version row says 3 but whose Schedules table already has a Rate column
			// is treated as version 4. Rate is one of the columns ConvertFrom3To4 adds, so this
			// stops that step from running against a table that already has it. Example: a stored
			// 3 with Rate present returns 4, and conversion starts at ConvertFrom4To5.
			if (versionNumber == 3)
			{
				// The restriction array is catalog, schema, table, so the rows returned describe
				// only the columns of Schedules.
				DataTable columns = command.Connection.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] { null, null, "Schedules" });
				foreach (DataRow columnRow in columns.Rows)
				{
					if (columnRow["COLUMN_NAME"].ToString() == "Rate")
						versionNumber = 4;
				}
			}

			// Return
			return versionNumber;
		}

		/// <summary>
		/// Brings the file up to version 10 one step at a time. The checks are separate ifs rather
		/// than else-ifs, and each one sets currentVersion to the next number. Starting at any
		/// version from 0 to 9 therefore falls through every later step. Example: version 7 runs
		/// 7To8, 8To9 and 9To10. Version 10, or any number outside 0 to 9, runs nothing. Every step
		/// uses the caller's transaction and writes its own new number to the Version table.
		/// </summary>
		private void ConvertFinancialPlan(OleDbTransaction transaction)
		{
			// Get version
			int currentVersion = GetVersion(transaction);

			if (currentVersion == 0)
			{
				this.ConvertFrom0To1(transaction);
				currentVersion = 1;
			}
			if (currentVersion == 1)
			{
				this.ConvertFrom1To2(transaction);
				currentVersion = 2;
			}
			if (currentVersion == 2)
			{
				this.ConvertFrom2To3(transaction);
				currentVersion = 3;
			}
			if (currentVersion == 3)
			{
				this.ConvertFrom3To4(transaction);
				currentVersion = 4;
			}
			if (currentVersion == 4)
			{
				this.ConvertFrom4To5(transaction);
				currentVersion = 5;
			}
			if (currentVersion == 5)
			{
				this.ConvertFrom5To6(transaction);
				currentVersion = 6;
			}
			if (currentVersion == 6)
			{
				this.ConvertFrom6To7(transaction);
				currentVersion = 7;
			}
			if (currentVersion == 7)
			{
				this.ConvertFrom7To8(transaction);
				currentVersion = 8;
			}
			if (currentVersion == 8)
			{
				this.ConvertFrom8To9(transaction);
				currentVersion = 9;
			}
			if (currentVersion == 9)
			{
				this.ConvertFrom9To10(transaction);
				currentVersion = 10;
			}
		}

		/// <summary>
		/// Version 0 to 1 does four things. It adds opening details, closing details and an open
		/// flag to Accounts and fills them with defaults. It retypes amount columns to CURRENCY. It
		/// creates the Version table that GetVersion reads from then on.
		/// </summary>
		private void ConvertFrom0To1(OleDbTransaction transaction)
		{
			// Get ready
			string commandString = "ALTER TABLE Accounts ADD COLUMN OpeningDate DATETIME NULL";
			// One command object is reused for every statement. Only CommandText changes, and the
			// transaction assignment carries over between statements.
			OleDbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;
			command.CommandText = commandString;

			// Execute
			command.ExecuteNonQuery();

			// Get ready
			commandString = "ALTER TABLE Accounts ADD COLUMN OpeningBalance CURRENCY NULL";
			command.CommandText = commandString;

			// Execute
			command.ExecuteNonQuery();

			// Get ready
			commandString = "ALTER TABLE Accounts ADD COLUMN ClosingDate DATETIME NULL";
			command.CommandText = commandString;

			// Execute
			command.ExecuteNonQuery();

			// Get ready
			commandString = "ALTER TABLE Accounts ADD COLUMN [Open] YesNo NULL";
			command.CommandText = commandString;

			// Execute
			command.ExecuteNonQuery();

			// Update defaults
			commandString = "UPDATE Accounts SET OpeningDate=Date()";
			// The new columns are added as NULL and then filled by separate UPDATE statements.
			// Every existing account ends up with the current date in both date columns, a zero
			// opening balance and [Open] set to 1.
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "UPDATE Accounts SET OpeningBalance=0";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "UPDATE Accounts SET ClosingDate=Date()";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "UPDATE Accounts SET [Open]=1";
			command.CommandText = commandString;
			command.ExecuteNonQuery();

			// Get ready
			commandString = "ALTER TABLE AccountTransactions ALTER COLUMN Amount CURRENCY";
			// Amount in three tables and FixedValue in ScheduleEntries are retyped to CURRENCY in
			// place, so their existing rows are kept.
			command.CommandText = commandString;

			// Execute
			command.ExecuteNonQuery();

			// Get ready 
			commandString = "ALTER TABLE BudgetItemTargets ALTER COLUMN Amount CURRENCY";
			command.CommandText = commandString;

			// Execute
			command.ExecuteNonQuery();

			// Get ready
			commandString = "ALTER TABLE BudgetItemTransactions ALTER COLUMN Amount CURRENCY";
			command.CommandText = commandString;

			// Execute
			command.ExecuteNonQuery();

			// Get ready
			commandString = "ALTER TABLE Goals ALTER COLUMN Amount CURRENCY";
			command.CommandText = commandString;

			// Execute
			command.ExecuteNonQuery();

			// Get ready
			commandString = "ALTER TABLE ScheduleEntries ALTER COLUMN FixedValue CURRENCY";
			command.CommandText = commandString;

			// Execute
			command.ExecuteNonQuery();

			// Version stuff
			commandString = "CREATE TABLE Version(VersionNumber int NULL)";
			// The single row inserted here is the one every later step changes. Those steps only
			// UPDATE it and never insert another.
			command.CommandText = commandString;
			command.ExecuteNonQuery();

			// Insert version number
			commandString = "INSERT INTO Version VALUES(1)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Version 1 to 2 adds DebitCredit to BudgetItemTargets, sets it to 0 on every existing
		/// row, and then bumps the version.
		/// </summary>
		private void ConvertFrom1To2(OleDbTransaction transaction)
		{
			// Get ready
			string commandString = "ALTER TABLE BudgetItemTargets ADD COLUMN DebitCredit int NULL";
			OleDbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;
			command.CommandText = commandString;

			// Execute
			command.ExecuteNonQuery();

			// Update 
			commandString = "UPDATE BudgetItemTargets SET DebitCredit=0";
			command.CommandText = commandString;
			command.ExecuteNonQuery();

			// Version stuff
			commandString = "UPDATE Version SET VersionNumber=2";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Version 2 to 3 rebuilds the whole schema. Old integer keys become GUIDs.
		/// BudgetCategories and BudgetItems become Categories and Items, ScheduleEntries becomes
		/// Schedules, and BudgetItemTransactions becomes CashFlow. A CashFlowAccountTransactions
		/// link table is created empty. Old rows are read into a DataSet first because every old
		/// table is dropped before the new ones exist. Until the inserts at the end, the DataSet is
		/// the only copy of that data.
		/// </summary>
		private void ConvertFrom2To3(OleDbTransaction transaction)
		{
			// Get ready
			OleDbCommand command = null;

			// Load old stuff to datasets
			DataSet dataSet = new DataSet();
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
			// The adapter's select command is enlisted in the transaction like every other command
			// here. Each Fill adds a DataTable named after its source table.
			dataAdapter.SelectCommand = transaction.Connection.CreateCommand();
			dataAdapter.SelectCommand.Transaction = transaction;

			// Do each table
			dataAdapter.SelectCommand.CommandText = "SELECT * FROM Accounts";
			dataAdapter.Fill(dataSet, "Accounts");
			dataAdapter.SelectCommand.CommandText = "SELECT * FROM AccountTransactions";
			dataAdapter.Fill(dataSet, "AccountTransactions");
			dataAdapter.SelectCommand.CommandText = "SELECT * FROM BudgetCategories";
			dataAdapter.Fill(dataSet, "BudgetCategories");
			dataAdapter.SelectCommand.CommandText = "SELECT * FROM BudgetItems";
			dataAdapter.Fill(dataSet, "BudgetItems");
			dataAdapter.SelectCommand.CommandText = "SELECT * FROM ScheduleEntries";
			dataAdapter.Fill(dataSet, "ScheduleEntries");
			dataAdapter.SelectCommand.CommandText = "SELECT * FROM BudgetItemTransactions";
			dataAdapter.Fill(dataSet, "BudgetItemTransactions");

			// Drop all the existing tables
			command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;

			// SavingsGoalTransactions, Goals, BudgetItemTargets and FinancialPlan are dropped
			// without being read. Their rows are not carried into version 3.
			command.CommandText = "DROP TABLE [SavingsGoalTransactions]";
			command.ExecuteNonQuery();
			command.CommandText = "DROP TABLE [Goals]";
			command.ExecuteNonQuery();
			command.CommandText = "DROP TABLE [AccountTransactions]";
			command.ExecuteNonQuery();
			command.CommandText = "DROP TABLE [BudgetItemTargets]";
			command.ExecuteNonQuery();
			command.CommandText = "DROP TABLE [Accounts]";
			command.ExecuteNonQuery();
			command.CommandText = "DROP TABLE [ScheduleEntries]";
			command.ExecuteNonQuery();
			command.CommandText = "DROP TABLE [BudgetItemTransactions]";
			command.ExecuteNonQuery();
			command.CommandText = "DROP TABLE [BudgetItems]";
			command.ExecuteNonQuery();
			command.CommandText = "DROP TABLE [BudgetCategories]";
			command.ExecuteNonQuery();
			command.CommandText = "DROP TABLE [FinancialPlan]";
			command.ExecuteNonQuery();

			// Create tables in the new format
			command.CommandText = "CREATE TABLE [Accounts]([Id] GUID NOT NULL CONSTRAINT PrimaryKey PRIMARY KEY," +
				"[Name] VARCHAR(30) NOT NULL,[Debit] BIT NOT NULL, [OpeningDate] DATETIME NOT NULL, [OpeningBalance] CURRENCY NOT NULL, " +
				"[Closed] BIT NOT NULL)";
			command.ExecuteNonQuery();
			command.CommandText = "CREATE INDEX [Id] ON [Accounts]([Id])";
			command.ExecuteNonQuery();

			// Tables are created with referenced tables first: Accounts before
			// AccountTransactions, Categories before Items, and Items before Schedules and
			// CashFlow. Each REFERENCES clause needs its target table to exist already.
			command.CommandText = "CREATE TABLE [AccountTransactions]([Id] GUID NOT NULL CONSTRAINT PrimaryKey PRIMARY KEY, " +
				"[Account] GUID NOT NULL CONSTRAINT [AccountsAccountTransactions] REFERENCES [Accounts]([Id]), " +
				"[Date] DATETIME NOT NULL, [Amount] CURRENCY NOT NULL, [Description] VARCHAR(30) NOT NULL, " +
				"[AffectsBalance] BIT NOT NULL)";
			command.ExecuteNonQuery();
			command.CommandText = "CREATE INDEX [Id] ON [AccountTransactions]([Id])";
			command.ExecuteNonQuery();

			// Categories refers to itself through Parent, which allows NULL. A NULL Parent marks a
			// top-level category, which is why RecurseV3InsertCategory starts from DBNull.
			command.CommandText = "CREATE TABLE [Categories]([Id] GUID NOT NULL CONSTRAINT PrimaryKey PRIMARY KEY," +
				"[Name] VARCHAR (30) NOT NULL,[Parent] GUID CONSTRAINT [CategoriesCategories] REFERENCES [Categories]([Id]))";
			command.ExecuteNonQuery();
			command.CommandText = "CREATE INDEX [Id] ON [Categories]([Id])";
			command.ExecuteNonQuery();

			command.CommandText = "CREATE TABLE [Items]([Id] GUID NOT NULL CONSTRAINT PrimaryKey PRIMARY KEY,[Category] GUID NOT NULL CONSTRAINT [CategoriesItems] REFERENCES [Categories]([Id])," +
				"[Name] VARCHAR (30) NOT NULL,[AccountIn] GUID CONSTRAINT [AccountsItems] REFERENCES [Accounts]([Id]),[AccountOut] GUID CONSTRAINT [AccountsItems1] REFERENCES [Accounts]([Id]))";
			command.ExecuteNonQuery();
			command.CommandText = "CREATE INDEX [Id] ON [Items]([Id])";
			command.ExecuteNonQuery();

			command.CommandText = "CREATE TABLE [Schedules]([Id] GUID NOT NULL CONSTRAINT [PrimaryKey] PRIMARY KEY,[Item] GUID NOT NULL CONSTRAINT [ItemsSchedules] " +
				"REFERENCES [Items]([Id]),[StartsOn] DATETIME NOT NULL,[EndsOn] DATETIME,[HasFormula] BIT NOT NULL,[FixedAmount] CURRENCY NOT NULL,[FormulaAmount] VARCHAR(50), " +
				"[RecurrenceFrequency] INTEGER NOT NULL,[RecurrencePeriod] INTEGER NOT NULL)";
			command.ExecuteNonQuery();
			command.CommandText = "CREATE INDEX [Id] ON [Schedules]([Id])";
			command.ExecuteNonQuery();

			command.CommandText = "CREATE TABLE [CashFlow]([Id] GUID NOT NULL CONSTRAINT [PrimaryKey] PRIMARY KEY,[Item] GUID NOT NULL CONSTRAINT [ItemsCashFlow] " +
				"REFERENCES [Items]([Id]),[Date] DATETIME NOT NULL,[Amount] CURRENCY NOT NULL,[Description] VARCHAR (30) NOT NULL,[Complete] BIT NOT NULL)";
			command.ExecuteNonQuery();
			command.CommandText = "CREATE INDEX [Id] ON [CashFlow]([Id])";
			command.ExecuteNonQuery();

			command.CommandText = "CREATE TABLE [CashFlowAccountTransactions]([CashFlow] GUID NOT NULL CONSTRAINT [CashFlowCashFlowAccountTransactions] " +
				"REFERENCES [CashFlow]([Id]),[AccountTransaction] GUID NOT NULL CONSTRAINT [AccountTransactionsCashFlowAccountTransactions] " +
				"REFERENCES [AccountTransactions]([Id]))";
			command.ExecuteNonQuery();
			// The link table gets a composite primary key over both columns. A cash flow row can
			// therefore be tied to a given account transaction at most once.
			command.CommandText = "ALTER TABLE [CashFlowAccountTransactions] ADD CONSTRAINT [PrimaryKey] PRIMARY KEY ([CashFlow],[AccountTransaction])";
			command.ExecuteNonQuery();
				
			// Add columns to facilitate migration of rows
			dataSet.Tables["Accounts"].Columns.Add("New_Id", typeof(Guid));
			dataSet.Tables["AccountTransactions"].Columns.Add("New_Id", typeof(Guid));
			dataSet.Tables["AccountTransactions"].Columns.Add("New_Account", typeof(Guid));
			dataSet.Tables["BudgetCategories"].Columns.Add("New_Id", typeof(Guid));
			dataSet.Tables["BudgetCategories"].Columns.Add("New_Parent", typeof(Guid));
			dataSet.Tables["BudgetItems"].Columns.Add("New_Id", typeof(Guid));
			dataSet.Tables["BudgetItems"].Columns.Add("New_Category", typeof(Guid));
			dataSet.Tables["BudgetItemTransactions"].Columns.Add("New_Id", typeof(Guid));
			dataSet.Tables["BudgetItemTransactions"].Columns.Add("New_Item", typeof(Guid));
			dataSet.Tables["ScheduleEntries"].Columns.Add("New_Id", typeof(Guid));
			dataSet.Tables["ScheduleEntries"].Columns.Add("New_Item", typeof(Guid));

			// Generate GUIDs and create FK relationships for Categories and Items
			// Step 1: Hook up the data in the categories table
			foreach (DataRow dataRow in dataSet.Tables["BudgetCategories"].Rows)
			{
				// Generate a new id
				dataRow["New_Id"] = Guid.NewGuid();
				Guid parentId = (Guid)dataRow["New_Id"];

				// Hook up the hierarchical stuff
				foreach (DataRow otherRow in dataSet.Tables["BudgetCategories"].Rows)
				{
					// For each category, this loop gives the category's new GUID, as New_Parent,
					// to every category whose old Parent equals its Id. The loop after it does the
					// same for BudgetItems by Category. The loop also visits the row itself, so a
					// category whose Parent is its own Id first receives its own GUID, which is
					// then cleared below. Example: category 5 with Parent 5 becomes top-level, and
					// category 7 with Parent 5 gets category 5's GUID.
					if ((int)otherRow["Parent"] == (int)dataRow["Id"])
					{
						otherRow["New_Parent"] = dataRow["New_Id"];
					}
				}

				// Mark this one if it null
				if ((int)dataRow["Parent"] == (int)dataRow["Id"])
				{
					// Top-level categories are stored in the old data as their own parent. Setting
					// DBNull here makes them the starting rows for the recursive insert.
					dataRow["New_Parent"] = DBNull.Value;
				}
				
				// Hook up the child items
				foreach (DataRow otherRow in dataSet.Tables["BudgetItems"].Rows)
				{
					if ((int)otherRow["Category"] == (int)dataRow["Id"])
					{
						otherRow["New_Category"] = dataRow["New_Id"];
					}
				}
			}

			// Step 2: Fix up data in the items table
			foreach (DataRow dataRow in dataSet.Tables["BudgetItems"].Rows)
			{
				// Generate a new id
				dataRow["New_Id"] = Guid.NewGuid();
				Guid parentId = (Guid)dataRow["New_Id"];

				// Fix up schedules
				foreach (DataRow otherRow in dataSet.Tables["ScheduleEntries"].Rows)
				{
					// Schedules and transactions are linked to items through their old BudgetItem
					// column. The item's new GUID goes into their New_Item.
					if ((int)otherRow["BudgetItem"] == (int)dataRow["Id"])
					{
						otherRow["New_Item"] = dataRow["New_Id"];
					}
				}

				// Fix up transactions
				foreach (DataRow otherRow in dataSet.Tables["BudgetItemTransactions"].Rows)
				{
					if ((int)otherRow["BudgetItem"] == (int)dataRow["Id"])
					{
						otherRow["New_Item"] = dataRow["New_Id"];
					}
				}
			}

			// Step 3: Generate GUIDs and create FK relationships for Items and BIT
			foreach (DataRow dataRow in dataSet.Tables["BudgetItemTransactions"].Rows)
			{
				// Generate a new id
				dataRow["New_Id"] = Guid.NewGuid();
			}

			// Step 4: Generate GUIDs and create FK relationships for Items and Schedules
			foreach (DataRow dataRow in dataSet.Tables["ScheduleEntries"].Rows)
			{
				// Generate a new id
				dataRow["New_Id"] = Guid.NewGuid();
			}

			// Step 5: Generate GUIDs and create FK relationships for Accounts and Items
			foreach (DataRow dataRow in dataSet.Tables["Accounts"].Rows)
			{
				// Generate a new id
				dataRow["New_Id"] = Guid.NewGuid();
				// Each account's GUID is copied into New_Account of every AccountTransactions row
				// whose old Account matches. The transaction inserts below rely on this.
				Guid newId = (Guid)dataRow["New_Id"];

				// Fix up transactions
				foreach (DataRow otherRow in dataSet.Tables["AccountTransactions"].Rows)
				{
					if ((int)otherRow["Account"] == (int)dataRow["Id"])
					{
						otherRow["New_Account"] = dataRow["New_Id"];
					}
				}
			}

			// Step 6: Generate GUIDs for AT
			foreach (DataRow dataRow in dataSet.Tables["AccountTransactions"].Rows)
			{
				// Transactions get their own GUIDs last, because their New_Account was already
				// filled in step 5.
				dataRow["New_Id"] = Guid.NewGuid();
			}

			// Insert account data
			command.Parameters.Clear();
			// OLE DB binds the ? placeholders by position, not by the names passed to Add. The
			// order of the Add calls must match the column list, and the same holds for every
			// insert below.
			command.CommandText = "INSERT INTO [Accounts]([Id],[Name],[Debit],[OpeningDate],[OpeningBalance],[Closed]) VALUES(?,?,?,?,?,?)";
			command.Parameters.Add("@Id", OleDbType.Guid);
			command.Parameters.Add("@Name", OleDbType.VarWChar, 30);
			command.Parameters.Add("@Debit", OleDbType.Boolean);
			command.Parameters.Add("@OpeningDate", OleDbType.Date);
			command.Parameters.Add("@OpeningBalance", OleDbType.Currency);
			// @OpeningClosed fills the Closed column. Only its position matters, not its name.
			command.Parameters.Add("@OpeningClosed", OleDbType.Boolean);
			foreach (DataRow dataRow in dataSet.Tables["Accounts"].Rows)
			{
				command.Parameters[0].Value = dataRow["New_Id"];
				command.Parameters[1].Value = dataRow["Name"];
				// An old Type of 0 becomes Debit true, and any other value becomes false.
				if ((int)dataRow["Type"] == 0)
					command.Parameters[2].Value = true;
				else
					command.Parameters[2].Value = false;
				command.Parameters[3].Value = dataRow["OpeningDate"];
				command.Parameters[4].Value = dataRow["OpeningBalance"];
				// Closed is the negation of the old Open flag, so an open account is stored as not
				// closed.
				command.Parameters[5].Value = ! (bool)dataRow["Open"];
				command.ExecuteNonQuery();
			}

			// Insert transaction data
			command.Parameters.Clear();
			command.CommandText = "INSERT INTO [AccountTransactions]([Id],[Account],[Date],[Amount],[Description],[AffectsBalance]) VALUES(?,?,?,?,?,?)";
			command.Parameters.Add("@Id", OleDbType.Guid);
			command.Parameters.Add("@Account", OleDbType.Guid);
			command.Parameters.Add("@Date", OleDbType.Date);
			command.Parameters.Add("@Amount", OleDbType.Currency);
			command.Parameters.Add("@Description", OleDbType.VarWChar, 30);
			command.Parameters.Add("@AffectsBalance", OleDbType.Boolean);
			foreach (DataRow dataRow in dataSet.Tables["AccountTransactions"].Rows)
			{
				command.Parameters[0].Value = dataRow["New_Id"];
				command.Parameters[1].Value = dataRow["New_Account"];
				command.Parameters[2].Value = dataRow["Date"];
				command.Parameters[3].Value = dataRow["Amount"];
				command.Parameters[4].Value = dataRow["Description"];
				// Every migrated transaction is marked as affecting the balance.
				command.Parameters[5].Value = true;
				command.ExecuteNonQuery();
			}

			// Insert categories data
			command.Parameters.Clear();
			command.CommandText = "INSERT INTO [Categories]([Id],[Name],[Parent]) VALUES(?,?,?)";
			command.Parameters.Add("@Id", OleDbType.Guid);
			command.Parameters.Add("@Name", OleDbType.VarWChar, 30);
			command.Parameters.Add("@Parent", OleDbType.Guid);
			// Categories are inserted by recursion from the top level. Each parent row then exists
			// before any child that references it, as the CategoriesCategories constraint
			// requires.
			RecurseV3InsertCategory(DBNull.Value, dataSet.Tables["BudgetCategories"], command);

			// Insert items data
			command.Parameters.Clear();
			command.CommandText = "INSERT INTO [Items]([Id],[Category],[Name],[AccountIn],[AccountOut]) VALUES(?,?,?,?,?)";
			command.Parameters.Add("@Id", OleDbType.Guid);
			command.Parameters.Add("@Category", OleDbType.Guid);
			command.Parameters.Add("@Name", OleDbType.VarWChar, 30);
			command.Parameters.Add("@AccountIn", OleDbType.Guid);
			command.Parameters.Add("@AccountOut", OleDbType.Guid);
			// Items go in after categories because of the CategoriesItems reference. Both account
			// references start out null.
			foreach (DataRow dataRow in dataSet.Tables["BudgetItems"].Rows)
			{
				command.Parameters[0].Value = dataRow["New_Id"];
				command.Parameters[1].Value = dataRow["New_Category"];
				command.Parameters[2].Value = dataRow["Name"];
				command.Parameters[3].Value = DBNull.Value;
				command.Parameters[4].Value = DBNull.Value;
				command.ExecuteNonQuery();
			}

			// Insert schedules data
			command.Parameters.Clear();
			command.CommandText = "INSERT INTO [Schedules]([Id],[Item],[StartsOn],[EndsOn],[HasFormula],[FixedAmount],[FormulaAmount],[RecurrenceFrequency],[RecurrencePeriod]) VALUES(?,?,?,?,?,?,?,?,?)";
			command.Parameters.Add("@Id", OleDbType.Guid);
			command.Parameters.Add("@Item", OleDbType.Guid);
			command.Parameters.Add("@StartsOn", OleDbType.Date);
			command.Parameters.Add("@EndsOn", OleDbType.Date);
			command.Parameters.Add("@HasFormula", OleDbType.Boolean);
			command.Parameters.Add("@FixedAmount", OleDbType.Currency);
			command.Parameters.Add("@FormulaAmount", OleDbType.VarWChar, 50);
			command.Parameters.Add("@RecurrenceFrequency", OleDbType.Integer);
			command.Parameters.Add("@RecurrencePeriod", OleDbType.Integer);
			foreach (DataRow dataRow in dataSet.Tables["ScheduleEntries"].Rows)
			{
				command.Parameters[0].Value = dataRow["New_Id"];
				command.Parameters[1].Value = dataRow["New_Item"];
				command.Parameters[2].Value = dataRow["StartsOnDateValue"];
				// An EndsOnType of 0 stores no end date, and any other value copies
				// EndsOnDateValue.
				if ((int)dataRow["EndsOnType"] == 0)
					command.Parameters[3].Value = DBNull.Value;
				else
				command.Parameters[3].Value = dataRow["EndsOnDateValue"];
				// HasFormula is true only when the old AmountType is 1.
				command.Parameters[4].Value = (int)dataRow["AmountType"] == 1;
				command.Parameters[5].Value = dataRow["FixedValue"];
				command.Parameters[6].Value = dataRow["FormulaValue"];
				command.Parameters[7].Value = dataRow["RecurrenceFrequency"];
				command.Parameters[8].Value = dataRow["RecurrencePeriod"];
				command.ExecuteNonQuery();
			}

			// Insert into cash flow
			command.Parameters.Clear();
			command.CommandText = "INSERT INTO [CashFlow]([Id],[Item],[Date],[Amount],[Description],[Complete]) VALUES(?,?,?,?,?,?)";
			command.Parameters.Add("@Id", OleDbType.Guid);
			command.Parameters.Add("@Item", OleDbType.Guid);
			command.Parameters.Add("@Date", OleDbType.Date);
			command.Parameters.Add("@Amount", OleDbType.Currency);
			command.Parameters.Add("@Description", OleDbType.VarWChar, 30);
			command.Parameters.Add("@Complete", OleDbType.Boolean);
			// CashFlow rows come from BudgetItemTransactions and keep their date, amount,
			// description and Complete flag. They are linked to their item by New_Item.
			foreach (DataRow dataRow in dataSet.Tables["BudgetItemTransactions"].Rows)
			{
				command.Parameters[0].Value = dataRow["New_Id"];
				command.Parameters[1].Value = dataRow["New_Item"];
				command.Parameters[2].Value = dataRow["Date"];
				command.Parameters[3].Value = dataRow["Amount"];
				command.Parameters[4].Value = dataRow["Description"];
				command.Parameters[5].Value = dataRow["Complete"];
				command.ExecuteNonQuery();
			}

			// Version stuff
			command.Parameters.Clear();
			// The parameters were cleared first because this statement has no placeholders.
			command.CommandText = "UPDATE [Version] SET [VersionNumber]=3";
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Inserts every category whose New_Parent equals parent, and after each insert recurses
		/// with that row's New_Id. The tree is written depth first, with parents ahead of children.
		/// object.Equals handles the top level because DBNull.Value equals itself, and boxed GUIDs
		/// compare by value. Each call scans the whole table. Rows that cannot be reached from a
		/// top-level row are never inserted, such as two categories naming each other as parent.
		/// The command must already hold the three positional parameters set up by the caller.
		/// </summary>
		private void RecurseV3InsertCategory(object parent, DataTable categoriesTable, OleDbCommand command)
		{
			// Insert the parent row
			foreach (DataRow dataRow in categoriesTable.Rows)
			{
				if (object.Equals(dataRow["New_Parent"], parent))
				{
					// Add this row
					command.Parameters[0].Value = dataRow["New_Id"];
					command.Parameters[1].Value = dataRow["Name"];
					command.Parameters[2].Value = dataRow["New_Parent"];
					command.ExecuteNonQuery();

					// Recurse
					RecurseV3InsertCategory(dataRow["New_Id"], categoriesTable, command);
				}
			}
		}

		/// <summary>
		/// Version 3 to 4 adds HasInterestRate and Rate to Schedules. ConvertFrom4To5 drops both
		/// again. Rate is the column GetVersion checks for.
		/// </summary>
		private void ConvertFrom3To4(OleDbTransaction transaction)
		{
			// Get ready
			string commandString = null;
			OleDbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;

			// Do each table
			commandString = "ALTER TABLE [Schedules] ADD COLUMN [HasInterestRate] YesNo NOT NULL";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE [Schedules] ADD COLUMN [Rate] Currency NOT NULL";
			command.CommandText = commandString;
			command.ExecuteNonQuery();

			// Version number update
			commandString = "UPDATE [Version] SET [VersionNumber]=4";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Version 4 to 5 gives Schedules an Account reference that allows NULL, plus AmountType,
		/// Amount and EndsOnAccountTarget. Existing rows get AmountType 0, and Amount is copied
		/// from FixedAmount. That copy has to run before FixedAmount is dropped further down.
		/// Accounts gains TargetBalance, set to 0.
		/// </summary>
		private void ConvertFrom4To5(OleDbTransaction transaction)
		{
			// Get ready
			string commandString = null;
			OleDbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;

			// Modify schedules table
			commandString = "ALTER TABLE [Schedules] ADD COLUMN [Account] GUID";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE [Schedules] ADD COLUMN [AmountType] INT NOT NULL";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE [Schedules] ADD COLUMN [Amount] CURRENCY NOT NULL";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE [Schedules] ADD COLUMN [EndsOnAccountTarget] BIT NOT NULL";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			// The new Account column is tied to Accounts(Id). It allows NULL, so schedules without
			// an account stay valid.
			commandString = "ALTER TABLE [Schedules] ADD CONSTRAINT [SchedulesAccounts] FOREIGN KEY  ([Account]) REFERENCES [Accounts]([Id])";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "UPDATE [Schedules] SET [AmountType]=0";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "UPDATE [Schedules] SET [Amount]=[FixedAmount]";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE [Schedules] DROP COLUMN [HasFormula]";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE [Schedules] DROP COLUMN [FixedAmount]";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE [Schedules] DROP COLUMN [FormulaAmount]";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE [Schedules] DROP COLUMN [HasInterestRate]";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE [Schedules] DROP COLUMN [Rate]";
			command.CommandText = commandString;
			command.ExecuteNonQuery();

			// Modify accounts table
			commandString = "ALTER TABLE [Accounts] ADD COLUMN [TargetBalance] CURRENCY NOT NULL";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "UPDATE [Accounts] SET [TargetBalance]=0";
			command.CommandText = commandString;
			command.ExecuteNonQuery();

			// Version number update
			commandString = "UPDATE [Version] SET [VersionNumber]=5";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Version 5 to 6 replaces EndsOnAccountTarget with EndCondition and sets it to 0 on every
		/// schedule.
		/// </summary>
		private void ConvertFrom5To6(OleDbTransaction transaction)
		{
			// Get ready
			string commandString = null;
			OleDbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;

			// Modify schedules table
			commandString = "ALTER TABLE [Schedules] DROP COLUMN [EndsOnAccountTarget]";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE [Schedules] ADD COLUMN [EndCondition] INT NOT NULL";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "UPDATE [Schedules] SET [EndCondition]=0";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
		
			// Version number update
			commandString = "UPDATE [Version] SET [VersionNumber]=6";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Version 6 to 7 makes several changes. CashFlow gets its own AccountOut and AccountIn,
		/// both null, and the link table is dropped. Accounts gains Type. Signs are flipped for
		/// non-debit accounts. Categories are folded into Items, so one self-referencing Items
		/// table holds the whole hierarchy.
		/// </summary>
		private void ConvertFrom6To7(OleDbTransaction transaction)
		{
			// Get ready
			string commandString = null;
			OleDbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;

			// Modify cash flow table
			commandString = "ALTER TABLE [CashFlow] ADD [AccountOut] GUID";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE [CashFlow] ADD [AccountIn] GUID";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "UPDATE [CashFlow] SET [AccountOut]=NULL,[AccountIn]=NULL";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			command.CommandText = "DROP TABLE [CashFlowAccountTransactions]";
			command.ExecuteNonQuery();

			// Modify accounts table
			commandString = "ALTER TABLE Accounts ADD COLUMN [Type] INTEGER";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "UPDATE Accounts SET Type=0";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			// For accounts whose Debit is false, the balances are negated here. The joined UPDATE
			// that follows negates every transaction amount on those accounts. Example: a credit
			// account with OpeningBalance 200 and a transaction of 50 ends with -200 and -50.
			// Debit accounts are untouched.
			commandString = "UPDATE Accounts SET OpeningBalance=-OpeningBalance,TargetBalance=-TargetBalance WHERE NOT Debit";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "UPDATE Accounts,AccountTransactions SET Amount=-Amount WHERE Accounts.Id=AccountTransactions.Account AND NOT Accounts.Debit";
			command.CommandText = commandString;
			command.ExecuteNonQuery();

			// Modify categories and items tables
			command.CommandText = "ALTER TABLE Items DROP CONSTRAINT CategoriesItems";
			command.ExecuteNonQuery();
			command.CommandText = "ALTER TABLE Items ALTER COLUMN Category GUID NULL";
			command.ExecuteNonQuery();
			// The category select reuses command, which already carries the transaction.
			// EnforceConstraints is off, so the DataSet applies no constraints of its own while
			// filling.
			command.CommandText = "SELECT Id,Name,Parent FROM Categories";
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
			dataAdapter.SelectCommand = command;
			DataSet dataSet = new DataSet();
			dataSet.EnforceConstraints = false;
			dataAdapter.Fill(dataSet, "Categories");
			// A separate command keeps the insert's parameters apart from command, which is reused
			// for DDL afterwards.
			OleDbCommand subCommand = command.Connection.CreateCommand();
			subCommand.Transaction = transaction;
			subCommand.CommandText = "INSERT INTO [Items]([Id],[Category],[Name],[AccountIn],[AccountOut]) VALUES(?,?,?,?,?)";
			subCommand.Parameters.Add("@Id", OleDbType.Guid);
			subCommand.Parameters.Add("@Parent", OleDbType.Guid);
			subCommand.Parameters.Add("@Name", OleDbType.VarWChar, 30);
			subCommand.Parameters.Add("@AccountIn", OleDbType.Guid);
			subCommand.Parameters.Add("@AccountOut", OleDbType.Guid);
			// Each category becomes an Items row with the same Id and Name. The Category column
			// temporarily holds the parent's id, or the category's own id at the top level,
			// because the Parent column is added only after these inserts. Example: top-level C
			// gets Category C, and child D under C also gets Category C.
			foreach (DataRow categoryRow in dataSet.Tables["Categories"].Rows)
			{
				subCommand.Parameters[0].Value = categoryRow[0];
				if (categoryRow[2] == DBNull.Value)
				{
					subCommand.Parameters[1].Value = categoryRow[0];
				}
				else
				{
					subCommand.Parameters[1].Value = categoryRow[2];
				}
				subCommand.Parameters[2].Value = categoryRow[1];
				subCommand.Parameters[3].Value = DBNull.Value;
				subCommand.Parameters[4].Value = DBNull.Value;
				subCommand.ExecuteNonQuery();
			}
			// Parent takes its value from Category, for both the original items and the copied
			// categories. Rows whose value equals their own Id are the former top-level
			// categories, and they become null. Example: D keeps Parent C, C gets null, and an
			// item formerly in category D now has Parent D. Only after that are Categories and
			// Category dropped and ItemsItems added, by which point every Parent names an existing
			// Items row.
			command.CommandText = "ALTER TABLE Items ADD COLUMN [Parent] GUID";
			command.ExecuteNonQuery();
			command.CommandText = "UPDATE Items SET Parent=Category";
			command.ExecuteNonQuery();
			command.CommandText = "UPDATE Items SET Parent=NULL WHERE Parent=ID";
			command.ExecuteNonQuery();
			command.CommandText = "DROP TABLE Categories";
			command.ExecuteNonQuery();
			command.CommandText = "ALTER TABLE Items DROP COLUMN Category";
			command.ExecuteNonQuery();
			command.CommandText = "ALTER TABLE Items ADD CONSTRAINT ItemsItems FOREIGN KEY (Parent) REFERENCES Items(Id)";
			command.ExecuteNonQuery();

			// Version number update
			commandString = "UPDATE [Version] SET [VersionNumber]=7";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Version 7 to 8 rebuilds Schedules in a wider layout with day flags, month fields and end
		/// rules. It moves account references from Items onto each schedule and creates an empty
		/// ScheduleExceptions table.
		/// </summary>
		private void ConvertFrom7To8(OleDbTransaction transaction)
		{
			// Get ready
			string commandString = null;
			OleDbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;

			// Modify schedules table
			DataSet dataSet = new DataSet();
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter();
			dataAdapter.SelectCommand = transaction.Connection.CreateCommand();
			dataAdapter.SelectCommand.Transaction = transaction;
			// The LEFT JOIN copies each item's AccountOut and AccountIn onto its schedules before
			// those columns are dropped from Items below. A schedule with no matching item gets
			// nulls.
			dataAdapter.SelectCommand.CommandText = "SELECT s.Id, s.Item, s.StartsOn, s.EndsOn, s.RecurrenceFrequency, " +
				"s.RecurrencePeriod, s.Account, s.AmountType, s.Amount, s.EndCondition, i.AccountOut, i.AccountIn FROM Schedules s " +
				"LEFT JOIN Items i ON s.Item=i.Id";
			dataAdapter.Fill(dataSet, "Schedules");

			// Drop primary key and other constraints
			command.CommandText = "ALTER TABLE Schedules DROP CONSTRAINT ItemsSchedules";
			command.ExecuteNonQuery();
			commandString = "DROP TABLE Schedules";
			command.CommandText = commandString;
			command.ExecuteNonQuery();

			// Create new schedules table
			commandString = "CREATE TABLE Schedules(Id GUID NOT NULL,Item GUID NOT NULL,Description VARCHAR(50) NOT NULL," +
				"Begins DATETIME NOT NULL,AmountType INT NOT NULL,Amount CURRENCY NOT NULL,AmountAccount GUID," +
				"AmountInterestType INT NOT NULL,AccountOut GUID,AccountIn GUID,RecurrenceType INT NOT NULL,RecurrenceFrequency INT NOT NULL," +
				"Sunday BIT NOT NULL,Monday BIT NOT NULL,Tuesday BIT NOT NULL,Wednesday BIT NOT NULL,Thursday BIT NOT NULL,Friday BIT NOT NULL,Saturday BIT NOT NULL," +
				"DayOfMonth INT NOT NULL,RecurrenceOrdinal INT NOT NULL,RecurrenceWeekDay INT NOT NULL,[Month] INT NOT NULL," +
				"EndType INT NOT NULL,EndDate DATETIME,EndNumberOfTimes INT NOT NULL,EndAccount GUID,EndAccountCondition INT NOT NULL,EndAccountBalance CURRENCY NOT NULL)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE Schedules ADD CONSTRAINT PrimaryKey PRIMARY KEY (Id)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE Schedules ADD CONSTRAINT ItemsSchedules FOREIGN KEY (Item) REFERENCES Items(Id)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE Schedules ADD CONSTRAINT AccountsSchedules FOREIGN KEY (AmountAccount) REFERENCES Accounts(Id)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE Schedules ADD CONSTRAINT AccountsSchedules1 FOREIGN KEY (AccountOut) REFERENCES Accounts(Id)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE Schedules ADD CONSTRAINT AccountsSchedules2 FOREIGN KEY (AccountIn) REFERENCES Accounts(Id)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE Schedules ADD CONSTRAINT AccountsSchedules3 FOREIGN KEY (EndAccount) REFERENCES Accounts(Id)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();

			// Modify items table
			command.CommandText = "ALTER TABLE Items DROP CONSTRAINT AccountsItems";
			command.ExecuteNonQuery();
			command.CommandText = "ALTER TABLE Items DROP CONSTRAINT AccountsItems1";
			command.ExecuteNonQuery();
			command.CommandText = "ALTER TABLE Items DROP COLUMN AccountOut";
			command.ExecuteNonQuery();
			command.CommandText = "ALTER TABLE Items DROP COLUMN AccountIn";
			command.ExecuteNonQuery();

			// Convert schedules
			commandString = "INSERT INTO Schedules(Id,Item,Description,Begins,AmountType,Amount,AmountAccount,AmountInterestType,AccountOut,AccountIn,RecurrenceType,RecurrenceFrequency,Sunday,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,DayOfMonth,RecurrenceOrdinal,RecurrenceWeekDay,[Month],EndType,EndDate,EndNumberOfTimes,EndAccount,EndAccountCondition,EndAccountBalance) VAlUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
			command.CommandText = commandString;
			// Parameters are cleared and added again for every row, with each value set alongside
			// its Add. The Add calls must follow the 29 columns in the INSERT list in order, one
			// per placeholder.
			foreach (DataRow dataRow in dataSet.Tables["Schedules"].Rows)
			{
				// Setup command details
				command.Parameters.Clear();
				command.Parameters.Add("@Id", OleDbType.Guid).Value = dataRow["Id"];
				command.Parameters.Add("@Item", OleDbType.Guid).Value = dataRow["Item"];
				// Every migrated schedule gets an empty Description and an AmountInterestType of
				// 0, and the old Account becomes AmountAccount.
				command.Parameters.Add("@Description", OleDbType.VarWChar, 50).Value = String.Empty;
				command.Parameters.Add("@Begins", OleDbType.Date).Value = dataRow["StartsOn"];
				command.Parameters.Add("@AmountType", OleDbType.Integer).Value = dataRow["AmountType"];
				command.Parameters.Add("@Amount", OleDbType.Currency).Value = dataRow["Amount"];
				command.Parameters.Add("@AmountAccount", OleDbType.Guid).Value = dataRow["Account"];
				command.Parameters.Add("@AmountInterestType", OleDbType.Integer).Value = 0;
				command.Parameters.Add("@AccountOut", OleDbType.Guid).Value = dataRow["AccountOut"];
				command.Parameters.Add("@AccountIn", OleDbType.Guid).Value = dataRow["AccountIn"];

				// Build up recurrence stuff
				int numOldRecurrencePeriod = (int)dataRow["RecurrencePeriod"];
				bool sunday = false;
				bool monday = false;
				bool tuesday = false;
				bool wednesday = false;
				bool thursday = false;
				bool friday = false;
				bool saturday = false;
				int dayOfMonth = 0;
				int monthOfYear = 0;
				if (numOldRecurrencePeriod == 0)
				{
					command.Parameters.Add("@RecurrenceType", OleDbType.Integer).Value = ScheduleRecurrenceType.Daily;
				}
				else if (numOldRecurrencePeriod == 1)
				{
					command.Parameters.Add("@RecurrenceType", OleDbType.Integer).Value = ScheduleRecurrenceType.Weekly;
					DateTime startsOn = (DateTime)dataRow["StartsOn"];
					if (startsOn.DayOfWeek == DayOfWeek.Sunday)
						sunday = true;
					else if (startsOn.DayOfWeek == DayOfWeek.Monday)
						monday = true;
					else if (startsOn.DayOfWeek == DayOfWeek.Tuesday)
						tuesday = true;
					else if (startsOn.DayOfWeek == DayOfWeek.Wednesday)
						wednesday = true;
					else if (startsOn.DayOfWeek == DayOfWeek.Thursday)
						thursday = true;
					else if (startsOn.DayOfWeek == DayOfWeek.Friday)
						friday = true;
					else if (startsOn.DayOfWeek == DayOfWeek.Saturday)
						saturday = true;
				}
				else if (numOldRecurrencePeriod == 2)
				{
					command.Parameters.Add("@RecurrenceType", OleDbType.Integer).Value = ScheduleRecurrenceType.Monthly;
					DateTime startsOn = (DateTime)dataRow["StartsOn"];
					dayOfMonth = startsOn.Day;
				}
				else if (numOldRecurrencePeriod == 3)
				{
					command.Parameters.Add("@RecurrenceType", OleDbType.Integer).Value = ScheduleRecurrenceType.Yearly;
					DateTime startsOn = (DateTime)dataRow["StartsOn"];
					dayOfMonth = startsOn.Day;
					monthOfYear = startsOn.Month;
				}
				command.Parameters.Add("@RecurrenceFrequency", OleDbType.Integer).Value = dataRow["RecurrenceFrequency"];
				command.Parameters.Add("@Sunday", OleDbType.Boolean).Value = sunday;
				command.Parameters.Add("@Monday", OleDbType.Boolean).Value = monday;
				command.Parameters.Add("@Tuesday", OleDbType.Boolean).Value = tuesday;
				command.Parameters.Add("@Wednesday", OleDbType.Boolean).Value = wednesday;
				command.Parameters.Add("@Thursday", OleDbType.Boolean).Value = thursday;
				command.Parameters.Add("@Friday", OleDbType.Boolean).Value = friday;
				command.Parameters.Add("@Saturday", OleDbType.Boolean).Value = saturday;
				command.Parameters.Add("@DayOfMonth", OleDbType.Integer).Value = dayOfMonth;
				command.Parameters.Add("@RecurrenceOrdinal", OleDbType.Integer).Value = 0;
				command.Parameters.Add("@RecurrenceWeekDay", OleDbType.Integer).Value = 0;
				command.Parameters.Add("@Month", OleDbType.Integer).Value = monthOfYear;

				// Did it end
				int numOldEndType = (int)dataRow["EndCondition"];
				// An old EndCondition of 2 keeps type 2 and ends on the item's AccountOut. A value
				// of 3 is folded into type 2 and uses the item's AccountIn instead. Other values
				// pass through unchanged with no end account. Example: EndCondition 3 with
				// AccountIn A stores EndType 2 and EndAccount A. The old EndsOn is copied to
				// EndDate whatever the end type.
				object accountEnd = DBNull.Value;
				if (numOldEndType == 2)
				{
					accountEnd = dataRow["AccountOut"];
				}
				if (numOldEndType == 3)
				{
					numOldEndType = 2;
					accountEnd = dataRow["AccountIn"];
				}
				command.Parameters.Add("@EndType", OleDbType.Integer).Value = numOldEndType;
				command.Parameters.Add("@EndDate", OleDbType.Date).Value = dataRow["EndsOn"];
				command.Parameters.Add("@EndNumberOfTimes", OleDbType.Integer).Value = 0;
				command.Parameters.Add("@EndAccount", OleDbType.Guid).Value = accountEnd;
				command.Parameters.Add("@EndAccountCondition", OleDbType.Integer).Value = 0;
				command.Parameters.Add("@EndAccountBalance", OleDbType.Currency).Value = 0;

				// Do it!
				command.ExecuteNonQuery();
			}

			// Create schedule exceptions table
			command.Parameters.Clear();
			// ScheduleExceptions starts empty, keyed by Id and tied to Schedules and Accounts. It
			// depends on the new Schedules table created above.
			commandString = "CREATE TABLE ScheduleExceptions(Id GUID NOT NULL,Schedule GUID NOT NULL,[Date] DATETIME NOT NULL,NewDate DATETIME," +
				"AmountType INTEGER NOT NULL,AmountAccount GUID,AmountInterestType INTEGER NOT NULL,AccountOut GUID,AccountIn GUID)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE ScheduleExceptions ADD CONSTRAINT PrimaryKey PRIMARY KEY (Id)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE ScheduleExceptions ADD CONSTRAINT ScheduleScheduleExceptions FOREIGN KEY (Schedule) REFERENCES Schedules(Id)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE ScheduleExceptions ADD CONSTRAINT AccountsScheduleExceptions FOREIGN KEY (AmountAccount) REFERENCES Accounts(Id)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE ScheduleExceptions ADD CONSTRAINT AccountsScheduleExceptions1 FOREIGN KEY (AccountOut) REFERENCES Accounts(Id)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
			commandString = "ALTER TABLE ScheduleExceptions ADD CONSTRAINT AccountsScheduleExceptions2 FOREIGN KEY (AccountIn) REFERENCES Accounts(Id)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();

			// Version number update
			commandString = "UPDATE [Version] SET [VersionNumber]=8";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Version 8 to 9 widens Items.Name to 50 characters and drops CashFlow.Complete together
		/// with its values.
		/// </summary>
		private void ConvertFrom8To9(OleDbTransaction transaction)
		{
			// Get ready
			string commandString = null;
			OleDbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;

			// Items columns
			commandString = "ALTER TABLE Items ALTER Name VARCHAR(50)";
			command.CommandText = commandString;
			command.ExecuteNonQuery();

			// Drop column we no longer use
			command.CommandText = "ALTER TABLE CashFlow DROP Complete";
			command.ExecuteNonQuery();
			
			// Version number update
			commandString = "UPDATE [Version] SET [VersionNumber]=9";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
		}

		/// <summary>
		/// Version 9 to 10 adds AmountAccountCondition and sets it to 0 on all schedules. It drops
		/// Accounts.Type, AccountTransactions.AffectsBalance and Schedules.AmountInterestType.
		/// VerifyFinancialPlan reads this layout, so it must run after this step.
		/// </summary>
		private void ConvertFrom9To10(OleDbTransaction transaction)
		{
			// Get ready
			string commandString = null;
			OleDbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;

			command.CommandText = "ALTER TABLE Schedules ADD AmountAccountCondition INT";
			command.ExecuteNonQuery();
			command.CommandText = "UPDATE Schedules SET AmountAccountCondition = 0";
			command.ExecuteNonQuery();

			command.CommandText = "ALTER TABLE Accounts DROP Type";
			command.ExecuteNonQuery();
			command.CommandText = "ALTER TABLE AccountTransactions DROP AffectsBalance";
			command.ExecuteNonQuery();
			command.CommandText = "ALTER TABLE Schedules DROP AmountInterestType";
			command.ExecuteNonQuery();

			// Version number update
			commandString = "UPDATE [Version] SET [VersionNumber]=10";
			command.CommandText = commandString;
			command.ExecuteNonQuery();
		}
		#endregion

		#region Code
		#region Data access
		/// <summary>
		/// Carries the file path and the template choice through the data portal, which is why it
		/// is serializable. The one-argument constructor always means a request for the blank
		/// template.
		/// </summary>
		[Serializable()]
		private class Criteria
		{
			public string Filename;
			public bool Sample;

			public Criteria(string filename)
			{
				this.Filename = filename;
				this.Sample = false;
			}

			public Criteria(string filename, bool sample)
			{
				this.Filename = filename;
				this.Sample = sample;
			}
		}

		/// <summary>
		/// Copies an embedded template database to Criteria.Filename: the sample plan when Sample
		/// is set, otherwise the blank plan. The resource is read in 1024-byte chunks until
		/// ReadBytes returns an empty array. The chunks are gathered into an ArrayList and turned
		/// back into a byte array. File.Create replaces any existing file at the path. The new file
		/// is not passed through ConvertFinancialPlan here; that only happens when the plan is
		/// later fetched.
		/// </summary>
		protected override void DataPortal_Create(object criteria)
		{
			// Get ready
			Criteria criteriaInfo = (Criteria)criteria;
			byte[] stuff;
			BinaryReader binaryReader;
			if (criteriaInfo.Sample)
				binaryReader = new BinaryReader(this.GetType().Assembly.GetManifestResourceStream("TorsaTo.Stash.Library.Resources.Sample plan.sfp"));
			else
				binaryReader = new BinaryReader(this.GetType().Assembly.GetManifestResourceStream("TorsaTo.Stash.Library.Resources.Blank financial plan.sfp"));
			ArrayList list = new ArrayList();
			byte[] buffer;
			while ((buffer = binaryReader.ReadBytes(1024)).Length > 0)
				list.AddRange(buffer);
			binaryReader.Close();
			// ToArray(typeof(byte)) unboxes each element of the list into a typed byte array.
			stuff = (byte[])list.ToArray(typeof(byte));

			// Teh guts
			FileStream fileStream = null;
			fileStream = File.Create(criteriaInfo.Filename);
			try
			{
				fileStream.Write(stuff, 0, stuff.Length);
				fileStream.Close();
				// The filename is set and the object marked old only after the bytes are written,
				// because the file now exists. If the write throws, the exception propagates
				// before either happens.
				_filename = criteriaInfo.Filename;
				MarkOld();
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
				}
			}
		}

		/// <summary>
		/// Opens the plan for use. It checks that the file exists, connects with a connection
		/// string built from the path, and in one transaction upgrades the schema and resets
		/// schedules. On any exception the transaction is rolled back and the exception rethrown,
		/// so MarkOld is reached only after a commit. The using block disposes the connection on
		/// every path.
		/// </summary>
		protected override void DataPortal_Fetch(object criteria)
		{
			// On the server, so we can load all the get the stuff from the db
			Criteria criteriaInfo = (Criteria)criteria;

			// Ensure the file exists
			FileInfo fileInfo = new FileInfo(criteriaInfo.Filename);
			if (! fileInfo.Exists)
				throw new FileNotFoundException("The financial plan does not exist.", criteriaInfo.Filename);

			OleDbConnection connection = new OleDbConnection(ConnectionString.GetConnectionString(criteriaInfo.Filename));

			using (connection)
			{
				// Get the information from database
				connection.Open();
				_filename = criteriaInfo.Filename;

				// Create and execute the command
				OleDbTransaction transaction = connection.BeginTransaction();
				try
				{
					// Order matters here. VerifyFinancialPlan selects version 10 columns such as
					// AmountAccountCondition, so it can only succeed after conversion has
					// finished.
					ConvertFinancialPlan(transaction);
					VerifyFinancialPlan(transaction);
					transaction.Commit();
				}
				catch
				{
					transaction.Rollback();
					throw;
				}
				MarkOld();
			}
		}

		/// <summary>
		/// Deletes the file at the given path. File.Delete raises no error when the file is already
		/// gone, but it does throw when the directory does not exist.
		/// </summary>
		protected override void DataPortal_Delete(object criteria)
		{
			Criteria criteriaInfo = (Criteria)criteria;

			// Delete document
			FileInfo fileInfo = new FileInfo(criteriaInfo.Filename);
			File.Delete(fileInfo.FullName);
		}

		/// <summary>
		/// Finds schedules whose recurrence type is Daily, Weekly, Monthly or MonthlySpecialized
		/// and whose RecurrenceFrequency is 0 or negative. It sets their frequency to 1 and saves
		/// them. Example: a weekly schedule with frequency 0 is written back with frequency 1,
		/// while a Yearly schedule is left as read.
		/// </summary>
		private void VerifyFinancialPlan(OleDbTransaction transaction)
		{
			// Error correction should correct these errors
			OleDbCommand command = transaction.Connection.CreateCommand();
			command.Transaction = transaction;
			command.CommandText = "SELECT Id,Item,Description,Begins,AmountType,Amount,AmountAccount,AmountAccountCondition,AccountOut,AccountIn,RecurrenceType,RecurrenceFrequency,Sunday,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,DayOfMonth,RecurrenceOrdinal,RecurrenceWeekDay,[Month],EndType,EndDate,EndNumberOfTimes,EndAccount,EndAccountCondition,EndAccountBalance FROM Schedules";
			ArrayList schedules = new ArrayList();
			using (OleDbDataReader dataReader = command.ExecuteReader())
			{
				while (dataReader.Read())
				{
					// Schedule.GetSchedule builds each object from the current reader row. The
					// select above names every column explicitly in the version 10 layout.
					Schedule schedule = Schedule.GetSchedule(dataReader);
					switch (schedule.RecurrenceType)
					{
						case ScheduleRecurrenceType.Daily:
						case ScheduleRecurrenceType.Weekly:
						case ScheduleRecurrenceType.Monthly:
						case ScheduleRecurrenceType.MonthlySpecialized:
							if (schedule.RecurrenceFrequency <= 0)
							{
								schedule.RecurrenceFrequency = 1;
								schedules.Add(schedule);
							}
							break;
					}
				}
			}
			// Updates run only after the reader is disposed, so no update executes on the
			// connection while the reader is still open. Each update uses the same transaction as
			// the conversion.
			foreach (Schedule schedule in schedules)
			{
				schedule.Update(transaction);
			}
		}
		#endregion
		#endregion
	}
}
