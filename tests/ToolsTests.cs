using System;
using System.Globalization;
using System.Windows.Forms;
using TorsaTo.Stash.UserInterface.Interfaces;
using Xunit;

namespace TorsaTo.Stash.Tests
{
	public class ToolsTests
	{
		// Shows the calculator of the Tools sub command, picks the calculation, types "name=value;..." and calculates.
		private static Control Calculate(UiSession session, string tool, int choice, string typed)
		{
			session.Plan.DisplayModule("Tools");
			IStashModule tools = session.Plan.Tools;
			// Clicks every sub command with the tool's caption.
			foreach (SubCommand command in tools.SubCommands)
			{
				if (command.Text == tool)
				{
					tools.OnSubCommandClicked(new SubCommandEventArgs(command));
				}
			}
			session.DoEvents();
			Control calculator = UiSession.Find<UserControl>((Control)tools, tool == "Loan Calculator" ? "_loanCalculator" : "_savingsCalculator");
			Assert.True(calculator.Visible, tool);
			// The calculation is chosen before the values are typed.
			UiSession.Find<ComboBox>(calculator, "_calculatorChoice").SelectedIndex = choice;
			foreach (string pair in typed.Split(';'))
			{
				// Each "name=value" pair sets the Text of the control of that name.
				UiSession.Find<Control>(calculator, pair.Split('=')[0]).Text = pair.Split('=')[1];
			}
			UiSession.Find<Button>(calculator, "_calculate").PerformClick();
			return calculator;
		}

		// Expected results worked by hand at 6% a year, 0.5% a month: annuity n = -ln(1 - P*i/R)/ln(1+i),
		// P = R*(1 - (1+i)^-n)/i, R = P*i/(1 - (1+i)^-n); the amount saved with top-ups at the start of each
		// month, cents kept monthly; term and top-up from FV = S*(1+i)^n + R*((1+i)^n - 1)/i; a term
		// in whole months, rounded up.
		[Theory]
		[InlineData("Loan Calculator", 0, "_amountBorrowed=10000;_repaymentAmount=500;_interestRate=6", "_years=1;_months=10")]
		[InlineData("Loan Calculator", 1, "_years=3;_months=0;_repaymentAmount=300;_interestRate=6", "_amountBorrowed=9861.30")]
		[InlineData("Loan Calculator", 2, "_years=2;_months=0;_amountBorrowed=10000;_interestRate=6", "_repaymentAmount=443.21")]
		[InlineData("Savings Calculator", 0, "_currentSavings=1000;_years=2;_months=0;_repaymentAmount=100;_interestRate=6", "_amountSaved=3683.09")]
		[InlineData("Savings Calculator", 1, "_currentSavings=1000;_amountSaved=5000;_repaymentAmount=100;_interestRate=6", "_years=2;_months=11")]
		[InlineData("Savings Calculator", 2, "_currentSavings=1000;_years=2;_months=0;_amountSaved=5000;_interestRate=6", "_repaymentAmount=152.28")]
		public void EachCalculationShowsTheFormulaResult(string tool, int choice, string typed, string expected)
		{
			using (UiSession session = new UiSession())
			{
				// First row: 10000 at 500 a month gives n = -ln(1 - 10000 * 0.005 / 500) /
				// ln(1.005) = 21.1, rounded up to 22 months, that is 1 year and 10 months.
				Control calculator = Calculate(session, tool, choice, typed);
				Assert.False(UiSession.Find<Control>(calculator, "_unableToCalculateError").Visible);
				foreach (string pair in expected.Split(';'))
				{
					Control editor = UiSession.Find<Control>(calculator, pair.Split('=')[0]);
					object value = editor.GetType().GetProperty("Value").GetValue(editor, null);
					// Value, not Text, rounded to cents and parsed in the invariant culture.
					Assert.Equal(decimal.Parse(pair.Split('=')[1], CultureInfo.InvariantCulture), Math.Round(Convert.ToDecimal(value), 2));
				}
			}
		}

		// A repayment below the monthly interest never pays the loan off; no term leaves nothing to repay over.
		[Theory]
		[InlineData(0, "_amountBorrowed=10000;_repaymentAmount=40;_interestRate=6", "_years")]
		[InlineData(2, "_years=0;_months=0;_amountBorrowed=10000;_interestRate=6", "_repaymentAmount")]
		public void LoanThatCannotBeCalculatedShowsTheMessage(int choice, string typed, string result)
		{
			using (UiSession session = new UiSession())
			{
				// With a repayment of 40, interest alone is 10000 * 0.005 = 50 a month, so the
				// loan is never paid off.
				Control calculator = Calculate(session, "Loan Calculator", choice, typed);
				Assert.True(UiSession.Find<Control>(calculator, "_unableToCalculateError").Visible);
				Control editor = UiSession.Find<Control>(calculator, result);
				// The result is left at zero.
				Assert.Equal(0m, Convert.ToDecimal(editor.GetType().GetProperty("Value").GetValue(editor, null)));
			}
		}
	}
}
