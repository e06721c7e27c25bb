/*
 * Shows scheduled cash flows for a date window in a grid, either as a dated list or as per-item
 * totals grouped under the budget's income, expenses and neutral roots. When the control becomes
 * visible, DisplayItems works out the window from the attached CashFlow settings, fetches a
 * Forecast for the plan's file and binds a freshly built UltraDataSource to the grid. Grid events
 * then size and format the columns and hide list rows that don't match the item filter. The
 * CashFlow property must be set before the control is shown, because the display, layout and print
 * paths all read it. Print rebuilds the same window to title a printed copy of the grid.
 */
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.Common;
using TorsaTo.Stash.UserInterface.Interfaces;
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Windows.Forms;
using Infragistics.Win;

namespace TorsaTo.Stash.UserInterface.CashFlow
{
    internal class ScheduledViewer:System.Windows.Forms.UserControl
    {
        Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _toolbars;
        private System.Windows.Forms.Panel ScheduledViewer_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ScheduledViewer_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ScheduledViewer_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ScheduledViewer_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _ScheduledViewer_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinGrid.UltraGrid _schedule;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Supplies every filter setting the control reads: date mode, year and month or start and
        /// end, view type and item filter.
        /// </summary>
        private CashFlow _cashFlow = null;

        public ScheduledViewer()
        {
            InitializeComponent();

        }

        public CashFlow CashFlow
        {
            get
            {
                return _cashFlow;
            }
            set
            {
                _cashFlow = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad (e);
        }

        /// <summary>
        /// Rebuilds the grid each time the control turns visible, so filter changes made while it
        /// was hidden appear when it is shown again.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged (e);
            if (base.Visible)
                DisplayItems();
        }

        /// <summary>
        /// Callers can use this to refresh after changing filters; it does nothing while hidden,
        /// and OnVisibleChanged catches up later. In month mode the window runs from day 1 to the
        /// last day of FilterYear/FilterMonth, so a 30-day month gives days 1 to 30.
        /// </summary>
        internal void DisplayItems()
        {
            if (!base.Visible)
                return;

            DateTime start, finish;

            if (_cashFlow.DateFilter == CashFlow.DateFilterType.Month)
            {
                start = new DateTime(_cashFlow.FilterYear, _cashFlow.FilterMonth, 1);
                finish = new DateTime(_cashFlow.FilterYear, _cashFlow.FilterMonth, DateTime.DaysInMonth(_cashFlow.FilterYear, _cashFlow.FilterMonth));
            }
            else
            {
                start = _cashFlow.FilterStart;
                finish = _cashFlow.FilterEnd;
            }

            // A reversed range returns without rebinding, so the grid keeps showing its previous
            // data.
            if (finish < start)
                return;

            Forecast forecast = Forecast.GetForecast(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename, start, finish);

            _schedule.DataSource = GetDataSource(forecast, start);
        }

        /// <summary>
        /// Builds a new source on each call, with a column set that depends on the view type.
        /// Entries dated before start are skipped in both views.
        /// </summary>
        private UltraDataSource GetDataSource(Forecast forecast, DateTime start)
        {
            UltraDataSource datasource = new UltraDataSource();

            if (_cashFlow.FilterViewType == CashFlow.ViewType.List)
            {
                datasource.Band.Columns.Add("Date", typeof(DateTime));
                datasource.Band.Columns.Add("Item", typeof(string));
                datasource.Band.Columns.Add("Description", typeof(string));
                datasource.Band.Columns.Add("Amount", typeof(decimal));

                UltraDataRow row;

                foreach (ScheduledCashFlow s in forecast.ScheduledCashFlow)
                {
                    if (s.Date < start)
                        continue;
                    
                    row = datasource.Rows.Add();
                    // The tag keeps the ScheduledCashFlow so that _schedule_FilterRow can read its
                    // item id.
                    row.Tag = s;

                    Item item = StashApplication.GetStashApplication().Plan.Data.Budget.GetItem(s.Item);
                    row["Item"] = item.Name;
                    row["Date"] = s.Date;
                    row["Description"] = s.Description;
                    row["Amount"] = s.Amount;
                }
            }
            else
            {
                datasource.Band.Columns.Add("Item", typeof(string));
                datasource.Band.Columns.Add("Amount", typeof(decimal));

                // items as keys, value as amount
                Hashtable totals = new Hashtable();

                // build amount totals for items
                foreach (ScheduledCashFlow s in forecast.ScheduledCashFlow)
                {
                    if (s.Date < start)
                        continue;

                    // Sums amounts per item id. The first entry for an id adds the key with 0, and
                    // each entry then adds its amount; for example, entries of 50 and -20 for one
                    // item leave 30.
                    decimal value = 0;
                    if (totals.Contains(s.Item))
                        value = (decimal) totals[s.Item];
                    else
                        totals.Add(s.Item, value);
                    value += s.Amount;
                    totals[s.Item] = value;
                }

                decimal incomeTotal = 0;
                decimal expensesTotal = 0;
                IData data = StashApplication.GetStashApplication().Plan.Data;

                // Each item is walked up to its root to choose the section total it counts
                // towards. Items whose root is neither Income nor Expenses, such as Neutral, count
                // in neither total.
                foreach (Guid id in totals.Keys)
                {
                    Item item = data.Budget.GetItem(id);
                    while (item.Parent != null)
                        item = item.Parent;
                    
                    if (item == data.Budget.Income)
                        incomeTotal += (decimal) totals[id];
                    if (item == data.Budget.Expenses)
                        expensesTotal += (decimal) totals[id];
                }
                
                // main income
                RecurseAddItemsToDatasource(totals, data.Budget.Income, 0, datasource);

                UltraDataRow income = datasource.Rows.Add();
                income["Item"] = "Income Total";
                income["Amount"] = incomeTotal;

                // A blank row separates the sections.
                datasource.Rows.Add();

                RecurseAddItemsToDatasource(totals, data.Budget.Expenses, 0, datasource);

                UltraDataRow expenses = datasource.Rows.Add();
                expenses["Item"] = "Expenses Total";
                expenses["Amount"] = expensesTotal;

                datasource.Rows.Add();

                // The Neutral section gets no total row.
                RecurseAddItemsToDatasource(totals, StashApplication.GetStashApplication().Plan.Data.Budget.Neutral, 0, datasource);
            }


            return datasource;
        }

