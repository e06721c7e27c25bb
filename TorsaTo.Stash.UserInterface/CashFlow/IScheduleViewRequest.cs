/*
 * Contract for asking a host to show the schedule of one item.
 */
using TorsaTo.Stash.Library;

namespace TorsaTo.Stash.UserInterface.CashFlow
{
	public interface IScheduleViewRequest
	{
	   void OnDisplaySchedule(TorsaTo.Stash.Library.Item item);
	}
}
