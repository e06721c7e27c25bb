/*
 * Shows every account in the current plan in a read-only grid, with a toolbar and a right-click
 * menu to add, edit or delete an account, view its transactions, add a transaction and print.
 * DisplayAccounts rebuilds the grid's data source from the plan's account list and stores each
 * Account in its row's Tag, and later actions read the account back from the active row.
 * Activating a row updates which buttons are enabled and the SelectedAccount property, and raises
 * SelectedAccountChanged when the account differs. Editing work goes to the Accounts control held
 * in AccountsControl, and plan data events trigger a full refresh.
 */
#region "Using"

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;

using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.Common;
using TorsaTo.Stash.UserInterface.Interfaces;

#endregion

namespace TorsaTo.Stash.UserInterface.Accounts
{
    internal class AccountViewer : UserControl
    {
        #region "Fields"

        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager m_AccountsToolbars;
        private Panel AccountViewer_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AccountViewer_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AccountViewer_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AccountViewer_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AccountViewer_Toolbars_Dock_Area_Bottom;
        private IContainer components;
        private UltraGrid m_Accounts;
        private UltraDataSource m_AccountsData;
        /// <summary>
        /// Backing delegate for SelectedAccountChanged, built up by the event's explicit add and
        /// remove accessors.
        /// </summary>
        protected EventHandler m_SelectedAccountChanged;

        /// <summary>
        /// Account of the active row, or null when no row is active; it is compared by reference to
        /// decide whether to raise SelectedAccountChanged.
        /// </summary>
        private Account m_SelectedAccount;
        /// <summary>
        /// Receives the add, edit and transaction requests, so it must be set before any of those
        /// buttons is used.
        /// </summary>
        private Accounts m_AccountsControl;

        #endregion

        #region "Display"

        /// <summary>
        /// Rebuilds every row from scratch, so any change in the plan is shown by calling this
        /// again.
        /// </summary>
        public void DisplayAccounts()
        {
            UltraDataRow dataRow;

            m_AccountsData.Rows.Clear();
            foreach (Account account in StashApplication.GetStashApplication().Plan.Data.AccountList)
            {
                dataRow = m_AccountsData.Rows.Add();
                dataRow["Name"] = account.Name;
                if (account.Debit)
                {
                    dataRow["DrCr"] = "Dr";
                }
                else
                {
                    dataRow["DrCr"] = "Cr";
                }

                // Credit balances are sign-flipped so both kinds show as positive amounts; for
                // example, a credit account with Balance -250 shows "Cr" and 250.
                if (account.Debit)
                {
                    dataRow["Value"] = account.Balance;
                }
                else
                {
                    dataRow["Value"] = -1 * account.Balance;
                }

                // The Tag lets the toolbar actions and row activation get the Account object back
                // without searching the list.
                dataRow.Tag = account;
            }

            // Selecting and activating the first row raises AfterRowActivate, which sets the
            // buttons and SelectedAccount; with no rows, the buttons are updated directly instead.
            if (m_Accounts.Rows.Count > 0)
            {
                m_Accounts.Rows[0].Selected = true;
                m_Accounts.ActiveRow = m_Accounts.Rows[0];
            }
            else
            {
                m_Accounts.ActiveRow = null;
				EnableDisableToolbarButtons();
            }
        }

        #endregion

        #region "Events"

        /// <summary>
        /// Subscribers are told only when the active account actually changes, not on every row
        /// activation.
        /// </summary>
        public event EventHandler SelectedAccountChanged
        {
            add { m_SelectedAccountChanged = (EventHandler)System.Delegate.Combine(m_SelectedAccountChanged, value); }
            remove { m_SelectedAccountChanged = (EventHandler)System.Delegate.Remove(m_SelectedAccountChanged, value); }
        }

        #endregion

        #region "Overrides"

        /// <summary>
        /// Fills the grid once the control is loaded, then sets the button state to match the
        /// active row.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DisplayAccounts();

			EnableDisableToolbarButtons();

			if (m_Accounts.Rows.Count > 0)
			{
				m_Accounts.ActiveRow = m_Accounts.Rows[0];
			}
        }

        #endregion

        #region "Properties"

        public Account SelectedAccount
        {
            get { return m_SelectedAccount; }
        }

        /// <summary>
        /// Subscribes to three plan data events, each of which rebuilds the grid.
        /// </summary>
        public AccountViewer()
            : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            m_SelectedAccount = null;
            m_AccountsControl = null;

