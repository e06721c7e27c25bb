using System;
using System.ComponentModel;

namespace TorsaTo.Conjecture.Validation
{
	/// <summary>
	/// Leaves the rule to the form: raises Validating, whose handler sets IsValid.
	/// </summary>
	public class CustomValidator : BaseValidator
	{
		#region Delegates
		public delegate void CustomValidationEventHandler(object sender, CustomValidationEventArgs e);

		public class CustomValidationEventArgs : EventArgs
		{
			private bool _isValid = true;

			/// <summary>
			/// Set by the handler; valid unless it says otherwise.
			/// </summary>
			public bool IsValid
			{
				get { return _isValid; }
				set { _isValid = value; }
			}
		}
		#endregion

		public event CustomValidationEventHandler Validating;

		#region Constructors
		public CustomValidator()
		{
		}

		public CustomValidator(IContainer container) : base(container)
		{
		}
		#endregion

		protected internal override bool EvaluateIsValid()
		{
			CustomValidationEventArgs e = new CustomValidationEventArgs();
			if (Validating != null)
			{
				Validating(this, e);
			}
			return e.IsValid;
		}
	}
}
