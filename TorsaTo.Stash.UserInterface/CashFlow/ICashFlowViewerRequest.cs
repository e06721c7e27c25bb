/*
 * Contract for asking to view cash flow, for a whole budget or for one item.
 */
namespace TorsaTo.Stash.UserInterface.CashFlow
{
    using TorsaTo.Stash.Library;

	public interface ICashFlowViewerRequest
	{
		void OnViewCashFlow(Budget budget);
		void OnViewCashFlow(Item item);
	}
}
