/*
 * Callback a cash-flow editor's host receives when the user cancels an edit.
 */
namespace TorsaTo.Stash.UserInterface.CashFlow
{
	public interface ICashFlowEditorEvents
	{
        void OnCashFlowEditCancelled();
	}
}
