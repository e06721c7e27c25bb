/*
 * Builds a read-only summary from a loaded budget and a list of accounts. DataPortal_Fetch gets a
 * forecast that covers the current month and the eleven months after it, along with the actual
 * cash flows of the current month. It then walks each root item tree and records every item's own
 * actual and scheduled amounts. A second pass adds each item's amounts to itself and to every
 * ancestor to produce grand totals. A final pass records each account's current balance and its
 * forecast balances at three month ends.
 */
using System;
using System.Data.OleDb;

using CSLA;

using TorsaTo.Stash.AccessLibrary;

namespace TorsaTo.Stash.Library
{
    public class BudgetSummary : ReadOnlyBase
    {
        #region Collection Fields

        private ItemSummaryList _itemSummary = ItemSummaryList.NewItemSummaryList();
        private AccountSummaryList _accountSummary = AccountSummaryList.NewAccountSummaryList();

        #endregion


        #region Factory Methods

        private BudgetSummary()
        {
            /* require use of factory methods */
        }

        /// <summary>
        /// The data portal runs DataPortal_Fetch with these two objects in the Criteria; the budget
        /// supplies the filename for every database read.
        /// </summary>
        public static BudgetSummary GetBudgetSummary(Budget budget, AccountList accounts)
        {
            //Returns a fully populated object.
            return (BudgetSummary)DataPortal.Fetch(new Criteria(budget, accounts));
        }

        #endregion

        #region Public Properties
        public ItemSummaryList ItemSummaryList
        {
            get
            {
                return _itemSummary;
            }
        }

        public AccountSummaryList AccountSummaryList
        {
            get
            {
                return _accountSummary;
            }
        }
        #endregion

        #region Criteria

        [Serializable()]
        private class Criteria
        {
            public Budget Budget;
            public AccountList Accounts;

            public Criteria()
            {
            }

            public Criteria(Budget budget, AccountList accounts)
            {
                Budget = budget;
                Accounts = accounts;
            }

        }
        #endregion

        #region Data Access

