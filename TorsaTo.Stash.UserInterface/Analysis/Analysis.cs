/*
 * Shows one analysis panel at a time inside a toolbar container, switching among the names that
 * AnalysisManager supplies. On load those names fill both the sub-command list and the "Choose
 * Analysis" combo, and the first name is shown. Choosing a combo value or clicking a sub-command
 * calls ChangeAnalysis, while the < and > buttons step the combo's selected index. ChangeAnalysis
 * hides every cached panel, then shows the requested one, creating it on first request.
 */
using System;
using System.Collections;

using System.Windows.Forms;
using Infragistics.Win.Misc;
using TorsaTo.Stash.UserInterface.Interfaces;

namespace TorsaTo.Stash.UserInterface.Analysis
{
	internal class Analysis : StashModuleBase
	{
		private UltraLabel m_Header;
		/// <summary>
		///    Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel m_Container;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager m_Toolbars;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _m_Container_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _m_Container_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _m_Container_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _m_Container_Toolbars_Dock_Area_Bottom;
		/// <summary>
		/// Panels created so far, keyed by analysis name; entries are only added, so each panel is
		/// built on its first request and reused after that.
		/// </summary>
		private Hashtable m_AnalysisControls;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private System.Windows.Forms.Panel _linkContainer;


		/// <summary>
		/// The combo handler is attached after InitializeComponent because the "Choose Analysis"
		/// tool exists only once that has run; the table is created here so it is ready before
		/// OnLoad calls ChangeAnalysis.
		/// </summary>
		public Analysis() : base("Analysis")
		{
			// Required designer method.
			InitializeComponent();
			((Infragistics.Win.UltraWinToolbars.ComboBoxTool)this.m_Toolbars.Tools["Choose Analysis"]).ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.AnalysisCombo_ToolValueChanged);

			// Set the image.
			this.m_Header.Appearance.Image = this.Image;

			// Initialize the analysis controls collection.
			m_AnalysisControls = new Hashtable();
		}
		
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Binding comes first so the combo holds the names before ChangeAnalysis sets its
			// value; list index 0, "Income Breakdown", becomes the opening panel.
			BindAnalysis();

