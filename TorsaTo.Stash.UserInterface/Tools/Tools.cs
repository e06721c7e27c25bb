/*
 * Shows one of two calculators, both docked to fill a scrolling panel under a header, and switches
 * between them when one of the module's two sub commands is clicked, naming the shown one in the
 * header.
 */
using System;
using System.Windows.Forms;
using TorsaTo.Stash.UserInterface.Interfaces;

namespace TorsaTo.Stash.UserInterface.Tools
{
	/// <summary>
	/// Tools module: the loan and savings calculators, chosen by its sub commands.
	/// </summary>
	internal class Tools : StashModuleBase
	{
		private Infragistics.Win.Misc.UltraLabel _header;
		private System.Windows.Forms.Panel _container;
		private LoanCalculator _loanCalculator;
		private SavingsCalculator _savingsCalculator;

		public Tools() : base("Tools")
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Configure the header image.
			_header.Appearance.Image = ((IStashModule)this).Image;

			((IStashModule)this).SubCommands.Add(new SubCommand("Loan Calculator"));
			((IStashModule)this).SubCommands.Add(new SubCommand("Savings Calculator"));
			// Must follow InitializeComponent, which creates the header and both calculators that
			// ChangeTool uses; the loan calculator is the one shown first.
			ChangeTool("Loan Calculator");
		}

		#region Event Handlers

		// Show the calculator of the sub command clicked.
		internal void ChangeTool(string tool)
		{
			Control shown = _loanCalculator;
			Control hidden = _savingsCalculator;
			// Any other text shows the loan calculator, though the header still shows that text.
			if (tool == "Savings Calculator")
			{
				shown = _savingsCalculator;
				hidden = _loanCalculator;
			}
			_header.Text = "Tools - " + tool;
			hidden.Hide();
			shown.Show();
			shown.BringToFront();
		}

		public override void OnSubCommandClicked(SubCommandEventArgs args)
		{
			this.ChangeTool(args.SubCommand.Text);
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this._header = new Infragistics.Win.Misc.UltraLabel();
			this._container = new System.Windows.Forms.Panel();
			this._loanCalculator = new TorsaTo.Stash.UserInterface.Tools.LoanCalculator();
			this._savingsCalculator = new TorsaTo.Stash.UserInterface.Tools.SavingsCalculator();
			this._container.SuspendLayout();
			this.SuspendLayout();
			// 
			// _header
			// 
			appearance1.BackColor = System.Drawing.SystemColors.Control;
			appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance1.FontData.SizeInPoints = 14F;
			appearance1.TextHAlign = Infragistics.Win.HAlign.Left;
			appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
			this._header.Appearance = appearance1;
			this._header.Dock = System.Windows.Forms.DockStyle.Top;
			this._header.ImageSize = new System.Drawing.Size(32, 32);
			this._header.Name = "_header";
			this._header.Padding = new System.Drawing.Size(5, 0);
			this._header.Size = new System.Drawing.Size(664, 32);
			this._header.Text = "Tools";
			// 
			// _container
			// 
			this._container.AutoScroll = true;
			this._container.Controls.Add(this._loanCalculator);
			this._container.Controls.Add(this._savingsCalculator);
			this._container.Dock = System.Windows.Forms.DockStyle.Fill;
			this._container.Name = "_container";
			// 
			// _loanCalculator
			// 
			this._loanCalculator.Dock = System.Windows.Forms.DockStyle.Fill;
			this._loanCalculator.Name = "_loanCalculator";
			// 
			// _savingsCalculator
			// 
			this._savingsCalculator.Dock = System.Windows.Forms.DockStyle.Fill;
			this._savingsCalculator.Name = "_savingsCalculator";
			// 
			// Tools
			// 
			this.Controls.Add(this._container);
			this.Controls.Add(this._header);
			this.Name = "Tools";
			this.Size = new System.Drawing.Size(664, 544);
			this._container.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
