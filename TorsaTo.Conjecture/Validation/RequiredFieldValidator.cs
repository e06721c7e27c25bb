using System.ComponentModel;

namespace TorsaTo.Conjecture.Validation
{
	/// <summary>
	/// Fails when the control is left empty.
	/// </summary>
	public class RequiredFieldValidator : BaseValidator
	{
		#region Constructors
		public RequiredFieldValidator()
		{
		}

		public RequiredFieldValidator(IContainer container) : base(container)
		{
		}
		#endregion

		protected internal override bool EvaluateIsValid()
		{
			// without a control there is nothing to require
			if (ControlToValidate == null)
			{
				return true;
			}
			return !IsEmpty(GetControlValue());
		}
	}
}
