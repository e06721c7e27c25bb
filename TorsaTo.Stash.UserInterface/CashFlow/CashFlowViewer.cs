/*
 * Shows the plan's cash flow transactions in a read-only grid, either as a flat list or as
 * per-item totals grouped under the budget's income, expense and neutral roots. DisplayCashFlow
 * works out the date range from the filters on the CashFlow object in _cashFlow and fetches a
 * CashFlowList for that range. It then turns the list into an UltraDataSource, binds it, selects
 * the first row and sets the state of the toolbar buttons. Each row's Tag holds a CashFlow, an
 * Item or nothing, and the button states, editing, deletion and row filtering all read that Tag.
 * Rebuilds are triggered by the shared data's CashFlowUpdated event, and the _RequiresRefresh flag
 * defers them while the control is hidden. Only DisplayCashFlow checks _cashFlow for null, so the
 * CashFlow property should be set before the toolbar or grid events fire.
 */
using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.Interfaces;
namespace TorsaTo.Stash.UserInterface.CashFlow {
	
	internal class CashFlowViewer : System.Windows.Forms.UserControl {
		public CashFlowViewer() : base() {
			this.InitializeComponent();
			// The handler is added to the application-wide data object here and removed in
			// Dispose. Without the removal, that object would keep this control reachable and keep
			// calling DisplayCashFlow on it.
			StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated += new System.EventHandler(this.Data_CashFlowUpdated);
		}
		
		// 
		// CASH FLOW VIEWER
		// 
		public CashFlow CashFlow {
			get { return this._cashFlow; }
			// Setting the filter holder does not redraw the grid; DisplayItems or DisplayCashFlow
			// must be called afterwards.
			set { this._cashFlow = value; }
		}
		
		// 
		// IMPLEMENTATION
		// 
		public void DisplayItems() {
			// A hidden viewer skips the rebuild entirely. This call does not set _RequiresRefresh,
			// so becoming visible later does not by itself make up for the skipped rebuild.
			if (!this.Visible) return;
			this.DisplayCashFlow();
		}
		
		internal void DisplayCashFlow() {
			this._DisplayCashFlowCount += 1;
			// With no filter holder, the grid is unbound and emptied, and both Edit and Delete end
			// up disabled because there is no active row.
			if (this._cashFlow == null) {
				this.m_CashFlow.DataSource = null;
				this.m_CashFlow.DataBind();
				this.m_CashFlow.ActiveRow = null;
				this.EnableDisableTools();
				return;
			}
			CashFlowList cashFlow_list = GetCashFlowList();
			// An inverted range returns before rebinding, so the grid keeps whatever it showed
			// before.
			if (cashFlow_list == null) {
				// Date range is invalid
				return;
			}
			this.m_CashFlow.DataSource = GetUltraDataSourceFromCashFlowList(cashFlow_list);
			this.m_CashFlow.DataBind();
			// In the totals view the first row is the Income root, whose Tag is an Item, so the
			// buttons end up disabled even though a row is selected.
			if (this.m_CashFlow.Rows.VisibleRowCount > 0) {
				this.m_CashFlow.ActiveRow = this.m_CashFlow.Rows[0];
				this.m_CashFlow.Rows[0].Selected = true;
				this.EnableDisableTools();
			}
			else {
				this.m_CashFlow.ActiveRow = null;
				this.EnableDisableTools();
			}
		}
		
		/// <summary>
		/// In month mode the range runs from the 1st to the last day of FilterYear/FilterMonth; for
		/// February of a leap year, DaysInMonth gives 29. Otherwise FilterStart and FilterEnd are
		/// used as they are.
		/// </summary>
		private CashFlowList GetCashFlowList() {
			System.DateTime date_start;
			System.DateTime date_end;
			if (this._cashFlow.DateFilter == CashFlow.DateFilterType.Month) {
				date_start = new System.DateTime(this._cashFlow.FilterYear, this._cashFlow.FilterMonth, 1);
				date_end = new System.DateTime(this._cashFlow.FilterYear, this._cashFlow.FilterMonth, System.DateTime.DaysInMonth(this._cashFlow.FilterYear, this._cashFlow.FilterMonth));
			}
			else {
				date_start = this._cashFlow.FilterStart;
				date_end = this._cashFlow.FilterEnd;
			}
			// Equal start and end dates pass this check and give a single-day range; only an end
			// date earlier than the start yields null.
			if (date_end < date_start) {
				return null;
			}
			return CashFlowList.GetCashFlowList(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename, StashApplication.GetStashApplication().Plan.Data.Budget, date_start, date_end);
		}
		
