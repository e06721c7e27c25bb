using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface;
using TorsaTo.Stash.UserInterface.Interfaces;
using Xunit;

namespace TorsaTo.Stash.Tests
{
	// Starts behind the licence: the test makes StashApplication's main form itself instead of calling Run
	public class UiStartTests
	{
		[Fact]
		public void PlanOpensAndEveryModuleDisplays()
		{
			string filename = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sfp");
			FinancialPlan.CreateFinancialPlan(filename);
			IStashApplication application = StashApplication.GetStashApplication();
			MainForm form = new MainForm();
			typeof(StashApplication).GetField("_mainForm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(application, form);

			// a message box (HandleError's or OpenPlan's) is noted and closed, so that it can't block
			string message = null;
			Timer watcher = new Timer();
			watcher.Interval = 100;
			watcher.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open != form)
					{
						message = open.Text;
						open.Close();
						break;
					}
				}
			};
			watcher.Start();
			try
			{
				form.Show();
				application.OpenPlan(filename);
				Assert.Equal(filename, application.Plan.Data.FinancialPlan.Filename);

				IPlan plan = application.Plan;
				var modules = new (string Name, Func<IStashModule> Get)[] { ("Home", () => plan.Home), ("My Stash", () => plan.MyStash),
					("My Budget", () => plan.Budget), ("My Cash Flow", () => plan.MyCashFlow), ("Analysis", () => plan.Analysis), ("Tools", () => plan.Tools) };
				foreach (var module in modules)
				{
					plan.DisplayModule(module.Name);
					Application.DoEvents();
					Assert.Null(message);
					Assert.True(((Control)module.Get()).Visible, module.Name);
				}
				Assert.NotNull(plan.Data.FinancialPlan);
			}
			finally
			{
				watcher.Dispose();
				form.Close();
				File.Delete(filename);
			}
		}
	}
}
