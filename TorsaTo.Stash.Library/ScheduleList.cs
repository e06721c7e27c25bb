/*
 * Keeps the Schedule children of one Item, sets their parent as they are added, and saves them in
 * two passes, deletions first and then live items, within one OleDb transaction. It also declares
 * the enums used to set up schedules and their amounts.
 */
using System;
using CSLA;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library
{
    [Serializable()]
    public class ScheduleList : BusinessCollectionBase
    {
        #region Business Methods

        /// <summary>
        /// Passed to every schedule on Add, so each child always points at the list's owner.
        /// </summary>
        private Item _Parent;

        /// <summary>
        /// Moves every schedule in deletedList back into the live list; each pass removes index 0,
        /// so the loop ends when the deleted list is empty, and Add gives each schedule the parent
        /// again before MarkUndeleted clears its deleted flag.
        /// </summary>
        internal void Undelete()
        {
            while (deletedList.Count > 0)
            {
                Schedule schedule = (Schedule)deletedList[0];
                deletedList.RemoveAt(0);
                Add(schedule);
                schedule.MarkUndeleted();
            }
        }

        public Schedule this[int index]
        {
            get { return (Schedule)List[index]; }
        }

        /// <summary>
        /// Appends the schedule and then links it to this list's owner through SetParent.
        /// </summary>
        internal void Add(Schedule item)
        {
            List.Add(item);
            item.SetParent(_Parent);
        }

        public Schedule NewSchedule()
        {
            Schedule schedule = Schedule.NewSchedule();
            Add(schedule);
            return schedule;
        }

        public void Remove(Schedule item)
        {
            List.Remove(item);
        }

        public Boolean Contains(Schedule item)
        {
            // Matches through Schedule.Equals, not by reference.
            foreach (Schedule i in List)
                if (i.Equals(item))
                    return true;
            return false;
        }

        public Boolean ContainsDeleted(Schedule item)
        {
            foreach (Schedule i in deletedList)
                if (i.Equals(item))
                    return true;
            return false;
        }

        public int IndexOf(Schedule schedule)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Equals(schedule))
                    return i;
            // Returns -1 when no live schedule matches.
            return -1;
        }

        #endregion

        #region Factory Methods

        private ScheduleList(Item parent)
        {
            _Parent = parent;
            MarkAsChild();
        }

        internal static ScheduleList NewScheduleList(Item parent)
        {
            return new ScheduleList(parent);
        }

        /// <summary>
        /// Deleted schedules are written before the live ones; clearing deletedList afterwards
        /// means those deletions are not sent again.
        /// </summary>
        internal void Update(OleDbTransaction transaction)
        {
            // update (thus deleting) any deleted child objects
            foreach (Schedule schedule in deletedList)
                schedule.Update(transaction);

            // now that they are deleted, remove them from memory too
            deletedList.Clear();

            // update any existing child objects
            foreach (Schedule schedule in List)
                schedule.Update(transaction);
        }

        #endregion
    }

    public enum ScheduleEndAccountCondition{
        TargetBalance,
        SpecificBalance
    }

    /// <summary>
    /// ScheduleException stores this as an int, so the member order matters: Fixed is 0, Percent 1
    /// and Interest 2; reordering would change the meaning of rows already stored.
    /// </summary>
    public enum ScheduleAmountType
    {
        Fixed,
        Percent,
        Interest
    }

    [Serializable]
    public enum TimePeriod
    {
        Day,
        Week,
        Month,
        Year
    }

    public enum ScheduleEndType
    {
        Never,
        Date,
        Account,
        NumberOfTimes
    }

    public enum ScheduleRecurrenceType
    {
        None,
        Daily,
        Weekly,
        Monthly,
        MonthlySpecialized,
        Yearly,
        YearlySpecialized
    }

    public enum ScheduleMonthlyOrdinal
    {
        First,
        Second,
        Third,
        Fourth,
        Last
    }

    public enum ScheduleMonthlyWeekDay
    {
        Day,
        WeekDay,
        WeekendDay,
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday
    }
}
