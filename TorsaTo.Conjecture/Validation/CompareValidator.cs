using System;
using System.ComponentModel;
using System.Globalization;

namespace TorsaTo.Conjecture.Validation
{
	public enum ValidationCompareOperator
	{
		Equal,
		NotEqual,
		GreaterThan,
		GreaterThanEqual,
		LessThan,
		LessThanEqual,
		DataTypeCheck
	}

	public enum ValidationDataType
	{
		String,
		Integer,
		Double,
		Date,
		Currency
	}

	/// <summary>
	/// Checks that the control's value is of the given Type and, unless the Operator is
	/// DataTypeCheck, compares it with ValueToCompare.  An empty control is left to a RequiredFieldValidator.
	/// </summary>
	public class CompareValidator : BaseValidator
	{
		#region Fields
		private ValidationCompareOperator _operator = ValidationCompareOperator.Equal;
		private ValidationDataType _type = ValidationDataType.String;
		private string _valueToCompare = string.Empty;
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

		/// <summary>
		/// The constant the value is compared with, written as text.
		/// </summary>
		public string ValueToCompare
		{
			get { return _valueToCompare; }
			set { _valueToCompare = value; }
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

			IComparable left;
			if (!TryConvert(value, out left))
			{
				return false;
			}
			if (_operator == ValidationCompareOperator.DataTypeCheck)
			{
				return true;
			}
			IComparable right;
			if (!TryConvert(_valueToCompare, out right))
			{
				return false;
			}

			int result = left.CompareTo(right);
			switch (_operator)
			{
				case ValidationCompareOperator.Equal: return result == 0;
				case ValidationCompareOperator.NotEqual: return result != 0;
				case ValidationCompareOperator.GreaterThan: return result > 0;
				case ValidationCompareOperator.GreaterThanEqual: return result >= 0;
				case ValidationCompareOperator.LessThan: return result < 0;
				default: return result <= 0;
			}
		}

		#region Conversion
		/// <summary>
		/// Converts text by parsing it in the current culture, any other value by Convert.
		/// </summary>
		private bool TryConvert(object value, out IComparable result)
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			string text = value as string;
			result = null;
			if (_type == ValidationDataType.String)
			{
				result = value.ToString();
				return true;
			}
			if (text != null)
			{
				text = text.Trim();
				switch (_type)
				{
					case ValidationDataType.Integer:
						int integer;
						if (!int.TryParse(text, NumberStyles.Integer | NumberStyles.AllowThousands, culture, out integer)) return false;
						result = integer;
						return true;
					case ValidationDataType.Double:
						double number;
						if (!double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, culture, out number)) return false;
						result = number;
						return true;
					case ValidationDataType.Currency:
						decimal amount;
						if (!decimal.TryParse(text, NumberStyles.Currency, culture, out amount)) return false;
						result = amount;
						return true;
					default:
						DateTime date;
						if (!DateTime.TryParse(text, culture, DateTimeStyles.None, out date)) return false;
						result = date;
						return true;
				}
			}

			Type target = _type == ValidationDataType.Integer ? typeof(int)
				: _type == ValidationDataType.Double ? typeof(double)
				: _type == ValidationDataType.Currency ? typeof(decimal)
				: typeof(DateTime);
			try
			{
				result = (IComparable)Convert.ChangeType(value, target, culture);
				return true;
			}
			catch (SystemException)	// InvalidCast, Format or Overflow
			{
				return false;
			}
		}
		#endregion
	}
}
