/*
 * Holds one item's summary figures: the actual amount for the current month, scheduled amounts for
 * the current month, next month and next year, and a grand total counterpart for each of those
 * four. NewItemSummary fills all nine fields at once; the internal setters let code in the library
 * overwrite single values later, while callers outside see only read-only properties. Nothing is
 * validated or recalculated, so each value is exactly what was last passed in.
 */
using CSLA;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// Actual and scheduled totals for an item
	/// </summary>
    public class ItemSummary
    {
        /// <summary>
        /// The item these figures belong to; ItemSummaryList finds summaries by comparing it with
        /// Item.Equals, that is by id.
        /// </summary>
        private Item _item;
        private decimal _currentMonth;
        private decimal _currentMonthScheduled;
        private decimal _nextMonthScheduled;
        private decimal _nextYearScheduled;
        private decimal _currentMonthGrandTotal;
        private decimal _currentMonthScheduledGrandTotal;
        private decimal _nextMonthScheduledGrandTotal;
        private decimal _nextYearScheduledGrandTotal;

        private ItemSummary()
        {
        }

        /// <summary>
        /// All eight amounts are decimals passed by position, so two swapped arguments still
        /// compile; the order is current month, current month scheduled, next month scheduled, next
        /// year scheduled, then the same four grand totals.
        /// </summary>
        internal static ItemSummary NewItemSummary(Item item, decimal currentMonth, decimal currentMonthScheduled, decimal nextMonthScheduled, decimal nextYearScheduled, decimal currentMonthGrandTotal, decimal currentMonthScheduledGrandTotal, decimal nextMonthScheduledGrandTotal, decimal nextYearScheduledGrandTotal)
        {
            ItemSummary result = new ItemSummary();
            result._item = item;
            result._currentMonth = currentMonth;
            result._currentMonthScheduled = currentMonthScheduled;
            result._nextMonthScheduled = nextMonthScheduled;
            result._nextYearScheduled = nextYearScheduled;
            result._currentMonthGrandTotal = currentMonthGrandTotal;
            result._currentMonthScheduledGrandTotal = currentMonthScheduledGrandTotal;
            result._nextMonthScheduledGrandTotal = nextMonthScheduledGrandTotal;
            result._nextYearScheduledGrandTotal = nextYearScheduledGrandTotal;
            return result;
        }

        public Item Item
        {
            get { return _item; }
        }

        public decimal CurrentMonth
        {
            get { return _currentMonth; }
        }

        public decimal CurrentMonthScheduled
        {
            get { return _currentMonthScheduled; }
        }

        public decimal NextMonthScheduled
        {
            get { return _nextMonthScheduled; }
        }

        public decimal NextYearScheduled
        {
            get { return _nextYearScheduled; }
        }

        public decimal CurrentMonthGrandTotal
        {
            get { return _currentMonthGrandTotal; }
        }

        public decimal CurrentMonthScheduledGrandTotal
        {
            get { return _currentMonthScheduledGrandTotal; }
        }

        public decimal NextMonthScheduledGrandTotal
        {
            get { return _nextMonthScheduledGrandTotal; }
        }

        public decimal NextYearScheduledGrandTotal
        {
            get { return _nextYearScheduledGrandTotal; }
        }

        /// <summary>
        /// Each setter replaces one value outright; none adds to the figure already held.
        /// </summary>
        internal void SetCurrentMonth(decimal value)
        {
            _currentMonth = value;
        }

        internal void SetCurrentMonthScheduled(decimal value)
        {
            _currentMonthScheduled = value;
        }

        internal void SetNextMonthScheduled(decimal value)
        {
            _nextMonthScheduled = value;
        }

        internal void SetNextYearScheduled(decimal value)
        {
            _nextYearScheduled = value;
        }

        internal void SetCurrentMonthGrandTotal(decimal value)
        {
            _currentMonthGrandTotal = value;
        }

        internal void setCurrentMonthScheduledGrandTotal(decimal value)
        {
            _currentMonthScheduledGrandTotal = value;
        }

        internal void SetNextMonthScheduledGrandTotal(decimal value)
        {
            _nextMonthScheduledGrandTotal = value;
        }

        internal void SetNextYearScheduledGrandTotal(decimal value)
        {
            _nextYearScheduledGrandTotal = value;
        }
    }
}