		/// <summary>
		/// The column order added here is what m_CashFlow_InitializeLayout relies on: Date, Item,
		/// Description, Amount in list view, and Item, Amount in totals view.
		/// </summary>
		private Infragistics.Win.UltraWinDataSource.UltraDataSource GetUltraDataSourceFromCashFlowList(CashFlowList cashFlow) {
			int i;
			Infragistics.Win.UltraWinDataSource.UltraDataSource data_source = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
			Infragistics.Win.UltraWinDataSource.UltraDataRow row;
			TorsaTo.Stash.Library.CashFlow cash_flow;
			Item item;
			if (this._cashFlow.FilterViewType == CashFlow.ViewType.List) {
				data_source.Band.Columns.Add("Date", typeof(System.DateTime));
				data_source.Band.Columns.Add("Item", typeof(string));
				data_source.Band.Columns.Add("Description", typeof(string));
				data_source.Band.Columns.Add("Amount", typeof(decimal));
				for (i = 0; (i < cashFlow.Count); i++) {
					row = data_source.Rows.Add();
					cash_flow = cashFlow[i];
					// Storing the transaction in Tag is what lets EnableDisableTools,
					// EditCashFlow, DeleteCashFlow and m_CashFlow_FilterRow find the transaction
					// again from a grid row.
					row.Tag = cash_flow;
					item = StashApplication.GetStashApplication().Plan.Data.Budget.GetItem(cash_flow.Item);
					row["Item"] = item.Name;
					row["Date"] = cash_flow.Date;
					row["Description"] = cash_flow.Description;
					row["Amount"] = cash_flow.Amount;
				}
			}
			else {
				data_source.Band.Columns.Add("Item", typeof(string));
				data_source.Band.Columns.Add("Amount", typeof(decimal));
				// Totals
				System.Collections.Hashtable totals = new System.Collections.Hashtable();
				// The totals are keyed by item Guid and hold only amounts posted directly to that
				// item, so a parent row does not include its children's flows. For example, flows
				// of 10 and -4 on one item give a total of 6.
				for (i = 0; (i < cashFlow.Count); i++) {
					decimal total = new decimal(0);
					cash_flow = cashFlow[i];
					if (totals.Contains(cash_flow.Item)) {
						total = ((decimal)(totals[cash_flow.Item]));
					}
					else {
						// Seeding a zero entry for an unseen key lets the assignment below always
						// update an existing key.
						totals.Add(cash_flow.Item, total);
					}
					total += cash_flow.Amount;
					totals[cash_flow.Item] = total;
				}
				// Add income accounts
				IData data = StashApplication.GetStashApplication().Plan.Data;
				decimal income = new decimal(0);
				decimal expense = new decimal(0);
				// Each item is walked up to its top ancestor, so every item can be placed under
				// Income or Expenses. Items under Neutral match neither branch and are never
				// summed.
				foreach (System.Guid id in totals.Keys) {
					Item recurseItem = data.Budget.GetItem(id);
					while (recurseItem.Parent != null) {
						recurseItem = recurseItem.Parent;
					}
					if (recurseItem == data.Budget.Income) {
						income = (income + ((decimal)(totals[id])));
					}
					if (recurseItem == data.Budget.Expenses) {
						expense = (expense + ((decimal)(totals[id])));
					}
				}
				// The resulting rows are: the income tree, Income Total, a blank row, the expense
				// tree, Expenses Total, a blank row, then the neutral tree. The total and blank
				// rows get no Tag, and the tool logic depends on that.
				this.RecurseAddItemsToDatasource(totals, data.Budget.Income, 0, data_source);
				// Totals
				Infragistics.Win.UltraWinDataSource.UltraDataRow TotalRow = data_source.Rows.Add();
				TotalRow["Item"] = "Income Total";
				TotalRow["Amount"] = income;
				// Add a space
				data_source.Rows.Add();
				// Add expense accounts
				this.RecurseAddItemsToDatasource(totals, data.Budget.Expenses, 0, data_source);
				// Totals
				TotalRow = data_source.Rows.Add();
				TotalRow["Item"] = "Expenses Total";
				TotalRow["Amount"] = expense;
				// Add a space
				data_source.Rows.Add();
				// Add neutral accounts
				this.RecurseAddItemsToDatasource(totals, data.Budget.Neutral, 0, data_source);
				
			}
			return data_source;
		}
		
