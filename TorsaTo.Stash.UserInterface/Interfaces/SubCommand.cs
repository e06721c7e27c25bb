namespace TorsaTo.Stash.UserInterface.Interfaces
{
	/// <summary>
	/// A sub command is an additional command that is sent to the mdi container for 
	/// passing onto the correct view object
	/// </summary>
	public class SubCommand 
	{
		#region ivars

		private string _text = string.Empty;
		/// <summary>
		/// The text and tag are set only by the constructors. The tag lets the module tell its
		/// commands apart when one is clicked.
		/// </summary>
		private object _tag = null;

		#endregion

		#region ctors

		public SubCommand() 
		{
		}

		public SubCommand(string text) : this(text, null)
		{
		}

		public SubCommand(string text, object tag)
		{
			this._text = text;
			this._tag = tag;
		}

		#endregion

		#region properties
		public string Text 
		{ 
			get { return this._text; }
		}

		public object Tag 
		{ 
			get { return this._tag; }
		}

		#endregion
	}
}
