/*
 * Read-only records of one amount on one date, moving from one account to another and tagged with
 * an item and a schedule, plus a read-only list that gathers them. All values are set through the
 * constructor and have only getters, so a record does not change after it is made. Items reach the
 * list only through its internal Add, which briefly unlocks the collection.
 */
using System;
using CSLA;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library
{
    public enum AccountType
    {
        Generic,
        Loan,
        CreditCard,
        TermDeposit,
        TransactionSavings,
        Investment
    }

    [Serializable()]
    public class ScheduledCashFlow : ReadOnlyBase
    {
        #region Business Methods

        private Guid _item;
        private Guid _schedule;
        private String _description;
        private DateTime _date;
        private Decimal _amount;
        private Guid _accountOut;
        private Guid _accountIn;

        public Guid Item
        {
            get { return _item; }
        }

        public Guid Schedule
        {
            get { return _schedule; }
        }

        public String Description
        {
            get { return _description; }
        }

        public DateTime Date
        {
            get { return _date; }
        }

        public Decimal Amount
        {
            get { return _amount; }
        }

        public Guid AccountOut
        {
            get { return _accountOut; }
        }

        public Guid AccountIn
        {
            get { return _accountIn; }
        }

        #endregion

        #region Factory Methods
        /// <summary>
        /// Private, so records are made only through NewScheduledCashFlow.
        /// </summary>
        private ScheduledCashFlow(Guid item, Guid schedule, String description, DateTime date, Decimal amount, Guid accountOut, Guid accountIn)
        {
            _item = item;
            _schedule = schedule;
            _description = description;
            _date = date;
            _amount = amount;
            _accountOut = accountOut;
            _accountIn = accountIn;
        }

        /// <summary>
        /// Internal, so only code in this library can create records; the arguments are stored as
        /// given, with no checks.
        /// </summary>
        internal static ScheduledCashFlow NewScheduledCashFlow(Guid item, Guid schedule, String description, DateTime date, Decimal amount, Guid accountOut,
            Guid accountIn)
        {
            return new ScheduledCashFlow(item, schedule, description, date, amount, accountOut, accountIn);
        }


        #endregion
    }

    /// <summary>
    /// Read Only List of Scheduled Cash Flows
    /// </summary>
    [Serializable()]
    public class ScheduledCashFlowList : ReadOnlyCollectionBase
    {
        #region Business Methods

        public ScheduledCashFlow this[int index]
        {
            get { return (ScheduledCashFlow)List[index]; }
        }

        /// <summary>
        /// The list is locked to outside changes; Add clears the lock for the single insertion and
        /// sets it again.
        /// </summary>
        internal void Add(ScheduledCashFlow scheduledCashFlow)
        {
            locked = false;
            List.Add(scheduledCashFlow);
            locked = true;
        }

        /// <summary>
        /// Walks the whole list and stops at the first match.
        /// </summary>
        public Boolean Contains(ScheduledCashFlow item)
        {
            foreach (ScheduledCashFlow i in List)
                if (i.Equals(item))
                    return true;
            return false;
        }

        #endregion

        #region Factory Methods

        private ScheduledCashFlowList()
        {
        }

        /// <summary>
        /// Returns an empty list; it is filled through Add.
        /// </summary>
        internal static ScheduledCashFlowList NewScheduledCashFlowList()
        {
            return new ScheduledCashFlowList();
        }

        [Serializable()]
        private class Criteria
        {

            public Criteria()
            {

            }

        }

        #endregion
    }
}