		/// <summary>
		/// Writes a row for item and then recurses into its children one level deeper. The prefix
		/// repeats the bullet once per level, so a grandchild of a root gets "• • " before its
		/// name.
		/// </summary>
		private void RecurseAddItemsToDatasource(System.Collections.Hashtable totals, Item item, int indentLevel, Infragistics.Win.UltraWinDataSource.UltraDataSource datasource) {
			// If the item has a total then add it to the box...
			if ((totals.ContainsKey(item.Id) || indentLevel == 0)) {
				decimal total = new decimal(0);
				if (totals.ContainsKey(item.Id)) {
					total = ((decimal)(totals[item.Id]));
				}
				Infragistics.Win.UltraWinDataSource.UltraDataRow row = datasource.Rows.Add();
				string bullet = "• ";
				string space = string.Empty;
				for (int j = 0; (j < indentLevel); j++) {
					space = (space + bullet);
				}
				row["Item"] = (space + item.Name);
				row["Amount"] = total;
				row.Tag = item;
			}
			foreach (Item child in item.Items) {
				this.RecurseAddItemsToDatasource(totals, child, (indentLevel + 1), datasource);
			}
		}
		
		/// <summary>
		/// Adds the item and then all of its descendants, in depth-first pre-order, as id/name
		/// pairs.
		/// </summary>
		private void RecursiveAddItemsToValueList(Item item, Infragistics.Win.ValueList list) {
			list.ValueListItems.Add(item.Id, item.Name);
			foreach (Item child in item.Items) {
				this.RecursiveAddItemsToValueList(child, list);
			}
		}
		
		/// <summary>
		/// Edit and Delete are enabled only when the active row's Tag holds something other than an
		/// Item. In practice that means a list-view row tagged with a CashFlow; blank rows, total
		/// rows and the summary's item rows all disable both tools.
		/// </summary>
		private void EnableDisableTools() {
			if (this.m_CashFlow.ActiveRow == null) {
				this.m_CashFlowToolbars.Tools["Edit Cash Flow"].SharedProps.Enabled = false;
				this.m_CashFlowToolbars.Tools["Delete Cash Flow"].SharedProps.Enabled = false;
				return;
			}
			Infragistics.Win.UltraWinDataSource.UltraDataRow row = ((Infragistics.Win.UltraWinDataSource.UltraDataRow)(this.m_CashFlow.ActiveRow.ListObject));
			if (row.Tag == null) {
				this.m_CashFlowToolbars.Tools["Edit Cash Flow"].SharedProps.Enabled = false;
				this.m_CashFlowToolbars.Tools["Delete Cash Flow"].SharedProps.Enabled = false;
				return;
			}
			// If it's an item then disable...
			if (row.Tag.GetType() == typeof(Item)) {
				this.m_CashFlowToolbars.Tools["Edit Cash Flow"].SharedProps.Enabled = false;
				this.m_CashFlowToolbars.Tools["Delete Cash Flow"].SharedProps.Enabled = false;
				return;
			}
			this.m_CashFlowToolbars.Tools["Edit Cash Flow"].SharedProps.Enabled = true;
			this.m_CashFlowToolbars.Tools["Delete Cash Flow"].SharedProps.Enabled = true;
		}
		
