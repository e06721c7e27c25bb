using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
namespace TorsaTo.Stash.UserInterface.Accounts
{
   partial class Accounts
   {
      private Panel m_Container;
      private Infragistics.Win.Misc.UltraLabel m_Header;
      private AccountViewer m_AccountViewer;
      private AccountEditor m_AccountEditor;
      private AccountTransactionViewer m_TransactionViewer;
      private TransactionEditor m_TransactionEditor;
      private System.ComponentModel.Container components = null;

      private void InitializeComponent()
      {
         Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
         this.m_Header = new Infragistics.Win.Misc.UltraLabel();
         this.m_Container = new System.Windows.Forms.Panel();
         this.m_AccountViewer = new TorsaTo.Stash.UserInterface.Accounts.AccountViewer();
         this.m_AccountEditor = new TorsaTo.Stash.UserInterface.Accounts.AccountEditor();
         this.m_TransactionViewer = new TorsaTo.Stash.UserInterface.Accounts.AccountTransactionViewer();
         this.m_TransactionEditor = new TorsaTo.Stash.UserInterface.Accounts.TransactionEditor();
         this.m_Container.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_Header
         // 
         appearance1.BackColor = SystemColors.Control;
         appearance1.BackColor2 = SystemColors.ControlDark;
         appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
         appearance1.FontData.SizeInPoints = 14F;
         appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
         this.m_Header.Appearance = appearance1;
         this.m_Header.Dock = System.Windows.Forms.DockStyle.Top;
         this.m_Header.ImageSize = new System.Drawing.Size(32, 32);
         this.m_Header.Location = new System.Drawing.Point(0, 0);
         this.m_Header.Name = "m_Header";
         this.m_Header.Padding = new System.Drawing.Size(5, 0);
         this.m_Header.Size = new System.Drawing.Size(648, 32);
         this.m_Header.TabIndex = 0;
         this.m_Header.Text = "My Stash";
         // 
         // m_Container
         // 
         this.m_Container.Controls.Add(this.m_AccountViewer);
         this.m_Container.Controls.Add(this.m_AccountEditor);
         this.m_Container.Controls.Add(this.m_TransactionViewer);
         this.m_Container.Controls.Add(this.m_TransactionEditor);
         this.m_Container.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_Container.Location = new System.Drawing.Point(0, 32);
         this.m_Container.Name = "m_Container";
         this.m_Container.Size = new System.Drawing.Size(648, 496);
         this.m_Container.TabIndex = 1;
         // 
         // m_AccountViewer
         // 
         this.m_AccountViewer.AccountsControl = null;
         this.m_AccountViewer.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_AccountViewer.Location = new System.Drawing.Point(0, 0);
         this.m_AccountViewer.Name = "m_AccountViewer";
         this.m_AccountViewer.Size = new System.Drawing.Size(648, 496);
         this.m_AccountViewer.TabIndex = 0;
         // 
         // m_AccountEditor
         // 
         this.m_AccountEditor.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_AccountEditor.Location = new System.Drawing.Point(0, 0);
         this.m_AccountEditor.Mode = TorsaTo.Stash.UserInterface.Accounts.AccountEditor.AccountEditorMode.Add;
         this.m_AccountEditor.Name = "m_AccountEditor";
         this.m_AccountEditor.Size = new System.Drawing.Size(648, 496);
         this.m_AccountEditor.TabIndex = 1;
         // 
         // m_TransactionViewer
         // 
         this.m_TransactionViewer.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_TransactionViewer.Location = new System.Drawing.Point(0, 0);
         this.m_TransactionViewer.Name = "m_TransactionViewer";
         this.m_TransactionViewer.Size = new System.Drawing.Size(648, 496);
         this.m_TransactionViewer.TabIndex = 2;
         // 
         // m_TransactionEditor
         // 
         this.m_TransactionEditor.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_TransactionEditor.Location = new System.Drawing.Point(0, 0);
         this.m_TransactionEditor.Mode = TorsaTo.Stash.UserInterface.Accounts.TransactionEditor.TransactionEditorMode.Add;
         this.m_TransactionEditor.Name = "m_TransactionEditor";
         this.m_TransactionEditor.Size = new System.Drawing.Size(648, 496);
         this.m_TransactionEditor.TabIndex = 3;
         // 
         // Accounts
         // 
         this.Controls.Add(this.m_Container);
         this.Controls.Add(this.m_Header);
         this.Name = "Accounts";
         this.Size = new System.Drawing.Size(648, 528);
         this.m_Container.ResumeLayout(false);
         this.ResumeLayout(false);
      }
   }
}