        /// <summary>
        /// Adds rows depth-first, so each parent appears above its children. A row is written for
        /// the starting item at level 0 even if it has no total, and for any descendant that has
        /// one. Children are still visited when their parent gets no row, so a deep item can appear
        /// without its parent's line. A parent's amount is only its own entries, not the sum of its
        /// children.
        /// </summary>
        private void RecurseAddItemsToDatasource(Hashtable totals, Item item, int indentLevel,  UltraDataSource datasource)
        {
            if (totals.ContainsKey(item.Id) || indentLevel == 0)
            {
                decimal total=0;
                if (totals.ContainsKey(item.Id))
                    total = (decimal) totals[item.Id];

                UltraDataRow row = datasource.Rows.Add();

                string indentMark = "• ";
                string indent = string.Empty;

                // The level sets the number of bullet marks: level 2 puts two marks before the
                // name.
                for (int i = 0; i < indentLevel; i++)
                    indent += indentMark;

                row["Item"] = indent + item.Name;
                row["Amount"] = total;
                // Totals rows tag the Item, while list rows tag a ScheduledCashFlow. FilterRow
                // casts the tag only in list view.
                row.Tag = item;
            }

            foreach (Item child in item.Items)
                RecurseAddItemsToDatasource(totals, child, indentLevel + 1, datasource);
        }

