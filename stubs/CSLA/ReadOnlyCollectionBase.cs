// Stands in for the CSLA .NET framework (1.x): the base of a read-only collection.
using System;
using System.Collections;

namespace CSLA
{
	[Serializable]
	public abstract class ReadOnlyCollectionBase : CollectionBase
	{
		// while set, the list refuses every change
		protected bool locked = true;

		protected override void OnInsert(int index, object value)
		{
			CheckLocked();
		}

		protected override void OnRemove(int index, object value)
		{
			CheckLocked();
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			CheckLocked();
		}

		protected override void OnClear()
		{
			CheckLocked();
		}

		private void CheckLocked()
		{
			if (locked)
			{
				throw new NotSupportedException("Collection is read-only");
			}
		}

		protected virtual void DataPortal_Fetch(object criteria)
		{
			throw new NotSupportedException("Invalid operation - fetch not allowed");
		}
	}
}
