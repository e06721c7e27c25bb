/*
 * Hosts four same-sized panels (account list, account editor, transaction list, transaction
 * editor) docked to fill one container, and switches the visible panel by giving it its data and
 * mode, then calling Show and BringToFront. The constructor gives both viewers a reference to this
 * control, and loading shows the account list first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using TorsaTo.Stash.Library;
using TorsaTo.Stash.Library.Exceptions;
using TorsaTo.Stash.UserInterface.Interfaces;
using TorsaTo.Stash.UserInterface.Data;
using TorsaTo.Stash.UserInterface.DataSetUI;

namespace TorsaTo.Stash.UserInterface.Accounts
{
	internal partial class Accounts : Interfaces.StashModuleBase
	{
		public Accounts():base("My Stash")
		{
			InitializeComponent();
         // This must follow InitializeComponent, because m_Header does not exist until then; the
         // image comes from the base module.
         m_Header.Appearance.Image = this.Image;

         // The designer sets AccountsControl to null, so these assignments have to come after
         // InitializeComponent.
         m_AccountViewer.AccountsControl = this;
         m_TransactionViewer.AccountsControl = this;
      }

      #region Component Designer generated code

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing )
         {
            if (components != null) 
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      #endregion

      protected override void OnLoad(System.EventArgs e)
      {
         base.OnLoad (e);

         // The account viewer is filled on load rather than in the constructor.
         this.m_AccountViewer.DisplayAccounts();
      }

      internal void AddAccount()
      {
         // Asks the current plan's account list for a new account, then opens it in the editor in
         // Add mode.
         AddAccount(TorsaTo.Stash.UserInterface.StashApplication.GetStashApplication().Plan.Data.AccountList.NewAccount());
      }

      internal void AddAccount(TorsaTo.Stash.Library.Account account)
      {
         this.m_AccountEditor.Account = account;
         this.m_AccountEditor.Mode = AccountEditor.AccountEditorMode.Add;
         // All four panels fill the same area, so BringToFront is what puts this editor above the
         // others.
         m_AccountEditor.Show();
         m_AccountEditor.BringToFront();
      }

      internal void EditAccount(TorsaTo.Stash.Library.Account account)
      {
         this.m_AccountEditor.Account = account;
         this.m_AccountEditor.Mode = AccountEditor.AccountEditorMode.Edit;
         m_AccountEditor.Show();
         m_AccountEditor.BringToFront();
      }

      internal void AddTransaction(TorsaTo.Stash.Library.AccountTransaction transaction)
      {
         this.m_TransactionEditor.Transaction = transaction;
         this.m_TransactionEditor.Mode = TransactionEditor.TransactionEditorMode.Add;
         m_TransactionEditor.Show();
         m_TransactionEditor.BringToFront();
      }

      internal void EditTransaction(TorsaTo.Stash.Library.AccountTransaction transaction)
      {
         this.m_TransactionEditor.Transaction = transaction;
         this.m_TransactionEditor.Mode = TransactionEditor.TransactionEditorMode.Edit;
         m_TransactionEditor.Show();
         m_TransactionEditor.BringToFront();
      }

      internal void ViewTransactions(TorsaTo.Stash.Library.Account account)
      {
         // The viewer gets the account before it is shown, so it opens on that account's
         // transactions.
         m_TransactionViewer.Account = account;
         m_TransactionViewer.Show();
         m_TransactionViewer.BringToFront();
      }

      public void DisplayAccounts()
      {
         m_AccountViewer.Show();
         m_AccountViewer.BringToFront();
      }
   }
}
