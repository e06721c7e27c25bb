/*
 * Represents one node of a budget item tree as a CSLA child object: it owns a list of schedules
 * and a list of child items, and knows its parent by id and by reference. It is loaded from a data
 * reader row and saved inside a caller's OleDb transaction. Renaming re-sorts the parent's child
 * list, and IsValid and IsDirty fold in both child collections. Update writes or deletes the
 * item's own row and passes the same transaction on to its children and schedules, with deletes
 * cascading to them first.
 */
using System;
using System.Data.SqlTypes;
using System.Data;
using System.Data.OleDb;
using CSLA;

namespace TorsaTo.Stash.Library
{
	/// <summary>
	/// Business object type
	/// </summary>
    [Serializable]
    public class Item : BusinessBase
    {
        #region Nested Classes

        [Serializable]
        private class Criteria
        {
            public Criteria()
            {
            }
        }

        #endregion

		#region Business Methods

        /// <summary>
        /// Both child lists are created in the constructor with this item as their owner.
        /// </summary>
        private ScheduleList _schedule;
        private ItemList _items;
		private Guid _parentId = Guid.Empty;
        private Item _parent = null;
		/// <summary>
		/// A new item gets a fresh Guid; Fetch overwrites it with the stored id.
		/// </summary>
		private Guid _id = Guid.NewGuid();
		private string _name = string.Empty;
        private Guid _goal = Guid.Empty;

		#endregion // Business Methods

		#region Constructor

		/// <summary>
		/// Creates a new instance of Item.
		/// </summary>
		private Item()
		{
            _schedule = ScheduleList.NewScheduleList(this);
            _items = ItemList.NewItemList(this);
            // MarkAsChild means the item is saved through its owning collection's Update rather
            // than on its own.
            MarkAsChild();
        }

		#endregion // Constructor

        /// <summary>
        /// Asks the database whether any cash-flow rows refer to this item; see ItemDeleteTest.
        /// </summary>
        public bool CanBeDeleted(string filename)
        {
            ItemDeleteTest test = ItemDeleteTest.GetItemDeleteTest(filename, _id);
            return test.CanDelete;
        }

        /// <summary>
        /// Clears the deleted state while keeping new versus saved: MarkNew clears it, and for an
        /// item already in the database MarkOld turns it back to not-new so a later Update issues
        /// an UPDATE rather than an INSERT.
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
            // and undelete any children we have
            _schedule.Undelete();
            _items.Undelete();
        }

		#region Parent Methods

        /// <summary>
        /// When the parent id changes, a deleted item is revived with the same new/saved handling
        /// as MarkUndeleted and marked dirty so the move is written; the id and reference are set
        /// either way.
        /// </summary>
        internal void SetParent(Item item)
        {
            if (_parentId != item.Id)
            {
                bool wasnew = IsNew;
                if (IsDeleted)
                {
                    MarkNew();
                    if (!wasnew)
                    {
                        MarkOld();
                    }
                }
                MarkDirty();
            }
            _parentId = item.Id;
            _parent = item;
        }

        internal Guid ParentId
        {
            get { return _parentId; }
        }
		#endregion Parent Methods

		#region Properties

		public Guid Id
		{
			get{ return _id; }
		}

        public Item Parent
        {
            get{ return _parent; }
        }

		public string Name
		{
			get{ return _name; }
            set
            {
				// A null name is stored as empty, and only a real change marks the item dirty and
				// re-sorts the parent's children so they stay in name order.
				if (value == null) value = string.Empty;
				if (!value.Equals(_name))
				{
					_name = value;
					MarkDirty();
                    if (_parent != null) _parent.Sort();
				}
            }
        }

        /// <summary>
        /// Searches direct children first, then each child's subtree depth-first; true if the id is
        /// anywhere below this item, not counting the item itself.
        /// </summary>
        public bool ContainsItem(Guid id)
        {
            foreach (Item item in _items)
            {
                if (item.Id == id) return true;
            }
            foreach (Item item in _items)
            {
                bool result = item.ContainsItem(id);
                if (result) return true;
            }
            return false;
        }
        #endregion

		#region Methods

        internal void Sort()
        {
            _items.Sort();
        }

		#endregion // Methods

        public ScheduleList Schedule
        {
            get { return _schedule; }
        }

        public Guid Goal
        {
            get { return _goal; }
        }

        public ItemList Items
        {
            get { return _items; }
        }

        public override string ToString()
        {
            return _name;
        }

