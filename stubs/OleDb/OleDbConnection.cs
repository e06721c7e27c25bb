// Stands in for System.Data.OleDb (the Jet OLE DB provider, Windows only): a connection to a plan file,
// which is an SQLite database opened through Mono.Data.Sqlite.
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal sealed class OleDbConnection : IDisposable
	{
		internal readonly SqliteConnection Connection;

		public OleDbConnection(string connectionString)
		{
			// the file named by Data Source="..."
			string file = Regex.Match(connectionString, "Data Source=\"([^\"]*)\"").Groups[1].Value;
			Connection = new SqliteConnection("Data Source=" + file);
		}

		public void Open()
		{
			OleDbCommand.Run(Connection.Open);
			// Jet enforced the relations that the tables declare
			using (SqliteCommand command = Connection.CreateCommand())
			{
				command.CommandText = "PRAGMA foreign_keys = ON";
				command.ExecuteNonQuery();
			}
		}

		public void Close()
		{
			Connection.Close();
		}

		public void Dispose()
		{
			Connection.Dispose();
		}

		public OleDbCommand CreateCommand()
		{
			return new OleDbCommand(this);
		}

		public OleDbTransaction BeginTransaction()
		{
			return new OleDbTransaction(this, Connection.BeginTransaction());
		}

		// Only OleDbSchemaGuid.Columns: restrictions are catalog, schema, table
		public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
		{
			DataTable columns = new DataTable("Columns");
			columns.Columns.Add("COLUMN_NAME", typeof(string));
			using (SqliteCommand command = Connection.CreateCommand())
			{
				command.CommandText = "SELECT name FROM pragma_table_info(?)";
				command.Parameters.Add(new SqliteParameter(DbType.String, restrictions[2]));
				using (SqliteDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						columns.Rows.Add(reader.GetString(0));
					}
				}
			}
			return columns;
		}
	}

	internal static class OleDbSchemaGuid
	{
		public static readonly Guid Columns = new Guid("c8b52214-5cf3-11ce-ade5-00aa0044773d");
	}

	internal sealed class OleDbTransaction
	{
		internal readonly SqliteTransaction Transaction;
		private readonly OleDbConnection _connection;

		internal OleDbTransaction(OleDbConnection connection, SqliteTransaction transaction)
		{
			_connection = connection;
			Transaction = transaction;
		}

		public OleDbConnection Connection
		{
			get { return _connection; }
		}

		public void Commit()
		{
			Transaction.Commit();
		}

		public void Rollback()
		{
			Transaction.Rollback();
		}
	}
}
