/*
 * Event data that carries one SubCommand, set once in the constructor and exposed read-only.
 */
using System;

namespace TorsaTo.Stash.UserInterface.Interfaces
{
	/// <summary>
	/// Summary description for SubCommandEventArgs.
	/// </summary>
	public class SubCommandEventArgs : EventArgs
	{
		private SubCommand _subCommand = null;


		public SubCommandEventArgs(SubCommand subCommand)
		{
			this._subCommand = subCommand;
		}

		public SubCommand SubCommand 
		{ 
			get { return this._subCommand; }
		}
	}
}
