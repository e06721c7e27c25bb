// Stands in for System.Data.OleDb (the Jet OLE DB provider, Windows only): the parameters of a command.
using System.Collections.Generic;

namespace System.Data.OleDb
{
	// Each provider type is given as the DbType that Mono.Data.Sqlite binds
	internal enum OleDbType
	{
		Boolean = DbType.Boolean,
		Currency = DbType.Currency,
		Date = DbType.DateTime,
		Decimal = DbType.Decimal,
		Guid = DbType.Guid,
		Integer = DbType.Int32,
		VarWChar = DbType.String
	}

	internal sealed class OleDbParameter
	{
		public OleDbParameter(string name, OleDbType type)
		{
			ParameterName = name;
			OleDbType = type;
		}

		public string ParameterName { get; set; }

		public OleDbType OleDbType { get; set; }

		public object Value { get; set; }
	}

	internal sealed class OleDbParameterCollection : List<OleDbParameter>
	{
		public new OleDbParameter Add(OleDbParameter parameter)
		{
			base.Add(parameter);
			return parameter;
		}

		public OleDbParameter Add(string name, OleDbType type)
		{
			return Add(new OleDbParameter(name, type));
		}

		// the size is Jet's column width; SQLite keeps the whole text
		public OleDbParameter Add(string name, OleDbType type, int size)
		{
			return Add(name, type);
		}
	}
}
