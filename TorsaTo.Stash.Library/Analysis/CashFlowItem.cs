using System;

namespace TorsaTo.Stash.Library.Analysis
{
	/// <summary>
	/// Summary description for CashFlowItem.
	/// </summary>
	[Serializable()]
	public class CashFlowItem : CSLA.ReadOnlyBase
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

        Guid _ItemId;
		string _Name;
		/// <summary>
		/// One total per month, oldest first; CashFlowSeries puts the end month last.
		/// </summary>
		decimal[] _Amounts;

		private CashFlowItem() 
		{
			_ItemId = Guid.Empty;
			_Name = string.Empty;
			// An empty array rather than null, so Amounts can always be cloned.
			this._Amounts = new decimal[0];
		}

		#region Properties

		/// <summary>
		/// Gets the Id of the item.
		/// </summary>
		public Guid ItemId
		{
			get
			{
				return _ItemId;
			}
		}

		/// <summary>
		/// Name of the item.
		/// </summary>
		public string Name 
		{
			get
			{
				return _Name;
			}
		}

		/// <summary>
		/// Array of totals for the month.
		/// </summary>
		public decimal[] Amounts
		{
			get
			{
				// Returns a copy, so callers cannot change the stored totals.
				return (decimal[])_Amounts.Clone();
			}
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
		/// Factory method. Creates a CashFlowItem.
		/// </summary>
		/// <param name="itemId">The item Id.</param>
		/// <param name="name">The item name.</param>
		/// <param name="amounts">The array of amounts.</param>
		/// <returns>A CashFlowItem object, filled with data.</returns>
		internal static CashFlowItem GetCashFlowItem(Guid itemId, string name, decimal[] amounts)
		{
			CashFlowItem result = new CashFlowItem();
			result.Fetch(itemId, name, amounts);
			return result;
		}

		/// <summary>
		/// Fetches cash flow data into a CashFlowItem.
		/// </summary>
		/// <param name="itemId">The item Id.</param>
		/// <param name="name">The item name.</param>
		/// <param name="amounts">The array of amounts.</param>
		private void Fetch(Guid itemId, string name, decimal[] amounts)
		{
			_ItemId = itemId;
			_Name = name;
			// Copied on the way in, so later changes to the caller's array do not reach this item.
			// amounts must not be null.
			_Amounts = (decimal[])amounts.Clone();
		}
		#endregion
	}
}
