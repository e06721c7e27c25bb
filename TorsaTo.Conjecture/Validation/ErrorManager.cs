using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaTo.Conjecture.Validation
{
	/// <summary>
	/// Marks failing controls with its Image; the error message shows as the mark's tool tip.
	/// </summary>
	public class ErrorManager : Component
	{
		#region Fields
		private ErrorProvider _errorProvider = new ErrorProvider();
		private Icon _defaultIcon;
		private Image _image;
		#endregion

		#region Constructors
		public ErrorManager()
		{
			_defaultIcon = _errorProvider.Icon;
		}

		public ErrorManager(IContainer container) : this()
		{
			container.Add(this);
		}
		#endregion

		#region Properties
		/// <summary>
		/// The mark shown next to a failing control; null for the standard error icon.
		/// </summary>
		public Image Image
		{
			get { return _image; }
			set
			{
				_image = value;
				if (_image == null)
				{
					_errorProvider.Icon = _defaultIcon;
				}
				else
				{
					using (Bitmap bitmap = new Bitmap(_image))
					{
						_errorProvider.Icon = Icon.FromHandle(bitmap.GetHicon());
					}
				}
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Removes every mark.
		/// </summary>
		public void ClearErrors()
		{
			_errorProvider.Clear();
		}
		#endregion

		internal void SetError(Control control, string message)
		{
			_errorProvider.SetError(control, message);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_errorProvider.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
