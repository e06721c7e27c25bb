// Stands in for the CSLA .NET framework (1.x): the base of an editable business object.
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CSLA
{
	/// <summary>
	/// Always true in this stub; CSLA reports false while the object has broken rules.
	/// </summary>
	[Serializable]
	public abstract class BusinessBase : ICloneable
	{
		private bool _isNew = true;
		private bool _isDirty = true;
		private bool _isDeleted;
		private bool _isChild;

		#region State
		public bool IsNew
		{
			get { return _isNew; }
		}

		public bool IsDeleted
		{
			get { return _isDeleted; }
		}

		public virtual bool IsDirty
		{
			get { return _isDirty; }
		}

		public virtual bool IsValid
		{
			get { return true; }
		}

		protected void MarkAsChild()
		{
			_isChild = true;
		}

		protected void MarkNew()
		{
			_isNew = true;
			_isDeleted = false;
			MarkDirty();
		}

		protected void MarkOld()
		{
			_isNew = false;
			_isDirty = false;
		}

		protected void MarkDirty()
		{
			_isDirty = true;
		}

		protected void MarkDeleted()
		{
			_isDeleted = true;
			MarkDirty();
		}

		internal void DeleteChild()
		{
			MarkDeleted();
		}
		#endregion

		#region Persistence
		// Marks the object for deletion; the next Save removes it
		public void Delete()
		{
			MarkDeleted();
		}

		public virtual BusinessBase Save()
		{
			if (_isChild)
			{
				throw new NotSupportedException("A child object is saved through its parent.");
			}
			// CSLA also refuses an invalid or still-edited object and returns the copy the data
			// portal gives back; this stub skips both checks and returns itself.
			if (IsDirty)
			{
				DataPortal.Update(this);
			}
			return this;
		}

		public object Clone()
		{
			using (MemoryStream buffer = new MemoryStream())
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(buffer, this);
				buffer.Position = 0;
				return formatter.Deserialize(buffer);
			}
		}

		protected virtual void DataPortal_Create(object criteria)
		{
			throw new NotSupportedException("Invalid operation - create not allowed");
		}

		protected virtual void DataPortal_Fetch(object criteria)
		{
			throw new NotSupportedException("Invalid operation - fetch not allowed");
		}

		protected virtual void DataPortal_Update()
		{
			throw new NotSupportedException("Invalid operation - update not allowed");
		}

		protected virtual void DataPortal_Delete(object criteria)
		{
			throw new NotSupportedException("Invalid operation - delete not allowed");
		}
		#endregion
	}
}
