/*
 * Holds CashFlow rows within a date range as a read-only list, selected by budget, by item subtree
 * or by account. The three GetCashFlowList overloads differ only in the object they store as the
 * criteria Identifier, and DataPortal_Fetch branches on that object's exact type. The database
 * query filters by date only; rows are chosen by item or by account in memory while the reader is
 * read.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;

using CSLA;

using TorsaTo.Stash.AccessLibrary;

namespace TorsaTo.Stash.Library
{
    [Serializable()]
    public partial class CashFlowList : CSLA.ReadOnlyCollectionBase
    {
        //requires use of factory methods
        private CashFlowList()
        {
        }

        public CashFlow this[int index]
        {
            get
            {
                return (CashFlow)this.List[index];
            }
        }

        public void Add(CashFlow cashFlow)
        {
            //Because this collection is read only, we set the flag, to modify the collection.
            this.locked = false;
            List.Add(cashFlow);
            //lock it, to prevent modification.
            this.locked = true;
        }

        public void Remove(CashFlow cashFlow)
        {
            //Because this collection is read only, we set the flag, to modify the collection.
            this.locked = false;
            List.Remove(cashFlow);
            //lock it, to prevent modification.
            this.locked = true;
        }

        /// <summary>
        /// Uses CashFlow.Equals, so any entry with the same Id counts as a match, even when it is a
        /// different instance.
        /// </summary>
        public bool Contains(CashFlow item)
        {
            foreach (CashFlow cashFlow in List)
            {
                if (cashFlow.Equals(item))
                {
                    return true;
                }
            }
            return false;
        }
        #region Factory Methods

        /// <summary>
        /// Selects flows booked to any item in the budget's three root trees.
        /// </summary>
        public static CashFlowList GetCashFlowList(string filename, Budget budget, DateTime startDate, DateTime endDate)
        {
            return (CashFlowList)(DataPortal.Fetch(new Criteria(filename, budget, startDate, endDate)));
        }

        /// <summary>
        /// Selects flows booked to the given item or to any of its descendants.
        /// </summary>
        public static CashFlowList GetCashFlowList(string filename, Item item, DateTime startDate, DateTime endDate)
        {
            return (CashFlowList)(DataPortal.Fetch(new Criteria(filename, item, startDate, endDate)));
        }

        /// <summary>
        /// Selects flows where the account is either the source or the target.
        /// </summary>
        public static CashFlowList GetCashFlowList(string filename, Account account, DateTime startDate, DateTime endDate)
        {
            return (CashFlowList)(DataPortal.Fetch(new Criteria(filename, account, startDate, endDate)));
        }

        #endregion

        #region Data Access



        //LOAD Code
        protected override void DataPortal_Fetch(object criteria)
        {
            Criteria myCriteria = (Criteria)criteria;
            using (OleDbConnection cn = new OleDbConnection(ConnectionString.GetConnectionString(myCriteria.Filename)))
            {
                cn.Open();
                using (OleDbCommand cm = cn.CreateCommand())
                {
                    //Because of the structural changes to the budget, and the fact that the adding of items occurs before this function is called, we can't load all items assigned to the budget.

                    Guid[] items;
                    // The check uses the exact runtime type, so only a Budget, Item or Account
                    // instance selects a branch; any other Identifier gets an empty item list.
                    if (myCriteria.Identifier.GetType() == typeof(Budget))
                    {
                        ArrayList array = new ArrayList();
                        array.AddRange(this.GetAllItemsFromItem(((Budget)myCriteria.Identifier).Income));
                        array.AddRange(this.GetAllItemsFromItem(((Budget)myCriteria.Identifier).Expenses));
                        array.AddRange(this.GetAllItemsFromItem(((Budget)myCriteria.Identifier).Neutral));
                        items = (Guid[])array.ToArray(typeof(Guid));
                    }
                    else if (myCriteria.Identifier.GetType() == typeof(Item))
                    {
                        items = this.GetAllItemsFromItem((Item)myCriteria.Identifier);
                    }
                    else
                    {
                        // An Account needs no item list, because its rows are chosen by the
                        // account columns in the read loop below.
                        items = new Guid[] {};
                    }

                    // Wrapped in an ArrayList so that Contains can test each row's item; boxed
                    // Guids compare by value.
                    ArrayList filter = new ArrayList(items);

                    cm.CommandText = "SELECT [Id],[Item],[Date],[Amount],[Description],[AccountOut],[AccountIn] FROM [CashFlow] WHERE";

                    // BETWEEN includes both ends, and both bounds are whole days, so flows dated
                    // on the end day are kept. Ordering by date, description and Id gives a stable
                    // order when dates and descriptions are equal.
                    cm.CommandText += " [Date] BETWEEN ? AND ? ORDER BY [Date],[Description],[Id]";
                    cm.Parameters.Add("@StartDate", OleDbType.Date).Value = (myCriteria.StartDate.Date);
                    cm.Parameters.Add("@EndDate", OleDbType.Date).Value = (myCriteria.EndDate.Date);

                    using (OleDbDataReader dr = cm.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            if (myCriteria.Identifier.GetType() == typeof(Account))
                            {
                                Account account = (Account)myCriteria.Identifier;
                                // Either account column may match. The else-if keeps a row whose
                                // AccountOut and AccountIn are both this account from being added
                                // twice.
                                if (!dr.IsDBNull(5) && dr.GetGuid(5) == account.Id)
                                {
                                    Add(CashFlow.GetCashFlow(myCriteria.Filename, dr));
                                }
                                else if (!dr.IsDBNull(6) && dr.GetGuid(6) == account.Id)
                                {
                                    Add(CashFlow.GetCashFlow(myCriteria.Filename, dr));
                                }
                            }
                            else
                            {
                                // Column 1 is the item the flow is booked to; rows for items
                                // outside the selected trees are skipped.
                                if (filter.Contains(dr.GetGuid(1)))
                                {
                                    Add(CashFlow.GetCashFlow(myCriteria.Filename, dr));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the item's Id followed by the Ids of its whole subtree in depth-first pre-order.
        /// For example, a root with two leaf children gives three Ids, with the root first.
        /// </summary>
        private Guid[] GetAllItemsFromItem(Item item)
        {
            ArrayList returnArrayList = new ArrayList();

            returnArrayList.Add(item.Id);
            foreach (Item subItem in item.Items)
            {
                returnArrayList.AddRange(this.GetAllItemsFromItem(subItem));
            }

            return (Guid[])returnArrayList.ToArray(typeof(Guid));
        }
        #endregion
    }
}
