using System;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// Encapsulates Error numbers returned from the database
	/// </summary>
	internal class OleDbErrors
	{
		/// <summary>
		/// The value must match the provider's error number exactly, as a signed Int32.
		/// </summary>
		public const Int32 DependentTableException = -2147467259;
		private OleDbErrors() {}
	}
}
