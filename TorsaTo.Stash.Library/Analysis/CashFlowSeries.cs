using System;
using System.Collections;
using System.Data.OleDb;

namespace TorsaTo.Stash.Library.Analysis
{
	/// <summary>
	/// Summary description for CashFlowSeries.
	/// </summary>
	[Serializable()]
	public class CashFlowSeries : CSLA.ReadOnlyCollectionBase
	{
		private CashFlowSeries() 
		{
		}

		#region Criteria
		/// <summary>
		/// This class is used as the criteria for retrieving a new object.
		/// </summary>
		[Serializable()]
		private class Criteria
		{
			public Budget Budget;
			public int Year;
			public int Month;
			public int MonthsBack;

			public Criteria(Budget budget, int year, int month, int monthsBack)
			{
				this.Budget = budget;
				this.Year = year;
				this.Month = month;
				this.MonthsBack = monthsBack;
			}
		}
		#endregion
		
		#region Properties
		/// <summary>
		/// Allows indexing the collection to retrieve a particular item
		/// </summary>
		public CashFlowItem this[int index]
		{
			get
			{
				return (CashFlowItem)List[index];
			}
		}
		#endregion 

		#region Methods

		/// <summary>
		/// Checks to see if a specific item is contained in the series.
		/// </summary>
		/// <param name="item">The item to check.</param>
		/// <returns><b>true</b> if the item was found.</returns>
		public bool Contains(CashFlowItem item)
		{
			foreach (CashFlowItem i in List)
			{
				if (i.Equals(item))
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		#region Factory Methods
		/// <summary>
		/// Retrieves cash flow series data for a given month and year.
		/// </summary>
		/// <param name="budget">The budget.</param>
		/// <param name="year">The year to series.</param>
		/// <param name="month">The month to series.</param>
		/// <returns>The cash flow series.</returns>
		public static CashFlowSeries GetCashFlowSeries(Budget budget, int year, int month, int monthsBack)
		{
			return (CashFlowSeries)CSLA.DataPortal.Fetch(new Criteria(budget, year, month, monthsBack));
		}

		/// <summary>
		/// Called by the server-side DataPortal to retrieve data.
		/// </summary>
		/// <param name="criteria">An object containing all criteria
		/// needed to retrieve the object.</param>
		protected override void DataPortal_Fetch(object criteria)
		{
			// The read-only collection refuses changes while locked. It is opened for the two adds
			// and locked again at the end.
			locked = false;
			Criteria crit = (Criteria)criteria;
			// end is the last day of the requested month, and start the first day.
			DateTime end = new DateTime(crit.Year, crit.Month, DateTime.DaysInMonth(crit.Year, crit.Month));
			DateTime start = new DateTime(end.Year, end.Month, 1);
			DateTime s = start;
			int m = 0;
			// monthsBack of 3 gives m = 2. The series then starts two months before the requested
			// month, and each array has 3 slots. Zero or negative values act as 1.
			if (crit.MonthsBack > 0)
			{
				m = crit.MonthsBack - 1;
			}
			s = s.AddMonths(-m);

			// get the cashflow
			CashFlowList cashFlow = CashFlowList.GetCashFlowList(crit.Budget.Filename, 
				crit.Budget, s, end);

			// build the income item
			decimal[] values = new decimal[m + 1];
			// Income is always index 0 and Expenses index 1.
			TotalItem(crit.Budget.Income, cashFlow, values, crit.Budget, end);
			List.Add(
				CashFlowItem.GetCashFlowItem(crit.Budget.Income.Id,
				crit.Budget.Income.Name, values)
				);

			// build the expenses item
			values = new decimal[m + 1];
			TotalItem(crit.Budget.Expenses, cashFlow, values, crit.Budget, end);
			List.Add(
				CashFlowItem.GetCashFlowItem(crit.Budget.Expenses.Id,
				crit.Budget.Expenses.Name, values)
				);
			locked = true;
		}

		private void TotalItem(Item item, CashFlowList cashFlow, decimal[] amounts, Budget budget, DateTime end)
		{
			foreach (CashFlow cf in cashFlow)
			{
				// A flow counts when its item is this item or lies beneath it through the Parent
				// chain. Flows whose item GetItem does not find are skipped.
				if (cf.Item != item.Id)
				{
					Item cfItem = budget.GetItem(cf.Item);
					bool isChild = false;
					while (cfItem != null)
					{
						if (cfItem.Id == item.Id)
						{
							isChild = true;
							break;
						}
						cfItem = cfItem.Parent;
					}
					if (!isChild)
					{
						continue;
					}
				}

				// Months are counted as year*12+month, so December and the next January differ by
				// 1.
				int m = (cf.Date.Year * 12) + cf.Date.Month;
				int n = (end.Year * 12) + end.Month;
				// Example: with 3 slots, a flow in the end month goes to index 3-0-1=2, and one
				// from two months earlier to 3-2-1=0.
				m = amounts.Length - (n - m) - 1;
				amounts[m] += cf.Amount;
			}
		}
		#endregion
	}
}