		// 
		// EVENTS
		// 
		private void m_CashFlow_AfterRowActivate(object sender, System.EventArgs e) {
			this.EnableDisableTools();
		}
		
		/// <summary>
		/// The add itself goes through the plan's MyCashFlow.AddCashFlow and receives the current
		/// filter item, which may be null.
		/// </summary>
		private void AddCashFlow() {
			TorsaTo.Stash.Library.CashFlow transaction = TorsaTo.Stash.Library.CashFlow.NewCashFlow(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename);
			if (this._cashFlow.FilterItem != null) {
				transaction.Item = this._cashFlow.FilterItem.Id;
			}
			StashApplication.GetStashApplication().Plan.MyCashFlow.AddCashFlow(this._cashFlow.FilterItem);
		}
		private void EditCashFlow() {
			// This relies on EnableDisableTools having left Edit enabled only for rows tagged with
			// a CashFlow, so the cast succeeds.
			Infragistics.Win.UltraWinDataSource.UltraDataRow row = ((Infragistics.Win.UltraWinDataSource.UltraDataRow)(this.m_CashFlow.ActiveRow.ListObject));
			TorsaTo.Stash.Library.CashFlow transaction = ((TorsaTo.Stash.Library.CashFlow)(row.Tag));
			this._cashFlow.Editor.EditCashFlow(transaction);
			// Force a re-display
			this._cashFlow.DisplayEntry();
		}
		private void DeleteCashFlow() {
			// Any answer other than Yes leaves the transaction and the grid untouched.
			System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(this, "Are you sure you want to delete the transaction?  Once it\'s deleted you can\'t get it back.", "Confirm Delete Transaction...", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
			if (result == System.Windows.Forms.DialogResult.Yes) {
				Infragistics.Win.UltraWinDataSource.UltraDataRow row = ((Infragistics.Win.UltraWinDataSource.UltraDataRow)(this.m_CashFlow.ActiveRow.ListObject));
				TorsaTo.Stash.Library.CashFlow transaction = ((TorsaTo.Stash.Library.CashFlow)(row.Tag));
				transaction.Delete();
				transaction.Save();
				// The flag is set before the update is raised so that OnCashFlowUpdated or
				// OnCashFlowEditCancelled can tell the change came from this viewer. The raised
				// event also reaches Data_CashFlowUpdated, which rebuilds the grid.
				this._DisplayOnCashFlowUpdate = true;
				StashApplication.GetStashApplication().Plan.Data.OnCashFlowUpdated();
			}
		}
		public void OnBudgetItemAdded(System.EventArgs e) {
		}
		public void OnBudgetItemSaved(System.EventArgs e) {
		}
		public void OnBudgetItemDeleted(System.EventArgs e) {
		}
		public void OnCancelled(System.EventArgs e) {
		}
		public void OnBudgetCategoryAdded(System.EventArgs e) {
		}
		public void OnBudgetCategorySaved(System.EventArgs e) {
		}
		public void OnBudgetCategoryDeleted(System.EventArgs e) {
		}
		private void m_CashFlowToolbars_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e) {
			// These keys must match the ButtonTool keys created in InitializeComponent; a renamed
			// key would make its click do nothing.
			switch (e.Tool.Key) {
				case "Add Cash Flow":
					this.AddCashFlow();
					break;
				case "Edit Cash Flow":
					this.EditCashFlow();
					break;
				case "Delete Cash Flow":
					this.DeleteCashFlow();
					break;
				case "Print":
					this.Print();
					break;
			}
		}
		
