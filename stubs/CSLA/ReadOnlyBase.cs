// Stands in for the CSLA .NET framework (1.x): the base of a read-only business object.
using System;

namespace CSLA
{
	[Serializable]
	public abstract class ReadOnlyBase
	{
		protected virtual void DataPortal_Fetch(object criteria)
		{
			throw new NotSupportedException("Invalid operation - fetch not allowed");
		}
	}
}
