using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace TorsaTo.Conjecture.Validation
{
	/// <summary>
	/// Runs the validators registered with it and shows their failures through its ErrorManager.
	/// </summary>
	public class ValidationManager : Component
	{
		#region Fields
		private List<BaseValidator> _validators = new List<BaseValidator>();
		private ErrorManager _errorManager;
		private bool _isValid = true;
		#endregion

		#region Constructors
		public ValidationManager()
		{
		}

		public ValidationManager(IContainer container)
		{
			container.Add(this);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Marks the controls that fail; without one, Validate only sets IsValid.
		/// </summary>
		public ErrorManager ErrorManager
		{
			get { return _errorManager; }
			set { _errorManager = value; }
		}

		/// <summary>
		/// The outcome of the last Validate(): true when every validator passed.
		/// </summary>
		public bool IsValid
		{
			get { return _isValid; }
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Runs every validator in order of Precedence and marks each control that fails.
		/// </summary>
		public void Validate()
		{
			List<Control> failed = new List<Control>();
			if (_errorManager != null)
			{
				_errorManager.ClearErrors();
			}
			_isValid = true;

			foreach (BaseValidator validator in _validators.OrderBy(v => v.Precedence).ToList())
			{
				Control control = validator.ControlToValidate;
				// one error a control: the first that fails
				if (control != null && failed.Contains(control))
				{
					continue;
				}
				if (validator.EvaluateIsValid())
				{
					continue;
				}
				_isValid = false;
				if (control != null)
				{
					failed.Add(control);
					if (_errorManager != null)
					{
						_errorManager.SetError(control, validator.ErrorMessage);
					}
				}
			}
		}
		#endregion

		#region Registration
		internal void Add(BaseValidator validator)
		{
			if (!_validators.Contains(validator))
			{
				_validators.Add(validator);
			}
		}

		internal void Remove(BaseValidator validator)
		{
			_validators.Remove(validator);
		}
		#endregion
	}
}
