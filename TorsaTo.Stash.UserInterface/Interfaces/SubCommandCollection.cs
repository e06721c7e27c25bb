/*
 * Holds SubCommand items, optionally tied to a parent IStashModule, and raises CollectionChanged
 * after each insert or removal. Add and Remove go through the CollectionBase list, whose
 * completion hooks call FireCollectionChanged.
 */
using System;
using System.Collections;

namespace TorsaTo.Stash.UserInterface.Interfaces
{
	public sealed class SubCommandCollection : CollectionBase
	{
		private EventHandler _collectionChanged = null;
		private IStashModule _parent = null;

		#region ctors

		public SubCommandCollection() 
		{
		}


		public SubCommandCollection(IStashModule parent) 
		{
			this._parent = parent;
		}

		#endregion

		#region properties
		public SubCommand this[int index]
		{
			get { return (SubCommand)this.List[index]; }
		}
		#endregion

		#region events

		public event EventHandler CollectionChanged 
		{
			add { this._collectionChanged += value; }
			remove { this._collectionChanged -= value; }
		}

		#endregion

		#region methods
		public void Add(SubCommand command)
		{
			this.List.Add(command);
		}

		/// <summary>
		/// Runs after the list has accepted the item, so handlers see the collection already
		/// containing it.
		/// </summary>
		protected override void OnInsertComplete(Int32 index, Object value)
		{
			this.FireCollectionChanged();
		}

		public void Remove(SubCommand command)
		{
			this.List.Remove(command);
		}

		protected override void OnRemoveComplete(Int32 index, Object value)
		{
			this.FireCollectionChanged();
		}

		private void FireCollectionChanged() 
		{
			// The delegate stays null until a handler subscribes, so firing with no subscribers
			// does nothing.
			if (this._collectionChanged != null) 
			{
				this._collectionChanged(this, EventArgs.Empty);
			}
		}


		public IStashModule Parent 
		{ 
			get { return this._parent; }
		}

		#endregion

	}
}
