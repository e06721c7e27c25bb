using System;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaTo.Stash.UserInterface.Interfaces
{
    /// <summary>
    /// A basic implemenation of the IStashModule interface.
    /// </summary>
    /// <remarks>Use this class as a base for your modules to get the bulk of the 
    /// module implementation for free and allow yourself to focus on creating the UI.</remarks>
	internal class StashModuleBase : UserControl, IStashModule
	{
        private SubCommandCollection _subCommands;
        private string _name = String.Empty;
        private Image _image = null;

        /// <summary>
        /// Instatiates an instance of the StashModuleBase object.
        /// </summary>
		public StashModuleBase() : base()
		{
            // Every constructor makes the sub commands, because the main form subscribes to their
            // changes whenever the module is displayed.
            _subCommands = new SubCommandCollection(this);
		}

        /// <summary>
        /// Constructs an instance of the StashModuleBase object with the specified module name
        /// </summary>
        /// <param name="name"></param>
        public StashModuleBase(string name) : this()
        {
            _name = name;

            Type type = this.GetType();
            System.Reflection.Assembly assembly = type.Assembly;
            // The icon is embedded under Resources.Modules with the module's name. If no resource
            // has that name, the stream is null and construction fails.
            System.IO.Stream stream = assembly.GetManifestResourceStream("TorsaTo.Stash.UserInterface.Resources.Modules." + name + ".png");
            _image = Image.FromStream(stream); 
        }


        #region IStashModule Members

        #region Implementation

        string IStashModule.Name
        {
            get { return _name; }
        }

        public System.Drawing.Image Image
        {
            get { return _image; }
        }

        public virtual void Display()
        {
            // The module is shown by its name, so the name must be one that the plan can display.
            StashApplication.GetStashApplication().Plan.DisplayModule(((IStashModule)this).Name);
        }

        public SubCommandCollection SubCommands
        {
            get { return _subCommands; }
        }

        public virtual void OnSubCommandClicked(SubCommandEventArgs args)
        {
        }

        #endregion

        #endregion
    }
}
