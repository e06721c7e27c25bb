/*
 * Drives the application's windows and its plan files from tests, all on the one UI thread.
 * Dialogs answers modal windows with a Windows Forms timer whose ticks run only while the blocking
 * action pumps messages, through a modal loop or DoEvents. It also stages the evaluation file that
 * LicenseManager reads. HomeTests uses these helpers with UiSession to run the start-up, the Home
 * buttons and a module's error path. LicenceTests runs the register dialog and the evaluation
 * count, and PlanOpeningTests edits plan files with SQL before opening them. Several tests change
 * shared state through reflection or files: the singleton's private main form, evaluation.txt,
 * recent.txt and the session watcher.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using TorsaTo.Conjecture.Splash;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface;
using TorsaTo.Stash.UserInterface.Interfaces;
using Xunit;

namespace TorsaTo.Stash.Tests
{
	// Answers the windows that open while an action runs, as a user would
	internal static class Dialogs
	{
		/// <summary>
		/// A fresh path in the temp folder with the plan extension; the file itself is not created,
		/// and the GUID keeps tests from sharing one.
		/// </summary>
		public static string Temp()
		{
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sfp");
		}

		// Each tick hands the topmost window, other than main and the splash, to answer; returns the titles seen
		public static List<string> Answering(Action<Form> answer, Action action, Form main = null)
		{
			// A title is noted each time a window comes to the top, once per run of ticks on the
			// same title: register, refusal, then register again gives three entries.
			List<string> titles = new List<string>();
			// A Windows Forms timer ticks on this thread, so its handler runs only when the action
			// pumps messages, inside a modal dialog's loop or a DoEvents call; disposing it when
			// the action returns ends all answering.
			using (Timer timer = new Timer())
			{
				// At 100 ms between ticks, a window may be handed to the answer on several ticks
				// before it closes.
				timer.Interval = 100;
				timer.Tick += delegate
				{
					// OpenForms lists forms in the order they opened, so the last visible one is
					// the topmost dialog; with main left null, the main window itself is handed to
					// the answer.
					Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != main && f.Visible && !(f is SplashScreen));
					if (top != null)
					{
						if (titles.LastOrDefault() != top.Text)
						{
							titles.Add(top.Text);
						}
						// The answer is called on every tick while the window stays open, not
						// once, so answers keep their own flags to act only once.
						answer(top);
					}
				};
				timer.Start();
				// The action blocks until it returns; windows still open after that get no answer.
				action();
			}
			return titles;
		}

		// Types the file into Mono's file dialog and presses Save or Open; a message box gets OK
		public static Action<Form> FileDialog(string file)
		{
			return form =>
			{
				// The filename box is the plain ComboBox in DropDown style; the exact type check
				// skips derived combo boxes.
				ComboBox name = form.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
				// A window with no such box is taken for a message box and closed with OK.
				if (name == null)
				{
					form.DialogResult = DialogResult.OK;
					return;
				}
				name.Text = file;
				// First throws when the window has neither a Save nor an Open button.
				form.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
			};
		}

		// Clicks one of Home's buttons, answering its file dialog with the file
		public static List<string> ClickHome(UiSession session, string button, string file)
		{
			// Mono's file dialog starts in the desktop folder and goes no further where there is none
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
			// The session watcher answers every modal window itself, the file dialog included;
			// stopping it leaves every window to FileDialog for the rest of the session, so
			// message box titles land in the returned list instead of session.Messages.
			UiSession.Field<Timer>(session, "_watcher").Stop();
			Control home = (Control)session.Plan.Home;
			// The main form is excluded so it is never answered; DoEvents lets the work queued by
			// the click run before the timer is disposed.
			return Answering(FileDialog(file), () => { UiSession.Find<UltraButton>(home, button).PerformClick(); session.DoEvents(); }, session.Form);
		}

		public static void Click(Form form, string button)
		{
			// BeginInvoke queues the click on the form's message loop, so it runs after the answer
			// callback returns instead of inside the timer tick; the form's handle must already
			// exist.
			form.BeginInvoke((MethodInvoker)UiSession.Find<UltraButton>(form, button).PerformClick);
		}

		/// <summary>
		/// Runs SQL on a plan file through the ADO.NET provider registered under that invariant
		/// name and returns the first column of the first row as a long; a statement with no result
		/// gives null, which Convert turns into 0.
		/// </summary>
		public static long Sql(string file, string sql)
		{
			using (DbConnection connection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
			{
				connection.ConnectionString = "Data Source=" + file;
				connection.Open();
				using (DbCommand command = connection.CreateCommand())
				{
					command.CommandText = sql;
					return Convert.ToInt64(command.ExecuteScalar());
				}
			}
		}

		// Runs the action with LicenseManager's first start on the given day (null: none yet), then puts the file back
		public static void WithFirstStart(DateTime? firstStart, Action action)
		{
			// The file name is appended straight to LocalDataPath, so that path has to end with a
			// separator.
			string filename = UserInterface.Stash.LocalDataPath + "evaluation.txt";
			// Null marks that no file existed, so the finally block leaves none behind.
			string kept = File.Exists(filename) ? File.ReadAllText(filename) : null;
			// File.Delete does nothing when the file is absent, so a null firstStart leaves no
			// file, the state before any first start.
			File.Delete(filename);
			if (firstStart.HasValue)
			{
				// Written as yyyy-MM-dd, the same form that EvaluationDaysCountFromTheFirstStart
				// compares with what was read back.
				File.WriteAllText(filename, firstStart.Value.ToString("yyyy-MM-dd"));
			}
			try
			{
				action();
			}
			finally
			{
				// Whatever the action wrote is dropped before the kept contents go back, even when
				// the action throws.
				File.Delete(filename);
				if (kept != null)
				{
					File.WriteAllText(filename, kept);
				}
			}
		}
	}

	public class HomeTests
	{
		/// <summary>
		/// Runs the real start-up on a blank plan with the first start ten days back; the
		/// evaluation window is read and answered, and when the main form appears its state is
		/// taken and it is closed, which the test needs for Run to return.
		/// </summary>
		[Fact]
		public void StartShowsTheDaysLeftThenHomeWithThePlanGiven()
		{
			string file = Dialogs.Temp();
			FinancialPlan.CreateFinancialPlan(file);
			string message = null, opened = null;
			bool home = false;
			// No main form is passed, so the answer sees both the evaluation window and MainForm
			// and tells them apart by type.
			Dialogs.WithFirstStart(DateTime.Today.AddDays(-10), () => Dialogs.Answering(form =>
			{
				MainForm main = form as MainForm;
				// The message == null guard stops later ticks from reading and clicking again
				// while the queued click has not yet closed the window.
				if (main == null && message == null)
				{
					message = form.Controls.OfType<UltraLabel>().First().Text;
					Dialogs.Click(form, "_evaluate");
				}
				else if (main != null)
				{
					home = ((Control)main.Home).Visible;
					opened = main.Data.FinancialPlan.Filename;
					main.Close();
				}
			}, () => UserInterface.Stash.Run(file)));
			File.Delete(file);

			// Thirty days of evaluation less the ten already passed leaves 20.
			Assert.StartsWith("You have 20 days left", message);
			Assert.True(home);
			Assert.Equal(file, opened);
		}

		[Fact]
		public void RecentPlanOpensAtStartWhileItExists()
		{
			using (UiSession session = new UiSession())
			{
				// recent.txt holds the filename of the plan to reopen at start.
				string recent = UserInterface.Stash.LocalDataPath + "recent.txt";
				// a plan that fails to open leaves recent.txt naming the last one opened
				session.Application.OpenPlan(session.Filename + ".missing");
				Assert.Equal(session.Filename, File.ReadAllText(recent).Trim());

				// The singleton's private main form is set to each new MainForm in turn, so that
				// form is the one the application works with while it shows.
				FieldInfo mainForm = typeof(StashApplication).GetField("_mainForm", BindingFlags.NonPublic | BindingFlags.Instance);
				foreach (bool exists in new[] { true, false })
				{
					if (!exists)
					{
						File.WriteAllText(recent, session.Filename + ".missing");
					}
					// Showing a new MainForm opens the plan named in recent.txt; the second pass
					// names a missing file and ends with no plan, hence the null-conditional on
					// FinancialPlan.
					using (MainForm form = new MainForm())
					{
						mainForm.SetValue(session.Application, form);
						form.Show();
						session.DoEvents();
						Assert.Equal(exists ? session.Filename : null, form.Data.FinancialPlan?.Filename);
					}
				}
				// The session's own form is put back so the rest of the test and Dispose work on
				// it.
				mainForm.SetValue(session.Application, session.Form);
				// Two openings of a missing file happened, yet only one message box was noted in
				// all.
				Assert.Equal(new[] { "Unable to open plan." }, session.Messages);
			}
		}

		[Fact]
		public void CreateNewPlanOpensABlankPlanAndTheModules()
		{
			using (UiSession session = new UiSession())
			{
				// Closing the plan returns to Home with no plan, where My Stash is disabled.
				session.Plan.Close();
				// _buttons is keyed by module caption.
				Hashtable buttons = UiSession.Field<Hashtable>(session.Form, "_buttons");
				Assert.False(((Control)buttons["My Stash"]).Enabled);
				string file = Dialogs.Temp();

				List<string> titles = Dialogs.ClickHome(session, "_createPlanButton", file);

				// Only the save dialog appears; no message box follows the new plan.
				Assert.Equal(new[] { "Select a filename to save your new Plan" }, titles);
				Assert.Equal(file, session.Plan.Data.FinancialPlan.Filename);
				// A new plan has no accounts.
				Assert.Empty(session.Plan.Data.AccountList);
				Assert.True(((Control)buttons["My Stash"]).Enabled);
				File.Delete(file);
			}
		}

		[Fact]
		public void OpenPlanOpensAPlanAndWarnsOfAFileThatIsNot()
		{
			using (UiSession session = new UiSession())
			{
				session.Plan.Close();
				// Opens the session's own file again through the open dialog.
				List<string> titles = Dialogs.ClickHome(session, "_openPlanButton", session.Filename);
				Assert.Equal(new[] { "Select a Financial Plan to Open" }, titles);
				Assert.Equal(session.Filename, session.Plan.Data.FinancialPlan.Filename);

				string text = Dialogs.Temp();
				File.WriteAllText(text, "not a plan");
				// A text file is not a plan, so the open dialog is followed by a message box,
				// closed with OK by FileDialog because the watcher is stopped.
				titles = Dialogs.ClickHome(session, "_openPlanButton", text);
				File.Delete(text);
				Assert.Equal(new[] { "Select a Financial Plan to Open", "Unable to open plan." }, titles);
				// The failed open keeps the plan that was already open, with Home on show.
				Assert.Equal(session.Filename, session.Plan.Data.FinancialPlan.Filename);
				Assert.True(((Control)session.Plan.Home).Visible);
			}
		}

		[Fact]
		public void SamplePlanOpensWithAccountsItemsCashFlowAndTransactions()
		{
			using (UiSession session = new UiSession())
			{
				string file = Dialogs.Temp();
				List<string> titles = Dialogs.ClickHome(session, "_samplePlanButton", file);

				IData data = session.Plan.Data;
				Assert.Equal(new[] { "Select a filename to save your new Sample Plan" }, titles);
				Assert.Equal(file, data.FinancialPlan.Filename);
				// balances of opening amounts, cash flow and transactions up to 10 December 2026
				Assert.Equal(new[] { 4686m, -1084m, 11777m }, data.AccountList.Cast<Account>().Select(a => a.Balance));
				// Each of the three budget branches holds items.
				Assert.All(new[] { data.Budget.Income, data.Budget.Expenses, data.Budget.Neutral }, branch => Assert.NotEmpty(branch.Items));
				// The forecast is read from the file, so the sample's schedules are on disk by
				// then and fall within one year from today.
				Assert.NotEmpty(Forecast.GetForecast(file, DateTime.Today, DateTime.Today.AddYears(1)).ScheduledCashFlow);
				File.Delete(file);
			}
		}

		[Fact]
		public void ExitClosesThePlanAndTheMainWindow()
		{
			using (UiSession session = new UiSession())
			{
				// The data is taken before the click; afterwards its FinancialPlan is null and the
				// main form is disposed.
				IData data = session.Plan.Data;
				UiSession.Find<UltraButton>((Control)session.Plan.Home, "_exitStashButton").PerformClick();
				session.DoEvents();

				Assert.Null(data.FinancialPlan);
				Assert.True(session.Form.IsDisposed);
			}
		}

		[Fact]
		public void ErrorInAModuleClosesThePlanAndReturnsHome()
		{
			using (UiSession session = new UiSession())
			{
				session.Plan.DisplayModule("My Cash Flow");
				session.DoEvents();
				// Overwriting the open plan's file makes the module's next read from it fail.
				File.WriteAllText(session.Filename, "no longer a plan");

				LinkLabel link = UiSession.Field<Panel>(session.Form, "_subCommands").Controls.OfType<LinkLabel>().First(l => l.Text == "Show Scheduled");
				// LinkLabel has no PerformClick, so the protected OnLinkClicked is invoked by
				// reflection with the first link, raising LinkClicked as a click would.
				typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
				session.DoEvents();

				// The watcher notes and answers the error box; the plan is then closed and Home
				// shown.
				Assert.Equal(new[] { "Oops! Something has gone wrong!" }, session.Messages);
				Assert.Null(session.Plan.Data.FinancialPlan);
				Assert.True(((Control)session.Plan.Home).Visible);
			}
		}
	}

	public class LicenceTests
	{
		[Fact]
		public void KeyTypedInTheDialogIsRefusedAndTheEvaluationGoesOn()
		{
			// The evaluation is five days old, so after the refused key 30 less 5 leaves 25 days.
			ILicenseManager licence = LicenseManager.GetLicenseManager();
			// step tracks the exchange: 0 means the register window is unanswered, 1 the key is
			// sent, 2 the refusal was answered, 3 Evaluate was clicked; ticks at 1 and 3 do
			// nothing while the queued clicks take effect.
			int step = 0;
			List<string> titles = null;
			Dialogs.WithFirstStart(DateTime.Today.AddDays(-5), () =>
			{
				// VerifyLicense runs while the staged file is in place, taking its first start
				// from it before Register opens the window.
				licence.VerifyLicense();
				titles = Dialogs.Answering(form =>
				{
					// The refusal box is told apart by its title and closed with OK whatever the
					// step.
					if (form.Text == "Unable to register Stash.")
					{
						form.DialogResult = DialogResult.OK;
						step = 2;
					}
					else if (step == 0)
					{
						step = 1;
						// The key is typed by setting the editor's text, then Register is queued.
						UiSession.Find<UltraTextEditor>(form, "_key").Text = "STASH-1234-5678-9ABC";
						Dialogs.Click(form, "_register");
					}
					else if (step == 2)
					{
						step = 3;
						Dialogs.Click(form, "_evaluate");
					}
				}, licence.Register);
			});

			// The register window is noted twice because it stays open behind the refusal and
			// comes back to the top.
			Assert.Equal(new[] { "Register Stash", "Unable to register Stash.", "Register Stash" }, titles);
			Assert.True(licence.IsEvaluation);
			// An evaluation with days left counts as licensed.
			Assert.True(licence.IsLicensed);
			Assert.Equal(25, licence.EvaluationDaysLeft);
		}

		[Fact]
		public void ExpiredEvaluationDoesNotStart()
		{
			// The singleton's main form is cleared first, so the final assertion shows that Run
			// made none.
			FieldInfo mainForm = typeof(StashApplication).GetField("_mainForm", BindingFlags.NonPublic | BindingFlags.Instance);
			mainForm.SetValue(StashApplication.GetStashApplication(), null);
			bool canEvaluate = true;
			List<string> titles = null;
			// Thirty days after the first start no evaluation days are left.
			Dialogs.WithFirstStart(DateTime.Today.AddDays(-30), () => titles = Dialogs.Answering(form =>
			{
				// A main form would mean the start went ahead; closing it keeps Run from blocking
				// the test.
				if (form is MainForm)
				{
					form.Close();
					return;
				}
				// Evaluate is read before the window is cancelled; with no days left it is
				// disabled.
				canEvaluate = UiSession.Find<UltraButton>(form, "_evaluate").Enabled;
				// Cancel on the register window refuses the start.
				form.DialogResult = DialogResult.Cancel;
			}, () => UserInterface.Stash.Run(string.Empty)));
			// a start refused by the licence keeps the single instance mutex: let the next start have it
			((System.Threading.Mutex)typeof(StashApplication).GetField("_singletonMutex", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).ReleaseMutex();

			Assert.Equal(new[] { "Register Stash" }, titles);
			Assert.False(canEvaluate);
			Assert.Null(mainForm.GetValue(StashApplication.GetStashApplication()));
		}

		[Fact]
		public void EvaluationDaysCountFromTheFirstStart()
		{
			ILicenseManager licence = LicenseManager.GetLicenseManager();
			// no first start yet: today is written; the clock turned back: nothing left
			var cases = new (DateTime? FirstStart, int DaysLeft)[] { (null, 30), (DateTime.Today.AddDays(-29), 1), (DateTime.Today.AddDays(-30), 0), (DateTime.Today.AddDays(1), 0) };
			// Twenty-nine days back leaves one, thirty leaves none, and a first start tomorrow
			// also gives none.
			foreach (var c in cases)
			{
				string written = null;
				Dialogs.WithFirstStart(c.FirstStart, () =>
				{
					licence.VerifyLicense();
					// The file is read inside WithFirstStart, before its contents are put back.
					written = File.ReadAllText(UserInterface.Stash.LocalDataPath + "evaluation.txt");
				});
				// A staged date is left as it was; with none, today's date has been written.
				Assert.Equal((c.FirstStart ?? DateTime.Today).ToString("yyyy-MM-dd"), written);
				Assert.Equal(c.DaysLeft, licence.EvaluationDaysLeft);
				// IsLicensed holds only while evaluation days remain.
				Assert.Equal(c.DaysLeft > 0, licence.IsLicensed);
			}
		}
	}

	public class PlanOpeningTests
	{
		[Fact]
		public void OpeningConvertsAVersion9PlanAndMendsZeroFrequencies()
		{
			string file = Dialogs.Temp();
			FinancialPlan.CreateSampleFinancialPlan(file);
			// The SQL makes a new sample plan look like version 9: Accounts gains a Type column,
			// two other tables gain one each, AmountAccountCondition is dropped and every
			// schedule's frequency is set to 0.
			Dialogs.Sql(file, "UPDATE Version SET VersionNumber=9; ALTER TABLE Accounts ADD Type INT; ALTER TABLE AccountTransactions ADD AffectsBalance BIT; " +
				"ALTER TABLE Schedules ADD AmountInterestType INT; ALTER TABLE Schedules DROP AmountAccountCondition; UPDATE Schedules SET RecurrenceFrequency=0");

			// Opening converts the file in place.
			FinancialPlan.GetFinancialPlan(file);

			// Conversion ends at version 10, with Type removed again and AmountAccountCondition
			// back, its values summing to 0.
			Assert.Equal(10, Dialogs.Sql(file, "SELECT VersionNumber FROM Version"));
			Assert.Equal(0, Dialogs.Sql(file, "SELECT COUNT(*) FROM pragma_table_info('Accounts') WHERE name='Type'"));
			Assert.Equal(0, Dialogs.Sql(file, "SELECT SUM(AmountAccountCondition) FROM Schedules"));
			// yearly schedules keep theirs; the others get one
			Assert.Equal(1, Dialogs.Sql(file, "SELECT COUNT(*) FROM Schedules WHERE RecurrenceFrequency=0"));
			File.Delete(file);
		}

		[Fact]
		public void FailedConversionLeavesThePlanAsItWas()
		{
			string file = Dialogs.Temp();
			FinancialPlan.CreateFinancialPlan(file);
			// a version 9 plan that lacks the accounts' Type column, which the conversion drops after adding a column
			Dialogs.Sql(file, "UPDATE Version SET VersionNumber=9; ALTER TABLE Schedules DROP AmountAccountCondition");

			// The conversion fails on the missing Type column and the exception reaches the
			// caller.
			Assert.ThrowsAny<Exception>(() => FinancialPlan.GetFinancialPlan(file));

			// Version and schema are as before the call, so the steps that had already run were
			// undone with the rest.
			Assert.Equal(9, Dialogs.Sql(file, "SELECT VersionNumber FROM Version"));
			Assert.Equal(0, Dialogs.Sql(file, "SELECT COUNT(*) FROM pragma_table_info('Schedules') WHERE name='AmountAccountCondition'"));

			// with no Version table the plan is taken for version 0, whose first step adds the accounts' opening date
			Dialogs.Sql(file, "DROP TABLE Version");
			Assert.Contains("OpeningDate", Assert.ThrowsAny<Exception>(() => FinancialPlan.GetFinancialPlan(file)).GetBaseException().Message);
			// The failed run leaves no Version table behind either.
			Assert.Equal(0, Dialogs.Sql(file, "SELECT COUNT(*) FROM sqlite_master WHERE name='Version'"));
			File.Delete(file);
		}
	}
}
