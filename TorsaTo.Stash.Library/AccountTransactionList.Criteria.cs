/*
 * Carries the database file, the account Id and the inclusive date range that
 * AccountTransactionList.DataPortal_Fetch reads; the class is serializable so that it can pass
 * through the data portal.
 */
using System;
using System.Data.OleDb;

using CSLA;

using TorsaTo.Stash.AccessLibrary;

namespace TorsaTo.Stash.Library
{
    public partial class AccountTransactionList
    {
        #region Criteria
        [Serializable()]
        private class Criteria
        {
            public string Filename;
            public Guid Account;
            public DateTime StartDate;
            public DateTime EndDate;

            public Criteria(string filename, Guid account, DateTime startDate, DateTime endDate)
            {
                Filename = filename;
                Account = account;
                StartDate = startDate;
                EndDate = endDate;
            }
        }
        #endregion
    }
}
