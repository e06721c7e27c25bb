/*
 * Checks, through the CSLA data portal, whether an item may be deleted by counting the CashFlow
 * rows in the given file that refer to it; deletion is allowed only when the count is zero. Only
 * rows for that exact item id are counted.
 */
using System;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library
{

    [Serializable]
    internal class ItemDeleteTest : CSLA.ReadOnlyBase
    {
        private bool _canDelete;

        private ItemDeleteTest()
        { 
        }

        public bool CanDelete
        {
            get { return _canDelete; }
        }

        public static ItemDeleteTest GetItemDeleteTest(string filename, Guid itemId)
        {
            return (ItemDeleteTest)CSLA.DataPortal.Fetch(new Criteria(filename, itemId));
        }

        protected override void DataPortal_Fetch(object criteria)
        {
            Criteria crit = (Criteria)criteria;

            using (OleDbConnection connection = new OleDbConnection(ConnectionString.GetConnectionString(crit.Filename)))
            {
                connection.Open();

                OleDbCommand cmd = connection.CreateCommand();
                cmd.CommandText = "SELECT COUNT(*) FROM CashFlow WHERE Item=?";
                cmd.Parameters.Add("@Item", OleDbType.Guid).Value = crit.ItemId;
                // Convert.ToInt32 accepts whatever numeric type the provider returns for COUNT(*).
                int count = Convert.ToInt32(cmd.ExecuteScalar());
                if (count == 0)
                {
                    _canDelete = true; 
                }
                else
                {
                    _canDelete = false;
                }
            }
        }

        #region Nested Classes

        [Serializable]
        private class Criteria
        {
            public string Filename;
            public Guid ItemId;

            public Criteria(string filename, Guid itemId)
            {
                Filename = filename;
                ItemId = itemId;
            }
        }

        #endregion

    }
}
