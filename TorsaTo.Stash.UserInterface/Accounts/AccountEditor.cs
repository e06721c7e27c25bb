using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using TorsaTo.Conjecture;

namespace TorsaTo.Stash.UserInterface.Accounts
{
    /// <summary>
    /// The AccountEditor control is used for editing and creating accounts. 
    /// It is not intended as a stand-alone control, but rather as a member of a parent control that allows other actions to be preformed as well.
    /// For a sample on how to use this control, see the NewAccount control, which allows new accounts to be created.
    /// </summary>
    public partial class AccountEditor : UserControl
    {
        /// <summary>
        /// The mode of the control.
        /// </summary>
        public enum AccountEditorMode
        {
            /// <summary>
            /// In add mode the editor displays the Add and Cancel buttons; Delete is disabled.
            /// </summary>
            Add,
            /// <summary>
            /// In edit mode the editor displays the Save, Delete and Cancel buttons.
            /// </summary>
            Edit
        }

        /// <summary>
        /// Constructs an instance of the AccountEditor class.
        /// </summary>
        public AccountEditor()
        {
            InitializeComponent();
            m_Account = null;
            // Starts in Add mode with no account. Callers must set Account before the Add button
            // is pressed, because the click handler writes into it.
            m_Mode = AccountEditorMode.Add;
        }

        /// <summary>
        /// The Account that the editor is manipulating.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Library.Account Account
        {
            get { return m_Account; }
            set
            {
                m_Account = value;

                //cleanup the UI to reflect the new account
                m_ErrorManager.ClearErrors();
                // Focuses and selects the name so typing replaces it. When the account is null,
                // only the errors are cleared and the fields keep their previous values.
                ActiveControl = m_Name;
                m_Name.SelectAll();

                //bind the account to the UI
                if (m_Account != null)
                {
                    BindAccountToUi();
                }
            }
        }

        /// <summary>
        /// Copies the values from the account object to the UI.
        /// </summary>
        private void BindAccountToUi()
        {
            //name
            m_Name.Text = m_Account.Name;

            //debit/credit
            if (m_Account.Debit)
            {
                m_DebitCredit.CheckedIndex = 0;
            }
            else
            {
                m_DebitCredit.CheckedIndex = 1;
            }

            //opening date
            m_OpeningDate.Value = m_Account.OpeningDate;

            //opening balance
            if (m_Account.Debit)
            {
                m_OpeningBalance.Value = m_Account.OpeningBalance;
                _TargetBalance.Value = m_Account.TargetBalance;
            }
            else
            {
                // Credit accounts are stored with the opposite sign to what the user sees. A
                // stored opening balance of -500 shows as 500. This must stay the inverse of the
                // conversion in m_Add_Click.
                m_OpeningBalance.Value = -m_Account.OpeningBalance;
                _TargetBalance.Value = -m_Account.TargetBalance;
            }

        }

