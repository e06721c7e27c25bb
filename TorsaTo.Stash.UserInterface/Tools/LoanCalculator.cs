using System;
using System.ComponentModel;
using System.Windows.Forms;
using TorsaTo.Stash.Library;

namespace TorsaTo.Stash.UserInterface.Tools
{
	/// <summary>
	/// Summary description for LoanCalculator.
	/// </summary>
	public partial class LoanCalculator : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Each item's value is a CalculatorType, which SelectedType and OnCalculatorChanged cast
		/// back. An item with any other kind of value would break those casts.
		/// </summary>
		public LoanCalculator()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// adding the types of calculator available in the combo box
			_calculatorChoice.Items.Add(CalculatorType.LoanTerm, 
				"How long will my loan take to pay off?");
			_calculatorChoice.Items.Add(CalculatorType.BorrowAmount,
				"How much can I borrow?");
			_calculatorChoice.Items.Add(CalculatorType.RepaymentAmount, 
				"How much will my repayments be?");

			// capturing the spin button click events
			Infragistics.Win.UltraWinEditors.SpinEditorButton yearsUpDown = (Infragistics.Win.UltraWinEditors.SpinEditorButton)_years.ButtonsRight[0];
			// ButtonsRight[0] must be a SpinEditorButton added in the designer. The handlers below
			// do the stepping themselves.
			yearsUpDown.SpinButtonClick += new Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler(yearsUpDown_SpinButtonClick);

