/*
 * Supplies the fixed list of analysis names and builds a new control for a given name.
 * GetAnalysisItems returns a fresh collection in a set order, and CreateAnalysisControl matches
 * names by exact, case-sensitive comparison against the same strings.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.Analysis.AnalysisItems;

using TorsaTo.Conjecture;

namespace TorsaTo.Stash.UserInterface.Analysis
{
	/// <summary>
	/// Lists the available analysis items and creates their controls.
	/// </summary>
	public class AnalysisManager
	{
		private AnalysisManager()
		{
		}

		public static StringCollection GetAnalysisItems()
		{
			StringCollection analysisItems = new StringCollection();
			// These strings must stay identical to those tested in CreateAnalysisControl.
			analysisItems.AddRange(new string[] {"Income Breakdown", "Expense Breakdown", "Cash Flow History", "Cash Flow Forecast", "Account Forecast"}); 
			return analysisItems;
		}

		public static Control CreateAnalysisControl(string name)
		{
			// Note: Here names is a NOUN, as in the item that's displayed.
			if (name == "Income Breakdown")
			{
				return new IncomeBreakdown();
			}
			else if (name == "Expense Breakdown")
			{
				return new ExpenseBreakdown();
			}
			else if (name == "Cash Flow History")
			{
				return new CashFlowAnalysis();
			}
			else if (name == "Cash Flow Forecast")
			{
				return new CashFlowForecast();
			}
			else if (name == "Account Forecast")
			{
				return new AccountForecast();
			}
			else
			{
				// Any name outside the list, including null or a different casing, ends here with
				// an ArgumentException.
				throw new ArgumentException("Invalid analysis control requested: " + name + ".");
			}
		}
	}
}
