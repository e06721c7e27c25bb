using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaTo.Conjecture.Splash
{
	/// <summary>
	/// A borderless window showing an image in the centre of the screen while the main form starts.
	/// </summary>
	public class SplashScreen : Form
	{
		#region Fields
		private Form _mainForm;
		private Timer _timer;
		#endregion

		#region Constructor
		private SplashScreen(Form mainForm, Image image, int seconds)
		{
			_mainForm = mainForm;

			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			TopMost = true;
			BackgroundImage = image;
			ClientSize = image.Size;

			_timer = new Timer();
			_timer.Interval = Math.Max(1, seconds * 1000);
			_timer.Tick += new EventHandler(_timer_Tick);

			// the splash never outlives the main form
			_mainForm.FormClosed += new FormClosedEventHandler(_mainForm_FormClosed);
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Shows the image at once and closes it after the given seconds, once the
		/// main form's message loop (Application.Run) is running.
		/// </summary>
		public static void ShowSplashScreen(Form mainForm, Image image, int seconds)
		{
			SplashScreen splash = new SplashScreen(mainForm, image, seconds);
			splash.Show();
			// paint now: the main form may take a while to load before messages are pumped
			splash.Refresh();
			splash._timer.Start();
		}
		#endregion

		#region Event Handlers
		private void _timer_Tick(object sender, EventArgs e)
		{
			Close();
			if (_mainForm.Visible)
			{
				_mainForm.Activate();
			}
		}

		private void _mainForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			Close();
		}
		#endregion

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			_timer.Stop();
			_mainForm.FormClosed -= new FormClosedEventHandler(_mainForm_FormClosed);
			base.OnFormClosed(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_timer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
