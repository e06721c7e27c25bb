/*
 * Application-wide operations: startup, opening or creating plan files, exit, help, error
 * handling, version text, and access to the current plan.
 */
using System;

namespace TorsaTo.Stash.UserInterface.Interfaces
{
	internal interface IStashApplication
	{
		void Run(string startupFile);
		void OpenPlan(string filename);
		void BrowseOpenPlan();
		void NewPlan();
		void NewSamplePlan();
		void Exit();
		IPlan Plan {get;}
		void ShowHelp(string path);
		void HandleError(Exception exception);
		string VersionText
		{
			get;
		}
	}
}
