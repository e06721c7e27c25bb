using System;
using System.Data;
using CSLA;

namespace TorsaTo.Stash.Library.Analysis
{
	/// <summary>
	/// Summary description for BreakdownItem.
	/// </summary>
	[Serializable()]
	public class BreakdownItem : ReadOnlyBase
	{
		#region Criteria
		/// <summary>
		/// Used as the criteria for creating/fetching an object.
		/// </summary>
		[Serializable()]
		private class Criteria
		{
			public Criteria()
			{
			}
		}
		#endregion

		private string _Name = string.Empty;
		private Guid _ItemId = Guid.Empty;
		private decimal _Amount = 0;
		private decimal _Scheduled = 0;

		private BreakdownItem() 
		{ /* require use of factory methods */ }

		/// <summary>
		/// The only construction path that sets Scheduled to a value other than zero.
		/// </summary>
		private BreakdownItem(string name, Guid itemId, decimal amount, decimal scheduled)
		{
			_Name = name;
			_ItemId = itemId;
			_Amount = amount;
			_Scheduled = scheduled;
		}

		#region Properties
		/// <summary>
		/// Name of the item
		/// </summary>
		public string Name
		{
			get { return _Name; }
		}

		/// <summary>
		/// Id of the item
		/// </summary>
		public Guid ItemId
		{
			get { return _ItemId; }
		}

		/// <summary>
		/// Amount paid for the item
		/// </summary>
		public decimal Amount
		{
			get { return _Amount; }
		}

		/// <summary>
		/// Amount scheduled for the item
		/// </summary>
		public decimal Scheduled
		{
			get { return _Scheduled; }
		}
		#endregion

		#region System.Object Overrides
		/// <summary>
		/// Converts the object into a string representation.
		/// </summary>
		/// <returns>A string representation of the object.</returns>
		public override string ToString()
		{
			return base.ToString ();
		}
		/// <summary>
		/// Returns a hashcode for this object
		/// </summary>
		/// <returns>A hashcode for this object.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		#endregion

		#region Factory Methods
		/// <summary>
		/// Factory method. Creates a BreakdownItem
		/// </summary>
		/// <param name="name">The item name</param>
		/// <param name="id">The item Id</param>
		/// <param name="amount">The amount paid for the item</param>
		/// <param name="scheduled">The amount scheduled for the item</param>
		/// <returns>A BreakdownItem object, filled with data.</returns>
		internal static BreakdownItem GetBreakdownItem(string name, Guid id, decimal amount, decimal scheduled)
		{
			return new BreakdownItem(name, id, amount, scheduled);
		}

		/// <summary>
		/// Factory method. Creates a BreakdownItem object, loading data from the IDataReader
		/// </summary>
		/// <param name="dr">A SafeDataReader.</param>
		/// <param name="item">The item to fetch expenditure data for.</param>
		/// <param name="year">The year of the breakdown.</param>
		/// <param name="month">The month of the breakdown.</param>
		/// <returns>A BreakdownItem.</returns>
		internal static BreakdownItem GetBreakdownItem(IDataReader dr, Item item, int year, int month)
		{
			// Reads one row: column 0 is the item Id and column 1 the amount paid. The name comes
			// from item, not the reader.
			BreakdownItem b = new BreakdownItem();
			b.Fetch(dr, item, year, month);
			return b;
		}

		/// <summary>
		/// Factory method. Creates a BreakdownItem from the item passed in.
		/// </summary>
		/// <param name="item">The item to use.</param>
		/// <param name="year">The year of the breakdown.</param>
		/// <param name="month">The month of the breakdown.</param>
		/// <returns>A BreakdownItem.</returns>
		internal static BreakdownItem GetBreakdownItem(Item item, int year, int month)
		{
			// For an item with no expenditure row, the amount is 0.
			BreakdownItem result = new BreakdownItem();
			result.Fetch(item, year, month);
			return result;
		}

		/// <summary>
		/// Fetches expenditure data from a DataReader.
		/// </summary>
		/// <param name="dr">The SafeDataReader to use.</param>
		/// <param name="year">The breakdown year.</param>
		/// <param name="month">The breakdown month.</param>
		private void Fetch(IDataReader dr, Item item, int year, int month)
		{
			_ItemId = dr.GetGuid(0);
			_Amount = dr.GetDecimal(1);
			_Name = item.Name;
			// Both Fetch paths leave Scheduled at zero. Only GetBreakdownItem with explicit values
			// sets it.
			_Scheduled = 0;

			DateTime start = new DateTime(year, month, 1);
			DateTime finish = new DateTime(year, month, DateTime.DaysInMonth(year, month));
		}

		/// <summary>
		/// Fetches expenditure data from an item.
		/// </summary>
		/// <param name="item">The item to use.</param>
		/// <param name="year">The breakdown year.</param>
		/// <param name="month">The breakdown month.</param>
		private void Fetch(Item item, int year, int month)
		{
			_ItemId = item.Id;
			_Amount = 0;
			_Name = item.Name;
			_Scheduled = 0;

			DateTime start = new DateTime(year, month, 1);
			DateTime finish = new DateTime(year, month, DateTime.DaysInMonth(year, month));
		}
		#endregion
	}
}