        protected override void DataPortal_Fetch(object criteria)
        {
            Criteria myCriteria = (Criteria)criteria;

            //Loads ItemSummary with sum of Budget and Schedule information.
            //populates AccountSummary with sum of Budget and Schedule information.

            ///Calculate the dates that will be required to get all the information from the access database.
            DateTime thisMonthStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The last day of the current month, found with DaysInMonth; for a 30-day month this
            // is day 30.
            DateTime thisMonthEnd = new DateTime(thisMonthStart.Year, thisMonthStart.Month, DateTime.DaysInMonth(thisMonthStart.Year, thisMonthStart.Month));
            // Moves eleven months past the first of this month, then to that month's last day. For
            // a current month M, the forecast therefore ends at the end of month M+11, which
            // covers twelve months in all.
            DateTime nextTwelveMonth = thisMonthStart.AddMonths(11);
            nextTwelveMonth = new DateTime(nextTwelveMonth.Year, nextTwelveMonth.Month, DateTime.DaysInMonth(nextTwelveMonth.Year, nextTwelveMonth.Month));

            ///Get the forecast.
            Forecast myForecast = Forecast.GetForecast(myCriteria.Budget.Filename, thisMonthStart, nextTwelveMonth);

            //Get the cash flow list.
            CashFlowList cashFlow = CashFlowList.GetCashFlowList(myCriteria.Budget.Filename, myCriteria.Budget, thisMonthStart, thisMonthEnd);

            ///Loop the items and build the ItemSummaryList.
            RecurseBuildItemSummary(myCriteria.Budget.Income, myForecast, cashFlow);
            RecurseBuildItemSummary(myCriteria.Budget.Expenses, myForecast, cashFlow);
            RecurseBuildItemSummary(myCriteria.Budget.Neutral, myForecast, cashFlow);

            //Fill in grand totals since they have to be calculated and are not in the database.
            foreach (ItemSummary itemSummary in _itemSummary)
            {
                Item parentItem;
                parentItem = itemSummary.Item;
                // The walk starts at the summary's own item, so each grand total includes the
                // item's own amount plus the amount of every descendant. For example, a parent
                // with its own 10 and two children with 5 and 7 gets a grand total of 22.
                while (parentItem != null)
                {
                    ItemSummary parentItemSummary;
                    // Looks up the summary that the first pass built for this item.
                    parentItemSummary = _itemSummary[parentItem];
                    try
                    {
                        // Decimal addition throws OverflowException when the sum leaves the
                        // decimal range. When that happens, this one grand total is set to 0 and
                        // the walk goes on with the other totals.
                        parentItemSummary.SetCurrentMonthGrandTotal(parentItemSummary.CurrentMonthGrandTotal + itemSummary.CurrentMonth);
                    }
                    catch (OverflowException)
                    {
                        parentItemSummary.SetCurrentMonthGrandTotal(0);
                    }

                    try
                    {
                        parentItemSummary.setCurrentMonthScheduledGrandTotal(parentItemSummary.CurrentMonthScheduledGrandTotal + itemSummary.CurrentMonthScheduled);
                    }
                    catch (OverflowException)
                    {
                        parentItemSummary.setCurrentMonthScheduledGrandTotal(0);
                    }

                    try
                    {
                        parentItemSummary.SetNextMonthScheduledGrandTotal(parentItemSummary.NextMonthScheduledGrandTotal + itemSummary.NextMonthScheduled);
                    }
                    catch (OverflowException)
                    {
                        parentItemSummary.SetNextMonthScheduledGrandTotal(0);
                    }

                    try
                    {
                        parentItemSummary.SetNextYearScheduledGrandTotal(parentItemSummary.NextYearScheduledGrandTotal + itemSummary.NextYearScheduled);
                    }
                    catch (OverflowException)
                    {
                        parentItemSummary.SetNextYearScheduledGrandTotal(0);
                    }

                    parentItem = parentItem.Parent;
                }
            }

            ///Build AccountSummaryList
            foreach (Account account in myCriteria.Accounts)
            {
                // The month ends are recomputed from the clock for each account, using the same
                // rules as above.
                DateTime thisMonthStartX = DateTime.Now;
                thisMonthStartX = new DateTime(thisMonthStartX.Year, thisMonthStartX.Month, 1);
                DateTime thisMonthEndX = new DateTime(thisMonthStartX.Year, thisMonthStartX.Month, DateTime.DaysInMonth(thisMonthStartX.Year, thisMonthStartX.Month));
                DateTime nextMonth = thisMonthStartX.AddMonths(1);
                // The last day of next month; for a 31-day month followed by a 30-day month, this
                // is day 30.
                nextMonth = new DateTime(nextMonth.Year, nextMonth.Month, DateTime.DaysInMonth(nextMonth.Year, nextMonth.Month));
                DateTime nextYear = thisMonthStartX.AddYears(1);
                // The last day of the same calendar month one year ahead.
                nextYear = new DateTime(nextYear.Year, nextYear.Month, DateTime.DaysInMonth(nextYear.Year, nextYear.Month));

                AccountSummary accountSummary = AccountSummary.NewAccountSummary(account, 0, 0, 0, 0);

                //Set account values.
                accountSummary.SetCurrentBalance(account.Balance);
                // GetBalance receives the account Id and a month-end date, and its result is
                // stored as the forecast balance at that point.
                accountSummary.SetScheduledEndOfMonthBalance(myForecast.AccountBalances.GetBalance(account.Id, thisMonthEndX));
                accountSummary.SetScheduledEndOfNextMonthBalance(myForecast.AccountBalances.GetBalance(account.Id, nextMonth));
                accountSummary.SetScheduledEndOfNextYearBalance(myForecast.AccountBalances.GetBalance(account.Id, nextYear));

                //Add it to the collection.
                _accountSummary.Add(accountSummary);

            }
        }

        /// <summary>
        /// Records only the item's own amounts, not its children's. The children follow in
        /// pre-order through the loop at the end, so _itemSummary lists each item before its
        /// subtree.
        /// </summary>
        private void RecurseBuildItemSummary(Item item, Forecast forecast, CashFlowList cashFlow)
        {
            DateTime thisMonthStart = DateTime.Now;
            thisMonthStart = new DateTime(thisMonthStart.Year, thisMonthStart.Month, 1);
            DateTime nextMonth = thisMonthStart.AddMonths(1);

            ItemSummary itemSummary = ItemSummary.NewItemSummary(item, 0, 0, 0, 0, 0, 0, 0, 0);
            decimal accumulate = 0;
            //Tally the cash flow amounts of all actual transactions.
            try
            {
                // Sums the amounts of this month's cash flows booked to exactly this item; flows
                // booked to child items are left for their own summaries.
                foreach (CashFlow entry in cashFlow)
                {
                    if (entry.Item == item.Id)
                    {
                        accumulate += entry.Amount;
                    }
                }
            }
            catch (OverflowException)
            {
                // On overflow, the actual amount for this item is reported as 0 instead of failing
                // the whole summary.
                accumulate = 0;
            }
            itemSummary.SetCurrentMonth(accumulate);

            itemSummary.SetCurrentMonthScheduled(forecast.ScheduledTotals.GetTotal(item.Id, thisMonthStart.Year, thisMonthStart.Month));
            itemSummary.SetNextMonthScheduled(forecast.ScheduledTotals.GetTotal(item.Id, nextMonth.Year, nextMonth.Month));
            itemSummary.SetNextYearScheduled(forecast.ScheduledTotals.GetTotal(item.Id));

            _itemSummary.Add(itemSummary);
            foreach (Item indItem in item.Items)
            {
                RecurseBuildItemSummary(indItem, forecast, cashFlow);
            }
        }



        #endregion
    }
}
