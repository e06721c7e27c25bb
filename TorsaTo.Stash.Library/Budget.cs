/*
 * Loads a whole budget from one database file as three root item trees: Income, Expenses and a
 * third catch-all root. Each item holds its child items and its schedules. DataPortal_Fetch reads
 * every Items row and every Schedules row into Guid-keyed tables, then links children to parents
 * and schedules to items by looking up those keys. Dirty and valid state is combined across the
 * three roots, and DataPortal_Update saves the three roots in one database transaction. GetItem
 * and GetSchedule search the loaded trees depth first.
 */
using System;
using System.Collections;
using System.Data.OleDb;

using CSLA;

using TorsaTo.Stash.AccessLibrary;

namespace TorsaTo.Stash.Library
{
    //The BudgetBase oject has a complex load process.
    [Serializable()]
    public class Budget : BusinessBase
    {

        //Fields
        private Item _income;
        private Item _expenses;
        private Item _neutral;
        /// <summary>
        /// Stays empty until a fetch succeeds. It is the identity used by Equals, GetHashCode and
        /// ToString, and it is the file that DataPortal_Update writes to.
        /// </summary>
        private string _filename = string.Empty;
        #region Constructors

        private Budget()
        {

        }

        #endregion
        #region Public Properties

        internal string Filename
        {
            get
            {
                return _filename;
            }
        }

        public Item Income
        {
            get
            {
                return _income;
            }
        }

        public Item Expenses
        {
            get
            {
                return _expenses;
            }
        }

        public Item Neutral
        {
            get
            {
                return _neutral;
            }
        }