			// Configure the first panel to display.
			this.ChangeAnalysis(AnalysisManager.GetAnalysisItems()[0]);
		}
		
		private void BindAnalysis()
		{
			System.Collections.Specialized.StringCollection analysisItems = AnalysisManager.GetAnalysisItems();
			Infragistics.Win.UltraWinToolbars.ComboBoxTool analysisCombo = (Infragistics.Win.UltraWinToolbars.ComboBoxTool) this.m_Toolbars.Tools["Choose Analysis"];
			// Names go into both lists in the same order, so combo position i and sub-command i
			// name the same analysis.
			foreach (string analysis in analysisItems)
			{
				this.SubCommands.Add(new SubCommand(analysis));
				analysisCombo.ValueList.ValueListItems.Add(analysis);
			}
		}


		/// <summary>
		///    Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		///    Required method for Designer support - do not modify
		///    the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Analysis");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("<");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Choose Analysis");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(">");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("<");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Choose Analysis");
			Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(">");
			this.m_Header = new Infragistics.Win.Misc.UltraLabel();
			this.m_Container = new System.Windows.Forms.Panel();
			this._linkContainer = new System.Windows.Forms.Panel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this._m_Container_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.m_Toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._m_Container_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._m_Container_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._m_Container_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.m_Container.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_Toolbars)).BeginInit();
			this.SuspendLayout();
			// 
			// m_Header
			// 
			appearance1.BackColor = System.Drawing.SystemColors.Control;
			appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance1.FontData.BoldAsString = "False";
			appearance1.FontData.SizeInPoints = 14F;
			appearance1.TextHAlign = Infragistics.Win.HAlign.Left;
			appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.m_Header.Appearance = appearance1;
			this.m_Header.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_Header.ImageSize = new System.Drawing.Size(32, 32);
			this.m_Header.Location = new System.Drawing.Point(0, 0);
			this.m_Header.Name = "m_Header";
			this.m_Header.Padding = new System.Drawing.Size(5, 0);
			this.m_Header.Size = new System.Drawing.Size(448, 36);
			this.m_Header.TabIndex = 0;
			this.m_Header.Text = "Analysis";
			// 
			// m_Container
			// 
			this.m_Container.Controls.Add(this._linkContainer);
			this.m_Container.Controls.Add(this.ultraLabel1);
			this.m_Container.Controls.Add(this._m_Container_Toolbars_Dock_Area_Left);
			this.m_Container.Controls.Add(this._m_Container_Toolbars_Dock_Area_Right);
			this.m_Container.Controls.Add(this._m_Container_Toolbars_Dock_Area_Top);
			this.m_Container.Controls.Add(this._m_Container_Toolbars_Dock_Area_Bottom);
			this.m_Container.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Container.Location = new System.Drawing.Point(0, 36);
			this.m_Container.Name = "m_Container";
			this.m_Container.Size = new System.Drawing.Size(448, 316);
			this.m_Container.TabIndex = 1;
			// 
			// _linkContainer
			// 
			this._linkContainer.Location = new System.Drawing.Point(8, 72);
			this._linkContainer.Name = "_linkContainer";
			this._linkContainer.Size = new System.Drawing.Size(336, 232);
			this._linkContainer.TabIndex = 9;
			// 
			// ultraLabel1
			// 
			this.ultraLabel1.Location = new System.Drawing.Point(8, 32);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(368, 32);
			this.ultraLabel1.TabIndex = 4;
			this.ultraLabel1.Text = "Click on any of the following items to view the analysis (or use the drop down ab" +
				"ove to move between analysis items):";
			// 
			// _m_Container_Toolbars_Dock_Area_Left
			// 
			this._m_Container_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._m_Container_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._m_Container_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._m_Container_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._m_Container_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
			this._m_Container_Toolbars_Dock_Area_Left.Name = "_m_Container_Toolbars_Dock_Area_Left";
			this._m_Container_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 291);
			this._m_Container_Toolbars_Dock_Area_Left.ToolbarsManager = this.m_Toolbars;
			// 
			// m_Toolbars
			// 
			appearance2.BackColor = System.Drawing.SystemColors.Control;
			this.m_Toolbars.Appearance = appearance2;
			this.m_Toolbars.DesignerFlags = 1;
			this.m_Toolbars.DockWithinContainer = this.m_Container;
			this.m_Toolbars.LockToolbars = true;
			this.m_Toolbars.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			ultraToolbar1.Text = "Analysis";
			comboBoxTool1.InstanceProps.Width = 162;
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            comboBoxTool1,
            buttonTool2});
			this.m_Toolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
			buttonTool3.SharedProps.Caption = "<";
			valueList1.DropDownListMinWidth = 0;
			comboBoxTool2.ValueList = valueList1;
			buttonTool4.SharedProps.Caption = ">";
			this.m_Toolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            comboBoxTool2,
            buttonTool4});
			this.m_Toolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.m_Toolbars_ToolClick);
			// 
			// _m_Container_Toolbars_Dock_Area_Right
			// 
			this._m_Container_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._m_Container_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._m_Container_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._m_Container_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._m_Container_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(448, 25);
			this._m_Container_Toolbars_Dock_Area_Right.Name = "_m_Container_Toolbars_Dock_Area_Right";
			this._m_Container_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 291);
			this._m_Container_Toolbars_Dock_Area_Right.ToolbarsManager = this.m_Toolbars;
			// 
			// _m_Container_Toolbars_Dock_Area_Top
			// 
			this._m_Container_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._m_Container_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._m_Container_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._m_Container_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._m_Container_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._m_Container_Toolbars_Dock_Area_Top.Name = "_m_Container_Toolbars_Dock_Area_Top";
			this._m_Container_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(448, 25);
			this._m_Container_Toolbars_Dock_Area_Top.ToolbarsManager = this.m_Toolbars;
			// 
			// _m_Container_Toolbars_Dock_Area_Bottom
			// 
			this._m_Container_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._m_Container_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._m_Container_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._m_Container_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._m_Container_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 316);
			this._m_Container_Toolbars_Dock_Area_Bottom.Name = "_m_Container_Toolbars_Dock_Area_Bottom";
			this._m_Container_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(448, 0);
			this._m_Container_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.m_Toolbars;
			// 
			// Analysis
			// 
			this.Controls.Add(this.m_Container);
			this.Controls.Add(this.m_Header);
			this.Name = "Analysis";
			this.Size = new System.Drawing.Size(448, 352);
			this.m_Container.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_Toolbars)).EndInit();
			this.ResumeLayout(false);
		 
		}
		#endregion

		#region Event Handlers.

		// When a new analysis item is selected, show the appropriate panel.
		internal void ChangeAnalysis(string analysis)
		{
			// Keep the drop down on the analysis shown.
			((Infragistics.Win.UltraWinToolbars.ComboBoxTool) this.m_Toolbars.Tools["Choose Analysis"]).Value = analysis;

			// Hide all the analysis controls.
			foreach (Control control in m_AnalysisControls.Values)
			{
				// Every panel is docked to fill the same container, so hiding them all first
				// leaves only the requested one visible.
				control.Hide();
			}
			
			// If the control already exists in the collection, then let's show it.
			if (m_AnalysisControls.ContainsKey(analysis))
			{
				Control control = (Control) m_AnalysisControls[analysis];
				control.Show();
				control.BringToFront();
			}
			else
			{
				// If it doesn't already exist in the collection, create it.
				Control control = AnalysisManager.CreateAnalysisControl(analysis);
				// The new panel is stored under its name, so the next request for that name takes
				// the branch above instead of creating another.
				control.Dock = DockStyle.Fill;
				this.m_Container.Controls.Add(control);
				m_AnalysisControls.Add(analysis, control);
				control.Show();
				control.BringToFront();
			}
		}

		// Move to the next or previous item in the analysis drop down.
		private void NextAnalysisItem()
		{
			Infragistics.Win.UltraWinToolbars.ComboBoxTool analysisCombo = (Infragistics.Win.UltraWinToolbars.ComboBoxTool) this.m_Toolbars.Tools["Choose Analysis"];
			// Stops at the last entry: with five names the index rises to 4 and no further, so
			// Next at the end does nothing.
			if (analysisCombo.SelectedIndex < analysisCombo.ValueList.ValueListItems.Count - 1)
			{
				analysisCombo.SelectedIndex += 1;
			}
		}
		private void PreviousAnalysisItem()
		{
			Infragistics.Win.UltraWinToolbars.ComboBoxTool analysisCombo = (Infragistics.Win.UltraWinToolbars.ComboBoxTool) this.m_Toolbars.Tools["Choose Analysis"];
			if (analysisCombo.SelectedIndex > 0)
			{
				analysisCombo.SelectedIndex -= 1;
			}
		}

		private void AnalysisCombo_ToolValueChanged(object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
		{
			// The combo value is the analysis name string, the same key ChangeAnalysis and
			// AnalysisManager use.
			this.ChangeAnalysis((string) ((Infragistics.Win.UltraWinToolbars.ComboBoxTool) e.Tool).Value);
		}

		public override void OnSubCommandClicked(SubCommandEventArgs args)
		{
			// Change the analysis based on the SubCommand that was clicked.
			this.ChangeAnalysis(args.SubCommand.Text);	
		}

		#endregion

		private void m_Toolbars_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// Only the < and > keys act here; the combo's selection arrives through its
			// value-changed handler instead.
			switch (e.Tool.Key)
			{
				case "<":
					this.PreviousAnalysisItem();
					break;
				case ">":
					this.NextAnalysisItem();
					break;
				default:
					break;
			}
		}
	}
}
