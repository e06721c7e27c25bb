/*
 * Builds the Home start page: a header showing the module's image, and a scrolling column of
 * panels, each pairing a button with a caption. Button clicks hand off to the application
 * singleton to start a new plan, a sample plan, open a plan or exit, or they open the help file or
 * a web address read from the app settings. The constructor builds the controls, and OnLoad then
 * sets the help file path, which the Get started button needs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;
using System.Diagnostics;

namespace TorsaTo.Stash.UserInterface.Home
{
	/// <summary>
	/// Home module
	/// </summary>
	internal class Home : Interfaces.StashModuleBase
	{
		/// <summary>
		/// Docked to the top at 40 pixels high; holds the header label, whose image the constructor
		/// sets from the module's own Image.
		/// </summary>
		private System.Windows.Forms.Panel _headerPanel;
		private Infragistics.Win.Misc.UltraLabel _headerLabel;
		/// <summary>
		/// Fills the area below the header and scrolls when the six button panels don't fit.
		/// </summary>
		private System.Windows.Forms.Panel _container;
		/// <summary>
		/// Owns the flow layout manager, which is created with this container, so disposing it in
		/// Dispose also disposes that manager.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraButton ultraButton1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.Misc.UltraButton _getStartedButton;
		private System.Windows.Forms.Panel _getStarted;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraButton _createPlanButton;
		private System.Windows.Forms.Panel _createPlan;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.Misc.UltraButton _openPlanButton;
		private System.Windows.Forms.Panel _openPlan;
		private System.Windows.Forms.Panel _samplePlan;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.Misc.UltraButton _samplePlanButton;
		private System.Windows.Forms.Panel _exit;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.Misc.UltraButton _exitStashButton;
		/// <summary>
		/// Places the panels of _container in a vertical column aligned to the near edge, so their
		/// position comes from this manager and from the order they were added.
		/// </summary>
		private Infragistics.Win.Misc.UltraFlowLayoutManager _containerFlowLayout;
		private System.Windows.Forms.Panel _stashOnline;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.Misc.UltraButton _stashOnlineButton;
		/// <summary>
		/// HelpNamespace stays unset until OnLoad runs; _getStarted_Click reads it to find the help
		/// file.
		/// </summary>
		private System.Windows.Forms.HelpProvider _helpProvider;

		/// <summary>
		/// Initializes a new instance of the Home class.
		/// </summary>
		public Home() : base("Home")
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//set label image to module image
			_headerLabel.Appearance.Image = ((Interfaces.IStashModule)this).Image;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The path is the application's startup directory joined with a backslash to Help.chm,
			// so the help file must ship beside the executable.
			_helpProvider.HelpNamespace = System.Windows.Forms.Application.StartupPath + @"\Help.chm";
		}
		#region Required Methods
		/// <summary>
		/// Minimizes display.
		/// </summary>
		public void DisplayMinimal()
		{}

		/// <summary>
		/// Fully displays control.
		/// </summary>
		public void DisplayFull()
		{}
		
		#endregion

		#region Cleanup
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose; a finalizer call with
			// disposing false skips them and goes straight to the base class.
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region InitializeComponent
		// <summary>
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		// </summary>

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Home));
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			this._headerPanel = new System.Windows.Forms.Panel();
			this._headerLabel = new Infragistics.Win.Misc.UltraLabel();
			this._container = new System.Windows.Forms.Panel();
			this._stashOnline = new System.Windows.Forms.Panel();
			this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			this._stashOnlineButton = new Infragistics.Win.Misc.UltraButton();
			this._getStarted = new System.Windows.Forms.Panel();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this._getStartedButton = new Infragistics.Win.Misc.UltraButton();
			this._createPlan = new System.Windows.Forms.Panel();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this._createPlanButton = new Infragistics.Win.Misc.UltraButton();
			this._openPlan = new System.Windows.Forms.Panel();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this._openPlanButton = new Infragistics.Win.Misc.UltraButton();
			this._samplePlan = new System.Windows.Forms.Panel();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this._samplePlanButton = new Infragistics.Win.Misc.UltraButton();
			this._exit = new System.Windows.Forms.Panel();
			this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this._exitStashButton = new Infragistics.Win.Misc.UltraButton();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraButton1 = new Infragistics.Win.Misc.UltraButton();
			this._helpProvider = new System.Windows.Forms.HelpProvider();
			this._containerFlowLayout = new Infragistics.Win.Misc.UltraFlowLayoutManager(this.components);
			this._headerPanel.SuspendLayout();
			this._container.SuspendLayout();
			this._stashOnline.SuspendLayout();
			this._getStarted.SuspendLayout();
			this._createPlan.SuspendLayout();
			this._openPlan.SuspendLayout();
			this._samplePlan.SuspendLayout();
			this._exit.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._containerFlowLayout)).BeginInit();
			this.SuspendLayout();
			// 
			// _headerPanel
			// 
			this._headerPanel.Controls.Add(this._headerLabel);
			this._headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this._headerPanel.Location = new System.Drawing.Point(0, 0);
			this._headerPanel.Name = "_headerPanel";
			this._headerPanel.Size = new System.Drawing.Size(632, 40);
			this._headerPanel.TabIndex = 1;
			// 
			// _headerLabel
			// 
			appearance1.BackColor = System.Drawing.SystemColors.Control;
			appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance1.FontData.SizeInPoints = 14F;
			appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
			this._headerLabel.Appearance = appearance1;
			this._headerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._headerLabel.ImageSize = new System.Drawing.Size(32, 32);
			this._headerLabel.Location = new System.Drawing.Point(0, 0);
			this._headerLabel.Name = "_headerLabel";
			this._headerLabel.Padding = new System.Drawing.Size(5, 0);
			this._headerLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this._headerLabel.Size = new System.Drawing.Size(632, 40);
			this._headerLabel.TabIndex = 1;
			this._headerLabel.Text = "Home";
			// 
			// _container
			// 
			this._container.AutoScroll = true;
			this._container.Controls.Add(this._stashOnline);
			this._container.Controls.Add(this._getStarted);
			this._container.Controls.Add(this._createPlan);
			this._container.Controls.Add(this._openPlan);
			this._container.Controls.Add(this._samplePlan);
			this._container.Controls.Add(this._exit);
			this._container.Dock = System.Windows.Forms.DockStyle.Fill;
			this._container.Location = new System.Drawing.Point(0, 40);
			this._container.Name = "_container";
			this._container.Size = new System.Drawing.Size(632, 408);
			this._container.TabIndex = 2;
			this._container.Paint += new System.Windows.Forms.PaintEventHandler(this._container_Paint);
			// 
			// _stashOnline
			// 
			this._stashOnline.Controls.Add(this.ultraLabel7);
			this._stashOnline.Controls.Add(this._stashOnlineButton);
			this._stashOnline.Location = new System.Drawing.Point(5, 5);
			this._stashOnline.Name = "_stashOnline";
			this._stashOnline.Size = new System.Drawing.Size(200, 60);
			this._stashOnline.TabIndex = 8;
			// 
			// ultraLabel7
			// 
			this.ultraLabel7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraLabel7.Location = new System.Drawing.Point(0, 32);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.Size = new System.Drawing.Size(200, 28);
			this.ultraLabel7.TabIndex = 1;
			this.ultraLabel7.Text = "Go online for more help with Stash, to check for updates and more.";
			// 
			// _stashOnlineButton
			// 
			appearance2.BackColor = System.Drawing.SystemColors.ControlDark;
			appearance2.BackColor2 = System.Drawing.SystemColors.Control;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.FontData.SizeInPoints = 10F;
			appearance2.FontData.UnderlineAsString = "True";
			appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
			appearance2.TextHAlign = Infragistics.Win.HAlign.Left;
			this._stashOnlineButton.Appearance = appearance2;
			this._stashOnlineButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
			this._stashOnlineButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._stashOnlineButton.ImageSize = new System.Drawing.Size(24, 24);
			this._stashOnlineButton.Location = new System.Drawing.Point(0, 0);
			this._stashOnlineButton.Name = "_stashOnlineButton";
			this._stashOnlineButton.ShowFocusRect = false;
			this._stashOnlineButton.ShowOutline = false;
			this._stashOnlineButton.Size = new System.Drawing.Size(200, 32);
			this._stashOnlineButton.SupportThemes = false;
			this._stashOnlineButton.TabIndex = 0;
			this._stashOnlineButton.Text = "Stash Online";
			this._stashOnlineButton.Click += new System.EventHandler(this._stashOnlineButton_Click);
			// 
			// _getStarted
			// 
			this._getStarted.Controls.Add(this.ultraLabel2);
			this._getStarted.Controls.Add(this._getStartedButton);
			this._getStarted.Location = new System.Drawing.Point(5, 70);
			this._getStarted.Name = "_getStarted";
			this._getStarted.Size = new System.Drawing.Size(200, 48);
			this._getStarted.TabIndex = 1;
			// 
			// ultraLabel2
			// 
			this.ultraLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraLabel2.Location = new System.Drawing.Point(0, 32);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(200, 16);
			this.ultraLabel2.TabIndex = 1;
			this.ultraLabel2.Text = "Learn how to get started with Stash.";
			// 
			// _getStartedButton
			// 
			appearance3.BackColor = System.Drawing.SystemColors.ControlDark;
			appearance3.BackColor2 = System.Drawing.SystemColors.Control;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance3.FontData.SizeInPoints = 10F;
			appearance3.FontData.UnderlineAsString = "True";
			appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
			appearance3.TextHAlign = Infragistics.Win.HAlign.Left;
			this._getStartedButton.Appearance = appearance3;
			this._getStartedButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
			this._getStartedButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._getStartedButton.ImageSize = new System.Drawing.Size(24, 24);
			this._getStartedButton.Location = new System.Drawing.Point(0, 0);
			this._getStartedButton.Name = "_getStartedButton";
			this._getStartedButton.ShowFocusRect = false;
			this._getStartedButton.ShowOutline = false;
			this._getStartedButton.Size = new System.Drawing.Size(200, 32);
			this._getStartedButton.SupportThemes = false;
			this._getStartedButton.TabIndex = 0;
			this._getStartedButton.Text = "Get started";
			this._getStartedButton.Click += new System.EventHandler(this._getStarted_Click);
			// 
			// _createPlan
			// 
			this._createPlan.Controls.Add(this.ultraLabel3);
			this._createPlan.Controls.Add(this._createPlanButton);
			this._createPlan.Location = new System.Drawing.Point(5, 123);
			this._createPlan.Name = "_createPlan";
			this._createPlan.Size = new System.Drawing.Size(200, 48);
			this._createPlan.TabIndex = 2;
			// 
			// ultraLabel3
			// 
			this.ultraLabel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraLabel3.Location = new System.Drawing.Point(0, 32);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.Size = new System.Drawing.Size(200, 16);
			this.ultraLabel3.TabIndex = 1;
			this.ultraLabel3.Text = "Create a new financial plan.";
			// 
			// _createPlanButton
			// 
			appearance4.BackColor = System.Drawing.SystemColors.ControlDark;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance4.FontData.SizeInPoints = 10F;
			appearance4.FontData.UnderlineAsString = "True";
			appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
			appearance4.TextHAlign = Infragistics.Win.HAlign.Left;
			this._createPlanButton.Appearance = appearance4;
			this._createPlanButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
			this._createPlanButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._createPlanButton.ImageSize = new System.Drawing.Size(24, 24);
			this._createPlanButton.Location = new System.Drawing.Point(0, 0);
			this._createPlanButton.Name = "_createPlanButton";
			this._createPlanButton.ShowFocusRect = false;
			this._createPlanButton.ShowOutline = false;
			this._createPlanButton.Size = new System.Drawing.Size(200, 32);
			this._createPlanButton.SupportThemes = false;
			this._createPlanButton.TabIndex = 0;
			this._createPlanButton.Text = "Create a new plan";
			this._createPlanButton.Click += new System.EventHandler(this._createPlanButton_Click);
			// 
			// _openPlan
			// 
			this._openPlan.Controls.Add(this.ultraLabel4);
			this._openPlan.Controls.Add(this._openPlanButton);
			this._openPlan.Location = new System.Drawing.Point(5, 176);
			this._openPlan.Name = "_openPlan";
			this._openPlan.Size = new System.Drawing.Size(200, 48);
			this._openPlan.TabIndex = 3;
			// 
			// ultraLabel4
			// 
			this.ultraLabel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraLabel4.Location = new System.Drawing.Point(0, 32);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.Size = new System.Drawing.Size(200, 16);
			this.ultraLabel4.TabIndex = 1;
			this.ultraLabel4.Text = "Open an existing financial plan.";
			// 
			// _openPlanButton
			// 
			appearance5.BackColor = System.Drawing.SystemColors.ControlDark;
			appearance5.BackColor2 = System.Drawing.SystemColors.Control;
			appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance5.FontData.SizeInPoints = 10F;
			appearance5.FontData.UnderlineAsString = "True";
			appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
			appearance5.TextHAlign = Infragistics.Win.HAlign.Left;
			this._openPlanButton.Appearance = appearance5;
			this._openPlanButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
			this._openPlanButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._openPlanButton.ImageSize = new System.Drawing.Size(24, 24);
			this._openPlanButton.Location = new System.Drawing.Point(0, 0);
			this._openPlanButton.Name = "_openPlanButton";
			this._openPlanButton.ShowFocusRect = false;
			this._openPlanButton.ShowOutline = false;
			this._openPlanButton.Size = new System.Drawing.Size(200, 32);
			this._openPlanButton.SupportThemes = false;
			this._openPlanButton.TabIndex = 0;
			this._openPlanButton.Text = "Open an existing plan";
			this._openPlanButton.Click += new System.EventHandler(this._openPlanButton_Click);
			// 
			// _samplePlan
			// 
			this._samplePlan.Controls.Add(this.ultraLabel5);
			this._samplePlan.Controls.Add(this._samplePlanButton);
			this._samplePlan.Location = new System.Drawing.Point(5, 229);
			this._samplePlan.Name = "_samplePlan";
			this._samplePlan.Size = new System.Drawing.Size(200, 60);
			this._samplePlan.TabIndex = 4;
			// 
			// ultraLabel5
			// 
			this.ultraLabel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraLabel5.Location = new System.Drawing.Point(0, 32);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(200, 28);
			this.ultraLabel5.TabIndex = 1;
			this.ultraLabel5.Text = "Create a plan from a pre-defined sample plan.";
			// 
			// _samplePlanButton
			// 
			appearance6.BackColor = System.Drawing.SystemColors.ControlDark;
			appearance6.BackColor2 = System.Drawing.SystemColors.Control;
			appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance6.FontData.SizeInPoints = 10F;
			appearance6.FontData.UnderlineAsString = "True";
			appearance6.Image = ((object)(resources.GetObject("appearance6.Image")));
			appearance6.TextHAlign = Infragistics.Win.HAlign.Left;
			this._samplePlanButton.Appearance = appearance6;
			this._samplePlanButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
			this._samplePlanButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._samplePlanButton.ImageSize = new System.Drawing.Size(24, 24);
			this._samplePlanButton.Location = new System.Drawing.Point(0, 0);
			this._samplePlanButton.Name = "_samplePlanButton";
			this._samplePlanButton.ShowFocusRect = false;
			this._samplePlanButton.ShowOutline = false;
			this._samplePlanButton.Size = new System.Drawing.Size(200, 32);
			this._samplePlanButton.SupportThemes = false;
			this._samplePlanButton.TabIndex = 0;
			this._samplePlanButton.Text = "Sample Plan";
			this._samplePlanButton.Click += new System.EventHandler(this._samplePlan_Click);
			// 
			// _exit
			// 
			this._exit.Controls.Add(this.ultraLabel6);
			this._exit.Controls.Add(this._exitStashButton);
			this._exit.Location = new System.Drawing.Point(5, 294);
			this._exit.Name = "_exit";
			this._exit.Size = new System.Drawing.Size(200, 48);
			this._exit.TabIndex = 6;
			// 
			// ultraLabel6
			// 
			this.ultraLabel6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraLabel6.Location = new System.Drawing.Point(0, 32);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.Size = new System.Drawing.Size(200, 16);
			this.ultraLabel6.TabIndex = 1;
			this.ultraLabel6.Text = "Quit Stash.";
			// 
			// _exitStashButton
			// 
			appearance7.BackColor = System.Drawing.SystemColors.ControlDark;
			appearance7.BackColor2 = System.Drawing.SystemColors.Control;
			appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance7.FontData.SizeInPoints = 10F;
			appearance7.FontData.UnderlineAsString = "True";
			appearance7.Image = ((object)(resources.GetObject("appearance7.Image")));
			appearance7.TextHAlign = Infragistics.Win.HAlign.Left;
			this._exitStashButton.Appearance = appearance7;
			this._exitStashButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Office2003Button;
			this._exitStashButton.Dock = System.Windows.Forms.DockStyle.Top;
			this._exitStashButton.ImageSize = new System.Drawing.Size(24, 24);
			this._exitStashButton.Location = new System.Drawing.Point(0, 0);
			this._exitStashButton.Name = "_exitStashButton";
			this._exitStashButton.ShowFocusRect = false;
			this._exitStashButton.ShowOutline = false;
			this._exitStashButton.Size = new System.Drawing.Size(200, 32);
			this._exitStashButton.SupportThemes = false;
			this._exitStashButton.TabIndex = 0;
			this._exitStashButton.Text = "Exit Stash";
			this._exitStashButton.Click += new System.EventHandler(this._exit_Click);
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.TabIndex = 0;
			// 
			// ultraButton1
			// 
			this.ultraButton1.Location = new System.Drawing.Point(0, 0);
			this.ultraButton1.Name = "ultraButton1";
			this.ultraButton1.TabIndex = 0;
			// 
			// _containerFlowLayout
			// 
			this._containerFlowLayout.Alignment = Infragistics.Win.Layout.FlowLayoutAlignment.Near;
			this._containerFlowLayout.ContainerControl = this._container;
			this._containerFlowLayout.Orientation = System.Windows.Forms.Orientation.Vertical;
			// 
			// Home
			// 
			this.Controls.Add(this._container);
			this.Controls.Add(this._headerPanel);
			this.Name = "Home";
			this.Size = new System.Drawing.Size(632, 448);
			this._headerPanel.ResumeLayout(false);
			this._container.ResumeLayout(false);
			this._stashOnline.ResumeLayout(false);
			this._getStarted.ResumeLayout(false);
			this._createPlan.ResumeLayout(false);
			this._openPlan.ResumeLayout(false);
			this._samplePlan.ResumeLayout(false);
			this._exit.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._containerFlowLayout)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The Get started button's Click event is wired here. It opens the named page inside the
		/// compiled help file at HelpNamespace, so it depends on OnLoad having already set that
		/// path.
		/// </summary>
		private void _getStarted_Click(object sender, System.EventArgs e)
		{
			//show help
			Help.ShowHelp(this, _helpProvider.HelpNamespace, "Easy Start Guide/Getting Started.html");

		}

		/// <summary>
		/// The Sample Plan button's Click event is wired here; the application builds the new plan
		/// from its sample data.
		/// </summary>
		private void _samplePlan_Click(object sender, System.EventArgs e)
		{
			//build new plan for sample data
			StashApplication.GetStashApplication().NewSamplePlan();
		}

		private void _myBudget_Click(object sender, System.EventArgs e)
		{
			//display budget
			StashApplication.GetStashApplication().Plan.Budget.Display();
		}

		private void _myCashFlow_Click(object sender, System.EventArgs e)
		{
			//display cash flow
			StashApplication.GetStashApplication().Plan.MyCashFlow.DisplayCashFlow(null);
		}

		private void _enterCashFlow_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			//add cash flow
			StashApplication.GetStashApplication().Plan.MyCashFlow.AddCashFlow(null);
		}

		private void _viewScheduled_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			//display schedule
			StashApplication.GetStashApplication().Plan.MyCashFlow.DisplaySchedule(null);
		}

		private void _myStash_Click(object sender, System.EventArgs e)
		{
			//display myStash
			StashApplication.GetStashApplication().Plan.MyStash.Display();
		}

		private void _analysis_Click(object sender, System.EventArgs e)
		{
			//display analysis
			StashApplication.GetStashApplication().Plan.Analysis.Display();
		
		}

		private void _tools_Click(object sender, System.EventArgs e)
		{
			//display tools
			StashApplication.GetStashApplication().Plan.Tools.Display();
		}

		private void _stashOnline_Click(object sender, System.EventArgs e)
		{
			//go to stash online
			try
			{
				// If the StashUrl setting is missing or the launch throws, the exception is
				// discarded and the click does nothing visible.
				System.Diagnostics.Process.Start(ConfigurationSettings.AppSettings["StashUrl"]);
			}
			catch
			{}
		
		}

		private void _stashForums_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			//got to stash forums
			try
			{
				System.Diagnostics.Process.Start(ConfigurationSettings.AppSettings["StashForumsUrl"]);
			}
			catch
			{}
			
		}

		private void _updates_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			//go to stash updates
			try
			{
				System.Diagnostics.Process.Start(ConfigurationSettings.AppSettings["StashUpdateUrl"]);
			}
			catch
			{}
		}

		/// <summary>
		/// The Exit Stash button's Click event is wired here; shutting down is left to the
		/// application.
		/// </summary>
		private void _exit_Click(object sender, System.EventArgs e)
		{
			//exit
			StashApplication.GetStashApplication().Exit();
		}

		/// <summary>
		/// Runs the base handling first, then shows the clicked subcommand's text in a message box.
		/// </summary>
		public override void OnSubCommandClicked(Interfaces.SubCommandEventArgs args)
		{
			base.OnSubCommandClicked (args);
			MessageBox.Show(args.SubCommand.Text);

		}

		private void _getStartedButton_Click(object sender, System.EventArgs e)
		{
			StashApplication.GetStashApplication().ShowHelp(string.Empty);
		}

		private void _createPlanButton_Click(object sender, System.EventArgs e)
		{
			// The Create a new plan button's Click event is wired here.
			StashApplication.GetStashApplication().NewPlan();
		}

		/// <summary>
		/// Wired to _container's Paint event; the body is empty, so the panel paints as it would
		/// with no handler.
		/// </summary>
		private void _container_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void _openPlanButton_Click(object sender, System.EventArgs e)
		{
			// The Open an existing plan button's Click event is wired here; the application
			// handles choosing the file.
			StashApplication.GetStashApplication().BrowseOpenPlan();
		}

		private void _exitStashButton_Click(object sender, System.EventArgs e)
		{
			StashApplication.GetStashApplication().Exit();
		}

		/// <summary>
		/// The Stash Online button's Click event is wired here; like _stashOnline_Click, it opens
		/// the StashUrl setting and ignores any failure.
		/// </summary>
		private void _stashOnlineButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start( ConfigurationSettings.AppSettings["StashUrl"] );
			}
			catch
			{ }		
		}
				
	}
}
