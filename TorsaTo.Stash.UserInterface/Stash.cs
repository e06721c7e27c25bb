using System;
using System.IO;

namespace TorsaTo.Stash.UserInterface
{
	/// <summary>
	/// Entry point of the user interface for the client program.
	/// </summary>
	public class Stash
	{
		private Stash()
		{
		}

		/// <summary>
		/// Stash's folder in the user's local application data, ending in a separator.
		/// </summary>
		public static string LocalDataPath
		{
			get
			{
				string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Stash");
				// CreateDirectory does nothing when the folder already exists, so every read makes
				// sure the folder is there before callers write into it.
				Directory.CreateDirectory(path);
				return path + Path.DirectorySeparatorChar;
			}
		}

		/// <summary>
		/// Runs Stash, opening the given plan file if there is one.
		/// </summary>
		public static void Run(string file)
		{
			StashApplication.GetStashApplication().Run(file);
		}
	}
}
