/*
 * The main window: a left pane with one button for each module and links for the displayed
 * module's sub commands, beside a container that shows one module at a time. GetModule creates
 * each module on first request and caches it. DisplayModule adds the module's control to the
 * container once, hides the others, and moves the CollectionChanged subscription to the new module
 * so the links follow its sub commands. Which buttons are enabled and the window caption both
 * follow whether _data holds a plan; they are refreshed on BudgetUpdated and on Close. On load,
 * the form opens the startup file, or else the plan named in recent.txt.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TorsaTo.Stash.UserInterface.Interfaces;

namespace TorsaTo.Stash.UserInterface
{
	/// <summary>
	/// The main window: a navigation pane of the modules and their sub commands,
	/// and the module that is displayed.
	/// </summary>
	internal class MainForm : Form, IPlan
	{
		/// <summary>
		/// These names are the keys of _buttons and _modules and the only names GetModule accepts.
		/// </summary>
		private static readonly string[] ModuleNames = new string[] {"Home", "My Stash", "My Budget", "My Cash Flow", "Analysis", "Tools"};

		private Panel _navigation;
		private Panel _moduleButtons;
		private Panel _subCommands;
		private Panel _container;
		private HelpProvider _helpProvider;

		private IData _data = new Data.DataManager();
		/// <summary>
		/// Maps each module name to its module instance, created on first request. _buttons maps
		/// each name to its navigation button.
		/// </summary>
		private Hashtable _modules = new Hashtable();
		private Hashtable _buttons = new Hashtable();
		/// <summary>
		/// The module on display. Only its SubCommands collection has the CollectionChanged handler
		/// attached.
		/// </summary>
		private IStashModule _current = null;
		private string _startupFile = string.Empty;

		public MainForm()
		{
			InitializeComponent();
			_helpProvider.HelpNamespace = Path.Combine(Application.StartupPath, "Help.chm");
			// DataManager.SetFinancialPlan raises BudgetUpdated, so opening a plan refreshes the
			// buttons and caption.
			_data.BudgetUpdated += new EventHandler(Data_BudgetUpdated);
		}

		#region Properties

		public string StartupFile
		{
			get { return _startupFile; }
			set { _startupFile = value; }
		}

		public HelpProvider HelpProvider
		{
			get { return _helpProvider; }
		}

		#endregion

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// one button a module
			for (int i = ModuleNames.Length - 1; i >= 0; i--)
			{
				string name = ModuleNames[i];
				Infragistics.Win.Misc.UltraButton button = new Infragistics.Win.Misc.UltraButton();
				button.Name = name;
				button.Text = name;
				// Each module needs an embedded image named after it under Resources.Modules.
				button.Appearance.Image = Image.FromStream(GetType().Assembly.GetManifestResourceStream("TorsaTo.Stash.UserInterface.Resources.Modules." + name + ".png"));
				button.Dock = DockStyle.Top;
				button.Height = 36;
				button.Click += new EventHandler(ModuleButton_Click);
				_moduleButtons.Controls.Add(button);
				_buttons[name] = button;
			}
			UpdateNavigation();
			DisplayModule("Home");

			// open the plan given at start, else the recent plan
			string filename = _startupFile;
			string recent = Stash.LocalDataPath + "recent.txt";
			// An empty StartupFile falls back to the path saved in recent.txt. A saved path that
			// no longer exists is dropped, leaving Home shown with no plan.
			if ((filename == null || filename.Length == 0) && File.Exists(recent))
			{
				filename = File.ReadAllText(recent).Trim();
				if (!File.Exists(filename))
				{
					filename = string.Empty;
				}
			}
			if (filename != null && filename.Length > 0)
			{
				StashApplication.GetStashApplication().OpenPlan(filename);
			}
		}

		#endregion

		#region IPlan Members

		public IData Data
		{
			get { return _data; }
		}

		public void DisplayModule(string moduleName)
		{
			try
			{
				IStashModule module = GetModule(moduleName);
				Control control = (Control)module;
				// A module's control is added to the container once and reused on later displays.
				if (!_container.Controls.Contains(control))
				{
					control.Dock = DockStyle.Fill;
					_container.Controls.Add(control);
				}
				foreach (Control other in _container.Controls)
				{
					if (other != control)
					{
						other.Hide();
					}
				}
				control.Show();
				control.BringToFront();

				// the sub commands follow the displayed module
				if (_current != null)
				{
					// The handler is detached from the previous module so its sub command changes
					// stop rebuilding the links. Removing with a new delegate works because
					// delegates with the same target and method are equal.
					_current.SubCommands.CollectionChanged -= new EventHandler(SubCommands_CollectionChanged);
				}
				_current = module;
				_current.SubCommands.CollectionChanged += new EventHandler(SubCommands_CollectionChanged);
				ShowSubCommands();
			}
			catch (Exception ex)
			{
				// Any failure here, including an unknown module name from GetModule, goes to the
				// application's error handling.
				StashApplication.GetStashApplication().HandleError(ex);
			}
		}

		public IStashModule Home
		{
			get { return GetModule("Home"); }
		}

		public IStashModule Budget
		{
			get { return GetModule("My Budget"); }
		}

		public IStashModule MyStash
		{
			get { return GetModule("My Stash"); }
		}

		public ICashFlow MyCashFlow
		{
			get { return (ICashFlow)GetModule("My Cash Flow"); }
		}

		public IStashModule Analysis
		{
			get { return GetModule("Analysis"); }
		}

		public IStashModule Tools
		{
			get { return GetModule("Tools"); }
		}

		/// <summary>
		/// Closing the plan clears the data, disables every button but Home, and returns to Home.
		/// </summary>
		void IPlan.Close()
		{
			_data.SetFinancialPlan(null);
			UpdateNavigation();
			DisplayModule("Home");
		}

		#endregion

		#region Navigation

		// Modules are made when first asked for, once a plan can be open.
		private IStashModule GetModule(string name)
		{
			// The Hashtable indexer returns null for a missing key, so this lookup also tests
			// whether the module has been created.
			IStashModule module = (IStashModule)_modules[name];
			if (module == null)
			{
				switch (name)
				{
					case "Home":
						module = new Home.Home();
						break;
					case "My Stash":
						module = new Accounts.Accounts();
						break;
					case "My Budget":
						module = new Budget.Budget();
						break;
					case "My Cash Flow":
						module = new CashFlow.CashFlow();
						break;
					case "Analysis":
						module = new Analysis.Analysis();
						break;
					case "Tools":
						module = new Tools.Tools();
						break;
					default:
						throw new ArgumentException("Invalid module requested: " + name + ".");
				}
				_modules[name] = module;
			}
			return module;
		}

		// Modules other than Home are offered only while a plan is open.
		private void UpdateNavigation()
		{
			bool open = _data.FinancialPlan != null;
			foreach (string name in ModuleNames)
			{
				((Control)_buttons[name]).Enabled = open || name == "Home";
			}
			// Example: an open plan at C:\Plans\home.stash gives the caption "Stash - home.stash".
			Text = open ? "Stash - " + Path.GetFileName(_data.FinancialPlan.Filename) : "Stash";
		}

		private void ShowSubCommands()
		{
			// The old links are disposed first, because Controls.Clear only removes them.
			for (int i = _subCommands.Controls.Count - 1; i >= 0; i--)
			{
				_subCommands.Controls[i].Dispose();
			}
			_subCommands.Controls.Clear();
			// Added in reverse for the same docking order as the module buttons, so the links
			// appear in collection order.
			for (int i = _current.SubCommands.Count - 1; i >= 0; i--)
			{
				LinkLabel link = new LinkLabel();
				link.Text = _current.SubCommands[i].Text;
				// The Tag carries the SubCommand to SubCommand_LinkClicked.
				link.Tag = _current.SubCommands[i];
				link.Dock = DockStyle.Top;
				link.LinkClicked += new LinkLabelLinkClickedEventHandler(SubCommand_LinkClicked);
				_subCommands.Controls.Add(link);
			}
		}

		private void ModuleButton_Click(object sender, EventArgs e)
		{
			DisplayModule(((Control)sender).Name);
		}

		private void SubCommand_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				_current.OnSubCommandClicked(new SubCommandEventArgs((SubCommand)((Control)sender).Tag));
			}
			catch (Exception ex)
			{
				StashApplication.GetStashApplication().HandleError(ex);
			}
		}

		private void SubCommands_CollectionChanged(object sender, EventArgs e)
		{
			ShowSubCommands();
		}

		private void Data_BudgetUpdated(object sender, EventArgs e)
		{
			UpdateNavigation();
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// _container is added before _navigation, so the navigation docks left first and the
		/// container fills the rest. Likewise _moduleButtons docks at the top and _subCommands
		/// fills below it.
		/// </summary>
		private void InitializeComponent()
		{
			this._navigation = new System.Windows.Forms.Panel();
			this._subCommands = new System.Windows.Forms.Panel();
			this._moduleButtons = new System.Windows.Forms.Panel();
			this._container = new System.Windows.Forms.Panel();
			this._helpProvider = new System.Windows.Forms.HelpProvider();
			this._navigation.SuspendLayout();
			this.SuspendLayout();
			// 
			// _navigation
			// 
			this._navigation.Controls.Add(this._subCommands);
			this._navigation.Controls.Add(this._moduleButtons);
			this._navigation.Dock = System.Windows.Forms.DockStyle.Left;
			this._navigation.Name = "_navigation";
			this._navigation.Width = 170;
			// 
			// _subCommands
			// 
			this._subCommands.Dock = System.Windows.Forms.DockStyle.Fill;
			this._subCommands.Name = "_subCommands";
			this._subCommands.Padding = new System.Windows.Forms.Padding(8);
			// 
			// _moduleButtons
			// 
			this._moduleButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this._moduleButtons.Height = 216;
			this._moduleButtons.Name = "_moduleButtons";
			// 
			// _container
			// 
			this._container.Dock = System.Windows.Forms.DockStyle.Fill;
			this._container.Name = "_container";
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(900, 640);
			this.Controls.Add(this._container);
			this.Controls.Add(this._navigation);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Stash";
			this._navigation.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
