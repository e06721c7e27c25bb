/*
 * A user control for editing one cash-flow record: a budget item, a date, an amount, a description
 * and optional outgoing and incoming accounts. Assigning Transaction clears old errors, keeps a
 * clone of the record and copies its fields into the editors. Add/Save runs the validators, copies
 * the editors back into the record, saves it and resets to a fresh record. Delete asks for
 * confirmation, deletes and saves. The item and account drop-downs are rebuilt from the
 * application's plan data whenever it raises its budget or account-list events, and they keep the
 * current selection where it can be matched again.
 */
namespace TorsaTo.Stash.UserInterface.CashFlow
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using Infragistics.Win.UltraWinToolbars;
    using Infragistics.Win;
    using TorsaTo.Stash.Library;

	public class CashFlowEditor : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// The mode sets the first button's caption (Add or Save) and whether Delete is enabled. In
        /// Add mode, choosing an item also overwrites the description with the item's name.
        /// </summary>
        public enum CashFlowEditorMode
        {
            Add, Edit
        }

		private System.Windows.Forms.Label              label2;
		private System.Windows.Forms.Label              label4;
		private System.Windows.Forms.Label              label5;
		private System.ComponentModel.IContainer        components;
        private TorsaTo.Conjecture.Validation.ErrorManager m_ErrorManager;
        /// <summary>
        /// Runs the item, date, amount and description validators together, and reports failures
        /// through m_ErrorManager; AddTransaction saves nothing unless IsValid is true.
        /// </summary>
        private TorsaTo.Conjecture.Validation.ValidationManager m_ValidationManager;
        private TorsaTo.Conjecture.Validation.CustomValidator m_ItemValidator;
        private CashFlowEditorMode m_Mode;
		/// <summary>
		/// The record bound to the editors. When it is null, every editor and button is disabled
		/// and both account lists are emptied.
		/// </summary>
		private Library.CashFlow                        m_Transaction;
		private System.Windows.Forms.Label              label6;
		private TorsaTo.Conjecture.Validation.RequiredFieldValidator    m_DescriptionRequired;
		protected System.EventHandler                   m_TransactionDeleted;
        private UltraToolbarsManager m_AccountsToolbars;
        private System.Windows.Forms.Panel BudgetTransactionEditor_Fill_Panel;
        private object m_Initiator;
        /// <summary>
        /// A clone taken each time Transaction is assigned, holding the record's values from before
        /// any edits; null when no record is bound, and cleared by Cancel.
        /// </summary>
        private Library.CashFlow m_OldTransaction;
        private System.Drawing.Image m_Image;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor m_Item;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor m_Date;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor m_Amount;
        private TorsaTo.Conjecture.Validation.CustomValidator m_DateValue;
        private TorsaTo.Conjecture.Validation.CustomValidator m_AmountValue;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor m_Description;
        private Infragistics.Win.Misc.UltraButton m_Add;
        private Infragistics.Win.Misc.UltraButton m_Delete;
        private Infragistics.Win.Misc.UltraButton m_Cancel;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _AccountOut;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor _AccountIn;

		/// <summary>
		/// BindItems must run before BindTransactionToForm, because the null branch there sets
		/// m_Item to index 0, which only exists once the "(Select an item)" entry has been added.
		/// The plan-data subscriptions made here are removed again in Dispose.
		/// </summary>
		public CashFlowEditor()
		{
			InitializeComponent();
            
            m_Initiator = null;
            m_OldTransaction = null;
            m_Mode = CashFlowEditorMode.Add;            
            BindItems();
            m_Transaction = null;
            BindTransactionToForm();
            StashApplication.GetStashApplication().Plan.Data.AccountListUpdated += new EventHandler(Data_AccountListUpdated);
            StashApplication.GetStashApplication().Plan.Data.BudgetUpdated += new EventHandler(Data_BudgetUpdated);
		}

        /// <summary>
        /// Copies m_Transaction into the editors. BindAccounts runs first, so the account lists
        /// hold the Guid values that the record's AccountIn and AccountOut are matched against.
        /// </summary>
        private void BindTransactionToForm()
        {
            if (m_Transaction == null)
            {
                m_Item.SelectedIndex = 0;
                m_Item.Enabled = false;
                m_Date.Enabled = false;
                m_Amount.Enabled = false;
                m_Description.Enabled = false;
                m_Add.Enabled = false;
                m_Delete.Enabled = false;
                m_Cancel.Enabled = false;
                _AccountIn.Enabled = false;
                _AccountIn.Items.Clear();
                _AccountOut.Enabled = false;
                _AccountOut.Items.Clear();
                return;
            }

            BindAccounts();            

            m_Item.Enabled = true;
            m_Item.SelectedIndex = 0;
            // Drop-down values are Item objects, not Guids, so the record's item is found by
            // comparing Ids. The type check skips the placeholder at index 0. If no Id matches,
            // the selection stays on the placeholder.
            if (m_Transaction.Item != Guid.Empty)
            {
                foreach (ValueListItem item in m_Item.Items)
                {
                    if (item.DataValue.GetType() == typeof(TorsaTo.Stash.Library.Item))
                    {
                        TorsaTo.Stash.Library.Item compareItem = (TorsaTo.Stash.Library.Item)item.DataValue;
                        if (compareItem.Id == m_Transaction.Item)
                        {
                            m_Item.Value = item.DataValue;
                            break;
                        }
                    }
                }
            }

            m_Date.Enabled = true;
            m_Date.Value = m_Transaction.Date;

            m_Amount.Enabled = true;
            m_Amount.Value = m_Transaction.Amount;

            m_Description.Enabled = true;
            m_Description.Text = m_Transaction.Description;

            if (m_Mode == CashFlowEditorMode.Add)
            {
                m_Add.Text = "Add";
                m_Delete.Enabled = false;
            }
            else
            {
                m_Add.Text = "Save";
                m_Delete.Enabled = true;
            }

            _AccountOut.Enabled = true;
            _AccountIn.Enabled = true;
            // Guid.Empty means no account and maps to the "(None)" entry at index 0. Any other
            // Guid is selected by value, because each account entry's data value is the account's
            // Id.
            if (m_Transaction.AccountIn == Guid.Empty)
            {
                _AccountIn.SelectedIndex = 0;
            }
            else
            {
                _AccountIn.Value = m_Transaction.AccountIn;
            }
            
            if (m_Transaction.AccountOut == Guid.Empty)
            {
                _AccountOut.SelectedIndex = 0;
            }
            else
            {
                _AccountOut.Value = m_Transaction.AccountOut;
            }

            m_Add.Enabled = true;
            m_Cancel.Enabled = true;
        }

        /// <summary>
        /// Precondition: validation has passed, so m_Item holds an Item and m_Date holds a
        /// DateTime; with the placeholder selected, the cast to Item would throw. Index 0 in each
        /// account list is the "(None)" placeholder and is stored back as Guid.Empty.
        /// </summary>
        private void BindFormToTransaction()
        {
            Item transactionItem = (TorsaTo.Stash.Library.Item)m_Item.Value;
            m_Transaction.Item = transactionItem.Id;
            m_Transaction.Date = (System.DateTime)m_Date.Value;
            m_Transaction.Amount = m_Amount.Value;
            m_Transaction.Description = m_Description.Text.Trim();
            if (_AccountIn.SelectedIndex == 0)
            {
                m_Transaction.AccountIn = Guid.Empty;
            }
            else
            {
                m_Transaction.AccountIn = (Guid)_AccountIn.Value;
            }

            if (_AccountOut.SelectedIndex == 0)
            {
                m_Transaction.AccountOut = Guid.Empty;
            }
            else
            {
                m_Transaction.AccountOut = (Guid)_AccountOut.Value;
            }
        }

        /// <summary>
        /// Rebuilds both account lists from the plan's AccountList. Clearing the items drops the
        /// selection, so each selected Guid is read first and reapplied afterwards. For example,
        /// Account In on index 3 with Id X is reselected wherever X now sits. With nothing chosen,
        /// or "(None)" chosen (index 0), the list returns to index 0.
        /// </summary>
        private void BindAccounts()
        {
            object selectedAccountIn = null;
            if (_AccountIn.SelectedIndex > 0)
            {
                selectedAccountIn = _AccountIn.Value;
            }
            object selectedAccountOut = null;
            if (_AccountOut.SelectedIndex > 0)
            {
                selectedAccountOut = _AccountOut.Value;
            }

            _AccountIn.Items.Clear();
            _AccountOut.Items.Clear();

            // Each list gets its own placeholder object at index 0, so the lists stay
            // index-aligned and index 0 can be told apart from any Guid value.
            _AccountIn.Items.Add(new object(), "(None)");
            _AccountOut.Items.Add(new object(), "(None)");

            foreach (Account account in StashApplication.GetStashApplication().Plan.Data.AccountList)
            {
                _AccountIn.Items.Add(account.Id, account.Name);
                _AccountOut.Items.Add(account.Id, account.Name);
            }

            if (selectedAccountIn == null)
            {
                _AccountIn.SelectedIndex = 0;
            }
            else
            {
                _AccountIn.Value = selectedAccountIn;
            }

            if (selectedAccountOut == null)
            {
                _AccountOut.SelectedIndex = 0;
            }
            else
            {
                _AccountOut.Value = selectedAccountOut;
            }
        }

        /// <summary>
        /// Rebuilds the item list as the placeholder followed by the Income, Expenses and Neutral
        /// trees in that order. The Items.Count guard skips reading a selection on the first call,
        /// when the list is still empty. The previous selection is restored by Id; otherwise the
        /// list falls back to index 0.
        /// </summary>
        private void BindItems()
        {
            Guid selectedItem = Guid.Empty;
            if (m_Item.Items.Count > 0)
            {
                if (m_Item.Value.GetType() == typeof(Item))
                {
                    Item selectedBudgetItem = (Item)m_Item.Value;
                    selectedItem = selectedBudgetItem.Id;
                }
            }

            m_Item.Items.Clear();

            m_Item.Items.Add(new object(), "(Select an item)");

            TorsaTo.Stash.UserInterface.Interfaces.IData data = StashApplication.GetStashApplication().Plan.Data;

            RecursivelyAddItemToItemns(data.Budget.Income, 0);
            RecursivelyAddItemToItemns(data.Budget.Expenses, 0);
            RecursivelyAddItemToItemns(data.Budget.Neutral, 0);
            

            bool itemSelected = false;

            if (selectedItem == Guid.Empty)
            {
                m_Item.SelectedIndex = 0;
                itemSelected = true;
            }
            else
            {
                foreach (ValueListItem item in m_Item.Items)
                {
                    if (item.DataValue.GetType() == typeof(TorsaTo.Stash.Library.Item))
                    {
                        TorsaTo.Stash.Library.Item compareItem = (TorsaTo.Stash.Library.Item)item.DataValue;
                        if (compareItem.Id == selectedItem)
                        {
                            m_Item.Value = item.DataValue;
                            itemSelected = true;
                            break;
                        }
                    }
                }
            }

            if (itemSelected == false)
            {
                m_Item.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Adds the item itself and then all its descendants, depth first: a parent comes before
        /// its children, and a child's whole subtree comes before the next sibling. This means each
        /// budget root is also a selectable entry.
        /// </summary>
        private void RecursivelyAddItemToItemns(Item item, int indent)
        {
            string title = new String(' ', 2 * indent);
            title = "";
            m_Item.Items.Add(item, title + item.Name);
            foreach (Item childItem in item.Items)
            {
                RecursivelyAddItemToItemns(childItem, indent + 1);
            }
        }

        /// <summary>
        /// The setter rebinds at once, so the captions and the Delete button follow the new mode
        /// straight away.
        /// </summary>
        public CashFlowEditorMode Mode
        {
            get
            {
                return m_Mode;
            }
            set
            {
                m_Mode = value;
                BindTransactionToForm();
            }
        }

        /// <summary>
        /// The setter clears validation errors left from the previous record, clones the new one
        /// into m_OldTransaction, binds it and moves focus to the item drop-down. A null value is
        /// allowed and disables the form.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TorsaTo.Stash.Library.CashFlow Transaction
		{
			get
			{
				return m_Transaction;
			}

			set
			{
                m_ErrorManager.ClearErrors();

                m_Transaction = value;
                m_OldTransaction = null;
                if (m_Transaction != null)
                {
                    m_OldTransaction = (Library.CashFlow)m_Transaction.Clone();
                }
				BindTransactionToForm();
                this.ActiveControl = m_Item;
			}
		}

		/// <summary>
		/// The plan data outlives this control. Unsubscribing with a new delegate works because
		/// delegates with the same target and method compare equal. Without it, the data object
		/// would keep the control alive and keep calling its rebind methods.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
				StashApplication.GetStashApplication().Plan.Data.AccountListUpdated -= new EventHandler(Data_AccountListUpdated);
				StashApplication.GetStashApplication().Plan.Data.BudgetUpdated -= new EventHandler(Data_BudgetUpdated);
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CashFlowEditor));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar24 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("AccountsToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Transaction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Transaction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Transaction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Add Transaction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Transaction");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("New Transaction");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1069 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance44 = new Infragistics.Win.Appearance();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.m_ErrorManager = new TorsaTo.Conjecture.Validation.ErrorManager(this.components);
            this.m_ValidationManager = new TorsaTo.Conjecture.Validation.ValidationManager(this.components);
            this.m_ItemValidator = new TorsaTo.Conjecture.Validation.CustomValidator(this.components);
            this.m_Item = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.label6 = new System.Windows.Forms.Label();
            this.m_DescriptionRequired = new TorsaTo.Conjecture.Validation.RequiredFieldValidator(this.components);
            this.m_Description = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.m_AccountsToolbars = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.BudgetTransactionEditor_Fill_Panel = new System.Windows.Forms.Panel();
            this._AccountIn = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._AccountOut = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this.m_Cancel = new Infragistics.Win.Misc.UltraButton();
            this.m_Delete = new Infragistics.Win.Misc.UltraButton();
            this.m_Add = new Infragistics.Win.Misc.UltraButton();
            this.m_Amount = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.m_Date = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.m_DateValue = new TorsaTo.Conjecture.Validation.CustomValidator(this.components);
            this.m_AmountValue = new TorsaTo.Conjecture.Validation.CustomValidator(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_ItemValidator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Item)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_DescriptionRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Description)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_AccountsToolbars)).BeginInit();
            this.BudgetTransactionEditor_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._AccountIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._AccountOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Amount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Date)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_DateValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_AmountValue)).BeginInit();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 21);
            this.label2.TabIndex = 0;
            this.label2.Text = "Choose Item:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 21);
            this.label4.TabIndex = 2;
            this.label4.Text = "Date:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(272, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 21);
            this.label5.TabIndex = 4;
            this.label5.Text = "Amount:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_ErrorManager
            // 
            this.m_ErrorManager.Image = ((System.Drawing.Image)(resources.GetObject("m_ErrorManager.Image")));
            // 
            // m_ValidationManager
            // 
            this.m_ValidationManager.ErrorManager = this.m_ErrorManager;
            // 
            // m_ItemValidator
            // 
            this.m_ItemValidator.ControlToValidate = this.m_Item;
            this.m_ItemValidator.ErrorMessage = "An item is required.";
            this.m_ItemValidator.ValidationManager = this.m_ValidationManager;
            this.m_ItemValidator.Validating += new TorsaTo.Conjecture.Validation.CustomValidator.CustomValidationEventHandler(this.m_ItemValidator_Validating);
            // 
            // m_Item
            // 
            appearance1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_Item.Appearance = appearance1;
            this.m_Item.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            appearance2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_Item.ItemAppearance = appearance2;
            this.m_Item.Location = new System.Drawing.Point(96, 8);
            this.m_Item.Name = "m_Item";
            this.m_Item.Size = new System.Drawing.Size(352, 21);
            this.m_Item.TabIndex = 1;
            this.m_Item.ValueChanged += new System.EventHandler(this.m_Item_ValueChanged);
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 21);
            this.label6.TabIndex = 6;
            this.label6.Text = "Description:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_DescriptionRequired
            // 
            this.m_DescriptionRequired.ControlToValidate = this.m_Description;
            this.m_DescriptionRequired.ErrorMessage = "Enter a description.";
            this.m_DescriptionRequired.ValidationManager = this.m_ValidationManager;
            // 
            // m_Description
            // 
            appearance3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_Description.Appearance = appearance3;
            this.m_Description.Location = new System.Drawing.Point(96, 56);
            this.m_Description.MaxLength = 50;
            this.m_Description.Name = "m_Description";
            this.m_Description.Size = new System.Drawing.Size(352, 21);
            this.m_Description.TabIndex = 7;
            // 
            // m_AccountsToolbars
            // 
            this.m_AccountsToolbars.DesignerFlags = 1;
            this.m_AccountsToolbars.ShowFullMenusDelay = 500;
            ultraToolbar24.DockedColumn = 0;
            ultraToolbar24.DockedRow = 0;
            ultraToolbar24.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            ultraToolbar24.Text = "AccountsToolbar";
            ultraToolbar24.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool3,
            buttonTool4});
            this.m_AccountsToolbars.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar24});
            buttonTool2.SharedProps.Caption = "Add Transaction";
            buttonTool5.SharedProps.Caption = "Delete Transaction";
            buttonTool6.SharedProps.Caption = "New Transaction";
            this.m_AccountsToolbars.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            buttonTool5,
            buttonTool6});
            // 
            // BudgetTransactionEditor_Fill_Panel
            // 
            this.BudgetTransactionEditor_Fill_Panel.AutoScroll = true;
            this.BudgetTransactionEditor_Fill_Panel.AutoScrollMinSize = new System.Drawing.Size(464, 330);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this._AccountIn);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this._AccountOut);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.ultraLabel2);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.ultraLabel1);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.m_Cancel);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.m_Delete);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.m_Add);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.m_Description);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.m_Amount);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.m_Date);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.m_Item);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.label6);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.label5);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.label4);
            this.BudgetTransactionEditor_Fill_Panel.Controls.Add(this.label2);
            this.BudgetTransactionEditor_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.BudgetTransactionEditor_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BudgetTransactionEditor_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.BudgetTransactionEditor_Fill_Panel.Name = "BudgetTransactionEditor_Fill_Panel";
            this.BudgetTransactionEditor_Fill_Panel.Size = new System.Drawing.Size(480, 368);
            this.BudgetTransactionEditor_Fill_Panel.TabIndex = 1;
            // 
            // _AccountIn
            // 
            appearance15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._AccountIn.Appearance = appearance15;
            this._AccountIn.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            appearance16.ForeColor = System.Drawing.SystemColors.WindowText;
            this._AccountIn.ItemAppearance = appearance16;
            this._AccountIn.Location = new System.Drawing.Point(96, 104);
            this._AccountIn.Name = "_AccountIn";
            this._AccountIn.Size = new System.Drawing.Size(352, 21);
            this._AccountIn.TabIndex = 12;
            // 
            // _AccountOut
            // 
            appearance41.ForeColor = System.Drawing.SystemColors.WindowText;
            this._AccountOut.Appearance = appearance41;
            this._AccountOut.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            appearance42.ForeColor = System.Drawing.SystemColors.WindowText;
            this._AccountOut.ItemAppearance = appearance42;
            this._AccountOut.Location = new System.Drawing.Point(96, 80);
            this._AccountOut.Name = "_AccountOut";
            this._AccountOut.Size = new System.Drawing.Size(352, 21);
            this._AccountOut.TabIndex = 10;
            // 
            // ultraLabel2
            // 
            appearance32.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance32.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ultraLabel2.Appearance = appearance32;
            this.ultraLabel2.Location = new System.Drawing.Point(8, 104);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.Size = new System.Drawing.Size(100, 21);
            this.ultraLabel2.TabIndex = 11;
            this.ultraLabel2.Text = "Account In:";
            // 
            // ultraLabel1
            // 
            appearance43.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance43.TextVAlign = Infragistics.Win.VAlign.Middle;
            this.ultraLabel1.Appearance = appearance43;
            this.ultraLabel1.Location = new System.Drawing.Point(8, 80);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(100, 21);
            this.ultraLabel1.TabIndex = 9;
            this.ultraLabel1.Text = "Account Out:";
            // 
            // m_Cancel
            // 
            this.m_Cancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
            this.m_Cancel.CausesValidation = false;
            this.m_Cancel.Location = new System.Drawing.Point(168, 136);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.ShowFocusRect = false;
            this.m_Cancel.SupportThemes = false;
            this.m_Cancel.TabIndex = 15;
            this.m_Cancel.Text = "&Cancel";
            this.m_Cancel.Click += new System.EventHandler(this.m_Cancel_Click);
            // 
            // m_Delete
            // 
            this.m_Delete.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
            this.m_Delete.Location = new System.Drawing.Point(88, 136);
            this.m_Delete.Name = "m_Delete";
            this.m_Delete.ShowFocusRect = false;
            this.m_Delete.SupportThemes = false;
            this.m_Delete.TabIndex = 14;
            this.m_Delete.Text = "&Delete";
            this.m_Delete.Click += new System.EventHandler(this.m_Delete_Click);
            // 
            // m_Add
            // 
            this.m_Add.ButtonStyle = Infragistics.Win.UIElementButtonStyle.ButtonSoft;
            this.m_Add.Location = new System.Drawing.Point(8, 136);
            this.m_Add.Name = "m_Add";
            this.m_Add.ShowFocusRect = false;
            this.m_Add.SupportThemes = false;
            this.m_Add.TabIndex = 13;
            this.m_Add.Text = "&Add";
            this.m_Add.Click += new System.EventHandler(this.m_Add_Click);
            // 
            // m_Amount
            // 
            appearance1069.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_Amount.Appearance = appearance1069;
            this.m_Amount.Location = new System.Drawing.Point(348, 32);
            this.m_Amount.MaskInput = "$ -nnn,nnn,nnn.nn";
            this.m_Amount.Name = "m_Amount";
            this.m_Amount.PromptChar = ' ';
            this.m_Amount.Size = new System.Drawing.Size(100, 21);
            this.m_Amount.TabIndex = 5;
            this.m_Amount.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            this.m_Amount.Enter += new System.EventHandler(this.m_Amount_Enter);
            // 
            // m_Date
            // 
            appearance44.ForeColor = System.Drawing.SystemColors.WindowText;
            this.m_Date.Appearance = appearance44;
            this.m_Date.Location = new System.Drawing.Point(96, 32);
            this.m_Date.Name = "m_Date";
            this.m_Date.Size = new System.Drawing.Size(96, 21);
            this.m_Date.TabIndex = 3;
            this.m_Date.Enter += new System.EventHandler(this.m_Date_Enter);
            // 
            // m_DateValue
            // 
            this.m_DateValue.ControlToValidate = this.m_Date;
            this.m_DateValue.ErrorMessage = "Enter or select a date.";
            this.m_DateValue.ValidationManager = this.m_ValidationManager;
            this.m_DateValue.Validating += new TorsaTo.Conjecture.Validation.CustomValidator.CustomValidationEventHandler(this.m_DateValue_Validating);
            // 
            // m_AmountValue
            // 
            this.m_AmountValue.ControlToValidate = this.m_Amount;
            this.m_AmountValue.ErrorMessage = "Enter an amount, it must be greater than 0.";
            this.m_AmountValue.ValidationManager = this.m_ValidationManager;
            this.m_AmountValue.Validating += new TorsaTo.Conjecture.Validation.CustomValidator.CustomValidationEventHandler(this.m_AmountValue_Validating);
            // 
            // CashFlowEditor
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.BudgetTransactionEditor_Fill_Panel);
            this.Name = "CashFlowEditor";
            this.Size = new System.Drawing.Size(480, 368);
            ((System.ComponentModel.ISupportInitialize)(this.m_ItemValidator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Item)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_DescriptionRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Description)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_AccountsToolbars)).EndInit();
            this.BudgetTransactionEditor_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._AccountIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._AccountOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Amount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Date)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_DateValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_AmountValue)).EndInit();
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Searches depth first from the node given, comparing Tag by reference, and returns the
        /// first matching node or null.
        /// </summary>
        private Infragistics.Win.UltraWinTree.UltraTreeNode GetNodeForItemFromNode(Infragistics.Win.UltraWinTree.UltraTreeNode node, object tag)
        {
            if (node.Tag == tag)
            {
                return node;
            }
            else
            {
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode childNode in node.Nodes)
                {
                    Infragistics.Win.UltraWinTree.UltraTreeNode foundNode = GetNodeForItemFromNode(childNode, tag);
                    if (foundNode != null)
                    {
                        return foundNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Order: validate, copy the editors into the record, save, reset the editor to a new
        /// record, then raise OnCashFlowUpdated. Listeners therefore run after the editor has
        /// already moved on from the saved record.
        /// </summary>
        private void AddTransaction()
        {
            m_ValidationManager.Validate();
            if (m_ValidationManager.IsValid == false)
            {
                MessageBox.Show(this, "There are errors on the form that must be corrected before continuing.  Please correct the errors and try again.", "Unable to continue...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            BindFormToTransaction();
            m_Transaction.Save();
            Cancel();

            StashApplication.GetStashApplication().Plan.Data.OnCashFlowUpdated();

        }

        /// <summary>
        /// Nothing happens unless the user answers Yes. The record is deleted and saved, listeners
        /// are notified, and then the editor resets to a new record.
        /// </summary>
        private void DeleteTransaction()
        {
            DialogResult result = MessageBox.Show(this, "Are you sure you want to delete this transaction?  Once deleted it can't be restored?", "Confirm that you want to delete this transaction...", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                m_Transaction.Delete();
                m_Transaction.Save();

                StashApplication.GetStashApplication().Plan.Data.OnCashFlowUpdated();

                Cancel();
            }
        }

        /// <summary>
        /// In Edit mode, choosing another item keeps the existing description. Choosing the
        /// placeholder clears the description in either mode.
        /// </summary>
        private void DropDownItemChanged()
        {
            if (m_Item.Value.GetType() == typeof(Item))
            {
                Item selectedItem = (Item)m_Item.Value;
                if (m_Mode == CashFlowEditorMode.Add)
                {
                    m_Description.Text = selectedItem.Name;
                }
            }
            else
            {
                m_Description.Text = string.Empty;
            }
        }

        /// <summary>
        /// Any tool key other than "Add" or "Delete" falls through to Cancel.
        /// </summary>
        private void m_TransactionControlToolbars_ToolClick(object sender, ToolClickEventArgs e)
		{
            if (e.Tool.Key == "Add")
            {
                AddTransaction();
            }
            else if (e.Tool.Key == "Delete")
            {
                DeleteTransaction();
            }
            else
            {
                Cancel();
            }
        }

		/// <summary>
		/// Transaction is assigned before Mode, so the form is bound twice, and the second binding
		/// applies the Add captions. Cancel is also the reset step after a save or a delete.
		/// </summary>
		private void Cancel()
		{
            Transaction = Library.CashFlow.NewCashFlow(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename);
			Mode = CashFlowEditorMode.Add;
            m_OldTransaction = null;
            m_Initiator = null;
		}

        /// <summary>
        /// Fails both for a null value and for the placeholder object; only a real Item passes.
        /// </summary>
        private void m_ItemValidator_Validating(object sender, TorsaTo.Conjecture.Validation.CustomValidator.CustomValidationEventArgs e)
        {
            if (m_Item.Value == null)
            {
                e.IsValid = false;
            }
            else
            {
                e.IsValid = m_Item.Value.GetType() == typeof(Item);
            }
        }

        private void m_DateValue_Validating(object sender, TorsaTo.Conjecture.Validation.CustomValidator.CustomValidationEventArgs e)
        {
            e.IsValid = m_Date.IsDateValid;
        }

        /// <summary>
        /// Zero and negative amounts fail, even though the input mask accepts a minus sign.
        /// </summary>
        private void m_AmountValue_Validating(object sender, TorsaTo.Conjecture.Validation.CustomValidator.CustomValidationEventArgs e)
        {
            e.IsValid = m_Amount.Value > 0;
        }

        private void m_Add_Click(object sender, System.EventArgs e)
        {
            AddTransaction();
        }

        private void m_Delete_Click(object sender, System.EventArgs e)
        {
            DeleteTransaction();
        }

        private void m_Cancel_Click(object sender, System.EventArgs e)
        {
            Cancel();
        }

        private void m_Complete_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Selecting all on entry means typing replaces the whole value.
        /// </summary>
        private void m_Date_Enter(object sender, System.EventArgs e)
        {
            m_Date.SelectAll();
        }

        private void m_Amount_Enter(object sender, System.EventArgs e)
        {
            m_Amount.SelectAll();
        }

        private void m_Item_ValueChanged(object sender, System.EventArgs e)
        {
            DropDownItemChanged();
        }

        /// <summary>
        /// Mode is set before Transaction so that binding uses the right captions: Add for a new
        /// record, Edit (Save plus Delete) for an existing one. The control is then brought to the
        /// front and shown.
        /// </summary>
        internal void EditCashFlow(Library.CashFlow cashFlow)
        {
            if (cashFlow.IsNew)
            {
                Mode = CashFlowEditor.CashFlowEditorMode.Add;
            }
            else
            {
                Mode = CashFlowEditor.CashFlowEditorMode.Edit;
            }
            Transaction = cashFlow;

            this.BringToFront();
            this.Show();
        }

        /// <summary>
        /// Public entry points that do the same rebuild as the plan-data event handlers below, for
        /// callers that want to refresh the lists directly.
        /// </summary>
        public void OnAccountListUpdated()
        {
            BindAccounts();
        }

        public void OnBudgetUpdated()
        {
            BindItems();
        }

        /// <summary>
        /// Raised by the plan data when the accounts change; the current account selections survive
        /// the rebuild where their Guids still appear.
        /// </summary>
        private void Data_AccountListUpdated(object sender, EventArgs e)
        {
            BindAccounts();
        }

        /// <summary>
        /// Raised by the plan data when the budget changes; the chosen item survives the rebuild if
        /// its Id is still present.
        /// </summary>
        private void Data_BudgetUpdated(object sender, EventArgs e)
        {
            BindItems();
        }
    }
}
