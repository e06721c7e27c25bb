/*
 * Opens a new blank plan through UiSession and displays each of the six modules in turn, checking
 * that each shows without a message box and that the plan stays open.
 */
using System;
using System.Windows.Forms;
using TorsaTo.Stash.UserInterface.Interfaces;
using Xunit;

namespace TorsaTo.Stash.Tests
{
	public class UiStartTests
	{
		[Fact]
		public void PlanOpensAndEveryModuleDisplays()
		{
			using (UiSession session = new UiSession())
			{
				IPlan plan = session.Plan;
				Assert.Equal(session.Filename, plan.Data.FinancialPlan.Filename);

				var modules = new (string Name, Func<IStashModule> Get)[] { ("Home", () => plan.Home), ("My Stash", () => plan.MyStash),
					("My Budget", () => plan.Budget), ("My Cash Flow", () => plan.MyCashFlow), ("Analysis", () => plan.Analysis), ("Tools", () => plan.Tools) };
				foreach (var module in modules)
				{
					plan.DisplayModule(module.Name);
					session.DoEvents();
					// The watcher notes every modal window, so an empty list means none opened.
					Assert.Empty(session.Messages);
					Assert.True(((Control)module.Get()).Visible, module.Name);
				}
				Assert.NotNull(plan.Data.FinancialPlan);
			}
		}
	}
}
