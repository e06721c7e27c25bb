/*
 * A Windows Forms module control that hosts three child views in one fill panel (an actual cash
 * flow viewer, a scheduled viewer and an editor) and shows only one of them at a time. A toolbar
 * holds a budget item filter, a choice between a single month and a date range, and a list or
 * totals toggle. The two viewers are handed this control in OnLoad, and the public Filter
 * properties expose the current toolbar choices. Every filter change goes through
 * FireFilterChanged, which refreshes whichever viewer is visible. The item filter is rebuilt from
 * the budget tree on load and whenever the plan data raises BudgetUpdated.
 */
namespace TorsaTo.Stash.UserInterface.CashFlow
{
	using System;
	using System.ComponentModel;
	using System.Threading;
	using TorsaTo.Stash.Library;
	using TorsaTo.Stash.UserInterface.Interfaces;
	using Infragistics.Win.UltraWinToolbars;
	using Infragistics.Shared;

	internal class CashFlow : StashModuleBase, ICashFlow
	{
		private System.Windows.Forms.Panel _header;
		private Infragistics.Win.Misc.UltraLabel _headerLabel;
		private System.Windows.Forms.Panel _container;
		private CashFlowViewer _viewer;
		private CashFlowEditor _editor;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager _toolbars;
		private System.Windows.Forms.Panel _container_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __container_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __container_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __container_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea __container_Toolbars_Dock_Area_Bottom;
		private ScheduledViewer _scheduled;
		private System.Windows.Forms.RadioButton _monthOption;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor _monthChoice;
		private System.Windows.Forms.RadioButton _dateOption;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor _dateFrom;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor _dateTo;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Together with _monthChoiceYear this holds the month used by the month filter, as 1 to
		/// 12, taken from a DateTime so it is always valid.
		/// </summary>
		private int _monthChoiceMonth;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _totalsItems;
		private int _monthChoiceYear;
		private ListTotals _filterView = ListTotals.List;
		/// <summary>
		/// Toggled only by SwitchViewMode.
		/// </summary>
		private ViewType _viewType = ViewType.List;

		public enum DateFilterType
		{
			Month,
			Custom
		}

		public enum ListTotals
		{
			List,Totals
		}

		public enum ViewType
		{
			List,Budget
		}

		/// <summary>
		/// InitializeComponent must run first, because CreateLinkCommands and the spin hookup reach
		/// into controls and tools it creates. The spin handler is attached to ButtonsRight[0], the
		/// spin button added in the designer code.
		/// </summary>
		public CashFlow() : base("My Cash Flow")
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			CreateLinkCommands();
			DateTime tDate = DateTime.Now;
			_monthChoiceMonth = tDate.Month;
			_monthChoiceYear = tDate.Year;
			DisplayMonthChoiceText();
			((Infragistics.Win.UltraWinEditors.SpinEditorButton)_monthChoice.ButtonsRight[0]).SpinButtonClick += new Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler(this.MonthChoiceButton_SpinButtonClick);
			StashApplication.GetStashApplication().Plan.Data.BudgetUpdated += new EventHandler(Data_BudgetUpdated);
		}

		/// <summary>
		/// These three SubCommand texts must match the strings compared in OnSubCommandClicked
		/// exactly, or the clicks do nothing.
		/// </summary>
		private void CreateLinkCommands()
		{
			ComboBoxTool tFilterTool = (ComboBoxTool) _toolbars.Tools["Filter"];
			tFilterTool.ToolValueChanged += new ToolEventHandler(Filter_ToolValueChanged);
			((IStashModule)this).SubCommands.Add(new SubCommand("Show Actual"));
			((IStashModule)this).SubCommands.Add(new SubCommand("Show Scheduled"));
			((IStashModule)this).SubCommands.Add(new SubCommand("Enter Cash Flow"));
		}

