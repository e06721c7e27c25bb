using System;
using System.Collections;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library.Analysis
{
	/// <summary>
	/// This class is a collection of BreakdownItem objects
	/// </summary>
	[Serializable()]
	public class Breakdown : CSLA.ReadOnlyCollectionBase 
	{
		private Breakdown() 
		{
		/* require use of factory methods */
		}

		#region Criteria
		/// <summary>
		/// This class is used as the criteria for retrieving a new object.
		/// </summary>
		[Serializable()]
		private class Criteria
		{
			public Budget Budget;
			public string Filename;
			public Item Item;
			public int Year;
			public int Month;

			public Criteria(string filename, Budget budget, Item item, int year, int month)
			{
				this.Filename = filename;
				this.Budget = budget;
				this.Item = item;
				this.Year = year;
				this.Month = month;
			}
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Allows indexing the collection to retrieve a particular item
		/// </summary>
		public BreakdownItem this[int index]
		{
			get
			{
				return (BreakdownItem)List[index];
			}
		}

		/// <summary>
		/// Gets the total of all scheduled amounts for the
		/// branch of the budget heirarchy that this breakdown is for.
		/// </summary>
		public decimal TotalScheduled
		{
			// Both totals are recomputed on each read and are zero for an empty breakdown.
			get
			{
				decimal amount = 0;
				foreach (BreakdownItem b in List)
				{
					amount += b.Scheduled;
				}
				return amount;
			}
		}

		/// <summary>
		/// Gets the total cashflow amount for the branch of the budget
		/// heirarchy that this breakdown is for.
		/// </summary>
		public decimal Total
		{
			get
			{
				decimal amount = 0;
				foreach (BreakdownItem b in List)
				{
					amount += b.Amount;
				}
				return amount;
			}
		}
		#endregion 

		#region Methods

		/// <summary>
		/// Checks to see if a specific item is contained in the breakdown.
		/// </summary>
		/// <param name="item">The item to check.</param>
		/// <returns><b>true</b> if the item was found.</returns>
		public bool Contains(BreakdownItem item)
		{
			foreach (BreakdownItem i in List)
			{
				// A match depends on how BreakdownItem defines Equals.
				if (i.Equals(item))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks to see if an item with a specific Id is contained in the breakdown
		/// </summary>
		/// <param name="id">The Id of the item to check.</param>
		/// <returns><b>true</b> if the item was found.</returns>
		public bool Contains(Guid id)
		{
			foreach (BreakdownItem i in List)
			{
				if (i.ItemId.Equals(id))
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Factory Methods
		/// <summary>
		/// Retrieves the breakdown for a given month and year.
		/// </summary>
		/// <param name="filename">The filename of the budget database.</param>
		/// <param name="budget">The budget.</param>
		/// <param name="item">The item at the top of the branch to break down.</param>
		/// <param name="year">The year to breakdown.</param>
		/// <param name="month">The month to breakdown.</param>
		/// <returns>The breakdown.</returns>
		public static Breakdown GetBreakdown(string filename, Budget budget, Item item, int year, int month)
		{
			return (Breakdown)CSLA.DataPortal.Fetch(new Criteria(filename, budget, item, year, month));
		}

		/// <summary>
		/// Called by the server-side DataPortal to retrieve the breakdown object.
		/// </summary>
		/// <param name="criteria">An object containing all criteria
		/// needed to retrieve the object.</param>
		protected override void DataPortal_Fetch(object criteria)
		{
			// The collection is unlocked while it is filled and locked again once every item is
			// added.
			locked = false;
			Criteria crit = (Criteria)criteria;

			using (OleDbConnection cn = new OleDbConnection(ConnectionString.GetConnectionString(crit.Filename)))
			{
				cn.Open();
				using (OleDbCommand command = cn.CreateCommand())
				{
					// get the cashflow
					DateTime startPeriod = new DateTime(crit.Year, crit.Month, 1);
					// The period covers the whole month, from day 1 to its last day; month 2 of a
					// leap year ends on day 29.
					DateTime endPeriod = new DateTime(crit.Year, crit.Month, 
						DateTime.DaysInMonth(crit.Year, crit.Month));
					CashFlowList cashFlow = CashFlowList.GetCashFlowList(crit.Filename, 
						crit.Budget, startPeriod, endPeriod);

					// get the total schedules for the period
					startPeriod = new DateTime(crit.Year, crit.Month, 1);
					// The forecast start is moved to the last day of the current month when the
					// requested month lies later. The end of the period stays unchanged.
					DateTime now = DateTime.Now;
					now = new DateTime(now.Year, now.Month, DateTime.DaysInMonth(now.Year, now.Month));
					if (startPeriod > now) startPeriod = now;
					Forecast forecast = Forecast.GetForecast(crit.Filename, startPeriod, endPeriod);

					// build a list of all the items in the branch of the heirarchy
					ArrayList items = new ArrayList();
					// The list holds the top item's Id first, then every descendant's Id, depth
					// first.
					RecurseBuildItemList(items, crit.Item);

					// tally all the amounts
					Hashtable totals = new Hashtable();
					foreach (CashFlow cf in cashFlow)
					{
						// Cash flows for items outside the branch are ignored. Amounts for the
						// same item are summed under its key.
						if (items.Contains(cf.Item))
						{
							decimal value = 0;
							if (totals.ContainsKey(cf.Item))
							{
								value = (decimal)totals[cf.Item];
							}
							else
							{
							totals.Add(cf.Item, 0m);
							}
							value += cf.Amount;
							totals[cf.Item] = value;
						}
					}

					// build the breakdown items
					foreach (Guid id in items)
					{
						decimal scheduled = forecast.ScheduledTotals.GetTotal(id, crit.Year, crit.Month);
						decimal value = 0;
						if (totals.ContainsKey(id))
						{
							value = (decimal)totals[id];
						}
						// Each Id must resolve to an item of the given budget, because only its
						// name is read here.
						string name = crit.Budget.GetItem(id).Name;
						List.Add(
							BreakdownItem.GetBreakdownItem(name, id, value, scheduled)
							);
					}
				}
			}
			locked = true;
		}

		private void RecurseBuildItemList(ArrayList items, Item item)
		{
			items.Add(item.Id);
			foreach (Item i in item.Items)
			{
				RecurseBuildItemList(items, i);
			}
		}

		private void RecurseCheckItems(Item item, int year, int month)
		{
			if (!Contains(item.Id))
			{
				List.Add(BreakdownItem.GetBreakdownItem(item, year, month));
			}

			foreach (Item i in item.Items)
			{
				RecurseCheckItems(i, year, month);
			}
		}
		#endregion
	}
}