		private void m_CashFlow_InitializeRow(object sender, Infragistics.Win.UltraWinGrid.InitializeRowEventArgs e) {
			Infragistics.Win.UltraWinDataSource.UltraDataRow row = ((Infragistics.Win.UltraWinDataSource.UltraDataRow)(e.Row.ListObject));
			if (this._cashFlow.FilterViewType == CashFlow.ViewType.List) {
			}
		}
		private void m_CashFlow_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e) {
			// The layout event can fire while the grid is unbound, for example when
			// DisplayCashFlow clears it, and there are no columns to size then.
			if (this.m_CashFlow.DataSource == null) return;
			if (this._cashFlow.FilterViewType == CashFlow.ViewType.List) {
				// The column positions follow the order in GetUltraDataSourceFromCashFlowList, so
				// reordering the columns there would format the wrong ones. The "c" format shows
				// Amount as currency.
				e.Layout.Bands[0].Columns[0].Width = 150;
				e.Layout.Bands[0].Columns[1].Width = 100;
				e.Layout.Bands[0].Columns[2].Width = 200;
				e.Layout.Bands[0].Columns[3].Width = 100;
				e.Layout.Bands[0].Columns[3].Format = "c";
				e.Layout.Bands[0].Columns[3].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
				e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
			}
			else {
				e.Layout.Bands[0].Columns[0].Width = 400;
				e.Layout.Bands[0].Columns[1].Width = 200;
				e.Layout.Bands[0].Columns[1].Format = "c";
				e.Layout.Bands[0].Columns[1].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
				// Header clicks select rather than sort in totals view, which keeps the tree order
				// and the positions of the total rows intact.
				e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
			}
		}
		