            StashApplication.GetStashApplication().Plan.Data.AccountListUpdated += new EventHandler(Data_AccountListUpdated);
            StashApplication.GetStashApplication().Plan.Data.AccountTransactionUpdated += new EventHandler(Data_AccountTransactionUpdated);
            StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated += new EventHandler(Data_CashFlowUpdated);
        }

        public Accounts AccountsControl
        {
            get { return m_AccountsControl; }
            set { m_AccountsControl = value; }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Removes the same three handlers; otherwise the plan data would keep this control
            // alive and keep refreshing it after disposal.
            if (disposing)
            {
                StashApplication.GetStashApplication().Plan.Data.AccountListUpdated -= new EventHandler(Data_AccountListUpdated);
                StashApplication.GetStashApplication().Plan.Data.AccountTransactionUpdated -= new EventHandler(Data_AccountTransactionUpdated);
                StashApplication.GetStashApplication().Plan.Data.CashFlowUpdated -= new EventHandler(Data_CashFlowUpdated);
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each tool is defined once in the manager's Tools collection with its caption and
        /// starting enabled state. The toolbar and context menu hold instances with the same keys,
        /// so SharedProps changes apply to every instance. The data source columns Name, DrCr and
        /// Value (decimal) match the keys DisplayAccounts writes.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar _Toolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("AccountsToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool _ViewAccountTransactionsTool_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Transactions");
            Infragistics.Win.UltraWinToolbars.ButtonTool _AddAccountTool_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddAccount");
            Infragistics.Win.UltraWinToolbars.ButtonTool _EditAccountTool_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditAccount");
            Infragistics.Win.UltraWinToolbars.ButtonTool _DeleteAccountTool_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteAccount");
            Infragistics.Win.UltraWinToolbars.ButtonTool _AddAccountTransactionTool_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Transaction");
            Infragistics.Win.UltraWinToolbars.ButtonTool _PrintTool_ = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool _AddAccountTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddAccount");
            Infragistics.Win.UltraWinToolbars.ButtonTool _EditAccountTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditAccount");
            Infragistics.Win.UltraWinToolbars.ButtonTool _DeleteAccountTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteAccount");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool _AccountsContextMenu_ = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("AccountsContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool _AddAccountTool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("AddAccount");
            Infragistics.Win.UltraWinToolbars.ButtonTool _EditAccountTool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("EditAccount");
            Infragistics.Win.UltraWinToolbars.ButtonTool _DeleteAccountTool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("DeleteAccount");
            Infragistics.Win.UltraWinToolbars.ButtonTool _ViewAccountTransactionsTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Transactions");
            Infragistics.Win.UltraWinToolbars.ButtonTool _AddAccountTransactionTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Transaction");
            Infragistics.Win.UltraWinToolbars.ButtonTool _ViewAccountTransactionsTool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View Transactions");
            Infragistics.Win.UltraWinToolbars.ButtonTool _AddAccountTransactionTool_1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Transaction");
            Infragistics.Win.UltraWinToolbars.ButtonTool _PrintTool = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance _AccountsAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand _Band0 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Account", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn _Name = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", -1, null, 225849074, 0, 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn _DrCr = new Infragistics.Win.UltraWinGrid.UltraGridColumn("DrCr", -1, null, 225849074, 2, 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn _Value = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Value", -1, null, 225849074, 1, 0, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Ascending, false);
            Infragistics.Win.Appearance _AccountsAppearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridGroup _NewGroup0_ = new Infragistics.Win.UltraWinGrid.UltraGridGroup("NewGroup0", 225849074);
            Infragistics.Win.Appearance _AccountsAppearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _AccountsAppearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _AccountsAppearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance _AccountsAppearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDataSource.UltraDataColumn _AccountsDataColumn0 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Name");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn _AccountsDataColumn1 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("DrCr");
            Infragistics.Win.UltraWinDataSource.UltraDataColumn _AccountsDataColumn2 = new Infragistics.Win.UltraWinDataSource.UltraDataColumn("Value");
			this.m_AccountsToolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.m_Accounts = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.m_AccountsData = new Infragistics.Win.UltraWinDataSource.UltraDataSource();
			this.AccountViewer_Fill_Panel = new System.Windows.Forms.Panel();
			this._AccountViewer_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._AccountViewer_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._AccountViewer_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._AccountViewer_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			((System.ComponentModel.ISupportInitialize)(this.m_AccountsToolbars)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_Accounts)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_AccountsData)).BeginInit();
			this.AccountViewer_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_AccountsToolbars
			// 
			this.m_AccountsToolbars.DesignerFlags = 1;
			this.m_AccountsToolbars.DockWithinContainer = this;
			this.m_AccountsToolbars.LockToolbars = true;
			this.m_AccountsToolbars.ShowFullMenusDelay = 500;
			_Toolbar3.DockedColumn = 0;
			_Toolbar3.DockedRow = 0;
			_Toolbar3.IsMainMenuBar = true;
			_Toolbar3.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			_Toolbar3.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			_Toolbar3.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			_Toolbar3.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			_Toolbar3.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
			_Toolbar3.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			_Toolbar3.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			_Toolbar3.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			_Toolbar3.Text = "AccountsToolbar";
			_Toolbar3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _ViewAccountTransactionsTool_,
            _AddAccountTool_,
            _EditAccountTool_,
            _DeleteAccountTool_,
            _AddAccountTransactionTool_,
            _PrintTool_});
			this.m_AccountsToolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            _Toolbar3});
			this.m_AccountsToolbars.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
			_AddAccountTool.SharedProps.Caption = "Add Account";
			_EditAccountTool.SharedProps.Caption = "Edit Account";
			_EditAccountTool.SharedProps.Enabled = false;
			_DeleteAccountTool.SharedProps.Caption = "Delete Account";
			_DeleteAccountTool.SharedProps.Enabled = false;
			_AccountsContextMenu_.SharedProps.Caption = "AccountsContextMenu";
			_AccountsContextMenu_.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _AddAccountTool_1,
            _EditAccountTool_1,
            _DeleteAccountTool_1,
            _ViewAccountTransactionsTool,
            _AddAccountTransactionTool});
			_ViewAccountTransactionsTool_1.SharedProps.Caption = "View Transactions";
			_ViewAccountTransactionsTool_1.SharedProps.Enabled = false;
			_AddAccountTransactionTool_1.SharedProps.Caption = "Add Transaction";
			_AddAccountTransactionTool_1.SharedProps.Visible = true;
			_PrintTool.SharedProps.Caption = "Print";
			this.m_AccountsToolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            _AddAccountTool,
            _EditAccountTool,
            _DeleteAccountTool,
            _AccountsContextMenu_,
            _ViewAccountTransactionsTool_1,
            _AddAccountTransactionTool_1,
            _PrintTool});
			this.m_AccountsToolbars.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.m_AccountsToolbars_ToolClick);
			this.m_AccountsToolbars.SetContextMenuUltra(this.m_Accounts, "AccountsContextMenu");
			this.m_Accounts.Cursor = System.Windows.Forms.Cursors.Default;
			this.m_Accounts.DataSource = this.m_AccountsData;
			_AccountsAppearance.BackColor = System.Drawing.SystemColors.Window;
			this.m_Accounts.DisplayLayout.Appearance = _AccountsAppearance;
			this.m_Accounts.DisplayLayout.AutoFitColumns = true;
			_Name.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(310, 0);
			_Name.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(0, 21);
			_Name.Width = 150;
			_DrCr.Header.Caption = "";
			_DrCr.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(0, 21);
			_DrCr.Width = 40;
			_AccountsAppearance4.TextHAlign = Infragistics.Win.HAlign.Right;
			_Value.CellAppearance = _AccountsAppearance4;
			_Value.Format = "$###,###.00";
			_Value.RowLayoutColumnInfo.PreferredCellSize = new System.Drawing.Size(74, 0);
			_Value.RowLayoutColumnInfo.PreferredLabelSize = new System.Drawing.Size(0, 21);
			_Value.Width = 134;
			_Band0.Columns.AddRange(new object[] {
            _Name,
            _DrCr,
            _Value});
			_Band0.GroupHeadersVisible = false;
            _NewGroup0_.Key = "NewGroup0";
            _Band0.Groups.AddRange(new Infragistics.Win.UltraWinGrid.UltraGridGroup[] {_NewGroup0_});
			_Band0.LevelCount = 2;
			_Band0.UseRowLayout = true;
			this.m_Accounts.DisplayLayout.BandsSerializer.Add(_Band0);
			this.m_Accounts.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.m_Accounts.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.m_Accounts.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.m_Accounts.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			_AccountsAppearance5.BackColor = System.Drawing.Color.Transparent;
			this.m_Accounts.DisplayLayout.Override.CardAreaAppearance = _AccountsAppearance5;
			this.m_Accounts.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.m_Accounts.DisplayLayout.Override.CellPadding = 3;
			this.m_Accounts.DisplayLayout.Override.ColumnAutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
			_AccountsAppearance6.TextHAlign = Infragistics.Win.HAlign.Left;
			this.m_Accounts.DisplayLayout.Override.HeaderAppearance = _AccountsAppearance6;
			this.m_Accounts.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			_AccountsAppearance7.BorderColor = System.Drawing.Color.LightGray;
			_AccountsAppearance7.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.m_Accounts.DisplayLayout.Override.RowAppearance = _AccountsAppearance7;
			this.m_Accounts.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			_AccountsAppearance8.BackColor = System.Drawing.Color.LightSteelBlue;
			_AccountsAppearance8.BorderColor = System.Drawing.Color.Black;
			_AccountsAppearance8.ForeColor = System.Drawing.Color.Black;
			this.m_Accounts.DisplayLayout.Override.SelectedRowAppearance = _AccountsAppearance8;
			this.m_Accounts.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.m_Accounts.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
			this.m_Accounts.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.m_Accounts.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.None;
			this.m_Accounts.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
			this.m_Accounts.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.m_Accounts.DisplayLayout.TabNavigation = Infragistics.Win.UltraWinGrid.TabNavigation.NextControl;
			this.m_Accounts.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
			this.m_Accounts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_Accounts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_Accounts.Location = new System.Drawing.Point(0, 0);
			this.m_Accounts.Name = "m_Accounts";
			this.m_Accounts.Size = new System.Drawing.Size(464, 157);
			this.m_Accounts.TabIndex = 0;
			this.m_Accounts.AfterRowActivate += new System.EventHandler(this.m_Accounts_AfterRowActivate);
			this.m_Accounts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_Accounts_MouseDown);
			_AccountsDataColumn2.DataType = typeof(decimal);
			this.m_AccountsData.Band.Columns.AddRange(new object[] {
            _AccountsDataColumn0,
            _AccountsDataColumn1,
            _AccountsDataColumn2});
			this.m_AccountsData.Band.Key = "Account";
			// 
			// AccountViewer_Fill_Panel
			// 
			this.AccountViewer_Fill_Panel.Controls.Add(this.m_Accounts);
			this.AccountViewer_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.AccountViewer_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AccountViewer_Fill_Panel.Location = new System.Drawing.Point(0, 67);
			this.AccountViewer_Fill_Panel.Name = "AccountViewer_Fill_Panel";
			this.AccountViewer_Fill_Panel.Size = new System.Drawing.Size(464, 157);
			this.AccountViewer_Fill_Panel.TabIndex = 0;
			// 
			// _AccountViewer_Toolbars_Dock_Area_Left
			// 
			this._AccountViewer_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._AccountViewer_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
			this._AccountViewer_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._AccountViewer_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AccountViewer_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 67);
			this._AccountViewer_Toolbars_Dock_Area_Left.Name = "_AccountViewer_Toolbars_Dock_Area_Left";
			this._AccountViewer_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 157);
			this._AccountViewer_Toolbars_Dock_Area_Left.ToolbarsManager = this.m_AccountsToolbars;
			// 
			// _AccountViewer_Toolbars_Dock_Area_Right
			// 
			this._AccountViewer_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._AccountViewer_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
			this._AccountViewer_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._AccountViewer_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AccountViewer_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(464, 67);
			this._AccountViewer_Toolbars_Dock_Area_Right.Name = "_AccountViewer_Toolbars_Dock_Area_Right";
			this._AccountViewer_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 157);
			this._AccountViewer_Toolbars_Dock_Area_Right.ToolbarsManager = this.m_AccountsToolbars;
			// 
			// _AccountViewer_Toolbars_Dock_Area_Top
			// 
			this._AccountViewer_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._AccountViewer_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
			this._AccountViewer_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._AccountViewer_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AccountViewer_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._AccountViewer_Toolbars_Dock_Area_Top.Name = "_AccountViewer_Toolbars_Dock_Area_Top";
			this._AccountViewer_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(464, 67);
			this._AccountViewer_Toolbars_Dock_Area_Top.ToolbarsManager = this.m_AccountsToolbars;
			// 
			// _AccountViewer_Toolbars_Dock_Area_Bottom
			// 
			this._AccountViewer_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._AccountViewer_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
			this._AccountViewer_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._AccountViewer_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AccountViewer_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 224);
			this._AccountViewer_Toolbars_Dock_Area_Bottom.Name = "_AccountViewer_Toolbars_Dock_Area_Bottom";
			this._AccountViewer_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(464, 0);
			this._AccountViewer_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.m_AccountsToolbars;
			// 
			// AccountViewer
			// 
            this.Controls.Add(this.AccountViewer_Fill_Panel);
            this.Controls.Add(this._AccountViewer_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._AccountViewer_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._AccountViewer_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._AccountViewer_Toolbars_Dock_Area_Bottom);
			this.Name = "AccountViewer";
			this.Size = new System.Drawing.Size(464, 224);
			((System.ComponentModel.ISupportInitialize)(this.m_AccountsToolbars)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_Accounts)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_AccountsData)).EndInit();
			this.AccountViewer_Fill_Panel.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        /// <summary>
        /// Dispatches on the tool key, which must match the keys given in InitializeComponent
        /// exactly, including spaces.
        /// </summary>
        private void m_AccountsToolbars_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
			if (e.Tool.Key == "AddAccount")
			{
				AddAccount();
			}
			else if (e.Tool.Key == "EditAccount")
			{
				EditAccount();
			}
			else if (e.Tool.Key == "DeleteAccount")
			{
				DeleteAccount();
			}
			else if (e.Tool.Key == "View Transactions")
			{
				ViewTransactions();
			}
			else if (e.Tool.Key == "Add Transaction")
			{
				AddTransaction();
			}
			else if (e.Tool.Key == "Print")
			{
				Print();
			}
        }

		/// <summary>
		/// Prints the grid as currently shown. Nothing is printed if the print dialog is cancelled.
		/// </summary>
		private void Print()
		{
			GridPrintDocument document = new GridPrintDocument();
			document.Title = "My Stash";
			document.SubTitle = "Account List at " + System.DateTime.Now.ToShortDateString();
			document.Grid = m_Accounts;
			document.DocumentName = document.Title;
			System.Windows.Forms.PrintDialog dialog = new System.Windows.Forms.PrintDialog();
			dialog.Document = document;
			if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				document.Print();
			}
		}

		/// <summary>
		/// Creates a new account through the list's factory and hands it to the Accounts control.
		/// The grid is not changed here.
		/// </summary>
		private void AddAccount()
		{
			m_AccountsControl.AddAccount(StashApplication.GetStashApplication().Plan.Data.AccountList.NewAccount());
		}

		/// <summary>
		/// Needs an active row; the Edit Account button is only enabled when one exists.
		/// </summary>
		private void EditAccount()
		{
			var CurrentRow = m_Accounts.ActiveRow;
			var dataRow = CurrentRow.ListObject as UltraDataRow;
			var account = (Account)dataRow.Tag;
			m_AccountsControl.EditAccount(account);
		}

		private void DeleteAccount()
		{
			// ListIndex is the row's position in the data source, so it indexes
			// m_AccountsData.Rows correctly even after the grid is sorted.
			var account = (Account)m_AccountsData.Rows[m_Accounts.ActiveRow.ListIndex].Tag;
			if (account.CanBeDeleted(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename))
			{
				var result = MessageBox.Show(this, "Are you sure you really want to delete this account?  Once deleted it can't be restored.", "Confirm that you want to delete this account...", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == System.Windows.Forms.DialogResult.Yes)
				{
					// The account is removed and saved first, then the grid is rebuilt, and only
					// then is the list update raised, so listeners see the saved state.
					var data = StashApplication.GetStashApplication().Plan.Data;
					data.AccountList.Remove(account);
					data.AccountList.Save();
					DisplayAccounts();
					data.OnAccountListUpdated();
				}
			}
			else
			{
				MessageBox.Show("The account could not be deleted because it is being used.\nYou should check schedules, cash flow and account transactions and first make sure that none are using this account.", "Unable to delete account...", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			}
		}

		private void ViewTransactions()
		{
			var account = (Account)m_AccountsData.Rows[m_Accounts.ActiveRow.ListIndex].Tag;
			m_AccountsControl.ViewTransactions(account);
		}

		private void AddTransaction()
		{
			var account = (Account)m_AccountsData.Rows[m_Accounts.ActiveRow.ListIndex].Tag;
			// The new transaction is linked to the active account by its Id before it is passed on
			// for editing.
			var transaction = AccountTransaction.NewAccountTransaction(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename);
			transaction.Account = account.Id;
			m_AccountsControl.AddTransaction(transaction);
		}

		/// <summary>
		/// This handler and the next two each rebuild the grid after an account change.
		/// </summary>
		private void AccountEditor_AccountAdded(object sender, EventArgs e)
		{
			DisplayAccounts();
		}

		private void AccountEditor_AccountSaved(object sender, EventArgs e)
		{
			DisplayAccounts();
		}

		private void AccountEditor_AccountDeleted(object sender, EventArgs e)
		{
			DisplayAccounts();
		}

		private void m_Accounts_AfterRowActivate(object sender, EventArgs e)
		{
			// The buttons are updated first so they match the new row even when SelectedAccount
			// does not change.
			EnableDisableToolbarButtons();

			if (m_Accounts.ActiveRow == null)
			{
                if (m_SelectedAccount != null)
				{
                    m_SelectedAccount = null;
					if (m_SelectedAccountChanged != null)
					{
						m_SelectedAccountChanged(this, EventArgs.Empty);
					}
				}
			}
			else
			{
				UltraDataRow dataRow = m_Accounts.ActiveRow.ListObject as UltraDataRow;
				Account account = (Account)dataRow.Tag;
                // Reference comparison means re-activating the same account, for example after a
                // refresh finds the same object, raises nothing.
                if (account != m_SelectedAccount)
				{
					m_SelectedAccount = account;
					if (m_SelectedAccountChanged != null)
					{
						m_SelectedAccountChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Only the four tools that need an account are toggled; Add Account and Print stay
		/// enabled.
		/// </summary>
		private void EnableDisableToolbarButtons()
		{
			if (m_Accounts.ActiveRow == null)
			{
				m_AccountsToolbars.Tools["EditAccount"].SharedProps.Enabled = false;
				m_AccountsToolbars.Tools["DeleteAccount"].SharedProps.Enabled = false;
				m_AccountsToolbars.Tools["View Transactions"].SharedProps.Enabled = false;
				m_AccountsToolbars.Tools["Add Transaction"].SharedProps.Enabled = false;
			}
			else
			{
				m_AccountsToolbars.Tools["EditAccount"].SharedProps.Enabled = true;
				m_AccountsToolbars.Tools["DeleteAccount"].SharedProps.Enabled = true;
				m_AccountsToolbars.Tools["View Transactions"].SharedProps.Enabled = true;
				m_AccountsToolbars.Tools["Add Transaction"].SharedProps.Enabled = true;
			}
		}

		/// <summary>
		/// A right-click activates the row under the pointer before the context menu opens, so menu
		/// actions apply to that row. Clicks on headers or empty space find no row and leave the
		/// active row as it is.
		/// </summary>
		private void m_Accounts_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				var aElement = m_Accounts.DisplayLayout.UIElement;
				var UIElementFromPoint = aElement.ElementFromPoint(new System.Drawing.Point(e.X, e.Y));
				var aUIRow = (UltraGridRow)UIElementFromPoint.GetContext(typeof(Infragistics.Win.UltraWinGrid.UltraGridRow));
				if (aUIRow != null)
				{
					m_Accounts.ActiveRow = aUIRow;
					aUIRow.Selected = true;
				}
			}
		}

		/// <summary>
		/// These public notifications each rebuild the whole grid, whatever kind of change they
		/// report.
		/// </summary>
		public void OnAccountTransactionAdded(EventArgs e)
		{
			DisplayAccounts();
		}

		public void OnAccountTransactionSaved(EventArgs e)
		{
			DisplayAccounts();
		}

		public void OnAccountTransactionDeleted(EventArgs e)
		{
			DisplayAccounts();
		}

		public void OnAccountAdded(EventArgs e)
		{
			DisplayAccounts();
		}

		public void OnAccountSaved(EventArgs e)
		{
			DisplayAccounts();
		}

		public void OnAccountDeleted(EventArgs e)
		{
			DisplayAccounts();
		}

		/// <summary>
		/// Cancelling changes no data, so nothing is refreshed.
		/// </summary>
		public void OnCancelled(EventArgs e)
		{
		}

		public void OnAccountListUpdated()
		{
			DisplayAccounts();
		}

		public void OnAccountTransactionUpdated()
		{
			DisplayAccounts();
		}

		public void OnCashFlowUpdated()
		{
			DisplayAccounts();
		}

		/// <summary>
		/// The handlers for the plan's update events, attached in the constructor, also rebuild the
		/// whole grid.
		/// </summary>
		private void Data_AccountListUpdated(object sender, EventArgs e)
		{
			DisplayAccounts();
		}

		private void Data_AccountTransactionUpdated(object sender, EventArgs e)
		{
			DisplayAccounts();
		}

		private void Data_CashFlowUpdated(object sender, EventArgs e)
		{
			DisplayAccounts();
		}
    }
}