        /// <summary>
        /// Disposing components also disposes the toolbars manager, which was created inside that
        /// container.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
                if (components != null)
                    components.Dispose();

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            Infragistics.Win.UltraWinToolbars.UltraToolbar scheduled_Toolbar_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Scheduled Toolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool scheduled_PrintTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this._toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.ScheduledViewer_Fill_Panel = new System.Windows.Forms.Panel();
            this._schedule = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this._ScheduledViewer_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ScheduledViewer_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ScheduledViewer_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._ScheduledViewer_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this._toolbars)).BeginInit();
            this.ScheduledViewer_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._schedule)).BeginInit();
            this.SuspendLayout();
            this._toolbars.DesignerFlags = 1;
            this._toolbars.DockWithinContainer = this;
            this._toolbars.LockToolbars = true;
            this._toolbars.ShowFullMenusDelay = 500;
            scheduled_Toolbar_Toolbar.DockedColumn = 0;
            scheduled_Toolbar_Toolbar.DockedRow = 0;
            scheduled_Toolbar_Toolbar.IsMainMenuBar = true;
            scheduled_Toolbar_Toolbar.Text = "Scheduled Toolbar";
            scheduled_Toolbar_Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            scheduled_PrintTool});
            this._toolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            scheduled_Toolbar_Toolbar});
            this._toolbars.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            this._toolbars.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool1.SharedProps.Caption = "Print";
            this._toolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1});
            this._toolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this._toolbars_ToolClick);
            // 
            // ScheduledViewer_Fill_Panel
            // 
            this.ScheduledViewer_Fill_Panel.Controls.Add(this._schedule);
            this.ScheduledViewer_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.ScheduledViewer_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScheduledViewer_Fill_Panel.Location = new System.Drawing.Point(0, 47);
            this.ScheduledViewer_Fill_Panel.Name = "ScheduledViewer_Fill_Panel";
            this.ScheduledViewer_Fill_Panel.Size = new System.Drawing.Size(488, 305);
            this.ScheduledViewer_Fill_Panel.TabIndex = 0;
            // 
            // _schedule
            // 
            this._schedule.Cursor = System.Windows.Forms.Cursors.Default;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            this._schedule.DisplayLayout.Appearance = appearance1;
            this._schedule.DisplayLayout.AutoFitColumns = true;
            this._schedule.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this._schedule.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._schedule.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this._schedule.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            appearance2.BackColor = System.Drawing.Color.Transparent;
            this._schedule.DisplayLayout.Override.CardAreaAppearance = appearance2;
            this._schedule.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this._schedule.DisplayLayout.Override.CellPadding = 3;
            this._schedule.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            appearance3.TextHAlign = Infragistics.Win.HAlign.Left;
            this._schedule.DisplayLayout.Override.HeaderAppearance = appearance3;
            this._schedule.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            appearance4.BorderColor = System.Drawing.Color.LightGray;
            appearance4.TextVAlign = Infragistics.Win.VAlign.Middle;
            this._schedule.DisplayLayout.Override.RowAppearance = appearance4;
            this._schedule.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance5.BackColor = System.Drawing.Color.LightSteelBlue;
            appearance5.BorderColor = System.Drawing.Color.Black;
            appearance5.ForeColor = System.Drawing.Color.Black;
            this._schedule.DisplayLayout.Override.SelectedRowAppearance = appearance5;
            this._schedule.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this._schedule.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this._schedule.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this._schedule.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this._schedule.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._schedule.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._schedule.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this._schedule.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this._schedule.Dock = System.Windows.Forms.DockStyle.Fill;
            this._schedule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._schedule.Location = new System.Drawing.Point(0, 0);
            this._schedule.Name = "_schedule";
            this._schedule.Size = new System.Drawing.Size(488, 305);
            this._schedule.TabIndex = 0;
            this._schedule.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this._schedule_InitializeRow);
            this._schedule.MouseDown += new System.Windows.Forms.MouseEventHandler(this._schedule_MouseDown);
            this._schedule.AfterRowActivate += new System.EventHandler(this._schedule_AfterRowActivate);
            this._schedule.FilterRow += new FilterRowEventHandler(this._schedule_FilterRow);
            this._schedule.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this._schedule_InitializeLayout);
            // 
            // _ScheduledViewer_Toolbars_Dock_Area_Left
            // 
            this._ScheduledViewer_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ScheduledViewer_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._ScheduledViewer_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._ScheduledViewer_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ScheduledViewer_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 47);
            this._ScheduledViewer_Toolbars_Dock_Area_Left.Name = "_ScheduledViewer_Toolbars_Dock_Area_Left";
            this._ScheduledViewer_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 305);
            this._ScheduledViewer_Toolbars_Dock_Area_Left.ToolbarsManager = this._toolbars;
            // 
            // _ScheduledViewer_Toolbars_Dock_Area_Right
            // 
            this._ScheduledViewer_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ScheduledViewer_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._ScheduledViewer_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._ScheduledViewer_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ScheduledViewer_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(488, 47);
            this._ScheduledViewer_Toolbars_Dock_Area_Right.Name = "_ScheduledViewer_Toolbars_Dock_Area_Right";
            this._ScheduledViewer_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 305);
            this._ScheduledViewer_Toolbars_Dock_Area_Right.ToolbarsManager = this._toolbars;
            // 
            // _ScheduledViewer_Toolbars_Dock_Area_Top
            // 
            this._ScheduledViewer_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ScheduledViewer_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._ScheduledViewer_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._ScheduledViewer_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ScheduledViewer_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._ScheduledViewer_Toolbars_Dock_Area_Top.Name = "_ScheduledViewer_Toolbars_Dock_Area_Top";
            this._ScheduledViewer_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(488, 47);
            this._ScheduledViewer_Toolbars_Dock_Area_Top.ToolbarsManager = this._toolbars;
            // 
            // _ScheduledViewer_Toolbars_Dock_Area_Bottom
            // 
            this._ScheduledViewer_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._ScheduledViewer_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._ScheduledViewer_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._ScheduledViewer_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._ScheduledViewer_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 352);
            this._ScheduledViewer_Toolbars_Dock_Area_Bottom.Name = "_ScheduledViewer_Toolbars_Dock_Area_Bottom";
            this._ScheduledViewer_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(488, 0);
            this._ScheduledViewer_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._toolbars;
            // 
            // ScheduledViewer
            // 
            this.Controls.Add(this.ScheduledViewer_Fill_Panel);
            this.Controls.Add(this._ScheduledViewer_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._ScheduledViewer_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._ScheduledViewer_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._ScheduledViewer_Toolbars_Dock_Area_Bottom);
            this.Name = "ScheduledViewer";
            this.Size = new System.Drawing.Size(488, 352);
            ((System.ComponentModel.ISupportInitialize)(this._toolbars)).EndInit();
            this.ScheduledViewer_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._schedule)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// In list view this hides a row unless its item is the filter item or is contained in it.
        /// With no filter, or in totals view, every row stays visible. ListObject is the
        /// UltraDataRow because the grid is bound to an UltraDataSource.
        /// </summary>
        private void _schedule_FilterRow(object sender, FilterRowEventArgs e)
        {
            if (_cashFlow == null)
                return;

            if (_cashFlow.FilterItem == null)
                return;

            UltraDataRow row = (UltraDataRow) e.Row.ListObject;

            if (_cashFlow.FilterViewType == CashFlow.ViewType.List)
            {
                ScheduledCashFlow cashFlow = (ScheduledCashFlow) row.Tag;
                if (_cashFlow.FilterItem.Id != cashFlow.Item && !_cashFlow.FilterItem.ContainsItem(cashFlow.Item) )
                    e.RowFilteredOut = true;
            }
        }

        private void _schedule_InitializeRow(object sender, InitializeRowEventArgs e)
        {
        }

        /// <summary>
        /// Column indexes follow the order in which GetDataSource added the columns: Date, Item,
        /// Description, Amount for the list; Item, Amount for totals. The early return skips layout
        /// before any source is bound.
        /// </summary>
        private void _schedule_InitializeLayout(object sender, Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs e)
        {
            if (_schedule.DataSource == null)
                return;

            if (_cashFlow.FilterViewType == CashFlow.ViewType.List)
            {
                e.Layout.Bands[0].Columns[0].Width = 150;
                e.Layout.Bands[0].Columns[1].Width = 100;
                e.Layout.Bands[0].Columns[2].Width = 200;

                e.Layout.Bands[0].Columns[3].Width = 100;
                // The Amount column gets the "c" currency format and is right-aligned.
                e.Layout.Bands[0].Columns[3].Format = "c";
                e.Layout.Bands[0].Columns[3].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                // The list can be sorted by one column at a time.
                e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;

            }
            else
            {
                e.Layout.Bands[0].Columns[0].Width = 400;
                e.Layout.Bands[0].Columns[1].Width = 200;
                e.Layout.Bands[0].Columns[1].Format = "c";
                e.Layout.Bands[0].Columns[1].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                // Header clicks select instead of sorting, which keeps the income, expenses and
                // neutral sections in their built order.
                e.Layout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
            }
        }

        /// <summary>
        /// A right click makes the row under the pointer active and selected. GetContext gives null
        /// outside a row, such as over a header, and then nothing changes.
        /// </summary>
        private void _schedule_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                UIElement element = _schedule.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(e.X, e.Y));
                UltraGridRow row = (UltraGridRow) element.GetContext(typeof (UltraGridRow));
                if (row != null)
                {
                    _schedule.ActiveRow = row;
                    row.Selected = true;
                }
            }
        }

        private void _schedule_AfterRowActivate(object sender, EventArgs e)
        {
        }

        private void _toolbars_ToolClick(object sender, ToolClickEventArgs e)
        {
            // The key matches the "Print" button tool registered in InitializeComponent.
            if (e.Tool.Key == "Print")
                Print();
        }

        /// <summary>
        /// The subtitle joins the view type, the window and an optional filter name, for example
        /// "Totals - start - finish Filtered by Rent". The window is computed the same way as in
        /// DisplayItems, so the two must be kept in step. Printing only happens when the dialog
        /// returns OK.
        /// </summary>
        private void Print()
        {
            GridPrintDocument p = new GridPrintDocument();

            p.Title = "Scheduled Cash Flow";
            string subtitle = string.Empty;

            if (_cashFlow.FilterViewType == CashFlow.ViewType.List)
                subtitle += "List - ";
            else
                subtitle += "Totals - ";

            DateTime start, finish;

            if (_cashFlow.DateFilter == CashFlow.DateFilterType.Month)
            {
                start = new DateTime(_cashFlow.FilterYear, _cashFlow.FilterMonth, 1);
                finish = new DateTime(_cashFlow.FilterYear, _cashFlow.FilterMonth, DateTime.DaysInMonth(_cashFlow.FilterYear, _cashFlow.FilterMonth));
            }
            else
            {
                start = _cashFlow.FilterStart;
                finish = _cashFlow.FilterEnd;
            }

            subtitle += start.ToShortDateString() + " - " + finish.ToShortDateString();

            if (_cashFlow.FilterItem != null)
                subtitle += " Filtered by " + _cashFlow.FilterItem.Name;

            p.SubTitle = subtitle;

            p.Grid = _schedule;

            System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog();

            dialog.Document = p;

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                p.Print();
            }
        }
    }
}
