/*
 * Holds the transactions of one account within a date range as a read-only list that can only be
 * fetched. GetAccountTransactionList packs its arguments into a Criteria and hands them to the
 * data portal, which runs DataPortal_Fetch to fill the list from the AccountTransactions table one
 * reader row at a time.
 */
using System;
using System.Data.OleDb;

using CSLA;

using TorsaTo.Stash.AccessLibrary;

namespace TorsaTo.Stash.Library
{
    [Serializable()]
    public partial class AccountTransactionList : ReadOnlyCollectionBase
    {
        private AccountTransactionList()
        {
            //require use of factory methods
        }

        public AccountTransaction this[int index]
        {
            get
            {
                return (AccountTransaction)List[index];
            }
        }

        /// <summary>
        /// The base collection is locked against changes. The flag is cleared only for this single
        /// Add and set again right after, so the list otherwise stays read-only to callers.
        /// </summary>
        public void Add(AccountTransaction transaction)
        {
            this.locked = false;
            List.Add(transaction);
            this.locked = true;
        }

        public void Remove(AccountTransaction transaction)
        {
            this.locked = false;
            List.Remove(transaction);
            this.locked = true;
        }

        public bool Contains(AccountTransaction item)
        {
            foreach (AccountTransaction transaction in List)
            {
                if (transaction.Equals(item))
                {
                    return true;
                }
            }
            return false;
        }

        #region Factory Methods

        public static AccountTransactionList GetAccountTransactionList(string filename, Guid account, DateTime startDate, DateTime endDate)
        {
            return (AccountTransactionList)DataPortal.Fetch(new Criteria(filename, account, startDate, endDate));
        }

        #endregion

        #region Data Access

        /// <summary>
        /// Both ends of the range are cut to whole days, and BETWEEN includes both of them, so a
        /// range from day 1 to day 31 keeps transactions dated on day 31. The query has no ORDER
        /// BY, so the list follows whatever order the provider returns.
        /// </summary>
        protected override void DataPortal_Fetch(object criteria)
        {
            Criteria myCriteria = (Criteria)criteria;
            using (OleDbConnection cn = new OleDbConnection(ConnectionString.GetConnectionString(myCriteria.Filename)))
            {
                cn.Open();
                using (OleDbCommand cm = cn.CreateCommand())
                {
                    cm.CommandText = "SELECT [Id],[Account],[Date],[Amount],[Description] "
                                   + "FROM [AccountTransactions]"
                                   + " WHERE [Account]=? "
                                   + " AND [Date] BETWEEN ? AND ?";
                    cm.Parameters.Add("@Account", OleDbType.Guid).Value = myCriteria.Account;
                    cm.Parameters.Add("@StartDate", OleDbType.Date).Value = myCriteria.StartDate.Date;
                    cm.Parameters.Add("@EndDate", OleDbType.Date).Value = myCriteria.EndDate.Date;

                    using (OleDbDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Each row becomes an object marked as stored. It carries the same
                            // filename so that it can later save itself to that file.
                            Add(AccountTransaction.GetAccountTransaction(myCriteria.Filename, dr));
                        }
                    }
                }
            }
        }
        #endregion
    }
}
