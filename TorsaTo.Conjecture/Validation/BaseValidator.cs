using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace TorsaTo.Conjecture.Validation
{
	/// <summary>
	/// A rule on one control, checked by the ValidationManager it is registered with.
	/// </summary>
	public abstract class BaseValidator : Component, ISupportInitialize
	{
		#region Fields
		private Control _controlToValidate;
		private string _errorMessage = string.Empty;
		private ValidationManager _validationManager;
		private int _precedence;
		#endregion

		#region Constructors
		protected BaseValidator()
		{
		}

		protected BaseValidator(IContainer container)
		{
			container.Add(this);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The control whose value is checked, and next to which the error is shown.
		/// </summary>
		public Control ControlToValidate
		{
			get { return _controlToValidate; }
			set { _controlToValidate = value; }
		}

		/// <summary>
		/// The message shown next to the control when the rule fails.
		/// </summary>
		public string ErrorMessage
		{
			get { return _errorMessage; }
			set { _errorMessage = value; }
		}

		/// <summary>
		/// The manager that runs this validator; setting it registers the validator.
		/// </summary>
		public ValidationManager ValidationManager
		{
			get { return _validationManager; }
			set
			{
				if (_validationManager != null)
				{
					_validationManager.Remove(this);
				}
				_validationManager = value;
				if (_validationManager != null)
				{
					_validationManager.Add(this);
				}
			}
		}

		/// <summary>
		/// Validators run lowest first; once one fails on a control the later ones on it are skipped.
		/// </summary>
		public int Precedence
		{
			get { return _precedence; }
			set { _precedence = value; }
		}
		#endregion

		#region Validation
		/// <summary>
		/// True when the control satisfies the rule.
		/// </summary>
		protected internal abstract bool EvaluateIsValid();

		/// <summary>
		/// The control's typed value: its public Value property where it has one, else its Text.
		/// </summary>
		protected object GetControlValue()
		{
			for (Type type = _controlToValidate.GetType(); type != null; type = type.BaseType)
			{
				PropertyInfo property = type.GetProperty("Value", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (property != null && property.CanRead && property.GetIndexParameters().Length == 0)
				{
					return property.GetValue(_controlToValidate, null);
				}
			}
			return _controlToValidate.Text;
		}

		/// <summary>
		/// True when a value holds nothing: null, DBNull or blank text.
		/// </summary>
		protected static bool IsEmpty(object value)
		{
			return value == null || value == DBNull.Value || value.ToString().Trim().Length == 0;
		}
		#endregion

		#region ISupportInitialize
		// nothing is deferred: the validator is ready as soon as its properties are set
		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ValidationManager = null;
			}
			base.Dispose(disposing);
		}
	}
}
