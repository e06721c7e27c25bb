// Stands in for the CSLA .NET framework (1.x): a date value that may be left empty (null).
using System;

namespace CSLA
{
	[Serializable]
	public class SmartDate
	{
		private DateTime _date;

		public SmartDate(DateTime date)
		{
			_date = date;
		}

		public DateTime Date
		{
			get { return _date; }
		}
	}
}