        /// <summary>
        /// Gets or sets the mode of the control.
        /// </summary>
        public AccountEditorMode Mode
        {
            get { return m_Mode; }
            set
            {
                m_Mode = value;

                // One button serves both modes: it reads Add for new accounts and Save for edits.
                // Delete is only possible on an existing account.
                if (m_Mode == AccountEditorMode.Add)
                {
                    _header.Text = "Enter the details for the new Account.";
                    m_Add.Text = "Add";
                    m_Delete.Enabled = false;
                }
                else
                {
                    _header.Text = "Make changes to this account.";
                    m_Add.Text = "Save";
                    m_Delete.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Occurs when an account is added.  
        /// Handle this event only when in Add mode.  
        /// </summary>
        public event EventHandler AccountAdded
        {
            add { m_AccountAdded += value; }
            remove { m_AccountAdded -= value; }
        }

        /// <summary>
        /// Occurs when an account is saved.  
        /// Handle this event only when in edit mode.  
        /// </summary>
        public event EventHandler AccountSaved
        {
            add { m_AccountSaved += value; }
            remove { m_AccountSaved -= value; }
        }

        /// <summary>
        /// Occurs when an account is deleted.  
        /// Handle this event only when in edit mode.  
        /// </summary>
        public event EventHandler AccountDeleted
        {
            add { m_AccountDeleted += value; }
            remove { m_AccountDeleted -= value; }
        }

        /// <summary>
        /// Occurs when the user cancels an operation.  Handle this event to close the editor without saving changes.
        /// </summary>
        public event EventHandler Cancelled
        {
            add { m_Cancelled += value; }
            remove { m_Cancelled -= value; }
        }

        /// <summary>
        /// Add Event handler.
        /// </summary>
        protected EventHandler m_AccountAdded;
        /// <summary>
        /// Save Event handler.
        /// </summary>
        protected EventHandler m_AccountSaved;
        /// <summary>
        /// Delete Event handler.
        /// </summary>
        protected EventHandler m_AccountDeleted;
        /// <summary>
        /// Cancel Event handler.
        /// </summary>
        protected EventHandler m_Cancelled;

        private void m_Add_Click(object sender, EventArgs e)
        {
            //do some basic validation
            m_ValidationManager.Validate();
            if (m_ValidationManager.IsValid == false)
            {
                MessageBox.Show(this, "There are errors on the form that must be corrected before continuing.  Correct the errors and try again.", "Unable to continue.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //copy ui values to account object
            m_Account.Name = m_Name.Text.Trim();
            // Index 0 means debit and 1 means credit, matching BindAccountToUi.
            m_Account.Debit = (m_DebitCredit.CheckedIndex == 0) ? true : false;
            // Keeps only the date part, so any time entered in the editor is dropped.
            m_Account.OpeningDate = m_OpeningDate.DateTime.Date;
            if (m_Account.Debit)
            {
                m_Account.OpeningBalance = m_OpeningBalance.Value;
                m_Account.TargetBalance = _TargetBalance.Value;
            }
            else
            {
                // This is the inverse of BindAccountToUi. Entering 500 for a credit account stores
                // -500.
                m_Account.OpeningBalance = -m_OpeningBalance.Value;
                m_Account.TargetBalance = -_TargetBalance.Value;
            }

            //SAVE!
            UserInterface.Interfaces.IData data = StashApplication.GetStashApplication().Plan.Data;
            // The whole list is saved, then the editor hides before observers are notified. In Add
            // mode the account is expected to be in the list already, which is what Cancel undoes.
            data.AccountList.Save();
            Hide();

            //fire event so that observers are notified of the change...
            data.OnAccountListUpdated();
            // The same handler serves both modes, and the mode picks which event fires.
            EventHandler handler = (m_Mode == AccountEditorMode.Add) ? m_AccountAdded : m_AccountSaved;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void m_Delete_Click(object sender, EventArgs e)
        {
            //make sure that the account can be deleted
            if (m_Account.CanBeDeleted(UserInterface.StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename) == false)
            {
                MessageBox.Show("The account could not be deleted because it is being used.\nYou should check schedules, cash flow and account transactions and first make sure that none are using this account.", "Unable to delete account...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //verify that the user really wants to delete the account
            DialogResult result = MessageBox.Show(this, "Are you sure you really want to delete this account?  Once deleted it can't be restored.", "Confirm that you want to delete this account...", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
            {
                return;
            }

            //delete account
            UserInterface.Interfaces.IData data = UserInterface.StashApplication.GetStashApplication().Plan.Data;
            // Nothing changes and no event fires unless the user answered Yes.
            data.AccountList.Remove(m_Account);
            data.AccountList.Save();

            Hide();

            //fire event so that observers are notified of the change...
            data.OnAccountListUpdated();
            if (m_AccountDeleted != null)
            {
                m_AccountDeleted(this, EventArgs.Empty);
            }
        }

        private void m_Cancel_Click(object sender, EventArgs e)
        {
            //a new account went into the account list when it was made; a cancelled one leaves it again
            UserInterface.Interfaces.IData data = StashApplication.GetStashApplication().Plan.Data;
            // Only Add mode removes the account. Edit-mode values reach the account only in
            // m_Add_Click, so cancelling an edit leaves it untouched. The Contains check makes
            // Cancel harmless when the account was never added.
            if (m_Mode == AccountEditorMode.Add && data.AccountList.Contains(m_Account))
            {
                data.AccountList.Remove(m_Account);
            }

            Hide();
            if (m_Cancelled != null)
            {
                m_Cancelled(this, EventArgs.Empty);
            }
        }
    }
}
