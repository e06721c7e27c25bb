/*
 * Produces a cash-flow forecast for a date range from a budget file. DataPortal_Fetch sets
 * starting balances from the accounts, then walks the schedules of the budget's item trees in date
 * order, using a SortedList of ScheduleCalculation entries as a queue. Each step takes the
 * earliest entry, works out its amount with CalculateScheduleAmount, records a ScheduledCashFlow
 * when the amount is nonzero, and queues that schedule's following date. AccountBalances and
 * ScheduledTotals are both built over the same ScheduledCashFlowList, so all three share the flows
 * added here.
 */
using System;
using System.Data.OleDb;
using System.Collections;
using CSLA;

namespace TorsaTo.Stash.Library
{
    [Serializable]
    public class Forecast : ReadOnlyBase
    {
        private class Criteria
        {
            public string Filename;
            public Guid AccountForecast;
            public DateTime From;
            public DateTime To;

            public Criteria(string filename, Guid accountForecast, DateTime from, DateTime to)
            {
                Filename = filename;
                AccountForecast = accountForecast;
                From = from;
                To = to;
            }
        }

        /// <summary>
        /// One pending occurrence of a schedule, used as both key and value in the SortedList
        /// queue.
        /// </summary>
        private class ScheduleCalculation : IComparable
        {
            public DateTime Date;
            public Guid Item;
            public Guid Schedule;

            public ScheduleCalculation(DateTime date, Guid item, Guid schedule)
            {
                Date = date;
                this.Item = item;
                this.Schedule = schedule;
            }

            /// <summary>
            /// Orders by date, then item id, then schedule id, so the queue yields the earliest
            /// occurrence first and ties resolve the same way every run. SortedList rejects equal
            /// keys, so two entries with the same date, item and schedule cannot be queued
            /// together. A null argument sorts before this one; any other type throws.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj == null) return 1;
                if (obj.GetType() != this.GetType())
                {
                    // ERROR
                    throw new ArgumentException("obj is not of type " + this.GetType().ToString() + ".");
                }
                ScheduleCalculation that = (ScheduleCalculation)obj;
                int thisres = this.Date.CompareTo(that.Date);
                if (thisres == 0)
                {
                    int cashres = this.Item.CompareTo(that.Item);
                    if (cashres == 0)
                    {
                        return this.Schedule.CompareTo(that.Schedule);
                    }
                    else
                    {
                        return cashres;
                    }
                }
                else
                {
                    return thisres;
                }
            }
        }

        /// <summary>
        /// Starting balances per account, set in DataPortal_Fetch and read back when percent,
        /// interest and account-end amounts are computed.
        /// </summary>
        private AccountBalances _accountBalances;
        /// <summary>
        /// Created by the field initializer, which runs before the constructor body, so the
        /// constructor can hand it to AccountBalances and ScheduledTotals.
        /// </summary>
        private ScheduledCashFlowList _scheduledCashFlow = ScheduledCashFlowList.NewScheduledCashFlowList();
        private ScheduledTotals _scheduledTotals;


        /// <summary>
        /// Both derived objects are given the one cash-flow list that DataPortal_Fetch fills.
        /// </summary>
        private Forecast()
        {
            _accountBalances = AccountBalances.NewAccountBalances(_scheduledCashFlow);
            _scheduledTotals = ScheduledTotals.NewScheduledTotals(_scheduledCashFlow);
        }

        public ScheduledCashFlowList ScheduledCashFlow
        {
            get { return _scheduledCashFlow; }
        }

        public AccountBalances AccountBalances
        {
            get { return _accountBalances; }
        }

        public ScheduledTotals ScheduledTotals
        {
            get { return _scheduledTotals; }
        }

        /// <summary>
        /// Goes through the CSLA data portal, which creates the object and calls DataPortal_Fetch
        /// with these criteria.
        /// </summary>
        public static Forecast GetForecast(string filename, DateTime from, DateTime to)
        {
            Criteria criteria = new Criteria(filename, Guid.Empty, from, to);
            return (Forecast)CSLA.DataPortal.Fetch(criteria);
        }

        public static Forecast GetForecastUntilAccountEnd(DateTime from, Guid account)
        {
            return new Forecast();
        }