		private void m_CashFlow_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			if (e.Button == System.Windows.Forms.MouseButtons.Right) {
				// A right-click makes the row under the pointer active, so the grid's context menu
				// Edit and Delete act on that row rather than on the previously selected one.
				Infragistics.Win.UIElement element = this.m_CashFlow.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(e.X, e.Y));
				Infragistics.Win.UltraWinGrid.UltraGridRow row = ((Infragistics.Win.UltraWinGrid.UltraGridRow)(element.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow))));
				if ((row != null)) {
					this.m_CashFlow.ActiveRow = row;
					row.Selected = true;
				}
			}
		}
		
		protected override void OnVisibleChanged(System.EventArgs e) {
			base.OnVisibleChanged(e);
			// _RequiresRefresh starts as true, so the first time the control is shown it is built
			// once; after that, a rebuild here happens only once the flag has been set again.
			if (this.Visible && this._RequiresRefresh) {
				this.DisplayCashFlow();
				this._RequiresRefresh = false;
			}
		}
		/// <summary>
		/// The refresh flag is always set first. A hidden viewer leaves it set, so OnVisibleChanged
		/// rebuilds when the viewer is shown. A visible viewer redraws both the filter holder and
		/// the grid at once and clears the flag. _DisplayOnCashFlowUpdate is consumed on every
		/// call, visible or not.
		/// </summary>
		public void OnCashFlowUpdated() {
			this._RequiresRefresh = true;
			if ((this._DisplayOnCashFlowUpdate && !this.Visible)) {
				this._cashFlow.DisplayCashFlow();
			}
			this._DisplayOnCashFlowUpdate = false;
			if (this.Visible && this._RequiresRefresh) {
				this._cashFlow.DisplayCashFlow();
				this.DisplayCashFlow();
				this._RequiresRefresh = false;
			}
		}
		/// <summary>
		/// A cancelled edit still redraws the filter holder if this viewer started the change, and
		/// the flag is cleared so it does not carry over to a later update.
		/// </summary>
		public void OnCashFlowEditCancelled() {
			if (this._DisplayOnCashFlowUpdate) {
				this._cashFlow.DisplayCashFlow();
			}
			this._DisplayOnCashFlowUpdate = false;
		}
		public void OnBudgetUpdated() {
		}
		private void m_CashFlow_FilterRow(object sender, Infragistics.Win.UltraWinGrid.FilterRowEventArgs e) {
			// With no filter item every row stays visible, and rows in totals view are never
			// filtered out.
			if (this._cashFlow == null) return;
			if (this._cashFlow.FilterItem == null) return;
			Infragistics.Win.UltraWinDataSource.UltraDataRow row = ((Infragistics.Win.UltraWinDataSource.UltraDataRow)(e.Row.ListObject));
			if (this._cashFlow.FilterViewType == CashFlow.ViewType.List) {
				TorsaTo.Stash.Library.CashFlow transaction = ((TorsaTo.Stash.Library.CashFlow)(row.Tag));
				// A transaction is kept when its item is the filter item or sits somewhere inside
				// it. Filtering on Expenses, for example, keeps flows posted to any expense
				// sub-item.
				if (!this._cashFlow.FilterItem.Id.Equals(transaction.Item) && !this._cashFlow.FilterItem.ContainsItem(transaction.Item)) {
					e.RowFilteredOut = true;
				}
			}
		}
		/// <summary>
		/// Prints the grid as it is currently displayed. The subtitle names the view type, the date
		/// range worked out as in GetCashFlowList, and the filter item if one is set.
		/// </summary>
		private void Print() {
			Common.GridPrintDocument doc = new Common.GridPrintDocument();
			doc.Title = "Cash Flow";
			string subTitle = string.Empty;
			if (this._cashFlow.FilterViewType == CashFlow.ViewType.List) {
				subTitle = (subTitle + "List - ");
			}
			else {
				subTitle = (subTitle + "Totals - ");
			}

            System.DateTime start;
            System.DateTime end;
			System.DateTime now = System.DateTime.Now;
			now = new System.DateTime(now.Year, now.Month, 1);
			if (this._cashFlow.DateFilter == CashFlow.DateFilterType.Month) {
				start = new System.DateTime(this._cashFlow.FilterYear, this._cashFlow.FilterMonth, 1);
				end = new System.DateTime(this._cashFlow.FilterYear, this._cashFlow.FilterMonth, System.DateTime.DaysInMonth(this._cashFlow.FilterYear, this._cashFlow.FilterMonth));
			}
			else {
				start = this._cashFlow.FilterStart;
				end = this._cashFlow.FilterEnd;
			}
			// The result reads like "List - " plus the short start date, " - ", and the short end
			// date, followed by " Filtered by " and the item name when a filter is set.
			subTitle = (((subTitle + start.ToShortDateString()) 
						+ (" - " + end.ToShortDateString())));
			if ((this._cashFlow.FilterItem != null)) {
				subTitle = (subTitle + (" Filtered by " + this._cashFlow.FilterItem.Name));
			}
			doc.SubTitle = subTitle;
			doc.Grid = this.m_CashFlow;
			System.Windows.Forms.PrintDialog dlg = new System.Windows.Forms.PrintDialog();
			dlg.Document = doc;
			// Nothing is printed if the print dialog is cancelled.
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
				doc.Print();
			}
		}
		private void Data_CashFlowUpdated(object sender, System.EventArgs e) {
			this.DisplayCashFlow();
		}
		#region constructor
		/// <summary>
		/// This holds the filter state (date mode, year and month or start and end, view type,
		/// filter item) and the editor. It stays null until the CashFlow property is set.
		/// </summary>
		private CashFlow _cashFlow = null;
		#endregion
		#region properties
		/// <summary>
		/// Counts every call to DisplayCashFlow, including calls that return early.
		/// </summary>
		private int _DisplayCashFlowCount = 0;
		/// <summary>
		/// Set just before this viewer raises a cash flow update, and cleared by the next
		/// OnCashFlowUpdated or OnCashFlowEditCancelled call.
		/// </summary>
		private bool _DisplayOnCashFlowUpdate = false;
		/// <summary>
		/// True while the grid may be out of date and the viewer has not yet been shown to rebuild
		/// it.
		/// </summary>
		private bool _RequiresRefresh = true;
		#endregion
		#region Windows Form Designer generated code
		
		// UserControl overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if ((this.components != null)) {
					this.components.Dispose();
				}
				// A new delegate for the same target and method compares equal to the one added in
				// the constructor, so this removes that subscription.
				StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated -= new System.EventHandler(this.Data_CashFlowUpdated);
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Builds the grid as read-only with single-row selection, a locked top toolbar (Add, Edit,
		/// Delete, Print) and a grid context menu (Add, Edit, Delete). The tool keys created here
		/// are the ones the rest of the class looks up by string.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Cash Flow");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Cash Flow");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit Cash Flow");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Cash Flow");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Cash Flow");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit Cash Flow");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Cash Flow");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Cash Flow");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit Cash Flow");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Cash Flow");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			this.m_Container = new System.Windows.Forms.Panel();
			this.m_Container_Fill_Panel = new System.Windows.Forms.Panel();
			this.m_CashFlow = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this._m_Container_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.m_CashFlowToolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this._m_Container_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._m_Container_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._m_Container_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.m_Container.SuspendLayout();
			this.m_Container_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_CashFlow)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_CashFlowToolbars)).BeginInit();
			this.SuspendLayout();
			this.m_Container.Controls.Add(this.m_Container_Fill_Panel);
			this.m_Container.Controls.Add(this._m_Container_Toolbars_Dock_Area_Left);
			this.m_Container.Controls.Add(this._m_Container_Toolbars_Dock_Area_Right);
			this.m_Container.Controls.Add(this._m_Container_Toolbars_Dock_Area_Top);
			this.m_Container.Controls.Add(this._m_Container_Toolbars_Dock_Area_Bottom);
			this.m_Container.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Container.Location = new System.Drawing.Point(0, 0);
			this.m_Container.Name = "m_Container";
			this.m_Container.Size = new System.Drawing.Size(592, 408);
			this.m_Container.TabIndex = 1;
			this.m_Container_Fill_Panel.Controls.Add(this.m_CashFlow);
			this.m_Container_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.m_Container_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Container_Fill_Panel.Location = new System.Drawing.Point(0, 47);
			this.m_Container_Fill_Panel.Name = "m_Container_Fill_Panel";
			this.m_Container_Fill_Panel.Size = new System.Drawing.Size(592, 361);
			this.m_Container_Fill_Panel.TabIndex = 0;
			this.m_CashFlowToolbars.SetContextMenuUltra(this.m_CashFlow, "ContextMenu");
			this.m_CashFlow.Cursor = System.Windows.Forms.Cursors.Default;
			appearance1.BackColor = System.Drawing.Color.White;
			this.m_CashFlow.DisplayLayout.Appearance = appearance1;
			this.m_CashFlow.DisplayLayout.AutoFitColumns = true;
			this.m_CashFlow.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.m_CashFlow.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.m_CashFlow.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.m_CashFlow.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			appearance2.BackColor = System.Drawing.Color.Transparent;
			this.m_CashFlow.DisplayLayout.Override.CardAreaAppearance = appearance2;
			this.m_CashFlow.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.m_CashFlow.DisplayLayout.Override.CellPadding = 3;
			this.m_CashFlow.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			appearance3.TextHAlign = Infragistics.Win.HAlign.Left;
			this.m_CashFlow.DisplayLayout.Override.HeaderAppearance = appearance3;
			this.m_CashFlow.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			appearance4.BorderColor = System.Drawing.Color.LightGray;
			appearance4.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.m_CashFlow.DisplayLayout.Override.RowAppearance = appearance4;
			this.m_CashFlow.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance5.BackColor = System.Drawing.Color.LightSteelBlue;
			appearance5.BorderColor = System.Drawing.Color.Black;
			appearance5.ForeColor = System.Drawing.Color.Black;
			this.m_CashFlow.DisplayLayout.Override.SelectedRowAppearance = appearance5;
			this.m_CashFlow.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.m_CashFlow.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.m_CashFlow.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.m_CashFlow.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			this.m_CashFlow.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.m_CashFlow.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.m_CashFlow.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.m_CashFlow.DisplayLayout.UseFixedHeaders = true;
			this.m_CashFlow.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.m_CashFlow.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_CashFlow.Location = new System.Drawing.Point(0, 0);
			this.m_CashFlow.Name = "m_CashFlow";
			this.m_CashFlow.Size = new System.Drawing.Size(592, 361);
			this.m_CashFlow.TabIndex = 0;
			this.m_CashFlow.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.m_CashFlow_InitializeRow);
			this.m_CashFlow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_CashFlow_MouseDown);
			this.m_CashFlow.AfterRowActivate += new System.EventHandler(this.m_CashFlow_AfterRowActivate);
			this.m_CashFlow.FilterRow += new Infragistics.Win.UltraWinGrid.FilterRowEventHandler(this.m_CashFlow_FilterRow);
			this.m_CashFlow.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.m_CashFlow_InitializeLayout);
			this._m_Container_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._m_Container_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._m_Container_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._m_Container_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._m_Container_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 47);
			this._m_Container_Toolbars_Dock_Area_Left.Name = "_m_Container_Toolbars_Dock_Area_Left";
			this._m_Container_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 361);
			this._m_Container_Toolbars_Dock_Area_Left.ToolbarsManager = this.m_CashFlowToolbars;
			this.m_CashFlowToolbars.DesignerFlags = 1;
			this.m_CashFlowToolbars.DockWithinContainer = this.m_Container;
			this.m_CashFlowToolbars.LockToolbars = true;
			this.m_CashFlowToolbars.ShowFullMenusDelay = 500;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsMainMenuBar = true;
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			ultraToolbar1.Text = "Cash Flow";
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool1,
			buttonTool2,
			buttonTool3,
			buttonTool4});
			this.m_CashFlowToolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
			ultraToolbar1});
			buttonTool5.SharedProps.Caption = "Add Cash Flow";
			buttonTool6.SharedProps.Caption = "Edit Cash Flow";
			buttonTool7.SharedProps.Caption = "Delete Cash Flow";
			popupMenuTool1.SharedProps.Caption = "ContextMenu";
			popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool8,
			buttonTool9,
			buttonTool10});
			buttonTool11.SharedProps.Caption = "Print";
			this.m_CashFlowToolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool5,
			buttonTool6,
			buttonTool7,
			popupMenuTool1,
			buttonTool11});
			this.m_CashFlowToolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.m_CashFlowToolbars_ToolClick);
			this._m_Container_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._m_Container_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._m_Container_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._m_Container_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._m_Container_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(592, 47);
			this._m_Container_Toolbars_Dock_Area_Right.Name = "_m_Container_Toolbars_Dock_Area_Right";
			this._m_Container_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 361);
			this._m_Container_Toolbars_Dock_Area_Right.ToolbarsManager = this.m_CashFlowToolbars;
			this._m_Container_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._m_Container_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._m_Container_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._m_Container_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._m_Container_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._m_Container_Toolbars_Dock_Area_Top.Name = "_m_Container_Toolbars_Dock_Area_Top";
			this._m_Container_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(592, 47);
			this._m_Container_Toolbars_Dock_Area_Top.ToolbarsManager = this.m_CashFlowToolbars;
			this._m_Container_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._m_Container_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._m_Container_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._m_Container_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._m_Container_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 408);
			this._m_Container_Toolbars_Dock_Area_Bottom.Name = "_m_Container_Toolbars_Dock_Area_Bottom";
			this._m_Container_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(592, 0);
			this._m_Container_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.m_CashFlowToolbars;
			this.Controls.Add(this.m_Container);
			this.Name = "CashFlowViewer";
			this.Size = new System.Drawing.Size(592, 408);
			this.m_Container.ResumeLayout(false);
			this.m_Container_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_CashFlow)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_CashFlowToolbars)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#region InitializeComponent Variables
		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.
		// Do not modify it using the code editor.
		private System.ComponentModel.IContainer components;
		private System.Drawing.Image m_Image;
		private System.Windows.Forms.Panel m_Container;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager m_CashFlowToolbars;
		private System.Windows.Forms.Panel m_Container_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _m_Container_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _m_Container_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _m_Container_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _m_Container_Toolbars_Dock_Area_Bottom;
		/// <summary>
		/// The grid that is rebound on every rebuild; its ActiveRow drives the button state,
		/// editing and deletion.
		/// </summary>
		private Infragistics.Win.UltraWinGrid.UltraGrid m_CashFlow;
		#endregion
	}
	
}