		/// <summary>
		/// The viewers get their CashFlow reference before the default options are set, because
		/// checking _monthOption raises CheckedChanged and so calls FireFilterChanged. The editor
		/// is preloaded with a blank cash flow for the current plan file, and the module opens on
		/// the actual view.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			BindItems();
			_scheduled.CashFlow = this;
			_viewer.CashFlow = this;
			// set up default options
			_monthOption.Checked = true;
			_totalsItems.SelectedIndex = 0;
			_editor.EditCashFlow(Library.CashFlow.NewCashFlow(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename));
			DisplayCashFlow();
		}

		/// <summary>
		/// Index 0 is a placeholder meaning the whole budget, and FilterItem turns that index into
		/// null. The earlier selection is restored by reference equality on the Item objects. The
		/// placeholder is a new object on each rebuild, so an earlier whole-budget choice never
		/// matches and instead falls back to index 0 below.
		/// </summary>
		private void BindItems()
		{
			ComboBoxTool tFilterTool = (ComboBoxTool) _toolbars.Tools["Filter"];
			object oldValue = tFilterTool.Value;
			tFilterTool.ValueList.ValueListItems.Clear();
			tFilterTool.ValueList.ValueListItems.Add(new object(),"(Entire Budget)");
			IData tData = StashApplication.GetStashApplication().Plan.Data;
			RecursiveBindItemToItems(tData.Budget.Income,1);
			RecursiveBindItemToItems(tData.Budget.Expenses,1);
			RecursiveBindItemToItems(tData.Budget.Neutral,1);
			foreach(Infragistics.Win.ValueListItem tItem in tFilterTool.ValueList.ValueListItems)
			{
				if(oldValue == tItem.DataValue)
				{
					tFilterTool.Value = tItem.DataValue;
					break;
				}
			}
			if(tFilterTool.SelectedIndex == - 1)
			{
				tFilterTool.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Each level adds two spaces of indent, so top-level items get two spaces and their
		/// children four. The Item itself is stored as the data value, which is what FilterItem
		/// casts back.
		/// </summary>
		private void RecursiveBindItemToItems(Item item,int indent)
		{
			ComboBoxTool tFilterTool = (ComboBoxTool) _toolbars.Tools["Filter"];
			string tIndentString = new string(' ',2*indent);
			tFilterTool.ValueList.ValueListItems.Add(item,tIndentString + item.Name);
			foreach (Item tItem in item.Items)
			{
				RecursiveBindItemToItems(tItem,indent + 1);
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Filter Toolbar");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Filter");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("For:");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool1 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MonthChoice");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool2 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MonthChooser");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool3 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateChoice");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool4 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateFrom");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("to");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool5 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Mode");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Filter");
			Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool3 = new Infragistics.Win.UltraWinToolbars.LabelTool("For:");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool6 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MonthChoice");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool7 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateChoice");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool8 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MonthChooser");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool9 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateFrom");
			Infragistics.Win.UltraWinToolbars.LabelTool labelTool4 = new Infragistics.Win.UltraWinToolbars.LabelTool("to");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool10 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateTo");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool controlContainerTool11 = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("ListTotals");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Mode");
			this._monthOption = new System.Windows.Forms.RadioButton();
			this._monthChoice = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this._dateOption = new System.Windows.Forms.RadioButton();
			this._dateFrom = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this._dateTo = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this._totalsItems = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this._header = new System.Windows.Forms.Panel();
			this._headerLabel = new Infragistics.Win.Misc.UltraLabel();
			this._container = new System.Windows.Forms.Panel();
			this._container_Fill_Panel = new System.Windows.Forms.Panel();
			this._viewer = new CashFlowViewer();
			this._editor = new CashFlowEditor();
			this._scheduled = new ScheduledViewer();
			this.__container_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._toolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.__container_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.__container_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.__container_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)this._monthChoice).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._dateFrom).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._dateTo).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._totalsItems).BeginInit();
			this._header.SuspendLayout();
			this._container.SuspendLayout();
			this._container_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this._toolbars).BeginInit();
			this.SuspendLayout();
			// 
			// _monthOption
			// 
			this._monthOption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._monthOption.Location = new System.Drawing.Point(184, 104);
			this._monthOption.Name = "_monthOption";
			this._monthOption.Size = new System.Drawing.Size(12, 24);
			this._monthOption.TabIndex = 3;
			this._monthOption.CheckedChanged += new System.EventHandler(this._monthOption_CheckedChanged);
			// 
			// _monthChoice
			// 
			this._monthChoice.ButtonsRight.Add(spinEditorButton1);
			this._monthChoice.Location = new System.Drawing.Point(176, 128);
			this._monthChoice.Name = "_monthChoice";
			this._monthChoice.ReadOnly = true;
			this._monthChoice.Size = new System.Drawing.Size(120, 21);
			this._monthChoice.TabIndex = 4;
			// 
			// _dateOption
			// 
			this._dateOption.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._dateOption.Location = new System.Drawing.Point(176, 168);
			this._dateOption.Name = "_dateOption";
			this._dateOption.Size = new System.Drawing.Size(16, 24);
			this._dateOption.TabIndex = 5;
			this._dateOption.CheckedChanged += new System.EventHandler(this._dateOption_CheckedChanged);
			// 
			// _dateFrom
			// 
			appearance1.ForeColorDisabled = System.Drawing.SystemColors.WindowText;
			this._dateFrom.Appearance = appearance1;
			this._dateFrom.Location = new System.Drawing.Point(208, 176);
			this._dateFrom.Name = "_dateFrom";
			this._dateFrom.Size = new System.Drawing.Size(88, 21);
			this._dateFrom.TabIndex = 6;
			this._dateFrom.AfterCloseUp += new System.EventHandler(this._dateFrom_AfterCloseUp);
			// 
			// _dateTo
			// 
			appearance2.ForeColorDisabled = System.Drawing.SystemColors.WindowText;
			this._dateTo.Appearance = appearance2;
			this._dateTo.Location = new System.Drawing.Point(208, 200);
			this._dateTo.Name = "_dateTo";
			this._dateTo.Size = new System.Drawing.Size(88, 21);
			this._dateTo.TabIndex = 7;
			this._dateTo.AfterCloseUp += new System.EventHandler(this._dateTo_AfterCloseUp);
			//
			// _totalsItems
			//
			appearance3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._totalsItems.Appearance = appearance3;
			this._totalsItems.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			appearance4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._totalsItems.ItemAppearance = appearance4;
			valueListItem1.DataValue = "List";
			valueListItem2.DataValue = "Totals";
			this._totalsItems.Items.Add(valueListItem1);
			this._totalsItems.Items.Add(valueListItem2);
			this._totalsItems.Location = new System.Drawing.Point(504, 64);
			this._totalsItems.Name = "_totalsItems";
			this._totalsItems.Size = new System.Drawing.Size(88, 21);
			this._totalsItems.TabIndex = 2;
			this._totalsItems.Visible = false;
			this._totalsItems.ValueChanged += new System.EventHandler(this._totalsItems_ValueChanged);
			//
			// _header
			//
			this._header.Controls.Add(this._headerLabel);
			this._header.Dock = System.Windows.Forms.DockStyle.Top;
			this._header.Location = new System.Drawing.Point(0,0);
			this._header.Name = "_header";
			this._header.Size = new System.Drawing.Size(600,40);
			this._header.TabIndex = 0;
			// 
			// _headerLabel
			//
			appearance5.BackColor = System.Drawing.SystemColors.Control;
			appearance5.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance5.FontData.SizeInPoints = 14F;
			appearance5.TextVAlign = Infragistics.Win.VAlign.Bottom;
			this._headerLabel.Appearance = appearance5;
			this._headerLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._headerLabel.ImageSize = new System.Drawing.Size(32,32);
			this._headerLabel.Location = new System.Drawing.Point(0,0);
			this._headerLabel.Name = "_headerLabel";
			this._headerLabel.Padding = new System.Drawing.Size(5,0);
			this._headerLabel.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this._headerLabel.Size = new System.Drawing.Size(600,40);
			this._headerLabel.TabIndex = 0;
			this._headerLabel.Text = "My Cash Flow";
			// 
			// _container
			// 
			this._container.Controls.Add(this._container_Fill_Panel);
			this._container.Controls.Add(this.__container_Toolbars_Dock_Area_Left);
			this._container.Controls.Add(this.__container_Toolbars_Dock_Area_Right);
			this._container.Controls.Add(this.__container_Toolbars_Dock_Area_Top);
			this._container.Controls.Add(this.__container_Toolbars_Dock_Area_Bottom);
			this._container.Dock = System.Windows.Forms.DockStyle.Fill;
			this._container.Location = new System.Drawing.Point(0,40);
			this._container.Name = "_container";
			this._container.Size = new System.Drawing.Size(600,376);
			this._container.TabIndex = 1;
			// 
			// _container_Fill_Panel
			//
			this._container_Fill_Panel.Controls.Add(this._dateTo);
			this._container_Fill_Panel.Controls.Add(this._dateFrom);
			this._container_Fill_Panel.Controls.Add(this._dateOption);
			this._container_Fill_Panel.Controls.Add(this._monthChoice);
			this._container_Fill_Panel.Controls.Add(this._monthOption);
			this._container_Fill_Panel.Controls.Add(this._viewer);
			this._container_Fill_Panel.Controls.Add(this._editor);
			this._container_Fill_Panel.Controls.Add(this._scheduled);
			this._container_Fill_Panel.Controls.Add(this._totalsItems);
			this._container_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this._container_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._container_Fill_Panel.Location = new System.Drawing.Point(0,47);
			this._container_Fill_Panel.Name = "_container_Fill_Panel";
			this._container_Fill_Panel.Size = new System.Drawing.Size(600,329);
			this._container_Fill_Panel.TabIndex = 0;
			// 
			// _viewer
			// 
			this._viewer.CashFlow = null;
			this._viewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._viewer.Location = new System.Drawing.Point(0,0);
			this._viewer.Name = "_viewer";
			this._viewer.Size = new System.Drawing.Size(600,329);
			this._viewer.TabIndex = 0;
			// 
			// _editor
			// 
			this._editor.AutoScroll = true;
			this._editor.Dock = System.Windows.Forms.DockStyle.Fill;
			this._editor.Location = new System.Drawing.Point(0,0);
			this._editor.Mode = TorsaTo.Stash.UserInterface.CashFlow.CashFlowEditor.CashFlowEditorMode.Add;
			this._editor.Name = "_editor";
			this._editor.Size = new System.Drawing.Size(600,329);
			this._editor.TabIndex = 1;
			// 
			// _scheduled
			//
			this._scheduled.CashFlow = null;
			this._scheduled.Dock = System.Windows.Forms.DockStyle.Fill;
			this._scheduled.Location = new System.Drawing.Point(0,0);
			this._scheduled.Name = "_scheduled";
			this._scheduled.Size = new System.Drawing.Size(600,329);
			this._scheduled.TabIndex = 2;
			// 
			// __container_Toolbars_Dock_Area_Left
			// 
			this.__container_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.__container_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this.__container_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this.__container_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this.__container_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0,47);
			this.__container_Toolbars_Dock_Area_Left.Name = "__container_Toolbars_Dock_Area_Left";
			this.__container_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0,329);
			this.__container_Toolbars_Dock_Area_Left.ToolbarsManager = this._toolbars;
			// 
			// _toolbars
			// 
			this._toolbars.DesignerFlags = 1;
			this._toolbars.DockWithinContainer = this._container;
			this._toolbars.LockToolbars = true;
			this._toolbars.ShowFullMenusDelay = 500;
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
			ultraToolbar1.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
			ultraToolbar1.Text = "Filter Toolbar";
			comboBoxTool1.InstanceProps.Width = 143;
			labelTool1.InstanceProps.Width = 33;
			controlContainerTool1.Control = this._monthOption;
			controlContainerTool1.InstanceProps.Width = 14;
			controlContainerTool2.Control = this._monthChoice;
			controlContainerTool2.InstanceProps.Width = 122;
			controlContainerTool3.Control = this._dateOption;
			controlContainerTool4.Control = this._dateFrom;
			labelTool2.InstanceProps.Width = 23;
			controlContainerTool5.Control = this._dateTo;
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			comboBoxTool1,
			labelTool1,
			controlContainerTool1,
			controlContainerTool2,
			controlContainerTool3,
			controlContainerTool4,
			labelTool2,
			controlContainerTool5,
			buttonTool1});
			this._toolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
			ultraToolbar1});
			comboBoxTool2.SharedProps.Caption = "Show:";
			valueList1.DropDownListMinWidth = 0;
			comboBoxTool2.ValueList = valueList1;
			labelTool3.SharedProps.Caption = "For:";
			controlContainerTool6.Control = this._monthOption;
			controlContainerTool6.SharedProps.Width = 14;
			controlContainerTool7.Control = this._dateOption;
			controlContainerTool8.Control = this._monthChoice;
			controlContainerTool8.SharedProps.Width = 122;
			controlContainerTool9.Control = this._dateFrom;
			labelTool4.SharedProps.Caption = "to";
			controlContainerTool10.Control = this._dateTo;
			controlContainerTool11.Control = this._totalsItems;
			buttonTool2.SharedProps.Caption = "Show Totals";
			this._toolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			comboBoxTool2,
			labelTool3,
			controlContainerTool6,
			controlContainerTool7,
			controlContainerTool8,
			controlContainerTool9,
			labelTool4,
			controlContainerTool10,
			controlContainerTool11,
			buttonTool2});
			this._toolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this._toolbars_ToolClick);
			// 
			// __container_Toolbars_Dock_Area_Right
			// 
			this.__container_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.__container_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this.__container_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this.__container_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this.__container_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(600,47);
			this.__container_Toolbars_Dock_Area_Right.Name = "__container_Toolbars_Dock_Area_Right";
			this.__container_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0,329);
			this.__container_Toolbars_Dock_Area_Right.ToolbarsManager = this._toolbars;
			// 
			// __container_Toolbars_Dock_Area_Top
			// 
			this.__container_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.__container_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this.__container_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this.__container_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this.__container_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0,0);
			this.__container_Toolbars_Dock_Area_Top.Name = "__container_Toolbars_Dock_Area_Top";
			this.__container_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(600,47);
			this.__container_Toolbars_Dock_Area_Top.ToolbarsManager = this._toolbars;
			// 
			// __container_Toolbars_Dock_Area_Bottom
			// 
			this.__container_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this.__container_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this.__container_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this.__container_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this.__container_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0,376);
			this.__container_Toolbars_Dock_Area_Bottom.Name = "__container_Toolbars_Dock_Area_Bottom";
			this.__container_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(600,0);
			this.__container_Toolbars_Dock_Area_Bottom.ToolbarsManager = this._toolbars;
			// 
			// CashFlow
			// 
			this.Controls.Add(this._container);
			this.Controls.Add(this._header);
			this.Name = "CashFlow";
			this.Size = new System.Drawing.Size(600,416);
			((System.ComponentModel.ISupportInitialize)this._monthChoice).EndInit();
			((System.ComponentModel.ISupportInitialize)this._dateFrom).EndInit();
			((System.ComponentModel.ISupportInitialize)this._dateTo).EndInit();
			((System.ComponentModel.ISupportInitialize)this._totalsItems).EndInit();
			this._header.ResumeLayout(false);
			this._container.ResumeLayout(false);
			this._container_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this._toolbars).EndInit();
			this.ResumeLayout(false);
		}
		#endregion


		/// <summary>
		/// Shows the actual viewer with the filter toolbar and hides the other two views. Because
		/// only one view is ever visible, FireFilterChanged can tell from visibility which view to
		/// refresh.
		/// </summary>
		internal void DisplayCashFlow()
		{
			_headerLabel.Text = ((IStashModule)this).Name + " - Actual";
			_toolbars.Toolbars["Filter Toolbar"].IsMainMenuBar = true;
			_toolbars.Toolbars["Filter Toolbar"].Visible = true;
			_viewer.Show();
			_viewer.DisplayCashFlow();
			_editor.Hide();
			_scheduled.Hide();
		}

		internal void DisplayForecast()
		{
			_headerLabel.Text = ((IStashModule)this).Name + " - Scheduled";
			_toolbars.Toolbars["Filter Toolbar"].IsMainMenuBar = true;
			_toolbars.Toolbars["Filter Toolbar"].Visible = true;
			_scheduled.Show();
			_scheduled.DisplayItems();
			_editor.Hide();
			_viewer.Hide();
		}

		/// <summary>
		/// Hides the filter toolbar while the editor is shown. With neither viewer visible,
		/// FireFilterChanged then refreshes nothing.
		/// </summary>
		internal void DisplayEntry()
		{
			_headerLabel.Text = ((IStashModule)this).Name + " - Editor";
			_toolbars.Toolbars["Filter Toolbar"].IsMainMenuBar = false;
			_toolbars.Toolbars["Filter Toolbar"].Visible = false;
			_editor.Show();
			_viewer.Hide();
			_scheduled.Hide();
		}

		internal CashFlowEditor Editor
		{
			get{return _editor;}
		}

		public ListTotals FilterView
		{
			get{return _filterView;}
		}

		/// <summary>
		/// Returns null for the whole-budget entry at index 0, and otherwise the selected Item.
		/// </summary>
		public Item FilterItem
		{
			get
			{
				ComboBoxTool tFilterTool = (ComboBoxTool) _toolbars.Tools["Filter"];
				if(tFilterTool.SelectedIndex == 0)
				{
					return null;
				}
				else
				{
					return (Item) tFilterTool.Value;
				}
			}
		}

		public DateFilterType DateFilter
		{
			get
			{
				if(_monthOption.Checked)
				{
					return DateFilterType.Month;
				}
				else
				{
					return DateFilterType.Custom;
				}
			}
		}

		public int FilterMonth
		{
			get{return _monthChoiceMonth;}
		}

		public int FilterYear
		{
			get{return _monthChoiceYear;}
		}

		public ViewType FilterViewType
		{
			get{return _viewType;}
		}

		/// <summary>
		/// Drops the time part so callers get a date-only bound.
		/// </summary>
		public DateTime FilterStart
		{
			get
			{
				DateTime tDate = _dateFrom.DateTime;
				return tDate.Date;
			}
		}

		public DateTime FilterEnd
		{
			get
			{
				DateTime tDate =_dateTo.DateTime;
				return tDate.Date;
			}
		}


		/// <summary>
		/// When the editor is showing, neither branch runs and the change is ignored until a viewer
		/// is displayed again.
		/// </summary>
		private void FireFilterChanged()
		{
			if(_viewer.Visible)
			{
				_viewer.DisplayItems();
			}
			else if(_scheduled.Visible)
			{
				_scheduled.DisplayItems();
			}
		}

		private void Filter_ToolValueChanged(object sender, ToolEventArgs e)
		{
			FireFilterChanged();
		}

		/// <summary>
		/// Starting from the first of the month lets AddMonths carry into the next or previous
		/// year, so December moving forward gives January of the following year.
		/// </summary>
		private void MonthChoiceButton_SpinButtonClick(object sender, Infragistics.Win.UltraWinEditors.SpinButtonClickEventArgs e)
		{
			DateTime tDate = new DateTime(_monthChoiceYear,_monthChoiceMonth,1);
			if(e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.NextItem)
			{
				tDate = tDate.AddMonths(1);
			}
			else
			{
				tDate = tDate.AddMonths(-1);
			}
			_monthChoiceMonth = tDate.Month;
			_monthChoiceYear = tDate.Year;
			DisplayMonthChoiceText();
			if(_scheduled.Visible)
			{
				_scheduled.DisplayItems();
			}
			else if(_viewer.Visible)
			{
				_viewer.DisplayItems();
			}
		}

		private void DisplayMonthChoiceText()
		{
			// The month name comes from the current UI culture, so month 3 under an English
			// culture shows as "March, " followed by the year.
			string tMonth = Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetMonthName(_monthChoiceMonth);
			_monthChoice.Text = tMonth + ", " + _monthChoiceYear.ToString();
		}

		/// <summary>
		/// The two radio buttons are kept mutually exclusive in code. Setting the other button
		/// raises its handler, which writes back the value this button already has, so the chain
		/// stops, but a single click can refresh the view twice.
		/// </summary>
		private void _monthOption_CheckedChanged(object sender, EventArgs e)
		{
			_dateOption.Checked = !_monthOption.Checked;
			FireFilterChanged();
		}

		private void _dateOption_CheckedChanged(object sender, EventArgs e)
		{
			_monthOption.Checked = !_dateOption.Checked;
			FireFilterChanged();
		}

		/// <summary>
		/// The view refreshes only when the picker closes on a valid date.
		/// </summary>
		private void _dateFrom_AfterCloseUp(object sender, EventArgs e)
		{
			if(_dateFrom.IsDateValid)
			{
				FireFilterChanged();
			}
		}

		private void _dateTo_AfterCloseUp(object sender, EventArgs e)
		{
			if(_dateTo.IsDateValid)
			{
				FireFilterChanged();
			}
		}

		private void _totalsItems_ValueChanged(object sender, EventArgs e)
		{
			// The index is cast straight to the enum, so index 0 maps to List and 1 to Totals.
			// This relies on the item order in the designer matching the enum order.
			_filterView = (ListTotals) _totalsItems.SelectedIndex;
			FireFilterChanged();
		}

		
		private void _toolbars_ToolClick( object sender, ToolClickEventArgs e )
		{
		switch ( e.Tool.Key )
		{
		case "View Mode":
			this.SwitchViewMode();
			break;
		}
		}
		

		/// <summary>
		/// In Budget mode the item filter is hidden, and the button caption changes to offer the
		/// way back to the list view.
		/// </summary>
		private void SwitchViewMode()
		{
			if(_viewType == ViewType.List)
			{
				_viewType = ViewType.Budget;
				_toolbars.Tools["View Mode"].SharedProps.Caption = "Show List";
				_toolbars.Tools["Filter"].SharedProps.Visible = false;
			}
			else
			{
				_viewType = ViewType.List;
				_toolbars.Tools["View Mode"].SharedProps.Caption = "Show Totals";
				_toolbars.Tools["Filter"].SharedProps.Visible = true;
			}
			FireFilterChanged();
		}

		/// <summary>
		/// Same rebuild as the BudgetUpdated handler, exposed for callers outside this class.
		/// </summary>
		public void OnBudgetUpdated()
		{
			BindItems();
		}

		#region ICashFlow Members

		/// <summary>
		/// A null item selects the whole-budget entry. Otherwise the Item itself becomes the combo
		/// value, which matches by the data value stored in RecursiveBindItemToItems.
		/// </summary>
		void ICashFlow.DisplayCashFlow(Item item)
		{
			ComboBoxTool tFilterTool = (ComboBoxTool) _toolbars.Tools["Filter"];
			if(item == null)
			{
				tFilterTool.SelectedIndex = 0;
			}
			else
			{
				tFilterTool.Value = item;
			}
			DisplayCashFlow();
			((IStashModule)this).Display();
		}

		void ICashFlow.DisplaySchedule(Item item)
		{
			ComboBoxTool tFilterTool = (ComboBoxTool) _toolbars.Tools["Filter"];
			if(item == null)
			{
				tFilterTool.SelectedIndex = 0;
			}
			else
			{
				tFilterTool.Value = item;
			}
			DisplayForecast();
			((IStashModule)this).Display();
		}

		/// <summary>
		/// The new cash flow is prefilled with the item's id and name when an item is given, and is
		/// otherwise left blank.
		/// </summary>
		void ICashFlow.AddCashFlow(Item item)
		{
			Library.CashFlow tCashFlow = Library.CashFlow.NewCashFlow(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename);
			if(item != null)
			{
				tCashFlow.Item = item.Id;
				tCashFlow.Description = item.Name;
			}
			_editor.EditCashFlow(tCashFlow);
			DisplayEntry();
			((IStashModule)this).Display();
		}

		#endregion

		/// <summary>
		/// Texts that match none of the three registered in CreateLinkCommands are ignored.
		/// </summary>
		public override void OnSubCommandClicked(SubCommandEventArgs args)
		{
			if(args.SubCommand.Text == "Show Actual")
			{
				DisplayCashFlow();
			}
			else if(args.SubCommand.Text == "Show Scheduled")
			{
				DisplayForecast();
			}
			else if(args.SubCommand.Text == "Enter Cash Flow")
			{
				DisplayEntry();
			}
		}

		/// <summary>
		/// Rebuilds the filter list so it follows budget edits, keeping the current selection where
		/// BindItems can find it.
		/// </summary>
		private void Data_BudgetUpdated(object sender, EventArgs e)
		{
			BindItems();
		}
	}
}