        protected override void DataPortal_Fetch(object criteria)
        {
            Criteria crit = (Criteria)criteria;
            // Starting balances come from the account list dated the day before From; the budget
            // then supplies the schedules.
            AccountList accounts = AccountList.GetAccountList(crit.Filename, crit.From.AddDays(-1));
            foreach (Account account in accounts)
            {
                _accountBalances.SetStartingBalance(account.Id, account.Balance);
            }
            Budget budget = Budget.GetBudget(crit.Filename);

            SortedList scheduleList = new SortedList();

            bool alldone = false;
            PopulateScheduleList(crit.From, budget, scheduleList);
            // The loop ends when the queue empties or its earliest entry falls after To; entries
            // after To are left unprocessed.
            while (!alldone && scheduleList.Keys.Count > 0)
            {
                ScheduleCalculation calc = (ScheduleCalculation)scheduleList.GetByIndex(0);
                if (calc.Date > crit.To)
                {
                    alldone = true;
                }
                else
                {
                    Schedule schedule = budget.GetSchedule(calc.Schedule);
                    decimal amount;
                    try
                    {
                        // An OverflowException from the amount arithmetic is treated as a zero
                        // amount, so nothing is recorded for this occurrence but the schedule
                        // still moves on to its next date.
                        amount = CalculateScheduleAmount(accounts, calc.Date, schedule);
                    }
                    catch (OverflowException)
                    {
                        amount = 0;
                    }
                    if (amount != 0)
                    {
                        // An empty schedule description falls back to the item's name.
                        _scheduledCashFlow.Add(TorsaTo.Stash.Library.ScheduledCashFlow.NewScheduledCashFlow(schedule.Item.Id, schedule.Id, (schedule.Description.Length == 0 ? schedule.Item.Name : schedule.Description), calc.Date, amount, schedule.AccountOut, schedule.AccountIn));
                    }
                    // The processed entry is removed before its successor is queued; a next date
                    // equal to the current one means no further occurrence, which drops the
                    // schedule from the queue.
                    scheduleList.RemoveAt(0);
                    DateTime nextDate = schedule.NextScheduleDate(calc.Date);
                    if (nextDate != calc.Date)
                    {
                        ScheduleCalculation newCalc = new ScheduleCalculation(nextDate, schedule.Item.Id, schedule.Id);
                        scheduleList.Add(newCalc, newCalc);
                    }
                }
            }
        }

