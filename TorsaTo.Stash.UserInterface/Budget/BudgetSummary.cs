/*
 * Fills two grids from the plan's data and keeps them current. The top grid lists the Income,
 * Expenses and Neutral item trees with each item's totals, and the bottom grid lists the accounts
 * with their balances. DisplaySummary rebuilds both on load and on each BudgetUpdated,
 * AccountListUpdated or CashFlowUpdated event, then EnableDisableTools enables the toolbar tools
 * to suit the active row. Tool clicks and double-clicks pass the item to the Budget control held
 * in BudgetControl. Each row keeps its Item or Account in Tag, which SelectedItem reads back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using TorsaTo.Stash.Library;

namespace TorsaTo.Stash.UserInterface.Budget
{
	/// <summary>
	/// My Budget's main view: the Income, Expenses and Neutral items with this month's actual
	/// and scheduled totals and the scheduled totals ahead, and the accounts with their balances.
	/// </summary>
	internal class BudgetSummary : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// These must match the keys of the ButtonTools created in InitializeComponent, because
		/// both _toolbars.Tools[...] and the ToolClick switch look tools up by these strings.
		/// </summary>
		private const string ADD_ITEM = "Add Item";
		private const string EDIT_ITEM = "Edit Item";

		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _toolbars;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _BudgetSummary_Toolbars_Dock_Area_Top;
		private System.Windows.Forms.Panel BudgetSummary_Fill_Panel;
		private Infragistics.Win.UltraWinGrid.UltraGrid _items;
		private Infragistics.Win.UltraWinDataSource.UltraDataSource _itemsData;
		private System.Windows.Forms.Splitter _splitter;
		private Infragistics.Win.UltraWinGrid.UltraGrid _accounts;
		private Infragistics.Win.UltraWinDataSource.UltraDataSource _accountsData;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Stays null until the owner sets BudgetControl, and AddItem and EditItem call into it, so
		/// it must be set before any tool is used.
		/// </summary>
		private Budget _budgetControl = null;

		public BudgetSummary()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// All three events lead to the same full redraw through Data_Updated.
			StashApplication.GetStashApplication().Plan.Data.BudgetUpdated += new EventHandler(Data_Updated);
			StashApplication.GetStashApplication().Plan.Data.AccountListUpdated += new EventHandler(Data_Updated);
			StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated += new EventHandler(Data_Updated);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Properties

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal Budget BudgetControl
		{
			get { return _budgetControl; }
			set { _budgetControl = value; }
		}

		// The item of the selected row.
		private Item SelectedItem
		{
			get
			{
				if (_items.ActiveRow == null)
				{
					return null;
				}
				// ListObject is the UltraDataRow that AddItem created, and its Tag holds the Item.
				return (Item)((UltraDataRow)_items.ActiveRow.ListObject).Tag;
			}
		}

		#endregion

		#region Display

		private void DisplaySummary()
		{
			Interfaces.IData data = StashApplication.GetStashApplication().Plan.Data;
			// Both grids are cleared first so that a redraw replaces the rows instead of appending
			// to them. Without a financial plan they stay empty and only the tools are updated.
			_itemsData.Rows.Clear();
			_accountsData.Rows.Clear();
			if (data.FinancialPlan == null)
			{
				EnableDisableTools();
				return;
			}

			Library.BudgetSummary summary = Library.BudgetSummary.GetBudgetSummary(data.Budget, data.AccountList);

			// the item trees, each item indented under its parent, with its totals and its children's
			AddItem(summary.ItemSummaryList, data.Budget.Income, 0);
			AddItem(summary.ItemSummaryList, data.Budget.Expenses, 0);
			AddItem(summary.ItemSummaryList, data.Budget.Neutral, 0);

			// the accounts, credit balances shown as positive amounts as My Stash does
			foreach (AccountSummary accountSummary in summary.AccountSummaryList)
			{
				// An account that is not Debit has its amounts negated, so a credit balance of
				// -250 shows as 250.
				decimal sign = accountSummary.Account.Debit ? 1 : -1;
				UltraDataRow row = _accountsData.Rows.Add();
				row["Account"] = accountSummary.Account.Name;
				row["Balance"] = sign * accountSummary.CurrentBalance;
				row["EndOfMonth"] = sign * accountSummary.ScheduledEndOfMonthBalance;
				row["EndOfNextMonth"] = sign * accountSummary.ScheduledEndOfNextMonthBalance;
				row["EndOfNextYear"] = sign * accountSummary.ScheduledEndOfNextYearBalance;
				row.Tag = accountSummary.Account;
			}

			EnableDisableTools();
		}

		private void AddItem(ItemSummaryList summaries, Item item, int level)
		{
			// When the lookup returns null, the row gets only its name and its total cells stay
			// blank.
			ItemSummary itemSummary = summaries[item];
			UltraDataRow row = _itemsData.Rows.Add();
			// Adds four spaces per level, so a child of Income (level 1) is indented by 4 and its
			// child by 8.
			row["Item"] = new string(' ', level * 4) + item.Name;
			if (itemSummary != null)
			{
				row["Actual"] = itemSummary.CurrentMonthGrandTotal;
				row["Scheduled"] = itemSummary.CurrentMonthScheduledGrandTotal;
				row["NextMonth"] = itemSummary.NextMonthScheduledGrandTotal;
				row["NextYear"] = itemSummary.NextYearScheduledGrandTotal;
			}
			row.Tag = item;
			foreach (Item child in item.Items)
			{
				AddItem(summaries, child, level + 1);
			}
		}

		private void EnableDisableTools()
		{
			// the Income, Expenses and Neutral items themselves can't be edited
			Item item = SelectedItem;
			// Adding needs only a plan, not a selection; with no active row the new item goes
			// under Income.
			_toolbars.Tools[ADD_ITEM].SharedProps.Enabled = StashApplication.GetStashApplication().Plan.Data.FinancialPlan != null;
			_toolbars.Tools[EDIT_ITEM].SharedProps.Enabled = item != null && item.Parent != null;
		}

		#endregion

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			DisplaySummary();
		}

		#endregion

		#region Event Handlers

		private void _toolbars_ToolClick(object sender, ToolClickEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case ADD_ITEM:
					AddItem();
					break;
				case EDIT_ITEM:
					EditItem();
					break;
			}
		}

		// A new item goes under the selected item, else under Income.
		private void AddItem()
		{
			Item item = SelectedItem;
			if (item == null)
			{
				_budgetControl.AddNewItem();
			}
			else
			{
				// The new child comes from the selected item's own Items collection, so it is
				// created under that item.
				_budgetControl.AddNewItem(item.Items.NewItem());
			}
		}

		private void EditItem()
		{
			Item item = SelectedItem;
			// A double-click reaches here without passing the toolbar, so the edit rule from
			// EnableDisableTools is checked again.
			if (item != null && item.Parent != null)
			{
				_budgetControl.EditItem(item);
			}
		}

		private void _items_AfterRowActivate(object sender, EventArgs e)
		{
			EnableDisableTools();
		}

		private void _items_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			EditItem();
		}

		private void Data_Updated(object sender, EventArgs e)
		{
			DisplaySummary();
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.UltraToolbar _Toolbar0 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("BudgetToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool _AddItemTool_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Item");
			Infragistics.Win.UltraWinToolbars.ButtonTool _EditItemTool_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit Item");
			Infragistics.Win.UltraWinToolbars.ButtonTool _AddItemTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Item");
			Infragistics.Win.UltraWinToolbars.ButtonTool _EditItemTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit Item");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _ContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool _AddItemTool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Item");
			Infragistics.Win.UltraWinToolbars.ButtonTool _EditItemTool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit Item");
			Infragistics.Win.UltraWinGrid.UltraGridBand _ItemsBand = new Infragistics.Win.UltraWinGrid.UltraGridBand("Items", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn _ItemColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Item");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _ActualColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Actual");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _ScheduledColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Scheduled");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _NextMonthColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NextMonth");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _NextYearColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("NextYear");
			Infragistics.Win.UltraWinGrid.UltraGridBand _AccountsBand = new Infragistics.Win.UltraWinGrid.UltraGridBand("Accounts", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn _AccountColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Account");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _BalanceColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Balance");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _EndOfMonthColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EndOfMonth");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _EndOfNextMonthColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EndOfNextMonth");
			Infragistics.Win.UltraWinGrid.UltraGridColumn _EndOfNextYearColumn = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EndOfNextYear");
			Infragistics.Win.Appearance _SelectedRowAppearance = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _SelectedRowAppearance2 = new Infragistics.Win.Appearance();
			this._toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._BudgetSummary_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.BudgetSummary_Fill_Panel = new System.Windows.Forms.Panel();
			this._items = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this._itemsData = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
			this._splitter = new System.Windows.Forms.Splitter();
			this._accounts = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this._accountsData = new Infragistics.Win.UltraWinDataSource.UltraDataSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this._toolbars)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._items)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._itemsData)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._accounts)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._accountsData)).BeginInit();
			this.BudgetSummary_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _toolbars
			// 
			this._toolbars.DockWithinContainer = this;
			this._toolbars.LockToolbars = true;
			_Toolbar0.DockedColumn = 0;
			_Toolbar0.DockedRow = 0;
			_Toolbar0.IsMainMenuBar = true;
			_Toolbar0.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			_Toolbar0.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			_Toolbar0.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			_Toolbar0.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			_Toolbar0.Text = "BudgetToolbar";
			_Toolbar0.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			_AddItemTool_,
			_EditItemTool_});
			this._toolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
			_Toolbar0});
			_AddItemTool.SharedProps.Caption = "Add Item";
			_EditItemTool.SharedProps.Caption = "Edit Item";
			_EditItemTool.SharedProps.Enabled = false;
			_ContextMenu.SharedProps.Caption = "ContextMenu";
			_ContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			_AddItemTool_1,
			_EditItemTool_1});
			this._toolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			_AddItemTool,
			_EditItemTool,
			_ContextMenu});
			this._toolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this._toolbars_ToolClick);
			this._toolbars.SetContextMenuUltra(this._items, "ContextMenu");
			// 
			// _BudgetSummary_Toolbars_Dock_Area_Top
			// 
			this._BudgetSummary_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._BudgetSummary_Toolbars_Dock_Area_Top.Name = "_BudgetSummary_Toolbars_Dock_Area_Top";
			this._BudgetSummary_Toolbars_Dock_Area_Top.ToolbarsManager = this._toolbars;
			// 
			// _items
			// 
			this._items.DataSource = this._itemsData;
			_ItemColumn.Width = 200;
			_ActualColumn.Header.Caption = "This Month";
			_ScheduledColumn.Header.Caption = "Scheduled This Month";
			_NextMonthColumn.Header.Caption = "Scheduled Next Month";
			_NextYearColumn.Header.Caption = "Scheduled Next 12 Months";
			_ItemsBand.Columns.AddRange(new object[] {
			_ItemColumn,
			_ActualColumn,
			_ScheduledColumn,
			_NextMonthColumn,
			_NextYearColumn});
			this._items.DisplayLayout.BandsSerializer.Add(_ItemsBand);
			this._items.DisplayLayout.AutoFitColumns = true;
			this._items.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
			this._items.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			_SelectedRowAppearance.BackColor = System.Drawing.Color.LightSteelBlue;
			_SelectedRowAppearance.ForeColor = System.Drawing.Color.Black;
			this._items.DisplayLayout.Override.SelectedRowAppearance = _SelectedRowAppearance;
			this._items.Dock = System.Windows.Forms.DockStyle.Fill;
			this._items.Name = "_items";
			this._items.TabIndex = 0;
			this._items.AfterRowActivate += new System.EventHandler(this._items_AfterRowActivate);
			this._items.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this._items_DoubleClickRow);
			this._itemsData.Band.Key = "Items";
			this._itemsData.Band.Columns.Add("Item", typeof(string));
			this._itemsData.Band.Columns.Add("Actual", typeof(decimal));
			this._itemsData.Band.Columns.Add("Scheduled", typeof(decimal));
			this._itemsData.Band.Columns.Add("NextMonth", typeof(decimal));
			this._itemsData.Band.Columns.Add("NextYear", typeof(decimal));
			// 
			// _splitter
			// 
			this._splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._splitter.Name = "_splitter";
			// 
			// _accounts
			// 
			this._accounts.DataSource = this._accountsData;
			_AccountColumn.Width = 200;
			_BalanceColumn.Header.Caption = "Balance";
			_EndOfMonthColumn.Header.Caption = "Scheduled End of Month";
			_EndOfNextMonthColumn.Header.Caption = "Scheduled End of Next Month";
			_EndOfNextYearColumn.Header.Caption = "Scheduled in 12 Months";
			_AccountsBand.Columns.AddRange(new object[] {
			_AccountColumn,
			_BalanceColumn,
			_EndOfMonthColumn,
			_EndOfNextMonthColumn,
			_EndOfNextYearColumn});
			this._accounts.DisplayLayout.BandsSerializer.Add(_AccountsBand);
			this._accounts.DisplayLayout.AutoFitColumns = true;
			this._accounts.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
			this._accounts.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			_SelectedRowAppearance2.BackColor = System.Drawing.Color.LightSteelBlue;
			_SelectedRowAppearance2.ForeColor = System.Drawing.Color.Black;
			this._accounts.DisplayLayout.Override.SelectedRowAppearance = _SelectedRowAppearance2;
			this._accounts.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._accounts.Height = 160;
			this._accounts.Name = "_accounts";
			this._accounts.TabIndex = 1;
			this._accountsData.Band.Key = "Accounts";
			this._accountsData.Band.Columns.Add("Account", typeof(string));
			this._accountsData.Band.Columns.Add("Balance", typeof(decimal));
			this._accountsData.Band.Columns.Add("EndOfMonth", typeof(decimal));
			this._accountsData.Band.Columns.Add("EndOfNextMonth", typeof(decimal));
			this._accountsData.Band.Columns.Add("EndOfNextYear", typeof(decimal));
			foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn column in new Infragistics.Win.UltraWinGrid.UltraGridColumn[] {
				_ActualColumn, _ScheduledColumn, _NextMonthColumn, _NextYearColumn,
				_BalanceColumn, _EndOfMonthColumn, _EndOfNextMonthColumn, _EndOfNextYearColumn})
			{
				column.Format = "c";
				column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
				column.Width = 120;
			}
			// 
			// BudgetSummary_Fill_Panel
			// 
			this.BudgetSummary_Fill_Panel.Controls.Add(this._items);
			this.BudgetSummary_Fill_Panel.Controls.Add(this._splitter);
			this.BudgetSummary_Fill_Panel.Controls.Add(this._accounts);
			this.BudgetSummary_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.BudgetSummary_Fill_Panel.Name = "BudgetSummary_Fill_Panel";
			this.BudgetSummary_Fill_Panel.TabIndex = 0;
			// 
			// BudgetSummary
			// 
			this.Controls.Add(this.BudgetSummary_Fill_Panel);
			this.Controls.Add(this._BudgetSummary_Toolbars_Dock_Area_Top);
			this.Name = "BudgetSummary";
			this.Size = new System.Drawing.Size(664, 512);
			((System.ComponentModel.ISupportInitialize)(this._toolbars)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._items)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._itemsData)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._accounts)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._accountsData)).EndInit();
			this.BudgetSummary_Fill_Panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
