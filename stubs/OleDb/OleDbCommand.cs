// Stands in for System.Data.OleDb (the Jet OLE DB provider, Windows only): a command run by SQLite
// through Mono.Data.Sqlite, which reads the Jet SQL the library writes ([names], ? parameters, Access types).
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	internal sealed class OleDbCommand : IDisposable
	{
		private readonly OleDbConnection _connection;
		private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();
		private readonly SqliteCommand _command;

		internal OleDbCommand(OleDbConnection connection)
		{
			_connection = connection;
			_command = connection.Connection.CreateCommand();
		}

		public string CommandText { get; set; }

		public OleDbTransaction Transaction { get; set; }

		public OleDbConnection Connection
		{
			get { return _connection; }
		}

		public OleDbParameterCollection Parameters
		{
			get { return _parameters; }
		}

		public int ExecuteNonQuery()
		{
			return Run(Prepare().ExecuteNonQuery);
		}

		public object ExecuteScalar()
		{
			return Run(Prepare().ExecuteScalar);
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(Run(Prepare().ExecuteReader));
		}

		public void Dispose()
		{
			_command.Dispose();
		}

		// The ? parameters are taken in the order they were added
		internal SqliteCommand Prepare()
		{
			_command.CommandText = CommandText;
			_command.Transaction = Transaction == null ? null : Transaction.Transaction;
			_command.Parameters.Clear();
			foreach (OleDbParameter parameter in _parameters)
			{
				_command.Parameters.Add(new SqliteParameter((DbType)parameter.OleDbType, parameter.Value));
			}
			return _command;
		}

		// SQLite's errors reach the caller as the provider's
		internal static T Run<T>(Func<T> action)
		{
			try
			{
				return action();
			}
			catch (SqliteException e)
			{
				throw new OleDbException(e.Message, e);
			}
		}

		internal static void Run(Action action)
		{
			Run(() => { action(); return 0; });
		}
	}

	internal sealed class OleDbException : DbException
	{
		// Jet answered every failure, a refused delete of a row still in use among them, with E_FAIL
		internal OleDbException(string message, Exception inner)
			: base(message, inner)
		{
			HResult = -2147467259;
		}
	}

	internal sealed class OleDbDataAdapter
	{
		public OleDbCommand SelectCommand { get; set; }

		public int Fill(DataSet dataSet, string srcTable)
		{
			using (SqliteDataAdapter adapter = new SqliteDataAdapter(SelectCommand.Prepare()))
			{
				return OleDbCommand.Run(() => adapter.Fill(dataSet, srcTable));
			}
		}
	}
}
