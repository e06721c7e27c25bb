/*
 * A read-only list of ItemSummary objects that the library fills through Add and callers look up
 * by position or by Item, matching on item id.
 */
using System;
using CSLA;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// List of ItemSummary objects
	/// </summary>
    public class ItemSummaryList : ReadOnlyCollectionBase
    {
        private ItemSummaryList()
        {
        }

        internal static ItemSummaryList NewItemSummaryList()
        {
            return new ItemSummaryList();
        }

        public bool Contains(Item item)
        {
            foreach (ItemSummary itemSummary in this.List)
                if (itemSummary.Item.Equals(item))
                        return true;

            return false;
        }

        public ItemSummary this[int index]
		{
            get { return (ItemSummary)List[index]; }
        }

        /// <summary>
        /// Returns the first summary whose item has the same id, or null when none does.
        /// </summary>
        public ItemSummary this[Item item]
        {
            get 
            {
                foreach (ItemSummary itemSummary in this.List)
                    if (itemSummary.Item.Equals(item))
                            return itemSummary;

                return null;
            }
        }


        /// <summary>
        /// The base collection refuses changes while locked, so Add unlocks it just for the insert
        /// and locks it again.
        /// </summary>
        internal void Add(ItemSummary item)
        {
            this.locked = false;
            List.Add(item);
            this.locked = true;
        }
    }
}
