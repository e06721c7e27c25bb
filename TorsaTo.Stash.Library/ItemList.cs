/*
 * Holds an item's child items as a CSLA child collection kept in name order. Add places each item
 * at its sorted position, sets its parent to the owning item and, if it had been deleted from this
 * list, takes it out of the deleted list and undeletes it; Sort restores order after a rename.
 * Update saves removed items first, then the live ones, in the caller's transaction.
 */
using System;
using System.Data.SqlTypes;
using System.Data;
using System.Data.OleDb;
using CSLA;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// ItemList business object type
	/// </summary>
    [Serializable]
    public class ItemList : BusinessCollectionBase
    {
        /// <summary>
        /// The item that owns this list; every added item is given it as parent.
        /// </summary>
        Item _Parent = null;
        int _SortCount = 0;

		#region Business Methods

		#endregion

        public Item this[int index]
		{
            get { return (Item)List[index]; }
        }

        internal void Add(Item item)
        {
            // insert in correct position here...
            int position = 0;
            // Finds the first position whose name is equal or greater, so a new item goes before
            // any equal names: with A and C in the list, B is inserted at 1.
            for (position = 0; position < Count; position++)
            {
                if (item.Name.CompareTo(this[position].Name) <= 0)
                {
                    break;
                }
            }
            List.Insert(position, item);
            item.SetParent(_Parent);
            if (ContainsDeleted(item))
            {
                deletedList.Remove(item);
                item.MarkUndeleted();
            }
        }

        /// <summary>
        /// Re-adds deleted items one at a time; the loop ends only because Add removes each one
        /// from the deleted list.
        /// </summary>
        internal void Undelete()
        {
            while (deletedList.Count > 0)
            {
                Add((Item)deletedList[0]);
            }
        }

        public Item NewItem()
        {
            Item child = Item.NewItem();
            Add(child);
            return child;
        }

        public void AddItem(Item item)
        {
            Add(item);
        }

        public void Remove(Item item)
        {
            List.Remove(item);
        }

        /// <summary>
        /// Sorts by Name in ascending string order; each pass moves the smallest remaining name to
        /// position i with a single swap, so equal names may change their relative order.
        /// </summary>
        internal void Sort()
        {
            int i, j, minIndex;
            Item tempItem1, tempItem2;
            int result;
            object tempIterator;

            // Selection sort by name
            for (i = 0; i < (this.List.Count - 1); i++)
            {
                minIndex = i;
                for (j = i + 1; j < this.List.Count; j++)
                {
                    tempItem1 = (Item)this.List[minIndex];
                    tempItem2 = (Item)this.List[j];

                    result = tempItem1.Name.CompareTo(tempItem2.Name);
                    if (result > 0)
                    {
                        minIndex = j;
                    }
                }
                if (minIndex != i)
                {
                    // swap items
                    tempIterator = List[minIndex];
                    List[minIndex] = List[i];
                    List[i] = tempIterator;
                }
            }
        }
        public bool Contains(Item item)
        {
            foreach (Item arrayItem in this.List)
                if (arrayItem.Equals(item))
                    return true;

            return false;
        }

        /// <summary>
        /// Matches by item id, as Contains does for live items.
        /// </summary>
        public bool ContainsDeleted(Item item)
        {
            foreach (Item arrayItem in deletedList)
                if (arrayItem.Equals(item))
                    return true;

            return false;
        }

		#region Factory Methods

        internal static ItemList NewItemList(Item parent)
		{
            return new ItemList(parent);
        }

        private ItemList(Item parent)
        {
            _Parent = parent;

            MarkAsChild();
        }

        #endregion

		#region Data Access

        private void Fetch(IDataReader dr)
        {
        }

        /// <summary>
        /// Deleted items go first so their rows and subtrees are removed; the deleted list is then
        /// emptied and each live item inserted or updated.
        /// </summary>
        internal void Update(OleDbTransaction transaction)
        {
            foreach (Item item in deletedList)
            {
                item.Update(transaction);
            }
            deletedList.Clear();
            foreach (Item item in this.List)
            {
                item.Update(transaction);                
            }
        }
		#endregion
    }
}
