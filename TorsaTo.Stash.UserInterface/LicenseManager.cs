/*
 * Decides whether Stash may run: either the evaluation period has days left, counted from a
 * first-start date kept in evaluation.txt, or a key entered in the Register dialog has been
 * accepted. One shared instance is handed out by GetLicenseManager. VerifyLicense has to run
 * before IsLicensed, EvaluationDaysLeft or Register are read, because the days left start at 0 and
 * are set only there. A registration is held only in this instance's field.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using TorsaTo.Stash.UserInterface.Interfaces;

namespace TorsaTo.Stash.UserInterface
{
	/// <summary>
	/// Stash's licence: an evaluation of 30 days counted from the first start,
	/// until a key is accepted by the licence server.
	/// </summary>
	internal class LicenseManager : ILicenseManager
	{
		private const int EvaluationDays = 30;
		/// <summary>
		/// The fixed format and the invariant culture make the stored date read back the same under
		/// any user culture.
		/// </summary>
		private const string DateFormat = "yyyy-MM-dd";

		// singleton
		private static ILicenseManager _licenseManager = new LicenseManager();

		/// <summary>
		/// Stays 0 until VerifyLicense runs, so until then IsLicensed is false unless a key was
		/// accepted.
		/// </summary>
		private int _evaluationDaysLeft = 0;
		/// <summary>
		/// Set only when the licence server accepts a key in the Register dialog.
		/// </summary>
		private bool _registered = false;

		private LicenseManager()
		{
		}

		internal static ILicenseManager GetLicenseManager()
		{
			return _licenseManager;
		}

		#region ILicenseManager Members

		public void VerifyLicense()
		{
			// the first start is kept in the local data path
			string filename = Stash.LocalDataPath + "evaluation.txt";
			if (!File.Exists(filename))
			{
				// The first run writes today's date, which then fixes the start of the evaluation.
				File.WriteAllText(filename, DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture));
			}
			// If the file's trimmed text is not in yyyy-MM-dd form, ParseExact throws a
			// FormatException.
			DateTime firstStart = DateTime.ParseExact(File.ReadAllText(filename).Trim(), DateFormat, CultureInfo.InvariantCulture);

			// a first start after today means the clock was turned back
			if (firstStart > DateTime.Today)
			{
				_evaluationDaysLeft = 0;
			}
			else
			{
				// Example: a first start 10 days ago gives 30 - 10 = 20. A first start 30 or more
				// days ago gives 0 through Math.Max.
				_evaluationDaysLeft = Math.Max(0, EvaluationDays - (DateTime.Today - firstStart).Days);
			}
		}

		public void Register()
		{
			Form dialog = new Form();
			dialog.Text = "Register Stash";
			dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
			dialog.StartPosition = FormStartPosition.CenterScreen;
			dialog.MaximizeBox = false;
			dialog.MinimizeBox = false;
			dialog.ClientSize = new System.Drawing.Size(360, 150);

			Infragistics.Win.Misc.UltraLabel message = new Infragistics.Win.Misc.UltraLabel();
			message.SetBounds(12, 12, 336, 40);
			if (_evaluationDaysLeft > 0)
			{
				message.Text = "You have " + _evaluationDaysLeft + " days left to evaluate Stash.  Enter your key to register Stash.";
			}
			else
			{
				message.Text = "Your evaluation of Stash has ended.  Enter your key to register Stash.";
			}

			Infragistics.Win.UltraWinEditors.UltraTextEditor key = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			key.Name = "_key";
			key.SetBounds(12, 60, 336, 22);

			Infragistics.Win.Misc.UltraButton register = new Infragistics.Win.Misc.UltraButton();
			register.Name = "_register";
			register.Text = "Register";
			register.SetBounds(12, 110, 160, 26);
			// The key is trimmed before it is checked. The dialog closes only on acceptance, and a
			// refused key leaves it open for another try.
			register.Click += delegate(object sender, EventArgs e)
			{
				// the key is checked by the licence server
				if (new Licensing.LicenseServer().ValidateKey("Stash", key.Text.Trim()))
				{
					_registered = true;
					dialog.Close();
				}
				else
				{
					MessageBox.Show(dialog, "The key was refused.  Check the key and try again.", "Unable to register Stash.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			};

			Infragistics.Win.Misc.UltraButton evaluate = new Infragistics.Win.Misc.UltraButton();
			evaluate.Name = "_evaluate";
			evaluate.Text = "Continue Evaluation";
			evaluate.SetBounds(188, 110, 160, 26);
			// Once no days are left, this button is disabled, so the dialog can only be left by
			// registering or closing the window.
			evaluate.Enabled = _evaluationDaysLeft > 0;
			evaluate.Click += delegate(object sender, EventArgs e)
			{
				dialog.Close();
			};

			dialog.Controls.AddRange(new Control[] { message, key, register, evaluate });
			// ShowDialog blocks until the dialog closes. A form shown this way is not disposed on
			// close, hence the explicit Dispose.
			dialog.ShowDialog();
			dialog.Dispose();
		}

		public bool IsLicensed
		{
			// Example: unregistered with 0 days left gives false. Unregistered with 5 days left
			// gives true.
			get { return _registered || _evaluationDaysLeft > 0; }
		}

		public bool IsEvaluation
		{
			// True whenever no key has been accepted, including after the evaluation has ended.
			get { return !_registered; }
		}

		public int EvaluationDaysLeft
		{
			get { return _evaluationDaysLeft; }
		}

		#endregion
	}
}
