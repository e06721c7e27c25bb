/*
 * A Stash module that can also add, show or schedule an item's cash flow.
 */
using TorsaTo.Stash.Library;

namespace TorsaTo.Stash.UserInterface.Interfaces
{
	internal interface ICashFlow:IStashModule
	{
		void AddCashFlow(Item item);
		void DisplayCashFlow(Item item);
		void DisplaySchedule(Item item);
	}
}
