/*
 * Adds up the amounts of scheduled cash flows for one item, either over every date or just for one
 * calendar year and month, using a cash flow list given when the object is made. If a decimal sum
 * overflows, the total comes back as 0.
 */
using System;
using CSLA;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library
{
    public class ScheduledTotals : ReadOnlyBase
    {
        #region Business Methods

        private ScheduledCashFlowList _scheduledCashFlow;

        /// <summary>
        /// A flow counts only when its item, year and month all match; month is 1 to 12 as in
        /// DateTime.Month. For example, flows of 10 and -4 in that month give 6.
        /// </summary>
        public Decimal GetTotal(Guid item, int year, int month)
        {
            // If the decimal sum overflows, 0 is returned instead of a partial sum.
            try
            {
                Decimal sum = 0;

                foreach (ScheduledCashFlow sched in _scheduledCashFlow)
                {
                    if (sched.Item == item)
                        if (sched.Date.Year == year)
                            if (sched.Date.Month == month)
                                sum += sched.Amount;
                }

                return sum;
            }
            catch (System.OverflowException)
            {
                // Handle the overflow.
                return 0;

            }
        }

        /// <summary>
        /// Sums every flow for the item, whatever its date, and returns 0 when there are none.
        /// </summary>
        public Decimal GetTotal(Guid item)
        {
            try
            {
                Decimal sum = 0;

                foreach (ScheduledCashFlow sched in _scheduledCashFlow)
                {
                    if (sched.Item == item)
                        sum += sched.Amount;
                }

                return sum;
            }
            catch (System.OverflowException)
            {
                // Handle the overflow.
                return 0;

            }
        }

        #endregion

        #region Factory Methods

        private ScheduledTotals(ScheduledCashFlowList scheduledCashFlow)
        {
            // The list is kept by reference, so flows added to it later are counted by later
            // calls; a null list makes GetTotal throw.
            _scheduledCashFlow = scheduledCashFlow;
        }

        internal static ScheduledTotals NewScheduledTotals(ScheduledCashFlowList scheduledCashFlow)
        {
            return new ScheduledTotals(scheduledCashFlow);
        }

        #endregion
    }
}