        /// <summary>
        /// Items are equal when their ids match, whatever their names or state.
        /// </summary>
        public bool Equals(Item obj)
        {
            if (obj == null) return false;
            return (obj.Id.Equals(_id));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool IsValid
        {
            get 
            {
                // An item counts as valid only if it and both child lists are valid, and as dirty
                // if any of the three is.
                return base.IsValid && _schedule.IsValid && _items.IsValid;
            }
        }

        public override bool IsDirty
        {
            get 
            {
                return base.IsDirty || _schedule.IsDirty || _items.IsDirty;
            }
        }
        #region Factory Methods

		/// <summary>
		/// Factory method. Creates a new Item.
		/// </summary>
		/// <returns>A reference to the newly created object.</returns>
        internal static Item NewItem()
		{
			return new Item();
		}

		/// <summary>
		/// Factory method. Loads an Item object from the current row of a data reader.
		/// </summary>
		/// <param name="dr">The data reader positioned on the row.</param>
		/// <returns>A reference to the fetched Item.</returns>
        internal static Item GetItem(IDataReader dr)
		{
			Item obj = new Item();
            obj.Fetch(dr);
			return obj;
		}
        #endregion

		#region Data Access

		/// <summary>
		/// Loads an Item object from the current row of a data reader.
		/// </summary>
		/// <param name="dr">The data reader positioned on the row.</param>
        private void Fetch(IDataReader dr)
		{
            // Expects columns in the order id, parent (NULL for a top-level item), name; only the
            // parent id is set here, not the reference, and MarkOld leaves the loaded item clean
            // and not new.
            _id = dr.GetGuid(0);
            if (dr.IsDBNull(1))
            {
                _parentId = Guid.Empty;
            }
            else
            {
                _parentId = dr.GetGuid(1);
            }
            _name = dr.GetString(2).Trim();
            
            MarkOld();
		}

        /// <summary>
        /// Saves this item and its subtree in the caller's transaction. A deleted item that was
        /// never saved is only reset; a deleted saved one first clears and saves its child items
        /// and schedules, then removes its own row.
        /// </summary>
        internal void Update(OleDbTransaction transaction)
        {
            using (OleDbCommand command = transaction.Connection.CreateCommand())
            {
                command.Transaction = transaction;
                if (this.IsDeleted)
                {
                    if (!IsNew)
                    {
                        // cascade the delete to child objects
                        _items.Clear();
                        _items.Update(transaction);
                        _schedule.Clear();
                        _schedule.Update(transaction);

                        command.CommandText = "DELETE FROM [Items] WHERE [Id]=?";
                        command.Parameters.Add("@Id", OleDbType.Guid).Value = _id;
                        command.ExecuteNonQuery();
                    }
                    // reset the object's state
                    this.MarkNew();
                }
                else
                {
                    if (this.IsNew)
                    {
                        // OleDb binds ? placeholders by position, so parameters must be added in
                        // the column order of the SQL, whatever their names.
                        command.CommandText = "INSERT INTO [Items]([Id],[Parent],[Name]) VALUES(?,?,?)";
                        command.Parameters.Add("@Id", OleDbType.Guid).Value = _id;
                        // An empty parent id is written as NULL, marking a top-level item.
                        if (_parentId == Guid.Empty)
                        {
                            command.Parameters.Add("@Item", OleDbType.Guid).Value = DBNull.Value;
                        }
                        else
                        {
                            command.Parameters.Add("@Item", OleDbType.Guid).Value = _parent.Id;
                        }
                        command.Parameters.Add("@Name", OleDbType.VarWChar, 30).Value = _name;
                    }
                    else
                    {
                        command.CommandText = "UPDATE [Items] SET [Parent]=?,[Name]=? WHERE [Id]=?";
                        if (_parentId == Guid.Empty)
                        {
                            command.Parameters.Add("@Parent", OleDbType.Guid).Value = DBNull.Value;
                        }
                        else
                        {
                            command.Parameters.Add("@Parent", OleDbType.Guid).Value = _parentId;
                        }
                        command.Parameters.Add("@Name", OleDbType.VarWChar, 30).Value = _name;
                        command.Parameters.Add("@Id", OleDbType.Guid).Value = _id;
                    }

                    // The item's own row is written before its child items and schedules, which
                    // refer to it by id; MarkOld then clears the new and dirty flags.
                    command.ExecuteNonQuery();

                    _items.Update(transaction);
                    _schedule.Update(transaction);

                    this.MarkOld();
                }
            }
        }
		#endregion
    }
}
