// Stands in for the CSLA .NET framework (1.x): the base of an editable collection of child objects.
using System;
using System.Collections;

namespace CSLA
{
	[Serializable]
	public abstract class BusinessCollectionBase : CollectionBase
	{
		// children removed from the list, kept until the next update deletes them
		protected ArrayList deletedList = new ArrayList();
		private bool _isChild;

		#region State
		public bool IsDirty
		{
			get
			{
				if (deletedList.Count > 0) return true;
				foreach (BusinessBase child in List)
				{
					if (child.IsDirty) return true;
				}
				return false;
			}
		}

		public bool IsValid
		{
			get
			{
				foreach (BusinessBase child in List)
				{
					if (!child.IsValid) return false;
				}
				return true;
			}
		}

		protected void MarkAsChild()
		{
			_isChild = true;
		}

		protected override void OnRemove(int index, object value)
		{
			((BusinessBase)value).DeleteChild();
			deletedList.Add(value);
		}

		protected override void OnClear()
		{
			foreach (BusinessBase child in InnerList)
			{
				child.DeleteChild();
				deletedList.Add(child);
			}
		}
		#endregion

		#region Persistence
		public virtual BusinessCollectionBase Save()
		{
			if (_isChild)
			{
				throw new NotSupportedException("A child collection is saved through its parent.");
			}
			// CSLA also refuses an invalid or still-edited collection and returns what the data
			// portal gives back; this stub skips both checks and returns itself.
			if (IsDirty)
			{
				DataPortal.Update(this);
			}
			return this;
		}

		protected virtual void DataPortal_Fetch(object criteria)
		{
			throw new NotSupportedException("Invalid operation - fetch not allowed");
		}

		protected virtual void DataPortal_Update()
		{
			throw new NotSupportedException("Invalid operation - update not allowed");
		}
		#endregion
	}
}
