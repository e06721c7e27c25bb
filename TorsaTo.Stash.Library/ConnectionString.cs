/*
 * Builds a Jet 4.0 OLE DB connection string pointing at one database file.
 */
using System.IO;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library
{
    internal class ConnectionString
    {
        public static string GetConnectionString(string filename)
        {
            FileInfo file = new FileInfo(filename);

            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;";
            // FileInfo has already made the name absolute, and the quotes let the path contain
            // spaces.
            connectionString += "Data Source=\"" + file.FullName + "\";";
            return connectionString;
        }
    }
}
