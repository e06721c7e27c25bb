/*
 * A budget module whose scrolling container holds a summary view and an item editor, both docked
 * to fill the same panel, so whichever was last brought to the front is the one seen. OnLoad hands
 * the summary a reference to this module, and the item methods load an item into the editor and
 * raise it above the summary.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using TorsaTo.Conjecture;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.Interfaces;

namespace TorsaTo.Stash.UserInterface.Budget
{
	/// <summary>
	/// Summary description for Budget.
	/// </summary>
	internal class Budget : TorsaTo.Stash.UserInterface.Interfaces.StashModuleBase
	{
		private Infragistics.Win.Misc.UltraLabel _header;
		private System.Windows.Forms.Panel m_Container;
		private BudgetSummary _budgetSummary;
		private ItemEditor _itemEditor;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.ComponentModel.Container components = null;


		public Budget() : base("My Budget") 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Configure the header image.
			this._header.Appearance.Image = this.Image;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region Overrides.

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			this._budgetSummary.BudgetControl = this;
		}


		#endregion

		#region Public Methods.

		// These methods control the display of the ItemEditor control, 
		// as well as its configuration (the bits that deal with creating
		// new items and editing existing items).

		internal void AddNewItem()
		{
			// The parameterless overload always creates the new item among the income items of the
			// current plan's budget.
			Item newItem = StashApplication.GetStashApplication().Plan.Data.Budget.Income.Items.NewItem();
			this.AddNewItem(newItem);
		}

		internal void AddNewItem(Item item)
		{
			// Item is assigned before the editor is shown so it appears holding this item;
			// BringToFront is what puts it over the summary, which stays visible underneath.
			_itemEditor.Item = item;
			_itemEditor.Show();
			_itemEditor.BringToFront();
		}

		internal void EditItem(Item item)
		{
			_itemEditor.Item = item;
			_itemEditor.Show();
			_itemEditor.BringToFront();
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this._header = new Infragistics.Win.Misc.UltraLabel();
			this.m_Container = new System.Windows.Forms.Panel();
			this._budgetSummary = new TorsaTo.Stash.UserInterface.Budget.BudgetSummary();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this._itemEditor = new TorsaTo.Stash.UserInterface.Budget.ItemEditor();
			this.m_Container.SuspendLayout();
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
			this._header.Location = new System.Drawing.Point(0, 0);
			this._header.Name = "_header";
			this._header.Padding = new System.Drawing.Size(5, 0);
			this._header.Size = new System.Drawing.Size(664, 32);
			this._header.TabIndex = 0;
			this._header.Text = "My Budget";
			// 
			// m_Container
			// 
			this.m_Container.AutoScroll = true;
			this.m_Container.Controls.Add(this._budgetSummary);
			this.m_Container.Controls.Add(this._itemEditor);
			this.m_Container.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Container.Location = new System.Drawing.Point(0, 32);
			this.m_Container.Name = "m_Container";
			this.m_Container.Size = new System.Drawing.Size(664, 512);
			this.m_Container.TabIndex = 1;
			// 
			// _budgetSummary
			// 
			this._budgetSummary.Dock = System.Windows.Forms.DockStyle.Fill;
			this._budgetSummary.Location = new System.Drawing.Point(0, 0);
			this._budgetSummary.Name = "_budgetSummary";
			this._budgetSummary.Size = new System.Drawing.Size(664, 512);
			this._budgetSummary.TabIndex = 0;
			// 
			// _itemEditor
			// 
			this._itemEditor.AutoScroll = true;
			this._itemEditor.Dock = System.Windows.Forms.DockStyle.Fill;
			this._itemEditor.Location = new System.Drawing.Point(0, 0);
			this._itemEditor.Name = "_itemEditor";
			this._itemEditor.Size = new System.Drawing.Size(664, 512);
			this._itemEditor.TabIndex = 1;
			// 
			// Budget
			// 
			this.Controls.Add(this.m_Container);
			this.Controls.Add(this._header);
			this.helpProvider1.SetHelpKeyword(this, "your budget/index.html");
			this.helpProvider1.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Name = "Budget";
			this.helpProvider1.SetShowHelp(this, true);
			this.Size = new System.Drawing.Size(664, 544);
			this.m_Container.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