			Infragistics.Win.UltraWinEditors.SpinEditorButton monthsUpDown = (Infragistics.Win.UltraWinEditors.SpinEditorButton)_months.ButtonsRight[0];
			monthsUpDown.SpinButtonClick += new Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler(monthsUpDown_SpinButtonClick);
		}

		#region OnLoad

		/// <summary>
		/// The control starts with the loan term calculator chosen.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// making sure the loan term is selected first
			_calculatorChoice.Value = CalculatorType.LoanTerm;
		}

		#endregion

		#region Calculator Type enum

		/// <summary>
		/// Each value names the quantity being solved for. That field becomes read-only and
		/// highlighted, and the others are inputs.
		/// </summary>
		public enum CalculatorType
		{	LoanTerm, 
			BorrowAmount, 
			RepaymentAmount
		}

		#endregion

		#region Calculator Choice changed

		private void _calculatorChoice_ValueChanged(object sender, System.EventArgs e)
		{
			OnCalculatorChanged();
		}

		// the selected calculator type has changed so show it and hide the others
		private void OnCalculatorChanged()
		{
			HideUnableToCalculateError();

			CalculatorType selectedType = (CalculatorType)_calculatorChoice.Value;

			// Every case calls all three Show/Hide pairs, so exactly one field is read-only at a
			// time, whatever the previous choice was.
			switch (selectedType)
			{
				case CalculatorType.LoanTerm:
					ShowLoanTerm();
					HideRepaymentAmount();
					HideBorrowAmount();
					break;

				case CalculatorType.BorrowAmount:
					HideLoanTerm();
					HideRepaymentAmount();
					ShowBorrowAmount();
					break;

				case CalculatorType.RepaymentAmount:
					HideLoanTerm();
					ShowRepaymentAmount();
					HideBorrowAmount();
					break;

				default:
					break;
			}
		}

		private void ShowLoanTerm()
		{
			_termDescription.Show();
			_loanTermHighlight.Show();

			_years.ReadOnly = true;
			_months.ReadOnly = true;
		}

		private void HideLoanTerm()
		{
			_termDescription.Hide();
			_loanTermHighlight.Hide();

			_years.ReadOnly = false;
			_months.ReadOnly = false;
		}

		private void ShowBorrowAmount()
		{
			_amountDescription.Show();
			_amountBorrowedHighlight.Show();

			_amountBorrowed.ReadOnly = true;
		}

		private void HideBorrowAmount()
		{
			_amountDescription.Hide();
			_amountBorrowedHighlight.Hide();

			_amountBorrowed.ReadOnly = false;
		}

		private void ShowRepaymentAmount()
		{
			_repaymentDescription.Show();
			_repaymentAmountHighlight.Show();

			_repaymentAmount.ReadOnly = true;
		}

		private void HideRepaymentAmount()
		{
			_repaymentDescription.Hide();
			_repaymentAmountHighlight.Hide();

			_repaymentAmount.ReadOnly = false;
		}

		#endregion

		#region SelectAll on focus enter

		/// <summary>
		/// Selecting everything on entry lets a typed value replace the old one instead of being
		/// inserted into it.
		/// </summary>
		private void _years_Enter(object sender, System.EventArgs e)
		{
			_years.SelectAll();
		}

		private void _months_Enter(object sender, System.EventArgs e)
		{
			_months.SelectAll();
		}

		private void _amountBorrowed_Enter(object sender, System.EventArgs e)
		{
			_amountBorrowed.SelectAll();
		}

		private void _repaymentAmount_Enter(object sender, System.EventArgs e)
		{
			_repaymentAmount.SelectAll();
		}

		private void _interestRate_Enter(object sender, System.EventArgs e)
		{
			_interestRate.SelectAll();
		}
		#endregion

		#region Calculate Click
		private void _calculate_Click(object sender, System.EventArgs e)
		{
			Calculate();
		}

		private CalculatorType SelectedType
		{
			get
			{	return (CalculatorType)_calculatorChoice.Value;
			}
		}

		private void Calculate()
		{
			HideUnableToCalculateError();

			switch (SelectedType)
			{
				case CalculatorType.BorrowAmount:
					CalculateBorrowAmount();
					break;
				
				case CalculatorType.LoanTerm:
					CalculateLoanTerm();
					break;

				case CalculatorType.RepaymentAmount:
					CalculateRepaymentAmount();
					break;
			}
		}
		#endregion 

		#region Calculations

		private void CalculateLoanTerm()
		{
			// pv - the amount of the loan
			// pmt - the repayment amount
			// rate - interest rate
			decimal pv = _amountBorrowed.Value;
			// The repayment is negated so that loan and payments carry opposite signs, which the
			// nper function needs to give a term.
			decimal pmt = (-1) * _repaymentAmount.Value;

			// convert from a percentage to a fraction
			decimal rate = _interestRate.Value / 100;

			// definition of formula to use
			string formula = "nper([//rate]/12,[//pmt],[//pv])";

			// initialising the named references
			_calcManager.NamedReferences.Clear();
			// The yearly rate is divided by 12 inside the formula, so 6% arrives here as 0.06 and
			// is used as 0.005 per month. Values are passed as strings from decimal.ToString.
			_calcManager.NamedReferences.Add("pv",pv.ToString());
			_calcManager.NamedReferences.Add("pmt",pmt.ToString());
			_calcManager.NamedReferences.Add("rate",rate.ToString());

			// perform the calculation = returns the number of periods (months)
			Infragistics.Win.CalcEngine.UltraCalcValue nper = _calcManager.Calculate(formula);

			// if we have a bad value like 'inf' then show an error
			if (nper.IsError)
			{
				_years.Value = 0;
				_months.Value = 0;

				DisplayUnableToCalculateError();
				return;
			}

			// A result that isn't an engine error can still be NaN or infinity. It gets the same
			// blank result and message.
			double value = (double)(nper.Value);
			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				DisplayUnableToCalculateError();
				_years.Value = 0;
				_months.Value = 0;
				return;
			}

			// convert from months to years and months
			decimal months = Math.Ceiling(Math.Abs(Convert.ToDecimal(nper.Value)));

			// Partial months round up and the sign is dropped. For example, 29.3 periods becomes
			// 30 months, shown as 2 years 6 months.
			int years = (int)(months / 12);
			int remainingMonths = (int)(months - (years * 12));
			
			// setting the value
			_years.Value = years;
			_months.Value = remainingMonths;
		}

		/// <summary>
		/// Years and months are combined into months, so 2 years 3 months gives 27. The negated
		/// repayment makes the borrowable amount come out positive.
		/// </summary>
		private void CalculateBorrowAmount()
		{
			// pmt - the repayment amount
			// rate - interest rate
			// nper - the number of months the loan will go for
			decimal pmt = (-1) * _repaymentAmount.Value;
			
			// convert from a percentage to a fraction
			decimal rate = _interestRate.Value / 100;

			// total loan period in months
			decimal nper = (int)_years.Value * 12 + (int)_months.Value;

			// definition of formula to use
			string formula = "pv([//rate]/12,[//nper],[//pmt])";

			// initialising the named references
			_calcManager.NamedReferences.Clear();
			_calcManager.NamedReferences.Add("pmt",pmt.ToString());
			_calcManager.NamedReferences.Add("rate",rate.ToString());
			_calcManager.NamedReferences.Add("nper",nper.ToString());

			// perform the calculation = returns the amount that can be borrowed
			Infragistics.Win.CalcEngine.UltraCalcValue pv = _calcManager.Calculate(formula);

			// if we have a bad value like 'inf' then show an error
			if (pv.IsError)
			{
				_amountBorrowed.Value = 0;
				DisplayUnableToCalculateError();
				return;
			}

			double value = (double)(pv.Value);
			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				DisplayUnableToCalculateError();
				_amountBorrowed.Value = 0;
				return;
			}

			// we know we have a double
			_amountBorrowed.Value = Convert.ToDecimal(value);
		}

		/// <summary>
		/// Here the loan is negated instead of the repayment, so the repayment comes out positive.
		/// The result is written unrounded.
		/// </summary>
		private void CalculateRepaymentAmount()
		{
			// rate - interest rate
			// nper - number of months the loan will last
			// pv - amount being loaned
			decimal rate = _interestRate.Value / 100;
			decimal nper = (int)_years.Value * 12 + (int)_months.Value;
			decimal pv = (-1)*_amountBorrowed.Value;

			// definition of formula to use
			string formula = "pmt([//rate]/12,[//nper],[//pv])";

			// initialising the named references
			_calcManager.NamedReferences.Clear();
			_calcManager.NamedReferences.Add("rate",rate.ToString());
			_calcManager.NamedReferences.Add("nper",nper.ToString());
			_calcManager.NamedReferences.Add("pv",pv.ToString());

			// perform the calculation = returns the repayment amount per period
			Infragistics.Win.CalcEngine.UltraCalcValue pmt = _calcManager.Calculate(formula);

			// if we have a bad value like 'inf' then show an error
			if (pmt.IsError)
			{
				_repaymentAmount.Value = 0;
				DisplayUnableToCalculateError();
				return;
			}

			double value = (double)(pmt.Value);
			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				DisplayUnableToCalculateError();
				_repaymentAmount.Value = 0;
				return;
			}

			// we know we have a double
			_repaymentAmount.Value = Convert.ToDecimal(value);
		}

		// display a message about not being able to calculate the value
		private void DisplayUnableToCalculateError()
		{
			_unableToCalculateError.Show();
		}

		private void HideUnableToCalculateError()
		{
			_unableToCalculateError.Hide();
		}

		#endregion

		#region Spin button click events

		// handling up/downs within the min and max values
		private void yearsUpDown_SpinButtonClick(object sender, Infragistics.Win.UltraWinEditors.SpinButtonClickEventArgs e)
		{
			// we don't want to respond to buttons if the control is readonly
			if (_years.ReadOnly)
				return;

			// the up/down buttons
			if (e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.NextItem)
			{	// incrementing down

				// NextItem is the step down. While the field is read-only as the solved value, the
				// buttons change nothing.
				int currentValue = (int)_years.Value;

				// only going down while above the minvalue
				if (currentValue > (int)_months.MinValue)
				{	currentValue = currentValue - 1;
					_years.Value = currentValue;
				}
			}
			else
			{	// incrementing up
				int currentValue = (int)_years.Value;

				// checking to see if we're already at the maxvalue
				if (currentValue >= (int)_years.MaxValue)
					return;
				// Upward steps stop at the editor's MaxValue.
				_years.Value = ++currentValue;
			}
		}

		// handling up/downs within the min and max values
		private void monthsUpDown_SpinButtonClick(object sender, Infragistics.Win.UltraWinEditors.SpinButtonClickEventArgs e)
		{
			// we don't want to respond to buttons if the control is readonly
			if (_months.ReadOnly)
				return;

			// the up/down buttons
			if (e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.NextItem)
			{	// incrementing down

				// NextItem is the step down. While the field is read-only as the solved value, the
				// buttons change nothing.
				int currentValue = (int)_months.Value;

				// only going down while above the minvalue
				if (currentValue > (int)_months.MinValue)
				{	currentValue = currentValue - 1;
					_months.Value = currentValue;
				}
			}
			else
			{	// incrementing up
				int currentValue = (int)_months.Value;

				// checking to see if we're already at the maxvalue
				if (currentValue >= (int)_months.MaxValue)
					return;
				_months.Value = ++currentValue;
			}
		}

		#endregion
	}
}