        /// <summary>
        /// Works out one occurrence's amount. Fixed uses Amount as is. Percent takes the
        /// AmountAccount balance at the date, sign-flipped for non-debit accounts, times Amount,
        /// rounded to a whole number: 1234.50 × 0.1 = 123.45, giving 123. Any other amount type
        /// leaves 0.
        /// </summary>
        private decimal CalculateScheduleAmount(AccountList accounts, DateTime date, Schedule schedule)
        {
            decimal amount = 0;
            if (schedule.AmountType == ScheduleAmountType.Fixed)
            {
                amount = schedule.Amount;
            }
            else if (schedule.AmountType == ScheduleAmountType.Percent)
            {
                decimal accountBalance = _accountBalances.GetBalance(schedule.AmountAccount, date);
                Account acc = accounts.GetAccount(schedule.AmountAccount);
                if (!acc.Debit)
                {
                    accountBalance *= -1;
                }
                // Math.Round on a decimal with no digit count rounds to an integer, halves to
                // even.
                amount = Math.Round(accountBalance * (schedule.Amount));
                // A negative condition keeps the amount only while the adjusted balance is zero or
                // below; a positive one only while it is zero or above.
                if (schedule.AmountAccountCondition < 0)
                {
                    if (accountBalance > 0) amount = 0;
                }
                else if (schedule.AmountAccountCondition > 0)
                {
                    if (accountBalance < 0) amount = 0;
                }
            }
            else if (schedule.AmountType == ScheduleAmountType.Interest)
            {
                decimal accountBalance = _accountBalances.GetBalance(schedule.AmountAccount, date);
                Account acc = accounts.GetAccount(schedule.AmountAccount);
                if (!acc.Debit)
                {
                    accountBalance *= -1;
                }
                // Amount is applied as a yearly rate with one twelfth taken: 1000 × 0.05 = 50, and
                // 50 / 12 = 4.1666…, rounded to 4.17.
                amount = (accountBalance) * (schedule.Amount);
                amount = Math.Round(amount / 12, 2);
                if (schedule.AmountAccountCondition < 0)
                {
                    if (accountBalance > 0) amount = 0;
                }
                else if (schedule.AmountAccountCondition > 0)
                {
                    if (accountBalance < 0) amount = 0;
                }
            }
            // The sign is dropped here; the direction of the flow is carried by the AccountOut and
            // AccountIn recorded with it.
            amount = Math.Abs(amount);
            // End rules may then zero the amount: Date once the date passes EndDate, NumberOfTimes
            // once the count of occurrences up to this date exceeds EndNumberOfTimes.
            if (schedule.EndType == ScheduleEndType.Date)
            {
                if (date > schedule.EndDate)
                {
                    amount = 0;
                }
            }
            else if (schedule.EndType == ScheduleEndType.NumberOfTimes)
            {
                int numberOfTimes = schedule.TimesOccuredUntilDate(date);
                if (numberOfTimes > schedule.EndNumberOfTimes)
                {
                    amount = 0;
                }
            }
            else if (schedule.EndType == ScheduleEndType.Account)
            {
                // work out what the balance after this transaction will be
                decimal accountBalance = _accountBalances.GetBalance(schedule.EndAccount, date);
                Account acc = accounts.GetAccount(schedule.EndAccount);
                decimal balanceAfter = accountBalance;
                // The amount leaves the end account when it is the AccountOut and enters it when
                // it is the AccountIn; a Guid.Empty side is ignored.
                if (schedule.AccountOut != Guid.Empty && schedule.AccountOut == schedule.EndAccount)
                {
                    balanceAfter -= amount;
                }
                if (schedule.AccountIn != Guid.Empty && schedule.AccountIn == schedule.EndAccount)
                {
                    balanceAfter += amount;
                }

                // The target is the schedule's own balance for SpecificBalance, otherwise the
                // account's TargetBalance.
                decimal target;
                if (schedule.EndAccountCondition == ScheduleEndAccountCondition.SpecificBalance)
                {
                    target = schedule.EndAccountBalance;
                }
                else
                {
                    target = acc.TargetBalance;
                }

                // If the balance after this flow would pass the target, the amount is cut to the
                // gap: balance 900, amount 200 in, target 1000 gives 1100 > 1000, so the amount
                // becomes 100.
                if (acc.Debit)
                {
                    if (balanceAfter > target)
                    {
                        amount = target - accountBalance;
                    }
                }
                else
                {
                    if (balanceAfter > target)
                    {
                        amount = target - accountBalance;
                    }
                }
            }
            return amount;
        }

        /// <summary>
        /// Seeds the queue from the budget's three item trees in turn.
        /// </summary>
        private void PopulateScheduleList(DateTime start, Budget budget, SortedList scheduleList)
        {
            RecursePopulateScheduleList(budget.Income, start, budget, scheduleList);
            RecursePopulateScheduleList(budget.Expenses, start, budget, scheduleList);
            RecursePopulateScheduleList(budget.Neutral, start, budget, scheduleList);
        }

        /// <summary>
        /// Queues the first occurrence of each of this item's schedules on or after start, by
        /// asking for the next date after the day before, then recurses into child items so every
        /// schedule in the tree is visited.
        /// </summary>
        private void RecursePopulateScheduleList(Item item, DateTime start, Budget budget, SortedList scheduleList)
        {
            foreach (Schedule schedule in item.Schedule)
            {
                DateTime nextDate = schedule.NextScheduleDate(start.AddDays(-1));
                // A returned date equal to the input means the schedule has no occurrence from
                // start on, so it is not queued.
                if (nextDate != start.AddDays(-1))
                {
                    ScheduleCalculation calc = new ScheduleCalculation(nextDate, item.Id, schedule.Id);
                    scheduleList.Add(calc, calc);
                }
            }
            foreach (Item anItem in item.Items)
            {
                RecursePopulateScheduleList(anItem, start, budget, scheduleList);
            }
        }
    }
}
