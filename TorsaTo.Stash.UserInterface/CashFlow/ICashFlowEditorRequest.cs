/*
 * Contract for asking a host to open one cash flow for editing.
 */
using TorsaTo.Stash.Library;

namespace TorsaTo.Stash.UserInterface.CashFlow
{
	public interface ICashFlowEditorRequest
	{
		void OnEditCashFlow(TorsaTo.Stash.Library.CashFlow cashFlow);
	}
}
