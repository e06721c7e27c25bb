using System;
using System.ComponentModel;
using System.Globalization;

namespace TorsaTo.Conjecture.Validation
{
	public enum ValidationCompareOperator
	{
		DataTypeCheck
	}

	public enum ValidationDataType
	{
		Currency
	}

	/// <summary>
	/// Checks the control's value against its Operator: for DataTypeCheck, that the value is of the
	/// given Type.  An empty control is left to a RequiredFieldValidator.
	/// </summary>
	public class CompareValidator : BaseValidator
	{
		#region Fields
		private ValidationCompareOperator _operator = ValidationCompareOperator.DataTypeCheck;
		private ValidationDataType _type = ValidationDataType.Currency;
		#endregion

		#region Constructors
		public CompareValidator()
		{
		}

		public CompareValidator(IContainer container) : base(container)
		{
		}
		#endregion

		#region Properties
		public ValidationCompareOperator Operator
		{
			get { return _operator; }
			set { _operator = value; }
		}

		/// <summary>
		/// The type the control's value must convert to.
		/// </summary>
		public ValidationDataType Type
		{
			get { return _type; }
			set { _type = value; }
		}
		#endregion

		protected internal override bool EvaluateIsValid()
		{
			if (ControlToValidate == null)
			{
				return true;
			}
			object value = GetControlValue();
			if (IsEmpty(value))
			{
				return true;
			}

			// a currency: text in the current culture's format, any other value by Convert
			string text = value as string;
			if (text != null)
			{
				decimal amount;
				return decimal.TryParse(text.Trim(), NumberStyles.Currency, CultureInfo.CurrentCulture, out amount);
			}
			try
			{
				Convert.ToDecimal(value, CultureInfo.CurrentCulture);
				return true;
			}
			catch (SystemException)	// InvalidCast, Format or Overflow
			{
				return false;
			}
		}
	}
}
