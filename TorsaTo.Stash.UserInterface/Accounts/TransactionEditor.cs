using System;
using System.ComponentModel;
using System.Windows.Forms;

using TorsaTo.Stash.Library;

namespace TorsaTo.Stash.UserInterface.Accounts
{
    /// <summary>
    /// The TransactionEditor control is used for editing and creating account transactions.
    /// Like the AccountEditor it is shown by the Accounts control in place of the other views.
    /// </summary>
    public partial class TransactionEditor : UserControl
    {
        /// <summary>
        /// The mode of the control.
        /// </summary>
        public enum TransactionEditorMode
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
        /// Constructs an instance of the TransactionEditor class.
        /// </summary>
        public TransactionEditor()
        {
            // The mode is set on the field, not through Mode, so the header and button text stay
            // as the designer left them until Mode is assigned.
            InitializeComponent();
            m_Transaction = null;
            m_Mode = TransactionEditorMode.Add;
        }

        /// <summary>
        /// The transaction that the editor is manipulating.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AccountTransaction Transaction
        {
            get { return m_Transaction; }
            set
            {
                m_Transaction = value;

                //cleanup the UI to reflect the new transaction
                m_ErrorManager.ClearErrors();
                // Focus returns to the date field on every assignment, including null.
                ActiveControl = m_Date;

                //bind the transaction to the UI
                if (m_Transaction != null)
                {
                    // With a null transaction nothing is bound, so the fields keep the values of
                    // the previous transaction.
                    BindTransactionToUi();
                }
            }
        }

        /// <summary>
        /// Copies the values from the transaction object to the UI.
        /// </summary>
        private void BindTransactionToUi()
        {
            //the accounts the transaction can belong to
            m_Account.Items.Clear();
            // The account list is rebuilt on every bind, so accounts added since the last bind
            // appear.
            foreach (Account account in StashApplication.GetStashApplication().Plan.Data.AccountList)
            {
                m_Account.Items.Add(account.Id, account.Name);
            }
            // This is set after the items are filled so the transaction's account can match an
            // entry.
            m_Account.Value = m_Transaction.Account;

            m_Date.Value = m_Transaction.Date;
            m_Amount.Value = m_Transaction.Amount;
            m_Description.Text = m_Transaction.Description;
        }

        /// <summary>
        /// Gets or sets the mode of the control.
        /// </summary>
        public TransactionEditorMode Mode
        {
            get { return m_Mode; }
            set
            {
                m_Mode = value;

                // Any mode other than Add is treated as Edit; m_Add serves as both the Add and the
                // Save button.
                if (m_Mode == TransactionEditorMode.Add)
                {
                    _header.Text = "Enter the details for the new Transaction.";
                    m_Add.Text = "Add";
                    m_Delete.Enabled = false;
                }
                else
                {
                    _header.Text = "Make changes to this transaction.";
                    m_Add.Text = "Save";
                    m_Delete.Enabled = true;
                }
            }
        }

        private void m_Add_Click(object sender, EventArgs e)
        {
            //do some basic validation
            m_ValidationManager.Validate();
            // The account is checked separately because the Guid cast below needs a non-null
            // value.
            if (m_ValidationManager.IsValid == false || m_Account.Value == null)
            {
                MessageBox.Show(this, "There are errors on the form that must be corrected before continuing.  Correct the errors and try again.", "Unable to continue.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //copy ui values to transaction object
            m_Transaction.Account = (Guid)m_Account.Value;
            // Only the date part is stored; the time of day is dropped.
            m_Transaction.Date = m_Date.DateTime.Date;
            m_Transaction.Amount = m_Amount.Value;
            m_Transaction.Description = m_Description.Text.Trim();

            //SAVE!
            m_Transaction.Save();
            // The save happens before the update event, so observers read the saved data once the
            // editor is hidden.
            Hide();

            //fire event so that observers are notified of the change...
            StashApplication.GetStashApplication().Plan.Data.OnAccountTransactionUpdated();
        }

        private void m_Delete_Click(object sender, EventArgs e)
        {
            //verify that the user really wants to delete the transaction
            DialogResult result = MessageBox.Show(this, "Are you sure you want to delete this transaction?  Once it's deleted you can't get it back.", "Confirm Delete Transaction", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Any answer other than Yes, including closing the box, leaves the transaction
            // untouched.
            if (result != DialogResult.Yes)
            {
                return;
            }

            //delete transaction
            m_Transaction.Delete();
            // The editor hides and observers are notified only after both Delete and Save have
            // run.
            m_Transaction.Save();

            Hide();

            //fire event so that observers are notified of the change...
            StashApplication.GetStashApplication().Plan.Data.OnAccountTransactionUpdated();
        }

        private void m_Cancel_Click(object sender, EventArgs e)
        {
            Hide();
        }
    }
}