        /// <summary>
        /// Reads all three roots, so it works only for a budget whose fetch found an Income row, an
        /// Expenses row and one other root row; IsValid below has the same requirement.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return base.IsDirty || _income.IsDirty || _expenses.IsDirty || _neutral.IsDirty;
            }
        }

        public override bool IsValid
        {
            get
            {
                return base.IsValid && _income.IsValid && _expenses.IsValid && _neutral.IsValid;
            }
        }

        /// <summary>
        /// Searches Income, then Expenses, then the third root, and returns the first item whose Id
        /// matches, or null when none does.
        /// </summary>
        public Item GetItem(Guid id)
        {
            Item returnItem;

            returnItem = RecursiveSearchForItem(id, _income);

            if (returnItem != null)
            {
                return returnItem;
            }

            returnItem = RecursiveSearchForItem(id, _expenses);

            if (returnItem != null)
            {
                return returnItem;
            }

            returnItem = RecursiveSearchForItem(id, _neutral);
            return returnItem;

        }

        /// <summary>
        /// Searches depth first in pre-order: the item itself is tested before its children, and
        /// the first match in child order ends the search.
        /// </summary>
        private Item RecursiveSearchForItem(Guid id, Item item)
        {
            if (item.Id == id)
            {
                return item;
            }

            Item subItem;
            foreach (Item indItem in item.Items)
            {
                subItem = RecursiveSearchForItem(id, indItem);
                if (subItem != null)
                {
                    return subItem;
                }
            }
            return null;

        }

        public Schedule GetSchedule(Guid id)
        {
            Schedule returnSchedule;

            returnSchedule = RecursiveSearchForSchedule(id, _income);

            if (returnSchedule != null)
            {
                return returnSchedule;
            }

            returnSchedule = RecursiveSearchForSchedule(id, _expenses);

            if (returnSchedule != null)
            {
                return returnSchedule;
            }

            returnSchedule = RecursiveSearchForSchedule(id, _neutral);
            return returnSchedule;
        }

        /// <summary>
        /// Checks the item's own schedules before searching any child item; a null result means no
        /// schedule with that Id exists in this subtree.
        /// </summary>
        private Schedule RecursiveSearchForSchedule(Guid id, Item item)
        {
            foreach (Schedule sched in item.Schedule)
            {
                if (sched.Id == id)
                {
                    return sched;
                }
            }

            Schedule subSched;
            foreach (Item indItem in item.Items)
            {
                subSched = RecursiveSearchForSchedule(id, indItem);
                if (subSched != null)
                {
                    return subSched;
                }
            }
            return null;
        }
        #endregion

        #region Other Methods

        public override string ToString()
        {
            //Return a String, which identifies this object.
            return (_filename.ToString());
        }

        /// <summary>
        /// Two budgets are equal when they were loaded from the same file name, compared as an
        /// exact, case-sensitive string.
        /// </summary>
        public bool Equals(Budget obj)
        {
            return obj._filename == _filename;
        }

        public static bool Equals(object objA, object objB)
        {
            return ((objA is Budget) && (objB is Budget) && ((Budget)objA).Equals((Budget)objB));
        }

        public override bool Equals(object obj)
        {
            return (obj is Budget && this.Equals((Budget)obj));
        }

        public override int GetHashCode()
        {
            return _filename.GetHashCode();
        }

        #endregion

        #region Criteria
        [Serializable()]
        private class Criteria
        {
            public string Filename;

            public Criteria(string filename)
            {
                Filename = filename;
            }
        }



        #endregion

        #region Factory Methods

        /// <summary>
        /// Runs DataPortal_Fetch through the data portal and returns a budget whose trees are fully
        /// linked.
        /// </summary>
        public static Budget GetBudget(string filename)
        {
            return (Budget)DataPortal.Fetch(new Criteria(filename));
        }

        #endregion

        #region Data Access

        //LOAD Code
        protected override void DataPortal_Fetch(object criteria)
        {
            Criteria myCriteria = (Criteria)criteria;

            // The connection is closed in the finally block rather than by a using statement; the
            // two readers run on it one after the other.
            OleDbConnection cn = new OleDbConnection(ConnectionString.GetConnectionString(myCriteria.Filename));

            cn.Open();

            try
            {

                //Making two trips to the database allows the use of nested data readers.
                #region Items
                //Load up all items.
                OleDbCommand itemCmd = cn.CreateCommand();
                // All item rows are read before any nesting happens, so a child can be linked
                // whether its parent row came earlier or later.
                itemCmd.CommandText = "SELECT Id,Parent,Name FROM Items ORDER BY Parent,Id";
                OleDbDataReader itemReader = itemCmd.ExecuteReader();

                Hashtable itemTable = new Hashtable();
                while (itemReader.Read())
                {
                    Item item = Item.GetItem(itemReader);
                    // Hashtable.Add throws on a repeated key, so two rows with the same Id stop
                    // the load.
                    itemTable.Add(item.Id, item);
                }

                itemReader.Close();

                //Items created and in hastable, they must now be nested properly and added to budget.
                Item myItem;
                // A root is any item with an empty parent, and its name decides which slot it
                // fills. Every root that is not named Income or Expenses goes to the third slot,
                // so when there are several such roots, the one enumerated last is kept.
                foreach (Item indItem in itemTable.Values)
                {
                    if (indItem.ParentId == Guid.Empty)
                    {
                        if (indItem.Name == "Income")
                        {
                            _income = indItem;
                        }
                        else if (indItem.Name == "Expenses")
                        {
                            _expenses = indItem;
                        }
                        else
                        {
                            _neutral = indItem;
                        }
                    }
                    else
                    {
                        // The parent must be in the table. A ParentId with no matching row makes
                        // this lookup return null, and the Add below then throws.
                        myItem = (Item)itemTable[indItem.ParentId];
                        myItem.Items.Add(indItem);
                    }
                }

                #endregion
                #region Schedules
                //By getting the items first we can add in the schedules only once.
                OleDbCommand scheduleCmd = cn.CreateCommand();
                scheduleCmd.CommandText = "SELECT Id,Item,Description,Begins,AmountType,Amount,AmountAccount,AmountAccountCondition,AccountOut,AccountIn,RecurrenceType,RecurrenceFrequency,Sunday,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,DayOfMonth,RecurrenceOrdinal,RecurrenceWeekDay,[Month],EndType,EndDate,EndNumberOfTimes,EndAccount,EndAccountCondition,EndAccountBalance FROM Schedules ORDER BY Item,Begins,Id";
                OleDbDataReader scheduleReader = scheduleCmd.ExecuteReader();

                Hashtable scheduleTable = new Hashtable();
                while (scheduleReader.Read())
                {
                    Schedule schedule = Schedule.GetSchedule(scheduleReader);
                    scheduleTable.Add(schedule.Id, schedule);
                }

                scheduleReader.Close();

                //Schedules created and in hashtable, they must now be added to their items.
                foreach (Schedule indSchedule in scheduleTable.Values)
                {
                    // As with items, a schedule whose ItemId matches no loaded item leaves myItem
                    // null, and the Add then throws.
                    myItem = (Item)itemTable[indSchedule.ItemId];
                    myItem.Schedule.Add(indSchedule);
                }
                #endregion

                // The filename is set only after both trees are linked, so a failed load leaves it
                // empty.
                _filename = myCriteria.Filename;

                // MarkOld records the budget as stored and clean, so the next save goes to
                // DataPortal_Update.
                this.MarkOld();

            }
            finally
            {
                cn.Close();
            }
        }

        //SAVE Code
        protected override void DataPortal_Update()
        {
            using (OleDbConnection cn = new OleDbConnection(ConnectionString.GetConnectionString(_filename)))
            {
                cn.Open();

                // All three root updates share this transaction, so they are committed together or
                // not at all.
                OleDbTransaction transaction = cn.BeginTransaction();
                try
                {
                    _income.Update(transaction);
                    _expenses.Update(transaction);
                    _neutral.Update(transaction);

                    transaction.Commit();

                    this.MarkOld();
                }
                catch
                {
                    // Any failure undoes the partial writes and is rethrown to the caller; MarkOld
                    // is skipped, so the budget keeps its unsaved state.
                    transaction.Rollback();
                    throw;
                }
            }
        }

        #endregion
    }
}
