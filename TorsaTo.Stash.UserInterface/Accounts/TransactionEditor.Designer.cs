namespace TorsaTo.Stash.UserInterface.Accounts
{
    partial class TransactionEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this._header = new Infragistics.Win.Misc.UltraLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_ErrorManager = new TorsaTo.Conjecture.Validation.ErrorManager(this.components);
            this.m_ValidationManager = new TorsaTo.Conjecture.Validation.ValidationManager(this.components);
            this.m_DescriptionRequired = new TorsaTo.Conjecture.Validation.RequiredFieldValidator(this.components);
            this.m_Account = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this.m_Date = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.m_Amount = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.m_Description = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.m_Add = new Infragistics.Win.Misc.UltraButton();
            this.m_Delete = new Infragistics.Win.Misc.UltraButton();
            this.m_Cancel = new Infragistics.Win.Misc.UltraButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_DescriptionRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Account)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Date)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Amount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Description)).BeginInit();
            this.SuspendLayout();
            // 
            // _header
            // 
            appearance1.FontData.BoldAsString = "True";
            appearance1.TextHAlign = Infragistics.Win.HAlign.Left;
            appearance1.TextVAlign = Infragistics.Win.VAlign.Middle;
            this._header.Appearance = appearance1;
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.Location = new System.Drawing.Point(0, 0);
            this._header.Name = "_header";
            this._header.Padding = new System.Drawing.Size(5, 0);
            this._header.Size = new System.Drawing.Size(464, 23);
            this._header.TabIndex = 0;
            this._header.Text = "[TransactionEditor]";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "Account:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_Account
            // 
            this.m_Account.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            this.m_Account.Location = new System.Drawing.Point(112, 32);
            this.m_Account.Name = "m_Account";
            this.m_Account.Size = new System.Drawing.Size(200, 21);
            this.m_Account.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 21);
            this.label2.TabIndex = 3;
            this.label2.Text = "Date:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_Date
            // 
            this.m_Date.Location = new System.Drawing.Point(112, 56);
            this.m_Date.Name = "m_Date";
            this.m_Date.Size = new System.Drawing.Size(112, 21);
            this.m_Date.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 21);
            this.label3.TabIndex = 5;
            this.label3.Text = "Amount:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_Amount
            // 
            this.m_Amount.Location = new System.Drawing.Point(112, 80);
            this.m_Amount.MaskInput = "$-nn,nnn,nnn,nnn.nn";
            this.m_Amount.Name = "m_Amount";
            this.m_Amount.PromptChar = ' ';
            this.m_Amount.Size = new System.Drawing.Size(112, 21);
            this.m_Amount.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 21);
            this.label4.TabIndex = 7;
            this.label4.Text = "Description:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_Description
            // 
            this.m_Description.Location = new System.Drawing.Point(112, 104);
            this.m_Description.MaxLength = 50;
            this.m_Description.Name = "m_Description";
            this.m_Description.Size = new System.Drawing.Size(320, 21);
            this.m_Description.TabIndex = 8;
            // 
            // m_ValidationManager
            // 
            this.m_ValidationManager.ErrorManager = this.m_ErrorManager;
            // 
            // m_DescriptionRequired
            // 
            this.m_DescriptionRequired.ControlToValidate = this.m_Description;
            this.m_DescriptionRequired.ErrorMessage = "A description is required.";
            this.m_DescriptionRequired.ValidationManager = this.m_ValidationManager;
            // 
            // m_Add
            // 
            this.m_Add.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.m_Add.Location = new System.Drawing.Point(16, 136);
            this.m_Add.Name = "m_Add";
            this.m_Add.SupportThemes = false;
            this.m_Add.TabIndex = 9;
            this.m_Add.Text = "&Add";
            this.m_Add.Click += new System.EventHandler(this.m_Add_Click);
            // 
            // m_Delete
            // 
            this.m_Delete.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.m_Delete.CausesValidation = false;
            this.m_Delete.Location = new System.Drawing.Point(96, 136);
            this.m_Delete.Name = "m_Delete";
            this.m_Delete.SupportThemes = false;
            this.m_Delete.TabIndex = 10;
            this.m_Delete.Text = "&Delete";
            this.m_Delete.Click += new System.EventHandler(this.m_Delete_Click);
            // 
            // m_Cancel
            // 
            this.m_Cancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.m_Cancel.CausesValidation = false;
            this.m_Cancel.Location = new System.Drawing.Point(176, 136);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.SupportThemes = false;
            this.m_Cancel.TabIndex = 11;
            this.m_Cancel.Text = "&Cancel";
            this.m_Cancel.Click += new System.EventHandler(this.m_Cancel_Click);
            // 
            // TransactionEditor
            // 
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_Delete);
            this.Controls.Add(this.m_Add);
            this.Controls.Add(this.m_Description);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.m_Amount);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_Date);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.m_Account);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._header);
            this.Name = "TransactionEditor";
            this.Size = new System.Drawing.Size(464, 296);
            ((System.ComponentModel.ISupportInitialize)(this.m_DescriptionRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Account)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Date)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Amount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Description)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel _header;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private TorsaTo.Stash.Library.AccountTransaction m_Transaction;
        private TransactionEditorMode m_Mode;
        private TorsaTo.Conjecture.Validation.ErrorManager m_ErrorManager;
        private TorsaTo.Conjecture.Validation.ValidationManager m_ValidationManager;
        private TorsaTo.Conjecture.Validation.RequiredFieldValidator m_DescriptionRequired;
        private Infragistics.Win.UltraWinEditors.UltraComboEditor m_Account;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor m_Date;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor m_Amount;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor m_Description;
        private Infragistics.Win.Misc.UltraButton m_Add;
        private Infragistics.Win.Misc.UltraButton m_Delete;
        private Infragistics.Win.Misc.UltraButton m_Cancel;
    }
}
