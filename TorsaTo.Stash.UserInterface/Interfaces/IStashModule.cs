/*
 * A navigable module: its name and image, how it shows itself, and its sub-commands.
 */
using System.Drawing;

namespace TorsaTo.Stash.UserInterface.Interfaces
{
	public interface IStashModule
	{
		string Name {get;}
		Image Image {get;}
		void Display();
		SubCommandCollection SubCommands {get;}
		void OnSubCommandClicked(SubCommandEventArgs args);
	}
}
