/*
 * A WinForms user control that shows one account's entries in a grid for either a chosen calendar
 * month or a custom date range. Picking an account in the toolbar combo goes through the Account
 * property setter, which syncs the combo, updates which tools are enabled and reloads the grid.
 * Every filter control (the two radio buttons, the month spinner and the two date editors) goes
 * through FireFilterChanged to the same reload. A reload fetches the account's own transactions
 * and its cash flows for FilterStart..FilterEnd from the plan file, then merges them by date into
 * one data source, tagging each row with its source object so edit and delete can act on it. The
 * control subscribes to the shared plan data's change events in the constructor and unsubscribes
 * in Dispose, and it hands adding, editing and navigation to the Accounts control given through
 * AccountsControl.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinEditors;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.Common;

namespace TorsaTo.Stash.UserInterface.Accounts
{
    // CashFlow names the library's class here, not the namespace TorsaTo.Stash.UserInterface.CashFlow
    using CashFlow = TorsaTo.Stash.Library.CashFlow;

    public class AccountTransactionViewer : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Month uses _monthChoiceMonth/_monthChoiceYear and Custom uses the two date editors;
        /// DateFilter derives the value from _monthOption.Checked.
        /// </summary>
        public enum DateFilterType { Month, Custom };
        
        #region " Windows Form Designer generated code "

		/// <summary>
		/// Set by EditTransaction for a cash-flow row so the next OnCashFlowUpdated brings this
		/// control to the front; every OnCashFlowUpdated call clears it.
		/// </summary>
		private bool _DisplayOnCashFlowUpdate = false;
		/// <summary>
		/// Marks the grid as possibly stale; OnVisibleChanged reloads when the control becomes
		/// visible while this is true, and it starts true so the first showing loads.
		/// </summary>
		private bool _RequiresRefresh = true;

		public AccountTransactionViewer() : base()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();

			m_Account = null;
			m_AccountsControl = null;

			// Tools are looked up by the key given in InitializeComponent; every "Account Filter"
			// lookup in this class depends on that key.
			ComboBoxTool _AccountCombo = (ComboBoxTool)m_TransactionToolbars.Tools["Account Filter"];
			_AccountCombo.ToolValueChanged += new ToolEventHandler(AccountCombo_ToolValueChanged);

			// The spin button is the only right-side button added to _monthChoice in
			// InitializeComponent, hence index 0.
			SpinEditorButton _SpinUpDown = (SpinEditorButton)_monthChoice.ButtonsRight[0];
			_SpinUpDown.SpinButtonClick += new Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler(this.MonthChoiceButton_SpinButtonClick);

			DateTime _CurrentDate = DateTime.Now;
			_monthChoiceMonth = _CurrentDate.Month;
			_monthChoiceYear = _CurrentDate.Year;

			// Must follow the month assignment: GetMonthName needs a month in 1..12.
			DisplayMonthChoiceText();
			
			// The shared plan data holds these handlers, and through them this control, until
			// Dispose removes them; removing with a new delegate works because delegates compare
			// by target and method.
			StashApplication.GetStashApplication().Plan.Data.AccountListUpdated += new EventHandler(Data_AccountListUpdated);
			StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated += new EventHandler(Data_CashFlowUpdated);
			StashApplication.GetStashApplication().Plan.Data.AccountTransactionUpdated += new EventHandler(Data_AccountTransactionUpdated);
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			BindAccounts();
			// Checking the month option raises _monthOption_CheckedChanged, which performs the
			// first filtered load once the combo has been filled.
			_monthOption.Checked = true;
		}

		#region " Fields "
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager m_TransactionToolbars;
		private TorsaTo.Stash.Library.Account m_Account;
		private Infragistics.Win.UltraWinGrid.UltraGrid m_Transactions;
		private System.Windows.Forms.Panel AccountTransactionViewer_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AccountTransactionViewer_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AccountTransactionViewer_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AccountTransactionViewer_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AccountTransactionViewer_Toolbars_Dock_Area_Bottom;
		#endregion

		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
        private Accounts m_AccountsControl;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor _dateTo;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor _dateFrom;

		private System.Windows.Forms.RadioButton _dateOption;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor _monthChoice;
		private System.Windows.Forms.RadioButton _monthOption;
		/// <summary>
		/// Always 1..12, because it only ever comes from DateTime.Month.
		/// </summary>
		private int _monthChoiceMonth;
		private int _monthChoiceYear;
        /// <summary>
        /// Must equal the tool keys in InitializeComponent, since m_TransactionToolbars_ToolClick
        /// switches on e.Tool.Key.
        /// </summary>
        private const string BACK_TO_ACCOUNTS = "Back to Accounts";
        private const string ADD_TRANSACTION = "Add Transaction";
        private const string EDIT_TRANSACTION = "Edit Transaction";
        private const string DELETE_TRANSACTION = "Delete Transaction";
        private const string PRINT = "Print";

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			// Removes the three handlers added in the constructor.
			if (disposing)
			{
				StashApplication.GetStashApplication().Plan.Data.AccountListUpdated -= new EventHandler(Data_AccountListUpdated);
				StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated -= new EventHandler(Data_CashFlowUpdated);
				StashApplication.GetStashApplication().Plan.Data.AccountTransactionUpdated -= new EventHandler(Data_AccountTransactionUpdated);
			}
			base.Dispose(disposing);
		}
		
		//Required by the Windows Form Designer
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinEditors.SpinEditorButton _SpinEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
			Infragistics.Win.Appearance _Appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _Appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar _TransactionToolbars_Toolbars_0 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Transactions Toolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool _BackToAccountsTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Back to Accounts");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool _AccountFilterTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Account Filter");
			Infragistics.Win.UltraWinToolbars.ButtonTool _AddTransactionTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Transaction");
			Infragistics.Win.UltraWinToolbars.ButtonTool _EditTransactionTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit Transaction");
			Infragistics.Win.UltraWinToolbars.ButtonTool _DeleteTransactionTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Transaction");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool _MonthChoiceTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MonthChoice");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool _MonthChooserTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MonthChooser");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool _DateChoiceTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateChoice");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool _DateFromTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateFrom");
			Infragistics.Win.UltraWinToolbars.LabelTool _ToTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.LabelTool("to");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool _DateToTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool _PrintTool_PrimaryToolbar = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.UltraWinToolbars.ButtonTool _BackToAccountsTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Back to Accounts");
			Infragistics.Win.UltraWinToolbars.ButtonTool _AddTransactionTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Transaction");
			Infragistics.Win.UltraWinToolbars.ButtonTool _EditTransactionTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit Transaction");
			Infragistics.Win.UltraWinToolbars.ButtonTool _DeleteTransactionTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Transaction");
			Infragistics.Win.UltraWinToolbars.LabelTool _FilterTool = new Infragistics.Win.UltraWinToolbars.LabelTool("Filter:");
			Infragistics.Win.UltraWinToolbars.ComboBoxTool _AccountFilterTool = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("Account Filter");
			Infragistics.Win.ValueList _ValueList1 = new Infragistics.Win.ValueList(0);
			Infragistics.Win.UltraWinToolbars.PopupMenuTool _ContextMenu = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenu");
			Infragistics.Win.UltraWinToolbars.ButtonTool _AddTransactionButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Transaction");
			Infragistics.Win.UltraWinToolbars.ButtonTool _EditTransactionButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit Transaction");
			Infragistics.Win.UltraWinToolbars.ButtonTool _DeleteTransactionButtonTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Transaction");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool _MonthChoiceTool = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MonthChoice");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool _MonthChooserTool = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("MonthChooser");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool _DateChoiceTool = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateChoice");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool _DateFromTool = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateFrom");
			Infragistics.Win.UltraWinToolbars.LabelTool _ToTool = new Infragistics.Win.UltraWinToolbars.LabelTool("to");
			Infragistics.Win.UltraWinToolbars.ControlContainerTool _DateToTool = new Infragistics.Win.UltraWinToolbars.ControlContainerTool("DateTo");
			Infragistics.Win.UltraWinToolbars.ButtonTool _PrintTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
			Infragistics.Win.Appearance _Appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _Appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _Appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _Appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance _Appearance7 = new Infragistics.Win.Appearance();
            this._monthOption = new System.Windows.Forms.RadioButton();
            this._monthChoice = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this._dateOption = new System.Windows.Forms.RadioButton();
            this._dateFrom = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this._dateTo = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.m_TransactionToolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.m_Transactions = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.AccountTransactionViewer_Fill_Panel = new System.Windows.Forms.Panel();
            this._AccountTransactionViewer_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AccountTransactionViewer_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AccountTransactionViewer_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._AccountTransactionViewer_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this._monthChoice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TransactionToolbars)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Transactions)).BeginInit();
            this.AccountTransactionViewer_Fill_Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _monthOption
            // 
            this._monthOption.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._monthOption.Location = new System.Drawing.Point(200, 150);
            this._monthOption.Name = "_monthOption";
            this._monthOption.Size = new System.Drawing.Size(12, 24);
            this._monthOption.TabIndex = 8;
            this._monthOption.CheckedChanged += new System.EventHandler(this._monthOption_CheckedChanged);
            // 
            // _monthChoice
            // 
            this._monthChoice.ButtonsRight.Add(_SpinEditorButton1);
            this._monthChoice.Location = new System.Drawing.Point(192, 174);
            this._monthChoice.Name = "_monthChoice";
            this._monthChoice.ReadOnly = true;
            this._monthChoice.Size = new System.Drawing.Size(120, 21);
            this._monthChoice.TabIndex = 9;
            // 
            // _dateOption
            // 
            this._dateOption.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._dateOption.Location = new System.Drawing.Point(192, 214);
            this._dateOption.Name = "_dateOption";
            this._dateOption.Size = new System.Drawing.Size(16, 24);
            this._dateOption.TabIndex = 10;
            this._dateOption.CheckedChanged += new System.EventHandler(this._dateOption_CheckedChanged);
            // 
            // _dateFrom
            // 
            _Appearance1.ForeColorDisabled = System.Drawing.SystemColors.WindowText;
            this._dateFrom.Appearance = _Appearance1;
            this._dateFrom.Location = new System.Drawing.Point(224, 222);
            this._dateFrom.Name = "_dateFrom";
            this._dateFrom.Size = new System.Drawing.Size(88, 21);
            this._dateFrom.TabIndex = 11;
            this._dateFrom.AfterCloseUp += new System.EventHandler(this._dateFrom_AfterCloseUp);
            this._dateFrom.AfterExitEditMode += new System.EventHandler(this._dateFrom_AfterExitEditMode);
            // 
            // _dateTo
            // 
            _Appearance2.ForeColorDisabled = System.Drawing.SystemColors.WindowText;
            this._dateTo.Appearance = _Appearance2;
            this._dateTo.Location = new System.Drawing.Point(224, 246);
            this._dateTo.Name = "_dateTo";
            this._dateTo.Size = new System.Drawing.Size(88, 21);
            this._dateTo.TabIndex = 12;
            this._dateTo.AfterCloseUp += new System.EventHandler(this._dateTo_AfterCloseUp);
            this._dateTo.AfterExitEditMode += new System.EventHandler(this._dateTo_AfterExitEditMode);
            // 
            // m_TransactionToolbars
            // 
            this.m_TransactionToolbars.DesignerFlags = 1;
            this.m_TransactionToolbars.DockWithinContainer = this;
            this.m_TransactionToolbars.LockToolbars = true;
            this.m_TransactionToolbars.ShowFullMenusDelay = 500;
            _TransactionToolbars_Toolbars_0.DockedColumn = 0;
            _TransactionToolbars_Toolbars_0.DockedRow = 0;
            _TransactionToolbars_Toolbars_0.IsMainMenuBar = true;
            _TransactionToolbars_Toolbars_0.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            _TransactionToolbars_Toolbars_0.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
            _TransactionToolbars_Toolbars_0.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
            _TransactionToolbars_Toolbars_0.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
            _TransactionToolbars_Toolbars_0.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
            _TransactionToolbars_Toolbars_0.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            _TransactionToolbars_Toolbars_0.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            _TransactionToolbars_Toolbars_0.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            _TransactionToolbars_Toolbars_0.Text = "Transactions Toolbar";
            _MonthChoiceTool_PrimaryToolbar.Control = this._monthOption;
            _MonthChoiceTool_PrimaryToolbar.InstanceProps.IsFirstInGroup = true;
            _MonthChooserTool_PrimaryToolbar.Control = this._monthChoice;
            _DateChoiceTool_PrimaryToolbar.Control = this._dateOption;
            _DateFromTool_PrimaryToolbar.Control = this._dateFrom;
            _DateToTool_PrimaryToolbar.Control = this._dateTo;
            _TransactionToolbars_Toolbars_0.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _BackToAccountsTool_PrimaryToolbar,
            _AccountFilterTool_PrimaryToolbar,
            _AddTransactionTool_PrimaryToolbar,
            _EditTransactionTool_PrimaryToolbar,
            _DeleteTransactionTool_PrimaryToolbar,
            _MonthChoiceTool_PrimaryToolbar,
            _MonthChooserTool_PrimaryToolbar,
            _DateChoiceTool_PrimaryToolbar,
            _DateFromTool_PrimaryToolbar,
            _ToTool_PrimaryToolbar,
            _DateToTool_PrimaryToolbar,
            _PrintTool_PrimaryToolbar});
            this.m_TransactionToolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            _TransactionToolbars_Toolbars_0});
            _BackToAccountsTool.SharedProps.Caption = "Back to Accounts";
            _AddTransactionTool.SharedProps.Caption = "Add Transaction";
            _AddTransactionTool.SharedProps.Enabled = false;
            _AddTransactionTool.SharedProps.Visible = true;
            _EditTransactionTool.SharedProps.Caption = "Edit Transaction";
            _EditTransactionTool.SharedProps.Enabled = false;
            _EditTransactionTool.SharedProps.Visible = true;
            _DeleteTransactionTool.SharedProps.Caption = "Delete Transaction";
            _DeleteTransactionTool.SharedProps.Enabled = false;
            _DeleteTransactionTool.SharedProps.Visible = true;
            _FilterTool.SharedProps.Caption = "Filter:";
            _AccountFilterTool.SharedProps.Caption = "Account Filter";
            _ValueList1.DropDownListMinWidth = 0;
            _AccountFilterTool.ValueList = _ValueList1;
            _ContextMenu.SharedProps.Caption = "ContextMenu";
            _ContextMenu.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _AddTransactionButtonTool,
            _EditTransactionButtonTool,
            _DeleteTransactionButtonTool});
            _MonthChoiceTool.Control = this._monthOption;
            _MonthChoiceTool.SharedProps.Caption = "For:";
            _MonthChooserTool.Control = this._monthChoice;
            _DateChoiceTool.Control = this._dateOption;
            _DateFromTool.Control = this._dateFrom;
            _ToTool.SharedProps.Caption = "to";
            _DateToTool.Control = this._dateTo;
            _PrintTool.SharedProps.Caption = "Print";
            this.m_TransactionToolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _BackToAccountsTool,
            _AddTransactionTool,
            _EditTransactionTool,
            _DeleteTransactionTool,
            _FilterTool,
            _AccountFilterTool,
            _ContextMenu,
            _MonthChoiceTool,
            _MonthChooserTool,
            _DateChoiceTool,
            _DateFromTool,
            _ToTool,
            _DateToTool,
            _PrintTool});
            this.m_TransactionToolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.m_TransactionToolbars_ToolClick);
            this.m_TransactionToolbars.SetContextMenuUltra(this.m_Transactions, "ContextMenu");
            this.m_Transactions.Cursor = System.Windows.Forms.Cursors.Default;
            _Appearance3.BackColor = System.Drawing.SystemColors.Window;
            this.m_Transactions.DisplayLayout.Appearance = _Appearance3;
            this.m_Transactions.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.m_Transactions.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.m_Transactions.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.m_Transactions.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            _Appearance4.BackColor = System.Drawing.Color.Transparent;
            this.m_Transactions.DisplayLayout.Override.CardAreaAppearance = _Appearance4;
            this.m_Transactions.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.m_Transactions.DisplayLayout.Override.CellPadding = 3;
            this.m_Transactions.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
            _Appearance5.TextHAlign = Infragistics.Win.HAlign.Left;
            this.m_Transactions.DisplayLayout.Override.HeaderAppearance = _Appearance5;
            this.m_Transactions.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            _Appearance6.BorderColor = System.Drawing.Color.LightGray;
            _Appearance6.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.m_Transactions.DisplayLayout.Override.RowAppearance = _Appearance6;
            this.m_Transactions.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            _Appearance7.BackColor = System.Drawing.Color.LightSteelBlue;
            _Appearance7.BorderColor = System.Drawing.Color.Black;
            _Appearance7.ForeColor = System.Drawing.Color.Black;
            this.m_Transactions.DisplayLayout.Override.SelectedRowAppearance = _Appearance7;
            this.m_Transactions.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.m_Transactions.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.m_Transactions.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.m_Transactions.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
            this.m_Transactions.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.m_Transactions.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.m_Transactions.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
            this.m_Transactions.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.m_Transactions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_Transactions.Location = new System.Drawing.Point(0, 0);
            this.m_Transactions.Name = "m_Transactions";
            this.m_Transactions.Size = new System.Drawing.Size(504, 302);
            this.m_Transactions.TabIndex = 0;
            this.m_Transactions.AfterRowActivate += new System.EventHandler(this.m_Transactions_AfterRowActivate);
            this.m_Transactions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_Transactions_MouseDown);
            // 
            // AccountTransactionViewer_Fill_Panel
            // 
            this.AccountTransactionViewer_Fill_Panel.Controls.Add(this.m_Transactions);
            this.AccountTransactionViewer_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.AccountTransactionViewer_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AccountTransactionViewer_Fill_Panel.Location = new System.Drawing.Point(0, 114);
            this.AccountTransactionViewer_Fill_Panel.Name = "AccountTransactionViewer_Fill_Panel";
            this.AccountTransactionViewer_Fill_Panel.Size = new System.Drawing.Size(504, 302);
            this.AccountTransactionViewer_Fill_Panel.TabIndex = 0;
            // 
            // _AccountTransactionViewer_Toolbars_Dock_Area_Left
            // 
            this._AccountTransactionViewer_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 114);
            this._AccountTransactionViewer_Toolbars_Dock_Area_Left.Name = "_AccountTransactionViewer_Toolbars_Dock_Area_Left";
            this._AccountTransactionViewer_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 302);
            this._AccountTransactionViewer_Toolbars_Dock_Area_Left.ToolbarsManager = this.m_TransactionToolbars;
            // 
            // _AccountTransactionViewer_Toolbars_Dock_Area_Right
            // 
            this._AccountTransactionViewer_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(504, 114);
            this._AccountTransactionViewer_Toolbars_Dock_Area_Right.Name = "_AccountTransactionViewer_Toolbars_Dock_Area_Right";
            this._AccountTransactionViewer_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 302);
            this._AccountTransactionViewer_Toolbars_Dock_Area_Right.ToolbarsManager = this.m_TransactionToolbars;
            // 
            // _AccountTransactionViewer_Toolbars_Dock_Area_Top
            // 
            this._AccountTransactionViewer_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._AccountTransactionViewer_Toolbars_Dock_Area_Top.Name = "_AccountTransactionViewer_Toolbars_Dock_Area_Top";
            this._AccountTransactionViewer_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(504, 114);
            this._AccountTransactionViewer_Toolbars_Dock_Area_Top.ToolbarsManager = this.m_TransactionToolbars;
            // 
            // _AccountTransactionViewer_Toolbars_Dock_Area_Bottom
            // 
            this._AccountTransactionViewer_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._AccountTransactionViewer_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 416);
            this._AccountTransactionViewer_Toolbars_Dock_Area_Bottom.Name = "_AccountTransactionViewer_Toolbars_Dock_Area_Bottom";
            this._AccountTransactionViewer_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(504, 0);
            this._AccountTransactionViewer_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.m_TransactionToolbars;
            // 
            // AccountTransactionViewer
            // 
            this.Controls.Add(this._dateTo);
            this.Controls.Add(this._dateFrom);
            this.Controls.Add(this._dateOption);
            this.Controls.Add(this._monthChoice);
            this.Controls.Add(this._monthOption);
            this.Controls.Add(this.AccountTransactionViewer_Fill_Panel);
            this.Controls.Add(this._AccountTransactionViewer_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._AccountTransactionViewer_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._AccountTransactionViewer_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._AccountTransactionViewer_Toolbars_Dock_Area_Bottom);
            this.Name = "AccountTransactionViewer";
            this.Size = new System.Drawing.Size(504, 416);
            ((System.ComponentModel.ISupportInitialize)(this._monthChoice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dateFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dateTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_TransactionToolbars)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Transactions)).EndInit();
            this.AccountTransactionViewer_Fill_Panel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#region "Replacement of Usercontrol Properties with Designer serializable stuff"

		/// <summary>
		/// AddTransaction, EditTransaction, BackToAccounts and OnCashFlowUpdated call into this
		/// control; the constructor sets it to null and the owner must assign it.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal Accounts AccountsControl
		{
			get
			{
				return m_AccountsControl;
			}
            set
            {
                m_AccountsControl = value;
            }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal Account Account
		{
			get
			{
				return m_Account;
			}
			set
			{
				// Runs only when the reference actually changes; assigning the same instance, or
				// null when already null, does nothing. If setting the combo value below raises
				// ToolValueChanged, the re-entrant call passes the same account and stops here.
				if ((m_Account == null && value != null) ||
					(m_Account != null && !object.ReferenceEquals(m_Account, value)))
				{
					if (value == null)
					{
						m_Account = null;
					}
					else
					{
						m_Account = value;
					}

					ComboBoxTool _AccountCombo = (ComboBoxTool)m_TransactionToolbars.Tools["Account Filter"];

					if (m_Account == null)
					{
						// Index 0 is the "(Select an account)" placeholder added by BindAccounts.
						_AccountCombo.SelectedIndex = 0;
					}
					else
					{
						// The placeholder's DataValue is a bare object, so the exact-type test
						// skips it before the cast to Account.
						foreach (Infragistics.Win.ValueListItem _Item in _AccountCombo.ValueList.ValueListItems)
						{
							if (_Item.DataValue.GetType() != typeof(object))
							{
								Account _Account = (Account)_Item.DataValue;
								if (_Account.Equals(m_Account))
								{
									_AccountCombo.Value = _Item.DataValue;
									break;
								}
							}
						}
					}

					// DisplayTransactions calls EnableDisableTools again once it has set the
					// grid's active row.
					EnableDisableTools();
					DisplayTransactions();
				}
			}
		}
		#endregion
		#region "Method DisplayTransactions - Displays a list of transactions fo the current account"

		private void DisplayTransactions()
		{
			// With no account the grid is emptied and Add, Edit and Delete are disabled.
			if (m_Account == null)
			{
				m_Transactions.DataSource = null;
				m_Transactions.DataBind();
				m_Transactions.ActiveRow = null;
				EnableDisableTools();
				return;
			}

			// Both lists are requested for the same FilterStart..FilterEnd range, so the merge
			// sees matching periods.
			AccountTransactionList _Transactions = AccountTransactionList.GetAccountTransactionList(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename, m_Account.Id, FilterStart, FilterEnd);
			CashFlowList _CashFlow = CashFlowList.GetCashFlowList(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename, m_Account, FilterStart, FilterEnd);

			m_Transactions.DataSource = this.BuildUltraDataSource(_Transactions, _CashFlow);
			m_Transactions.DataBind();
			// Indexes 0, 1 and 2 are Date, Description and Amount, in the order
			// BuildUltraDataSource adds them.
			m_Transactions.DisplayLayout.Bands[0].Columns[0].Width = 100;
			m_Transactions.DisplayLayout.Bands[0].Columns[1].Width = 300;
			m_Transactions.DisplayLayout.Bands[0].Columns[2].Width = 100;
			m_Transactions.DisplayLayout.Bands[0].Columns["Amount"].CellAppearance.TextHAlign = HAlign.Right;
			// "c" shows the amount as currency in the current culture.
			m_Transactions.DisplayLayout.Bands[0].Columns["Amount"].Format = "c";
			if (m_Transactions.Rows.Count > 0)
			{
				// Selecting the first row lets Edit and Delete act on it without a click.
				m_Transactions.Rows[0].Selected = true;
				EnableDisableTools();
			} else {
				m_Transactions.ActiveRow = null;

				EnableDisableTools();
			}
            // Marks the Date column as sorted ascending; the merge already yields date order when
            // both input lists are sorted by date.
            m_Transactions.DisplayLayout.Bands[0].Columns[0].SortIndicator = SortIndicator.Ascending;
		}

		/// <summary>
		/// Merges two date-ordered lists with one index into each, like a merge-sort step. A cash
		/// flow whose AccountOut equals its AccountIn gets no row. Cash-flow amounts are negated
		/// when they leave a debit account or enter a non-debit one. Example: 100 moving from
		/// account 5 into account 7 shows as -100 for debit account 5 and +100 for debit account 7,
		/// but +100 for non-debit 5 and -100 for non-debit 7. Each row's Tag holds the
		/// AccountTransaction or CashFlow it came from.
		/// </summary>
		private UltraDataSource BuildUltraDataSource(AccountTransactionList transactions, CashFlowList cashFlow)
		{
			UltraDataSource _TransactionsUltraDS = new UltraDataSource();

			// Add Columns
			_TransactionsUltraDS.Band.Columns.Add("Date", typeof(DateTime));
			_TransactionsUltraDS.Band.Columns.Add("Description", typeof(string));
			_TransactionsUltraDS.Band.Columns.Add("Amount", typeof(decimal));

			int _Transactions = 0;
			int _CashFlow = 0;
			// Each pass adds at most one row and advances exactly one index, so the loop ends
			// after Count + Count passes.
			while (_Transactions < transactions.Count || _CashFlow < cashFlow.Count)
			{
				// Cash flows are used up, so the remaining transactions are copied in order.
				if (_Transactions < transactions.Count && _CashFlow == cashFlow.Count)
				{
					UltraDataRow _row = _TransactionsUltraDS.Rows.Add();
					_row["Date"] = transactions[_Transactions].Date;
					_row["Description"] = transactions[_Transactions].Description;
					_row["Amount"] = transactions[_Transactions].Amount;
					_row.Tag = transactions[_Transactions];
					_Transactions++;
				}
				else if (_Transactions == transactions.Count && _CashFlow < cashFlow.Count)
				{
					if (cashFlow[_CashFlow].AccountOut == cashFlow[_CashFlow].AccountIn)
					{
						_CashFlow++;
					} else {
						UltraDataRow _row = _TransactionsUltraDS.Rows.Add();
						_row["Date"] = cashFlow[_CashFlow].Date;
						_row["Description"] = cashFlow[_CashFlow].Description;
						_row["Amount"] = cashFlow[_CashFlow].Amount;
						if (m_Account.Debit && cashFlow[_CashFlow].AccountOut == m_Account.Id)
						{
							_row["Amount"] = -(decimal)_row["Amount"];
						}
						if (!m_Account.Debit && cashFlow[_CashFlow].AccountIn == m_Account.Id)
						{
							_row["Amount"] = -(decimal)_row["Amount"];
						}
						_row.Tag = cashFlow[_CashFlow];
						_CashFlow++;
					}
				}
				else if (transactions[_Transactions].Date <= cashFlow[_CashFlow].Date)
				{
				
					UltraDataRow _row = _TransactionsUltraDS.Rows.Add();
					_row["Date"] = transactions[_Transactions].Date;
					_row["Description"] = transactions[_Transactions].Description;
					_row["Amount"] = transactions[_Transactions].Amount;
					_row.Tag = transactions[_Transactions];
					_Transactions++;
				}
				else if (cashFlow[_CashFlow].AccountOut == cashFlow[_CashFlow].AccountIn)
				{
					_CashFlow++;
				} else {
					UltraDataRow _row = _TransactionsUltraDS.Rows.Add();
					_row["Date"] = cashFlow[_CashFlow].Date;
					_row["Description"] = cashFlow[_CashFlow].Description;
					_row["Amount"] = cashFlow[_CashFlow].Amount;
					if (m_Account.Debit && cashFlow[_CashFlow].AccountOut == m_Account.Id)
					{
						_row["Amount"] = -(decimal)_row["Amount"];
					}
					if (!m_Account.Debit && cashFlow[_CashFlow].AccountIn == m_Account.Id)
					{
						_row["Amount"] = -(decimal)_row["Amount"];
					}
					_row.Tag = cashFlow[_CashFlow];
					_CashFlow++;
				}
			}

			return _TransactionsUltraDS;
		}

		#endregion

		/// <summary>
		/// Rebuilds the combo from the plan's account list while keeping the selection, matched by
		/// Id because the rebuilt list may hold different Account instances. Index 0 is always the
		/// placeholder, whose value is a bare object.
		/// </summary>
		private void BindAccounts()
		{
			ComboBoxTool _AccountCombo = (ComboBoxTool)m_TransactionToolbars.Tools["Account Filter"];
			Account _CurrentAccount = null;
			// A type test rather than a null check is needed, because the placeholder's value is a
			// non-null bare object.
			if (_AccountCombo.Value != null && _AccountCombo.Value.GetType() != typeof(object))
			{
				_CurrentAccount = (Account)_AccountCombo.Value;
			}
			else
			{
				_CurrentAccount = null;
			}
			_AccountCombo.ValueList.ValueListItems.Clear();
			_AccountCombo.ValueList.ValueListItems.Add(new object(), "(Select an account)");
			foreach (Account _Account in StashApplication.GetStashApplication().Plan.Data.AccountList)
			{
				_AccountCombo.ValueList.ValueListItems.Add(_Account, _Account.Name);
			}
			if (_CurrentAccount != null)
			{
				foreach (Infragistics.Win.ValueListItem _Item in _AccountCombo.ValueList.ValueListItems)
				{
					if (_Item.DataValue.GetType() != typeof(object))
					{
						Account _Account = (Account)_Item.DataValue;
						// There is no break, so if two accounts share an Id, the later one ends up
						// selected.
						if (_Account.Id == _CurrentAccount.Id)
						{
							_AccountCombo.Value = _Account;
						}
					}
				}
			}
			else
			{
				// Nothing was selected before, so the placeholder is selected again.
				_AccountCombo.SelectedIndex = 0;
			}
		}

		#endregion

		
		#region "Event Handlers"

		private void m_TransactionToolbars_ToolClick(System.Object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// Clicks on tools without a matching key, such as the combo or labels, fall through
			// and do nothing.
			switch (e.Tool.Key)
			{
				case BACK_TO_ACCOUNTS:
                    BackToAccounts();
					break;
				case ADD_TRANSACTION:
					AddTransaction();
					break;
				case EDIT_TRANSACTION:
					EditTransaction();
					break;
				case DELETE_TRANSACTION:
					DeleteTransaction();
					break;
                case PRINT:
                    Print();
                    break;
			}
		}

        private void Print()
        {
            if (m_Account == null)
            {
                return;
            }

            TorsaTo.Stash.UserInterface.Common.GridPrintDocument printer = new TorsaTo.Stash.UserInterface.Common.GridPrintDocument();

            // The title uses the account name, and the subtitle shows the active filter range as
            // short dates.
            printer.Title = m_Account.Name + " Transactions";
            printer.SubTitle = this.FilterStart.ToShortDateString() + " - " + this.FilterEnd.ToShortDateString();
            printer.Grid = m_Transactions;
            
            printer.DocumentName = printer.Title;

            PrintDialog dlg = new PrintDialog();
            dlg.Document = printer;
            // Prints only when the user confirms; both the dialog and the document are disposed
            // either way.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                printer.Print();
            }
            dlg.Dispose();
            printer.Dispose();
        }

		private void AddTransaction()
		{
			ComboBoxTool _AccountCombo = (ComboBoxTool)m_TransactionToolbars.Tools["Account Filter"];
            // Add is enabled only while m_Account is set, which happens only when a real account
            // (not the placeholder) is chosen in the combo.
            Account _Account = (Account)_AccountCombo.Value;
			AccountTransaction _Transaction = AccountTransaction.NewAccountTransaction(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename);
			_Transaction.Account = _Account.Id;
			// The new transaction carries only its account Id here; the Accounts control takes
			// over from this point.
			m_AccountsControl.AddTransaction(_Transaction);
		}

		private void DeleteTransaction()
		{
			if (MessageBox.Show(this, "Are you sure you want to delete this transaction?  Once it's deleted you can't get it back.", "Confirm Delete Transaction", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				UltraDataSource _TransDataSource = (UltraDataSource) m_Transactions.DataSource;
				// ActiveRow.ListIndex indexes the UltraDataSource rows, which gives back the
				// tagged source object no matter how the grid is sorted.
				object _Obj = _TransDataSource.Rows[m_Transactions.ActiveRow.ListIndex].Tag;
				// Exact type match: any tag that is not exactly AccountTransaction is treated as a
				// CashFlow.
				if (_Obj.GetType() == typeof(AccountTransaction))
				{
					AccountTransaction _Transaction = (AccountTransaction)_Obj;
					_Transaction.Delete();
					_Transaction.Save();
					// Raising the data event makes the subscribers reload, including this control
					// through Data_AccountTransactionUpdated.
					StashApplication.GetStashApplication().Plan.Data.OnAccountTransactionUpdated();
				}
				else
				{
					CashFlow _Flow = (CashFlow)_Obj;
					_Flow.Delete();
					_Flow.Save();
					// Raising the data event makes the subscribers reload, including this control
					// through Data_CashFlowUpdated.
					StashApplication.GetStashApplication().Plan.Data.OnCashFlowUpdated();
				}
			}
		}

		private void BackToAccounts()
		{
			m_AccountsControl.DisplayAccounts();
		}

		private void EditTransaction()
		{
			UltraDataSource _TransDataSource = (UltraDataSource) m_Transactions.DataSource;
			if (_TransDataSource.Rows[m_Transactions.ActiveRow.ListIndex].Tag.GetType() == typeof(CashFlow))
			{
				CashFlow _Flow = (CashFlow)_TransDataSource.Rows[m_Transactions.ActiveRow.ListIndex].Tag;
				// Cash-flow rows are not handed to the Accounts control; the flag makes
				// OnCashFlowUpdated bring this control to the front, and the event then triggers
				// reloads.
				_DisplayOnCashFlowUpdate = true;
				StashApplication.GetStashApplication().Plan.Data.OnCashFlowUpdated();
			} else {
				AccountTransaction _Transaction = (AccountTransaction) _TransDataSource.Rows[m_Transactions.ActiveRow.ListIndex].Tag;
				m_AccountsControl.EditTransaction(_Transaction);
			}
		}

		/// <summary>
		/// Add needs a selected account; Edit and Delete also need an active grid row.
		/// </summary>
		private void EnableDisableTools()
		{
			if (m_Account == null)
			{
				m_TransactionToolbars.Tools["Add Transaction"].SharedProps.Enabled = false;
				m_TransactionToolbars.Tools["Edit Transaction"].SharedProps.Enabled = false;
				m_TransactionToolbars.Tools["Delete Transaction"].SharedProps.Enabled = false;
			}
			else
			{
				m_TransactionToolbars.Tools["Add Transaction"].SharedProps.Enabled = true;
				if (m_Transactions.ActiveRow == null)
				{
					m_TransactionToolbars.Tools["Edit Transaction"].SharedProps.Enabled = false;
					m_TransactionToolbars.Tools["Delete Transaction"].SharedProps.Enabled = false;
				}
				else
				{
					m_TransactionToolbars.Tools["Edit Transaction"].SharedProps.Enabled = true;
					m_TransactionToolbars.Tools["Delete Transaction"].SharedProps.Enabled = true;
				}
			}
		}

		private void AccountCombo_ToolValueChanged(System.Object sender, Infragistics.Win.UltraWinToolbars.ToolEventArgs e)
		{
			ComboBoxTool _AccountCombo = (ComboBoxTool)m_TransactionToolbars.Tools["Account Filter"];
			// Index 0 is the placeholder and every other item holds an Account, so the setter
			// receives either null or a real account.
			if (_AccountCombo.SelectedIndex == 0)
			{
				this.Account = null;
			}
			else
			{
				this.Account = (Account)_AccountCombo.Value;
			}
		}

		/// <summary>
		/// Account additions, saves and deletions all only rebuild the combo, which keeps the
		/// current selection by Id.
		/// </summary>
		public void OnAccountAdded(EventArgs e)
		{
			BindAccounts();
		}

		public void OnAccountSaved(EventArgs e)
		{
			BindAccounts();
		}

		public void OnAccountDeleted(EventArgs e)
		{
			BindAccounts();
		}

		public void OnCancelled(EventArgs e)
		{
			
		}

		private void m_Transactions_AfterRowActivate(object sender, System.EventArgs e)
		{
			EnableDisableTools();
		}

		private void m_Transactions_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
			// If the secondary mouse button was pressed,
			// select the row that the mouse was pressed upon and show
			// the context menu.
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// Hit-tests the mouse point; GetContext yields the row under it, or null over
				// headers or empty space.
				Infragistics.Win.UIElement _UiElement = this.m_Transactions.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));
				
				// Get a context from the item, that is a row we are interested in.
				Infragistics.Win.UltraWinGrid.UltraGridRow _Row = (Infragistics.Win.UltraWinGrid.UltraGridRow) _UiElement.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow));
				if (_Row != null)
				{
					// Activating the row before the context menu opens makes Edit and Delete
					// target the right-clicked row.
					this.m_Transactions.ActiveRow = _Row;
					_Row.Selected = true;
				}
			}
		}
		
		public void OnAccountListUpdated()
		{
			BindAccounts();
			DisplayTransactions();
		}

		/// <summary>
		/// Reloads at once if visible; otherwise _RequiresRefresh defers the reload to
		/// OnVisibleChanged.
		/// </summary>
		public void OnAccountTransactionUpdated()
		{
			_RequiresRefresh = true;
			if (this.Visible == true)
			{
				DisplayTransactions();
				_RequiresRefresh = false;
			}
		}

		public void OnCashFlowUpdated()
		{
			_RequiresRefresh = true;
			// The flag works only once: it is cleared below whether or not it was set.
			if (_DisplayOnCashFlowUpdate)
			{
				m_AccountsControl.BringToFront();
				this.BringToFront();
			}
			_DisplayOnCashFlowUpdate = false;
			if (this.Visible == true)
			{
				DisplayTransactions();
				_RequiresRefresh = false;
			}
		}
		
		protected override void OnVisibleChanged(System.EventArgs e)
		{
			base.OnVisibleChanged(e);
			// Picks up updates that arrived while hidden, and performs the first load when shown.
			if (this.Visible == true && _RequiresRefresh == true)
			{
				DisplayTransactions();
				_RequiresRefresh = false;
			}
		}

		#endregion

		public DateFilterType DateFilter
		{
			get
			{
				if (_monthOption.Checked)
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
			get
			{
				return _monthChoiceMonth;
			}
		}
		
		public int FilterYear
		{
			get
			{
				return _monthChoiceYear;
			}
		}
		
		public DateTime FilterStart
		{
			get
			{
				// Month mode starts on the 1st of the chosen month; Custom mode takes the From
				// editor's date without its time part.
				if (DateFilter == DateFilterType.Month)
				{
					return new DateTime(FilterYear, FilterMonth, 1);
				}
				else
				{
					return _dateFrom.DateTime.Date;
				}
			}
		}
		
		public DateTime FilterEnd
		{
			get
			{
				if (DateFilter == DateFilterType.Month)
				{
					// Last day of the chosen month: February 2024 gives DaysInMonth 29, so
					// 2024-02-29.
					return new DateTime(FilterYear, FilterMonth, DateTime.DaysInMonth(FilterYear, FilterMonth));
				}
				else
				{
					return _dateTo.DateTime.Date;
				}
			}
		}
		
		private void _toolbars_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			
		}
		
		/// <summary>
		/// Every filter control calls this, so all filter changes end in the same reload.
		/// </summary>
		private void FireFilterChanged()
		{			
			DisplayTransactions();
		}
		
		private void MonthChoiceButton_SpinButtonClick(System.Object sender, Infragistics.Win.UltraWinEditors.SpinButtonClickEventArgs e)
		{
			// Working from the first of the month lets AddMonths handle year rollover: December
			// 2023 with NextItem becomes January 2024, and January 2024 otherwise becomes December
			// 2023.
			DateTime _TempDate = new DateTime(_monthChoiceYear, _monthChoiceMonth, 1);

			if (e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.NextItem)
			{
				_TempDate = _TempDate.AddMonths(1);
			}
			else
			{
				_TempDate = _TempDate.AddMonths(-1);
			}
			
			_monthChoiceMonth = _TempDate.Month;
			_monthChoiceYear = _TempDate.Year;
			
			DisplayMonthChoiceText();
            FireFilterChanged();
		}
		
		private void DisplayMonthChoiceText()
		{
			// Uses the UI culture's month name, giving text such as "March, 2024" in English.
			string _MonthString = System.Threading.Thread.CurrentThread.CurrentUICulture.DateTimeFormat.GetMonthName(_monthChoiceMonth);
			_monthChoice.Text = _MonthString + ", " + _monthChoiceYear.ToString();			
		}

		private void _monthOption_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each radio button sits in its own toolbar container tool, so exclusivity is kept by
			// hand. Setting the other button raises its handler, which finds the states already
			// consistent, so no further change follows.
			if (_monthOption.Checked == true)
			{
				_dateOption.Checked = false;
			}
			else
			{
				_dateOption.Checked = true;
			}
			FireFilterChanged();
		}

		private void _dateOption_CheckedChanged(object sender, System.EventArgs e)
		{
			if (_dateOption.Checked == true)
			{
				_monthOption.Checked = false;
			}
			else
			{
				_monthOption.Checked = true;
			}
			FireFilterChanged();
		}
				
		private void _dateFrom_AfterCloseUp(object sender, System.EventArgs e)
		{
            // Reloads only when the editor holds a valid date, both after the dropdown closes and
            // after typing ends.
            if (_dateFrom.IsDateValid)
            {
                FireFilterChanged();
            }
		}

        private void _dateTo_AfterCloseUp(object sender, System.EventArgs e)
        {
            if (_dateTo.IsDateValid)
            {
                FireFilterChanged();
            }
        }

        private void _dateFrom_AfterExitEditMode(object sender, System.EventArgs e)
        {
            if (_dateFrom.IsDateValid)
            {
                FireFilterChanged();
            }
        }

        private void _dateTo_AfterExitEditMode(object sender, System.EventArgs e)
        {
            if (_dateTo.IsDateValid)
            {
                FireFilterChanged();
            }
        }

		/// <summary>
		/// Unlike the public On... methods, these data-event handlers reload at once even while the
		/// control is hidden.
		/// </summary>
		private void Data_AccountListUpdated(object sender, System.EventArgs e)
		{
			BindAccounts();
			DisplayTransactions();
		}

		private void Data_CashFlowUpdated(object sender, System.EventArgs e)
		{
			DisplayTransactions();
		}
		
		private void Data_AccountTransactionUpdated(object sender, System.EventArgs e)
		{
			DisplayTransactions();
		}

	}
}
