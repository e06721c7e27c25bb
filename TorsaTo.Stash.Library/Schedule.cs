/*
 * Holds one scheduled amount for an Item: the accounts it involves, how the amount is worked out,
 * a recurrence rule and an end rule. Property setters change a field only when the value differs
 * and then call MarkDirty, which decides whether Update has anything to write. NextScheduleDate
 * works out the next occurrence after a given date for the current recurrence type.
 * TimesOccuredUntilDate counts occurrences by calling NextScheduleDate repeatedly, starting the
 * day before Begins. Objects come from NewSchedule or from GetSchedule, which reads one data row
 * through Fetch, and are saved by Update inside the caller's OleDb transaction together with their
 * ScheduleExceptionList.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Runtime.Serialization;
using System.Threading;
using CSLA;

// Represents a Schedule that is part of an Item

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// Child business object: the constructor calls MarkAsChild, so it is saved when its owner
	/// calls Update with a transaction, not on its own. Identity is the Guid in _id, which Equals,
	/// GetHashCode and ToString all use.
	/// </summary>
	[Serializable()]
	public class Schedule : BusinessBase
	{
		// Internal members managed by your code

		private Guid _id;
		/// <summary>
		/// Persisted key of the owning Item. The _item reference on the next line is not stored, so
		/// it is null after Fetch until SetParent runs.
		/// </summary>
		private Guid _itemId;
		private Item _item;

		private string _description;
		private DateTime _begins;

		private ScheduleAmountType _amountType;
		private decimal _amount;
		private Guid _amountAccount;
		/// <summary>
		/// Holds only a sign: the AmountAccountCondition setter clamps any input to -1, 0 or 1.
		/// </summary>
		private int _amountAccountCondition;

		/// <summary>
		/// Guid.Empty means no account and is written as NULL; Fetch turns NULL back into
		/// Guid.Empty. The same mapping applies to _accountIn, _amountAccount and _endAccount.
		/// </summary>
		private Guid _accountOut;
		private Guid _accountIn;

		private ScheduleRecurrenceType _recurrenceType;
		private int _recurrenceFrequency;
		/// <summary>
		/// Weekdays used by Weekly recurrence. They are persisted as seven boolean columns, Sunday
		/// to Saturday.
		/// </summary>
		private DayOfWeek[] _days;
		/// <summary>
		/// Day number used by Monthly and Yearly. When a month is shorter than this, Monthly falls
		/// back to that month's last day.
		/// </summary>
		private int _dayOfMonth;
		/// <summary>
		/// The ordinal and the weekday kind together drive MonthlySpecialized and
		/// YearlySpecialized, for example Second with Tuesday, or Last with WeekendDay.
		/// </summary>
		private ScheduleMonthlyOrdinal _recurrenceOrdinal;
		private ScheduleMonthlyWeekDay _recurrenceWeekDay;
		/// <summary>
		/// Month number read by ToDescriptiveString for the yearly texts. The date calculations
		/// take the month from _begins instead.
		/// </summary>
		private int _month;

		private ScheduleEndType _endType;
		/// <summary>
		/// DateTime.MaxValue means no end date. Update writes it as NULL and Fetch maps NULL back
		/// to MaxValue, so the sentinel survives a round trip.
		/// </summary>
		private DateTime _endDate;
		private int _endNumberOfTimes;
		private Guid _endAccount;
		private ScheduleEndAccountCondition _endAccountCondition;
		private decimal _endAccountBalance;

		private ScheduleExceptionList _exceptions;

		/// <summary>
		/// Defaults for a new schedule: a fresh Guid, Begins set to today at midnight, a fixed
		/// amount of zero, monthly on day 1 every month, never ending, and an empty weekday set.
		/// </summary>
		private Schedule()
		{ 
			_id = Guid.NewGuid();
			_itemId = Guid.Empty;
			_item = null;

			_description = string.Empty;
			_begins = DateTime.Now.Date;

			_amountType = ScheduleAmountType.Fixed;
			_amount = 0M;
			_amountAccount = Guid.Empty;
			_amountAccountCondition = 0;

			_accountOut = Guid.Empty;
			_accountIn = Guid.Empty;

			_recurrenceType = ScheduleRecurrenceType.Monthly;
			_recurrenceFrequency = 1;
			_days = new DayOfWeek[0];
			_dayOfMonth = 1;
			_recurrenceOrdinal = ScheduleMonthlyOrdinal.First;
			_recurrenceWeekDay = ScheduleMonthlyWeekDay.Day;
			_month = 0;

			_endType = ScheduleEndType.Never;
			_endDate = DateTime.MaxValue;
			_endNumberOfTimes = 0;
			_endAccount = Guid.Empty;
			_endAccountCondition = ScheduleEndAccountCondition.TargetBalance;
			_endAccountBalance = 0M;

			// The exception list receives this schedule as its parent. It is created here for both
			// new and fetched objects, so Fetch does not need to create it.
			_exceptions = ScheduleExceptionList.NewScheduleExceptionList(this);

			MarkAsChild();
		}

		/// <summary>
		/// Clears the deleted state through MarkNew. For an object that already had a database row,
		/// MarkOld then puts back its not-new state, so the next Update issues an UPDATE instead of
		/// an INSERT.
		/// </summary>
		internal void MarkUndeleted()
		{
			if (IsNew)
			{
				MarkNew();
			}
			else
			{
				MarkNew();
				MarkOld();
			}
		}

		// Declarations of all accessor properties

		public Guid Id
		{
			get	{ return _id; }
		}

		internal void SetParent(Item parent)
		{
			// Marks the object dirty only when the owner actually changes. Attaching it again to
			// the same Item leaves the dirty state as it was.
			if (_itemId != parent.Id) MarkDirty();

			_itemId = parent.Id;
			_item = parent;
		}

		internal Guid ItemId
		{
			get	{ return _itemId; }
		}

		public Item Item
		{
			get { return _item; }
		}

		public string Description
		{
			get { return _description; }
			set
			{
				// Null is stored as an empty string, so _description is never null.
				if (value == null) value = string.Empty;
				if (_description != value)
				{
					_description = value;
					MarkDirty();
				}
			}
		}

		public DateTime Begins
		{
			get { return _begins; }
			set
			{
				// The time of day is dropped before comparing. Setting 10:30 on the day already
				// stored therefore changes nothing and does not mark the object dirty.
				value = value.Date;
				if (_begins != value)
				{
					_begins = value;
					MarkDirty();
				}
			}
		}

		public ScheduleAmountType AmountType
		{
			get { return _amountType; }
			set
			{
				if (_amountType != value)
				{
					_amountType = value;
					MarkDirty();
				}
			}
		}

		public decimal Amount
		{
			get { return _amount; }
			set
			{
				if (_amount != value)
				{
					_amount = value;
					MarkDirty();
				}
			}
		}

		public Guid AmountAccount
		{
			get { return _amountAccount; }
			set
			{
				if (_amountAccount != value)
				{
					_amountAccount = value;
					MarkDirty();
				}
			}
		}

		public int AmountAccountCondition
		{
			get { return _amountAccountCondition; }
			set
			{
				// For example, 5 becomes 1, -3 becomes -1 and 0 stays 0. Because the clamping
				// happens before the comparison, setting 7 when the field already holds 1 does not
				// mark the object dirty.
				if (value < 0) value = -1;
				else if (value > 0) value = 1;

				if (value != _amountAccountCondition)
				{
					_amountAccountCondition = value;
					MarkDirty();
				}
			}
		}

		public Guid AccountOut
		{
			get { return _accountOut; }
			set
			{
				if (_accountOut != value)
				{
					_accountOut = value;
					MarkDirty();
				}
			}
		}

		public Guid AccountIn
		{
			get { return _accountIn; }
			set
			{
				if (_accountIn != value)
				{
					_accountIn = value;
					MarkDirty();
				}
			}
		}

		public ScheduleRecurrenceType RecurrenceType
		{
			get { return _recurrenceType; }
			set
			{
				if (_recurrenceType != value)
				{
					_recurrenceType = value;
					MarkDirty();
				}
			}
		}

		public int RecurrenceFrequency
		{
			get { return _recurrenceFrequency; }
			set
			{
				if (_recurrenceFrequency != value)
				{
					_recurrenceFrequency = value;
					MarkDirty();
				}
			}
		}

		/// <summary>
		/// Returns the stored array itself. SetDays is the member that copies the input and calls
		/// MarkDirty.
		/// </summary>
		public DayOfWeek[] Days
		{
			get { return _days; }
		}

		public int DayOfMonth
		{
			get { return _dayOfMonth; }
			set
			{
				if (_dayOfMonth != value)
				{
					_dayOfMonth = value;
					MarkDirty();
				}
			}
		}

		/// <summary>
		/// Clones the argument so later changes to the caller's array do not reach the schedule. It
		/// always marks the object dirty, even when the days are the same. Calling it with no
		/// arguments gives an empty set.
		/// </summary>
		public void SetDays(params DayOfWeek[] days)
		{
			_days = (DayOfWeek[])days.Clone(); MarkDirty();
		}

		public ScheduleMonthlyOrdinal RecurrenceOrdinal
		{
			get { return _recurrenceOrdinal; }
			set
			{
				if (_recurrenceOrdinal != value)
				{
					_recurrenceOrdinal = value;
					MarkDirty();
				}
			}
		}

		public ScheduleMonthlyWeekDay RecurrenceWeekDay
		{
			get { return _recurrenceWeekDay; }
			set
			{
				if (_recurrenceWeekDay != value)
				{
					_recurrenceWeekDay = value;
					MarkDirty();
				}
			}
		}

		public int Month
		{
			get { return _month; }
			set
			{
				if (_month != value)
				{
					_month = value;
					MarkDirty();
				}
			}
		}

		public ScheduleEndType EndType
		{
			get { return _endType; }
			set
			{
				if (_endType != value)
				{
					_endType = value;
					MarkDirty();
				}
			}
		}

		public DateTime EndDate
		{
			get { return _endDate; }
			set
			{
				if (_endDate != value)
				{
					_endDate = value;
					MarkDirty();
				}
			}
		}

		public int EndNumberOfTimes
		{
			get { return _endNumberOfTimes; }
			set
			{
				if (_endNumberOfTimes != value)
				{
					_endNumberOfTimes = value;
					MarkDirty();
				}
			}
		}

		public Guid EndAccount
		{
			get { return _endAccount; }
			set
			{
				if (_endAccount != value)
				{
					_endAccount = value;
					MarkDirty();
				}
			}
		}

		public ScheduleEndAccountCondition EndAccountCondition
		{
			get { return _endAccountCondition; }
			set
			{
				if (_endAccountCondition != value)
				{
					_endAccountCondition = value;
					MarkDirty();
				}
			}
		}

		public decimal EndAccountBalance
		{
			get { return _endAccountBalance; }
			set
			{
				if (_endAccountBalance != value)
				{
					_endAccountBalance = value;
					MarkDirty();
				}
			}
		}

		/// <summary>
		/// Counts the occurrences that fall on or before dateUntil, stepping from one occurrence to
		/// the next with NextScheduleDate.
		/// </summary>
		public int TimesOccuredUntilDate(DateTime dateUntil)
		{
			// Starts one day before Begins. In the recurrence branches that check whether
			// dateAfter is before Begins, the first step then returns Begins itself, so it is
			// counted.
			DateTime dt = _begins.AddDays(-1);
			int occuredcount = 0;
			dateUntil = dateUntil.Date;
			
			while (dt < dateUntil)
			{
				DateTime next = this.NextScheduleDate(dt);
				// NextScheduleDate returns its input when there is no further occurrence (None
				// after Begins, or Weekly with no days). Stopping here prevents an endless loop.
				// For example, None with Begins on Jan 1 and dateUntil on Jan 5 counts 1.
				if (next == dt) break;
				dt = next;
				// The last step can overshoot dateUntil, so only dates on or before it are
				// counted. For example, Daily every day from Jan 1 up to Jan 3 counts Jan 1, Jan 2
				// and Jan 3, giving 3.
				if (dt <= dateUntil) occuredcount++;
			}

			return occuredcount;
		}

		/// <summary>
		/// Returns the first occurrence after dateAfter, or Begins when dateAfter is earlier, for
		/// the current recurrence type. Each branch returns on its first pass, so the outer loop
		/// body runs only once.
		/// </summary>
		public DateTime NextScheduleDate(DateTime dateAfter)
		{
			while (true)
			{
				if (_recurrenceType == ScheduleRecurrenceType.None)
				{
					// A one-off schedule: Begins if it is still ahead, otherwise dateAfter itself,
					// which callers read as "no further date".
					if (dateAfter < _begins) return _begins;
					else return dateAfter;
				}
				else if (_recurrenceType == ScheduleRecurrenceType.Daily)
				{
					// When dateAfter is Begins, the next date is simply Begins plus the frequency.
					if (dateAfter.Date < _begins.Date) return _begins;
					else if (dateAfter.Date == _begins.Date) return dateAfter.Date.AddDays(_recurrenceFrequency);

					// s is the number of days from Begins to the day after dateAfter. If that is a
					// multiple of the frequency, the next day is an occurrence; otherwise the
					// offset is rounded up to the next multiple. For example, Begins Jan 1 every 3
					// days with dateAfter Jan 5 gives s = 5, which is not a multiple, so the
					// result is Jan 1 plus 6 days, Jan 7.
					TimeSpan s = (dateAfter.Date.AddDays(1) - _begins.Date);
					if ((s.Days % _recurrenceFrequency) == 0) return dateAfter.Date.AddDays(1);
					else return _begins.Date.AddDays((s.Days / _recurrenceFrequency) * _recurrenceFrequency + _recurrenceFrequency);
				}
				else if (_recurrenceType == ScheduleRecurrenceType.Weekly)
				{
					// With no days chosen there is no occurrence, so the input comes back
					// unchanged and TimesOccuredUntilDate stops.
					if (_days.Length == 0) return dateAfter;
					if (dateAfter.Date < _begins.Date) return _begins.Date;
					
					DateTime datetempAfter = dateAfter.AddDays(1);
					// Moves Begins and the day after dateAfter back to the Monday of their weeks,
					// with Sunday counted as the last day of the week. Whole weeks between the two
					// Mondays can then be counted.
					DateTime beginsMonday = _begins.Date;
					if (_begins.DayOfWeek == DayOfWeek.Tuesday) beginsMonday = beginsMonday.AddDays(-1);
					else if (_begins.DayOfWeek == DayOfWeek.Wednesday) beginsMonday = beginsMonday.AddDays(-2);
					else if (_begins.DayOfWeek == DayOfWeek.Thursday) beginsMonday = beginsMonday.AddDays(-3);
					else if (_begins.DayOfWeek == DayOfWeek.Friday) beginsMonday = beginsMonday.AddDays(-4);
					else if (_begins.DayOfWeek == DayOfWeek.Saturday) beginsMonday = beginsMonday.AddDays(-5);
					else if (_begins.DayOfWeek == DayOfWeek.Sunday) beginsMonday = beginsMonday.AddDays(-6);
					DateTime dateafterMonday = datetempAfter.Date;
					if (datetempAfter.DayOfWeek == DayOfWeek.Tuesday) dateafterMonday = dateafterMonday.AddDays(-1);
					else if (datetempAfter.DayOfWeek == DayOfWeek.Wednesday) dateafterMonday = dateafterMonday.AddDays(-2);
					else if (datetempAfter.DayOfWeek == DayOfWeek.Thursday) dateafterMonday = dateafterMonday.AddDays(-3);
					else if (datetempAfter.DayOfWeek == DayOfWeek.Friday) dateafterMonday = dateafterMonday.AddDays(-4);
					else if (datetempAfter.DayOfWeek == DayOfWeek.Saturday) dateafterMonday = dateafterMonday.AddDays(-5);
					else if (datetempAfter.DayOfWeek == DayOfWeek.Sunday) dateafterMonday = dateafterMonday.AddDays(-6);

					TimeSpan weekSpan = (dateafterMonday - beginsMonday);
					int weeks = weekSpan.Days / 7;
					// Rounds the week offset up to a multiple of the frequency, skipping weeks
					// that are not active. For example, Begins Wed Jan 3 2024 every 2 weeks with
					// dateAfter Wed Jan 10 gives weeks = 1, which is raised to 2, so the scan
					// starts Monday Jan 15.
					if (weeks != 0 && (weeks % _recurrenceFrequency) != 0) weeks = (weeks / _recurrenceFrequency) * _recurrenceFrequency + _recurrenceFrequency;

					DateTime weekStart = beginsMonday.AddDays(weeks * 7); ;
					ArrayList list = new ArrayList(_days);
					while (true)
					{
						// The scan can start earlier than dateAfter within the active week, so a
						// day must also be later than dateAfter. Since _days is not empty, some
						// day eventually matches.
						if (list.Contains(weekStart.DayOfWeek) && weekStart > dateAfter) return weekStart;

						// After the Sunday of an active week, jumps over the frequency - 1 weeks
						// that are not active, landing on the next active Monday.
						if (weekStart.DayOfWeek == DayOfWeek.Sunday)
						{
							weekStart = weekStart.AddDays(1);
							weekStart = weekStart.AddDays(7 * (_recurrenceFrequency - 1));
						}
						else
						{
							weekStart = weekStart.AddDays(1);
						}
					}
				}
				else if (_recurrenceType == ScheduleRecurrenceType.Monthly)
				{
					// An input before Begins yields Begins itself, even if its day differs from
					// _dayOfMonth.
					if (dateAfter.Date < _begins.Date) return _begins.Date;
					else if (dateAfter.Date == _begins.Date)
					{
						// From Begins, the next occurrence lies the frequency's number of months
						// later, clamped to the month's length. For example, Begins Jan 31 2024
						// monthly on day 31 gives Feb 29.
						DateTime dt = new DateTime(dateAfter.Year, dateAfter.Month, 1);
						dt = dt.AddMonths(_recurrenceFrequency);

						if (DateTime.DaysInMonth(dt.Year, dt.Month) >= this._dayOfMonth) return new DateTime(dt.Year, dt.Month, this._dayOfMonth);
						else return new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
					}

					dateAfter = dateAfter.AddDays(1);
					// Year * 12 + Month gives a running month number, so diff is the number of
					// calendar months between Begins and the day after dateAfter.
					int afterM = (dateAfter.Year * 12) + dateAfter.Month;
					int beginM = (_begins.Year * 12) + _begins.Month;
					int diff = (afterM - beginM);
					int Months = 0;

					// In an active month, the clamped day counts only if it is not earlier than
					// the day after dateAfter; otherwise the next active month is used.
					if ((diff % _recurrenceFrequency) == 0)
					{
						int daysInThatMonth = DateTime.DaysInMonth(dateAfter.Year, dateAfter.Month);
						DateTime Test;
						if (this._dayOfMonth > daysInThatMonth) Test = new DateTime(dateAfter.Year, dateAfter.Month, daysInThatMonth);
						else Test = new DateTime(dateAfter.Year, dateAfter.Month, this._dayOfMonth);
						
						if (Test >= dateAfter) return Test;
					}

					// Rounds up to the next active month. For example, Begins Jan 15 2024 every 2
					// months with dateAfter Feb 20 gives diff = 1, so Months = 2 and the result is
					// Mar 15.
					Months = ((diff / _recurrenceFrequency) * _recurrenceFrequency + _recurrenceFrequency);
					DateTime testNext = new DateTime(_begins.Year, _begins.Month, 1);
					testNext = testNext.AddMonths(Months);

					if (DateTime.DaysInMonth(testNext.Year, testNext.Month) >= this._dayOfMonth) return new DateTime(testNext.Year, testNext.Month, this._dayOfMonth);
					else return new DateTime(testNext.Year, testNext.Month, DateTime.DaysInMonth(testNext.Year, testNext.Month));
				}
				else if (_recurrenceType == ScheduleRecurrenceType.MonthlySpecialized)
				{
					int findMonth, findYear;
					// Before Begins, the search starts in Begins' own month. Otherwise it starts
					// in the first active month that holds the day after dateAfter, with diff
					// rounded up to a multiple of the frequency.
					if (dateAfter.Date < _begins.Date)
					{
						findMonth = _begins.Month;
						findYear = _begins.Year;
					}
					else
					{
						dateAfter = dateAfter.AddDays(1);
						int afterM = (dateAfter.Year * 12) + dateAfter.Month;
						int beginM = (_begins.Year * 12) + _begins.Month;
						int diff = (afterM - beginM);
						int Months = 0;
						if ((diff % _recurrenceFrequency) != 0) Months = ((diff / _recurrenceFrequency) * _recurrenceFrequency) + _recurrenceFrequency;
						else Months = ((diff / _recurrenceFrequency) * _recurrenceFrequency);
						DateTime startMonth = new DateTime(_begins.Year, _begins.Month, 1);
						startMonth = startMonth.AddMonths(Months);
						findMonth = startMonth.Month;
						findYear = startMonth.Year;
					}

					bool Found = false;
					DateTime balanceDate = DateTime.MinValue;

					while (!Found)
					{
						switch (_recurrenceWeekDay)
						{
							// With the plain Day kind, the ordinals First to Fourth mean day
							// numbers 1 to 4, and Last means the month's final day.
							case ScheduleMonthlyWeekDay.Day:
								switch (_recurrenceOrdinal)
								{
									case ScheduleMonthlyOrdinal.First:
										balanceDate = new DateTime(findYear, findMonth, 1);
										balanceDate = balanceDate.Date; break;
									case ScheduleMonthlyOrdinal.Second:
										balanceDate = new DateTime(findYear, findMonth, 2);
										balanceDate = balanceDate.Date; break;
									case ScheduleMonthlyOrdinal.Third:
										balanceDate = new DateTime(findYear, findMonth, 3);
										balanceDate = balanceDate.Date; break;
									case ScheduleMonthlyOrdinal.Fourth:
										balanceDate = new DateTime(findYear, findMonth, 4);
										balanceDate = balanceDate.Date; break;
									case ScheduleMonthlyOrdinal.Last:
										balanceDate = new DateTime(findYear, findMonth, DateTime.DaysInMonth(findYear, findMonth));
										balanceDate = balanceDate.Date; break;
								}
								break;
							default:
								ArrayList dayOfWeekList = new ArrayList();
								switch (_recurrenceWeekDay)
								{
									case ScheduleMonthlyWeekDay.WeekDay: dayOfWeekList.AddRange(new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday }); break;
									case ScheduleMonthlyWeekDay.WeekendDay: dayOfWeekList.AddRange(new DayOfWeek[] { DayOfWeek.Saturday, DayOfWeek.Sunday }); break;
									case ScheduleMonthlyWeekDay.Sunday: dayOfWeekList.Add(DayOfWeek.Sunday); break;
									case ScheduleMonthlyWeekDay.Monday: dayOfWeekList.Add(DayOfWeek.Monday); break;
									case ScheduleMonthlyWeekDay.Tuesday: dayOfWeekList.Add(DayOfWeek.Tuesday); break;
									case ScheduleMonthlyWeekDay.Wednesday: dayOfWeekList.Add(DayOfWeek.Wednesday); break;
									case ScheduleMonthlyWeekDay.Thursday: dayOfWeekList.Add(DayOfWeek.Thursday); break;
									case ScheduleMonthlyWeekDay.Friday: dayOfWeekList.Add(DayOfWeek.Friday); break;
									case ScheduleMonthlyWeekDay.Saturday: dayOfWeekList.Add(DayOfWeek.Saturday); break;
								}

								// Last walks backward from the month's final day to the nearest
								// matching weekday. For example, Last with WeekDay in a month
								// ending on a Sunday gives the Friday two days earlier.
								if (_recurrenceOrdinal == ScheduleMonthlyOrdinal.Last)
								{
									DateTime checkDay = new DateTime(findYear, findMonth, DateTime.DaysInMonth(findYear, findMonth));
									while (!dayOfWeekList.Contains(checkDay.DayOfWeek))
									{
										checkDay = checkDay.AddDays(-1);
									}
									balanceDate = checkDay.Date;
								}
								else
								{
									// Walks forward from the 1st, counting matching days until the
									// count equals the ordinal. For example, Second with Tuesday
									// in Jan 2024, where Jan 1 is a Monday, gives Jan 9.
									DateTime checkDay = new DateTime(findYear, findMonth, 1);
									int match = 0;
									while (true)
									{
										if (dayOfWeekList.Contains(checkDay.DayOfWeek))
										{
											match++;
											if (match == 1 && _recurrenceOrdinal == ScheduleMonthlyOrdinal.First) { balanceDate = checkDay.Date; break; }
											else if (match == 2 && _recurrenceOrdinal == ScheduleMonthlyOrdinal.Second) { balanceDate = checkDay.Date; break; }
											else if (match == 3 && _recurrenceOrdinal == ScheduleMonthlyOrdinal.Third) { balanceDate = checkDay.Date; break; }
											else if (match == 4 && _recurrenceOrdinal == ScheduleMonthlyOrdinal.Fourth) { balanceDate = checkDay.Date; break; }
										}
										checkDay = checkDay.AddDays(1);
									}
								}

								break;
						}

						// A date on or before dateAfter minus one day is too early, so the search
						// moves ahead by the frequency in months and tries again. In the branch
						// that added one day to dateAfter, this rejects dates up to and including
						// the original input.
						if (balanceDate <= dateAfter.Date.AddDays(-1))
						{
							//Not found because exist in the past (or the day that they requested)
							//So try the next recurrence
							DateTime testNext = new DateTime(findYear, findMonth, 1);
							testNext = testNext.AddMonths(_recurrenceFrequency);
							findYear = testNext.Year;
							findMonth = testNext.Month;
						}
						else
						{
							Found = true;
						}
					}

					return balanceDate.Date;
				}
				else if (_recurrenceType == ScheduleRecurrenceType.Yearly)
				{
					// Yearly keeps the month of Begins and uses _dayOfMonth as the day. The year
					// offset is at least 1, and one more year is added if that date is still
					// earlier than the day after dateAfter. For example, Begins Mar 10 2023 with
					// dateAfter Jun 1 2024 gives Mar 10 2025. The DateTime constructor throws if
					// _dayOfMonth does not exist in that month.
					if (dateAfter.Date < _begins.Date) return _begins.Date;
					dateAfter = dateAfter.Date.AddDays(1);
					int multiples = dateAfter.Year - _begins.Year;
					if (multiples == 0) multiples = 1;
					DateTime dt = new DateTime(_begins.Year + multiples, _begins.Month, _dayOfMonth);
					if (dt < dateAfter.Date)
					{
						multiples++;
						dt = new DateTime(_begins.Year + multiples, _begins.Month, _dayOfMonth);
					}

					return dt.Date;
				}
				else
				{
					// The yearly counterpart of MonthlySpecialized. The search month is Begins'
					// month, in Begins' year or in a later year (at least one later) based on the
					// day after dateAfter. The same ordinal and weekday search picks the day.
					int findMonth, findYear;
					if (dateAfter.Date < _begins.Date)
					{
						findMonth = _begins.Month;
						findYear = _begins.Year;
					}
					else
					{
						dateAfter = dateAfter.AddDays(1);
						int multiples = dateAfter.Year - _begins.Year;
						if (multiples == 0) multiples = 1;
						DateTime dt = new DateTime(_begins.Year + multiples, _begins.Month, 1);
						findMonth = dt.Month;
						findYear = dt.Year;
					}

					bool Found = false;
					DateTime balanceDate = DateTime.MinValue;

					while (!Found)
					{
						switch (_recurrenceWeekDay)
						{
							case ScheduleMonthlyWeekDay.Day:
								switch (_recurrenceOrdinal)
								{
									case ScheduleMonthlyOrdinal.First:
										balanceDate = new DateTime(findYear, findMonth, 1);
										balanceDate = balanceDate.Date; break;
									case ScheduleMonthlyOrdinal.Second:
										balanceDate = new DateTime(findYear, findMonth, 2);
										balanceDate = balanceDate.Date; break;
									case ScheduleMonthlyOrdinal.Third:
										balanceDate = new DateTime(findYear, findMonth, 3);
										balanceDate = balanceDate.Date; break;
									case ScheduleMonthlyOrdinal.Fourth:
										balanceDate = new DateTime(findYear, findMonth, 4);
										balanceDate = balanceDate.Date; break;
									case ScheduleMonthlyOrdinal.Last:
										balanceDate = new DateTime(findYear, findMonth, DateTime.DaysInMonth(findYear, findMonth));
										balanceDate = balanceDate.Date; break;
								}
								break;
							default:
								ArrayList dayOfWeekList = new ArrayList();
								switch (_recurrenceWeekDay)
								{
									case ScheduleMonthlyWeekDay.WeekDay: dayOfWeekList.AddRange(new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday }); break;
									case ScheduleMonthlyWeekDay.WeekendDay: dayOfWeekList.AddRange(new DayOfWeek[] { DayOfWeek.Saturday, DayOfWeek.Sunday }); break;
									case ScheduleMonthlyWeekDay.Sunday: dayOfWeekList.Add(DayOfWeek.Sunday); break;
									case ScheduleMonthlyWeekDay.Monday: dayOfWeekList.Add(DayOfWeek.Monday); break;
									case ScheduleMonthlyWeekDay.Tuesday: dayOfWeekList.Add(DayOfWeek.Tuesday); break;
									case ScheduleMonthlyWeekDay.Wednesday: dayOfWeekList.Add(DayOfWeek.Wednesday); break;
									case ScheduleMonthlyWeekDay.Thursday: dayOfWeekList.Add(DayOfWeek.Thursday); break;
									case ScheduleMonthlyWeekDay.Friday: dayOfWeekList.Add(DayOfWeek.Friday); break;
									case ScheduleMonthlyWeekDay.Saturday: dayOfWeekList.Add(DayOfWeek.Saturday); break;
								}

								if (_recurrenceOrdinal == ScheduleMonthlyOrdinal.Last)
								{
									DateTime checkDay = new DateTime(findYear, findMonth, DateTime.DaysInMonth(findYear, findMonth));
									while (!dayOfWeekList.Contains(checkDay.DayOfWeek))
									{
										checkDay = checkDay.AddDays(-1);
									}
									balanceDate = checkDay.Date;
								}
								else
								{
									DateTime checkDay = new DateTime(findYear, findMonth, 1);
									int match = 0;
									while (true)
									{
										if (dayOfWeekList.Contains(checkDay.DayOfWeek))
										{
											match++;
											if (match == 1 && _recurrenceOrdinal == ScheduleMonthlyOrdinal.First) { balanceDate = checkDay.Date; break; }
											else if (match == 2 && _recurrenceOrdinal == ScheduleMonthlyOrdinal.Second) { balanceDate = checkDay.Date; break; }
											else if (match == 3 && _recurrenceOrdinal == ScheduleMonthlyOrdinal.Third) { balanceDate = checkDay.Date; break; }
											else if (match == 4 && _recurrenceOrdinal == ScheduleMonthlyOrdinal.Fourth) { balanceDate = checkDay.Date; break; }
										}
										checkDay = checkDay.AddDays(1);
									}
								}

								break;
						}

						// Too early, so the same month of the following year is tried.
						if (balanceDate <= dateAfter.Date.AddDays(-1))
						{
							//Not found because exist in the past (or the day that they requested)
							//So try the next recurrence
							DateTime testNext = new DateTime(findYear + 1, findMonth, 1);
							findYear = testNext.Year;
							findMonth = testNext.Month;
						}
						else
						{
							Found = true;
						}
					}

					return balanceDate;
				}
			}
		}

		public DateTime PreviousSchedule(DateTime dateBefore)
		{
			return dateBefore;
		}

		/// <summary>
		/// Builds a readable sentence from the amount, the start date and the recurrence rule. For
		/// example, Weekly with Monday, Wednesday and Friday every 2 weeks appends " and recurring
		/// on Monday, Wednesday and Friday every 2 weeks".
		/// </summary>
		public string ToDescriptiveString()
		{
			string sret;

			switch (_amountType)
			{
				case ScheduleAmountType.Fixed:
					// The currency format follows the current culture.
					sret = _amount.ToString("c");
					break;
				case ScheduleAmountType.Percent:
					// The "0.00%" format multiplies by 100, so an amount of 0.05 prints as
					// "5.00%". The account is shown as its Guid text.
					sret = _amount.ToString("0.00%") + " of account " + _amountAccount;
					break;
				default:
					sret = _amount.ToString("0.00%") + " pa of account " + _amountAccount;
					break;
			}

			switch (_recurrenceType)
			{
				
				case ScheduleRecurrenceType.None:
					sret += " on " + _begins.ToString("d");
					break;

				default:
					sret += " starting on " + _begins.ToString("d");

					if (_recurrenceType == ScheduleRecurrenceType.Daily)
					{
						sret += " and recurring every ";
						if (_recurrenceFrequency > 1) sret += _recurrenceFrequency.ToString() + " days";
						else sret += "day";
					}
					else if (_recurrenceType == ScheduleRecurrenceType.Weekly)
					{
						sret += " and recurring on ";
						for (int i = 0; i < _days.Length; i++)
						{
							if (i != 0)
							{
								// Joins the names with commas, and uses " and " before the last
								// one.
								if ((_days.Length - 1) == i) sret += " and ";
								else sret += ", ";
							}
							sret += _days[i].ToString();
						}
						if (_recurrenceFrequency > 1) sret += " every " + _recurrenceFrequency.ToString() + " weeks";
						else sret += " weekly";
					}
					else if (_recurrenceType == ScheduleRecurrenceType.Monthly)
					{
						sret += " and recurring on the ";

						sret += _dayOfMonth.ToString();
						// Ordinal suffix: 1, 21 and 31 take "st", 2 and 22 take "nd", 3 and 23
						// take "rd", and all others, including 11, 12 and 13, take "th".
						if (_dayOfMonth == 1 || _dayOfMonth == 21 || _dayOfMonth == 31) sret += "st";
						else if (_dayOfMonth == 2 || _dayOfMonth == 22) sret += "nd";
						else if (DayOfMonth == 3 || _dayOfMonth == 23) sret += "rd";
						else sret += "th";

						sret += " day of every ";
						if (_recurrenceFrequency == 1) sret += "month";
						else sret += _recurrenceFrequency.ToString() + " months";
					}
					else if (_recurrenceType == ScheduleRecurrenceType.MonthlySpecialized)
					{
						sret += " and recurring on the ";
						switch (_recurrenceOrdinal)
						{
							case ScheduleMonthlyOrdinal.First:
								sret += "first"; break;
							case ScheduleMonthlyOrdinal.Second:
								sret += "second"; break;
							case ScheduleMonthlyOrdinal.Third:
								sret += "third"; break;
							case ScheduleMonthlyOrdinal.Fourth:
								sret += "fourth"; break;
							default:
								sret += "last"; break;
						}
						sret += " ";
						switch (_recurrenceWeekDay)
						{
							case ScheduleMonthlyWeekDay.Day:
								sret += "day"; break;
							case ScheduleMonthlyWeekDay.WeekDay:
								sret += "week day"; break;
							case ScheduleMonthlyWeekDay.WeekendDay:
								sret += "weekend day"; break;
							default:
								sret += _recurrenceWeekDay.ToString(); break;
						}
						sret += " of every ";
						if (_recurrenceFrequency == 1) sret += "month";
						else sret += _recurrenceFrequency.ToString() + " months";
					}
					else if (_recurrenceType == ScheduleRecurrenceType.Yearly)
					{
						sret += " and recurring on the ";

						sret += _dayOfMonth.ToString();
						if (_dayOfMonth == 1 || _dayOfMonth == 21 || _dayOfMonth == 31) sret += "st";
						else if (_dayOfMonth == 2 || _dayOfMonth == 22) sret += "nd";
						else if (DayOfMonth == 3 || _dayOfMonth == 23) sret += "rd";
						else sret += "th";

						sret += " of ";
						// The month name uses the current UI culture. GetMonthName expects _month
						// in the range 1 to 13.
						sret += Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetMonthName(_month);
						sret += " yearly";
					}
					else if (_recurrenceType == ScheduleRecurrenceType.YearlySpecialized)
					{
						sret += " and recurring on the ";
						switch (_recurrenceOrdinal)
						{
							case ScheduleMonthlyOrdinal.First:
								sret += "first"; break;
							case ScheduleMonthlyOrdinal.Second:
								sret += "second"; break;
							case ScheduleMonthlyOrdinal.Third:
								sret += "third"; break;
							case ScheduleMonthlyOrdinal.Fourth:
								sret += "fourth"; break;
							default:
								sret += "last"; break;
						}
						sret += " ";
						switch (_recurrenceWeekDay)
						{
							case ScheduleMonthlyWeekDay.Day:
								sret += "day"; break;
							case ScheduleMonthlyWeekDay.WeekDay:
								sret += "week day"; break;
							case ScheduleMonthlyWeekDay.WeekendDay:
								sret += "weekend day"; break;
							default:
								sret += _recurrenceWeekDay.ToString(); break;
						}
						sret += " of ";
						sret += Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetMonthName(_month);
						sret += " yearly";
					}

					sret += ".";
					break;
			}

			return sret;
		}

		public ScheduleExceptionList Exceptions
		{
			get { return _exceptions; }
		}


		public override string ToString()
		{
			return _id.ToString();
		}

		/// <summary>
		/// Equality is by Guid only, matching GetHashCode, so two instances loaded from the same
		/// row compare equal.
		/// </summary>
		public bool Equals(Schedule obj)
		{
			return (obj._id.Equals(_id));
		}

		public override int GetHashCode()
		{
			return _id.GetHashCode();
		}

		// Factory Methods

		internal static Schedule NewSchedule()
		{
			return new Schedule();
		}

		/// <summary>
		/// Builds an object from the reader's current row. Fetch ends with MarkOld, so the result
		/// is neither new nor dirty.
		/// </summary>
		internal static Schedule GetSchedule(IDataReader dr)
		{
			Schedule obj = new Schedule();
			obj.Fetch(dr);
			return obj;
		}


		[Serializable()]
		private class Criteria
		{
		}

		// Private methods to load and save the Schedule object.

		private void Fetch(IDataReader dr)
		{
			// Reads columns by position, so the reader's column order must match the order here:
			// Id, Item, Description, Begins, the amount fields, AccountOut, AccountIn, the
			// recurrence fields with the seven day flags from Sunday to Saturday, then the end
			// fields.
			int idx = 0;

			_id = dr.GetGuid(idx++);
			_itemId = dr.GetGuid(idx++);
			_item = null;

			// The description is trimmed because the stored text may carry trailing spaces.
			_description = dr.GetString(idx++).Trim();
			_begins = dr.GetDateTime(idx++);

			_amountType = (ScheduleAmountType)dr.GetInt32(idx++);
			_amount = dr.GetDecimal(idx++);
			// Pattern for nullable columns: idx moves past the column while checking for NULL, so
			// the value is read back at idx - 1.
			if (dr.IsDBNull(idx++)) _amountAccount = Guid.Empty;
			else _amountAccount = dr.GetGuid(idx - 1);
			_amountAccountCondition = dr.GetInt32(idx++);

			if (dr.IsDBNull(idx++)) _accountOut = Guid.Empty;
			else _accountOut = dr.GetGuid(idx - 1);

			if (dr.IsDBNull(idx++)) _accountIn = Guid.Empty;
			else _accountIn = dr.GetGuid(idx - 1);

			_recurrenceType = (ScheduleRecurrenceType)dr.GetInt32(idx++);
			_recurrenceFrequency = dr.GetInt32(idx++);
			ArrayList list = new ArrayList();
			// The seven boolean flags rebuild _days in order from Sunday to Saturday, whatever
			// order SetDays was given.
			if (dr.GetBoolean(idx++)) list.Add(DayOfWeek.Sunday);
			if (dr.GetBoolean(idx++)) list.Add(DayOfWeek.Monday);
			if (dr.GetBoolean(idx++)) list.Add(DayOfWeek.Tuesday);
			if (dr.GetBoolean(idx++)) list.Add(DayOfWeek.Wednesday);
			if (dr.GetBoolean(idx++)) list.Add(DayOfWeek.Thursday);
			if (dr.GetBoolean(idx++)) list.Add(DayOfWeek.Friday);
			if (dr.GetBoolean(idx++)) list.Add(DayOfWeek.Saturday);
			_days = (DayOfWeek[])list.ToArray(typeof(DayOfWeek));
			_dayOfMonth = dr.GetInt32(idx++);
			_recurrenceOrdinal = (ScheduleMonthlyOrdinal)dr.GetInt32(idx++);
			_recurrenceWeekDay = (ScheduleMonthlyWeekDay)dr.GetInt32(idx++);
			_month = dr.GetInt32(idx++);

			_endType = (ScheduleEndType)dr.GetInt32(idx++);
			if (dr.IsDBNull(idx++)) _endDate = DateTime.MaxValue;
			else _endDate = dr.GetDateTime(idx - 1);
			_endNumberOfTimes = dr.GetInt32(idx++);
			if (dr.IsDBNull(idx++)) _endAccount = Guid.Empty;
			else _endAccount = dr.GetGuid(idx - 1);
			_endAccountCondition = (ScheduleEndAccountCondition)dr.GetInt32(idx++);
			_endAccountBalance =  dr.GetDecimal(idx++);

			// Marks the loaded object as existing and unchanged, so a following Update issues an
			// UPDATE and not an INSERT.
			MarkOld();
		}


		/// <summary>
		/// Writes this schedule and its exceptions inside the caller's transaction: a DELETE,
		/// INSERT or UPDATE depending on the IsDeleted and IsNew flags.
		/// </summary>
		internal void Update(OleDbTransaction transaction)
		{
			using (OleDbCommand cm = transaction.Connection.CreateCommand())
			{
				cm.Transaction = transaction;
			
				if (IsDeleted)
				{
					if (!IsNew)
					{
						// Clearing the list and updating it removes the exception rows before the
						// schedule row they belong to is deleted.
						_exceptions.Clear();
						_exceptions.Update(transaction);

						cm.CommandText = "DELETE FROM [Schedules] WHERE [Id]=?";
						cm.Parameters.Add("@Id", OleDbType.Guid).Value = _id;
						cm.ExecuteNonQuery();
					}
					// After deletion the object counts as new, so saving it again would insert it.
					// A new object that was deleted never reached the database and is only marked
					// new.
					MarkNew();
				}
				else
				{
					if (IsNew)
					{
						// OleDb parameters are positional: the order of the Parameters.Add calls
						// must match the order of the ? placeholders, and the names are ignored.
						cm.CommandText = "INSERT INTO Schedules(Id,Item,Description,Begins,AmountType,Amount,AmountAccount,AmountAccountCondition,AccountOut,AccountIn,RecurrenceType,RecurrenceFrequency,Sunday,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,DayOfMonth,RecurrenceOrdinal,RecurrenceWeekDay,[Month],EndType,EndDate,EndNumberOfTimes,EndAccount,EndAccountCondition,EndAccountBalance) VAlUES(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
						cm.Parameters.Add("@Id", OleDbType.Guid).Value = _id;
						cm.Parameters.Add("@Item", OleDbType.Guid).Value = _itemId;
						cm.Parameters.Add("@Description", OleDbType.VarWChar, 50).Value = _description;
						cm.Parameters.Add("@Begins", OleDbType.Date).Value = _begins;
						cm.Parameters.Add("@AmountType", OleDbType.Integer).Value = (int)_amountType;
						cm.Parameters.Add("@Amount", OleDbType.Decimal).Value = _amount;
						// Guid.Empty is written as NULL, which Fetch turns back into Guid.Empty.
						if (_amountAccount == Guid.Empty) cm.Parameters.Add("@AmountAccount", OleDbType.Guid).Value = DBNull.Value;
						else cm.Parameters.Add("@AmountAccount", OleDbType.Guid).Value = _amountAccount;
						cm.Parameters.Add("@AmountAccountCondition", OleDbType.Integer).Value = _amountAccountCondition;
						if (_accountOut == Guid.Empty) cm.Parameters.Add("@AccountOut", OleDbType.Guid).Value = DBNull.Value;
						else cm.Parameters.Add("@AccountOut", OleDbType.Guid).Value = _accountOut;
						if (_accountIn == Guid.Empty) cm.Parameters.Add("@AccountIn", OleDbType.Guid).Value = DBNull.Value;
						else cm.Parameters.Add("@AccountIn", OleDbType.Guid).Value = _accountIn;
						cm.Parameters.Add("@RecurrenceType", OleDbType.Integer).Value = (int)_recurrenceType;
						cm.Parameters.Add("@RecurrenceFrequency", OleDbType.Integer).Value = _recurrenceFrequency;
						// Spreads _days into the seven boolean columns. Duplicate days in the
						// array simply set the same flag again.
						bool Sunday = false, Monday = false, Tuesday = false, Wednesday = false, Thursday = false, Friday = false, Saturday = false;
						foreach (DayOfWeek d in _days)
						{
							if (d == DayOfWeek.Sunday) Sunday = true;
							if (d == DayOfWeek.Monday) Monday = true;
							if (d == DayOfWeek.Tuesday) Tuesday = true;
							if (d == DayOfWeek.Wednesday) Wednesday = true;
							if (d == DayOfWeek.Thursday) Thursday = true;
							if (d == DayOfWeek.Friday) Friday = true;
							if (d == DayOfWeek.Saturday) Saturday = true;
						}
						cm.Parameters.Add("@Sunday", OleDbType.Boolean).Value = Sunday;
						cm.Parameters.Add("@Monday", OleDbType.Boolean).Value = Monday;
						cm.Parameters.Add("@Tuesday", OleDbType.Boolean).Value = Tuesday;
						cm.Parameters.Add("@Wednesday", OleDbType.Boolean).Value = Wednesday;
						cm.Parameters.Add("@Thursday", OleDbType.Boolean).Value = Thursday;
						cm.Parameters.Add("@Friday", OleDbType.Boolean).Value = Friday;
						cm.Parameters.Add("@Saturday", OleDbType.Boolean).Value = Saturday;
						cm.Parameters.Add("@DayOfMonth", OleDbType.Integer).Value = _dayOfMonth;
						cm.Parameters.Add("@RecurrenceOrdinal", OleDbType.Integer).Value = (int)_recurrenceOrdinal;
						cm.Parameters.Add("@RecurrenceWeekDay", OleDbType.Integer).Value = (int)_recurrenceWeekDay;
						cm.Parameters.Add("@Month", OleDbType.Integer).Value = _month;
						cm.Parameters.Add("@EndType", OleDbType.Integer).Value = (int)_endType;
						// The no-end sentinel MaxValue becomes NULL. Any other end date is stored
						// without its time.
						if (_endDate == DateTime.MaxValue) cm.Parameters.Add("@EndDate", OleDbType.Date).Value = DBNull.Value;
						else cm.Parameters.Add("@EndDate", OleDbType.Date).Value = _endDate.Date;
						cm.Parameters.Add("@EndNumberOfTimes", OleDbType.Integer).Value = _endNumberOfTimes;
						if (_endAccount == Guid.Empty) cm.Parameters.Add("@EndAccount", OleDbType.Guid).Value = DBNull.Value;
						else cm.Parameters.Add("@EndAccount", OleDbType.Guid).Value = _endAccount;
						cm.Parameters.Add("@EndAccountCondition", OleDbType.Integer).Value = _endAccountCondition;
						cm.Parameters.Add("@EndAccountBalance", OleDbType.Decimal).Value = _endAccountBalance;
					}
					else
					{
						cm.CommandText = "UPDATE Schedules SET Item=?,Description=?,Begins=?,AmountType=?,Amount=?,AmountAccount=?,AmountAccountCondition=?,AccountOut=?,AccountIn=?,RecurrenceType=?,RecurrenceFrequency=?,Sunday=?,Monday=?,Tuesday=?,Wednesday=?,Thursday=?,Friday=?,Saturday=?,DayOfMonth=?,RecurrenceOrdinal=?,RecurrenceWeekDay=?,[Month]=?,EndType=?,EndDate=?,EndNumberOfTimes=?,EndAccount=?,EndAccountCondition=?,EndAccountBalance=? WHERE Id=?";
						cm.Parameters.Add("@Item", OleDbType.Guid).Value = _itemId;
						cm.Parameters.Add("@Description", OleDbType.VarWChar, 50).Value = _description;
						cm.Parameters.Add("@Begins", OleDbType.Date).Value = _begins;
						cm.Parameters.Add("@AmountType", OleDbType.Integer).Value = (int)_amountType;
						cm.Parameters.Add("@Amount", OleDbType.Decimal).Value = _amount;
						if (_amountAccount == Guid.Empty) cm.Parameters.Add("@AmountAccount", OleDbType.Guid).Value = DBNull.Value;
						else cm.Parameters.Add("@AmountAccount", OleDbType.Guid).Value = _amountAccount;
						cm.Parameters.Add("@AmountAccountCondition", OleDbType.Integer).Value = _amountAccountCondition;
						if (_accountOut == Guid.Empty) cm.Parameters.Add("@AccountOut", OleDbType.Guid).Value = DBNull.Value;
						else cm.Parameters.Add("@AccountOut", OleDbType.Guid).Value = _accountOut;
						if (_accountIn == Guid.Empty) cm.Parameters.Add("@AccountIn", OleDbType.Guid).Value = DBNull.Value;
						else cm.Parameters.Add("@AccountIn", OleDbType.Guid).Value = _accountIn;
						cm.Parameters.Add("@RecurrenceType", OleDbType.Integer).Value = (int)_recurrenceType;
						cm.Parameters.Add("@RecurrenceFrequency", OleDbType.Integer).Value = _recurrenceFrequency;
						bool Sunday = false, Monday = false, Tuesday = false, Wednesday = false, Thursday = false, Friday = false, Saturday = false;
						foreach (DayOfWeek d in _days)
						{
							if (d == DayOfWeek.Sunday) Sunday = true;
							if (d == DayOfWeek.Monday) Monday = true;
							if (d == DayOfWeek.Tuesday) Tuesday = true;
							if (d == DayOfWeek.Wednesday) Wednesday = true;
							if (d == DayOfWeek.Thursday) Thursday = true;
							if (d == DayOfWeek.Friday) Friday = true;
							if (d == DayOfWeek.Saturday) Saturday = true;
						}
						cm.Parameters.Add("@Sunday", OleDbType.Boolean).Value = Sunday;
						cm.Parameters.Add("@Monday", OleDbType.Boolean).Value = Monday;
						cm.Parameters.Add("@Tuesday", OleDbType.Boolean).Value = Tuesday;
						cm.Parameters.Add("@Wednesday", OleDbType.Boolean).Value = Wednesday;
						cm.Parameters.Add("@Thursday", OleDbType.Boolean).Value = Thursday;
						cm.Parameters.Add("@Friday", OleDbType.Boolean).Value = Friday;
						cm.Parameters.Add("@Saturday", OleDbType.Boolean).Value = Saturday;
						cm.Parameters.Add("@DayOfMonth", OleDbType.Integer).Value = _dayOfMonth;
						cm.Parameters.Add("@RecurrenceOrdinal", OleDbType.Integer).Value = (int)_recurrenceOrdinal;
						cm.Parameters.Add("@RecurrenceWeekDay", OleDbType.Integer).Value = (int)_recurrenceWeekDay;
						cm.Parameters.Add("@Month", OleDbType.Integer).Value = _month;
						cm.Parameters.Add("@EndType", OleDbType.Integer).Value = (int)_endType;
						if (_endDate == DateTime.MaxValue) cm.Parameters.Add("@EndDate", OleDbType.Date).Value = DBNull.Value;
						else cm.Parameters.Add("@EndDate", OleDbType.Date).Value = _endDate.Date;
						cm.Parameters.Add("@EndNumberOfTimes", OleDbType.Integer).Value = _endNumberOfTimes;
						if (_endAccount == Guid.Empty) cm.Parameters.Add("@EndAccount", OleDbType.Guid).Value = DBNull.Value;
						else cm.Parameters.Add("@EndAccount", OleDbType.Guid).Value = _endAccount;
						cm.Parameters.Add("@EndAccountCondition", OleDbType.Integer).Value = _endAccountCondition;
						cm.Parameters.Add("@EndAccountBalance", OleDbType.Decimal).Value = _endAccountBalance;

						// Id comes last because it fills the WHERE placeholder at the end of the
						// UPDATE text.
						cm.Parameters.Add("@Id", OleDbType.Guid).Value = _id;
					}

					cm.ExecuteNonQuery();

					// Exceptions are saved after the schedule row has been written, within the
					// same transaction.
					_exceptions.Update(transaction);

					// Marks the object as clean and existing, so a repeated Update without changes
					// updates the same row and does not insert a duplicate.
					MarkOld();
				}
			}
		}
	}
}
