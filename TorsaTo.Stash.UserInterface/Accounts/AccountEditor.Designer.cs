namespace TorsaTo.Stash.UserInterface.Accounts
{
    partial class AccountEditor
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
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AccountEditor));
            this._header = new Infragistics.Win.Misc.UltraLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.m_DebitCredit = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
            this.label2 = new System.Windows.Forms.Label();
            this.m_ErrorManager = new TorsaTo.Conjecture.Validation.ErrorManager(this.components);
            this.m_ValidationManager = new TorsaTo.Conjecture.Validation.ValidationManager(this.components);
            this.m_NameRequired = new TorsaTo.Conjecture.Validation.RequiredFieldValidator(this.components);
            this.m_Name = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_OpeningBalanceRequired = new TorsaTo.Conjecture.Validation.RequiredFieldValidator(this.components);
            this.m_OpeningBalanceValue = new TorsaTo.Conjecture.Validation.CompareValidator(this.components);
            this.m_OpeningDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
            this.m_OpeningBalance = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.m_Add = new Infragistics.Win.Misc.UltraButton();
            this.m_Delete = new Infragistics.Win.Misc.UltraButton();
            this.m_Cancel = new Infragistics.Win.Misc.UltraButton();
            this.label5 = new System.Windows.Forms.Label();
            this._TargetBalance = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            ((System.ComponentModel.ISupportInitialize)(this.m_DebitCredit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NameRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Name)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_OpeningBalanceRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_OpeningBalanceValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_OpeningDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_OpeningBalance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._TargetBalance)).BeginInit();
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
            this._header.Text = "[AccountEditor]";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 21);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_DebitCredit
            // 
            this.m_DebitCredit.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.m_DebitCredit.CheckedIndex = 0;
            this.m_DebitCredit.ItemAppearance = appearance2;
            valueListItem1.DataValue = "Default Item";
            valueListItem1.DisplayText = "Debit";
            valueListItem2.DataValue = "ValueListItem1";
            valueListItem2.DisplayText = "Credit";
            this.m_DebitCredit.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
            this.m_DebitCredit.ItemSpacingHorizontal = 5;
            this.m_DebitCredit.Location = new System.Drawing.Point(112, 64);
            this.m_DebitCredit.Name = "m_DebitCredit";
            this.m_DebitCredit.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_DebitCredit.Size = new System.Drawing.Size(200, 24);
            this.m_DebitCredit.TabIndex = 4;
            this.m_DebitCredit.Text = "Debit";
            this.m_DebitCredit.TextIndentation = 3;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 21);
            this.label2.TabIndex = 3;
            this.label2.Text = "Type:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_ErrorManager
            // 
            this.m_ErrorManager.Image = ((System.Drawing.Image)(resources.GetObject("m_ErrorManager.Image")));
            // 
            // m_ValidationManager
            // 
            this.m_ValidationManager.ErrorManager = this.m_ErrorManager;
            // 
            // m_NameRequired
            // 
            this.m_NameRequired.ControlToValidate = this.m_Name;
            this.m_NameRequired.ErrorMessage = "A name is required.";
            this.m_NameRequired.ValidationManager = this.m_ValidationManager;
            // 
            // m_Name
            // 
            this.m_Name.Location = new System.Drawing.Point(112, 32);
            this.m_Name.MaxLength = 30;
            this.m_Name.Name = "m_Name";
            this.m_Name.Size = new System.Drawing.Size(320, 21);
            this.m_Name.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(8, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 21);
            this.label3.TabIndex = 5;
            this.label3.Text = "Opening Date:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 112);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 21);
            this.label4.TabIndex = 7;
            this.label4.Text = "Opening Balance:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_OpeningBalanceRequired
            // 
            this.m_OpeningBalanceRequired.ErrorMessage = "Please enter a number.";
            this.m_OpeningBalanceRequired.ValidationManager = this.m_ValidationManager;
            // 
            // m_OpeningBalanceValue
            // 
            this.m_OpeningBalanceValue.ErrorMessage = "A numeric value is required.";
            this.m_OpeningBalanceValue.Operator = TorsaTo.Conjecture.Validation.ValidationCompareOperator.DataTypeCheck;
            this.m_OpeningBalanceValue.Precedence = 1;
            this.m_OpeningBalanceValue.Type = TorsaTo.Conjecture.Validation.ValidationDataType.Currency;
            this.m_OpeningBalanceValue.ValidationManager = this.m_ValidationManager;
            // 
            // m_OpeningDate
            // 
            this.m_OpeningDate.Location = new System.Drawing.Point(112, 88);
            this.m_OpeningDate.Name = "m_OpeningDate";
            this.m_OpeningDate.Size = new System.Drawing.Size(112, 21);
            this.m_OpeningDate.TabIndex = 6;
            // 
            // m_OpeningBalance
            // 
            this.m_OpeningBalance.Location = new System.Drawing.Point(112, 112);
            this.m_OpeningBalance.MaskInput = "$-nn,nnn,nnn,nnn.nn";
            this.m_OpeningBalance.Name = "m_OpeningBalance";
            this.m_OpeningBalance.PromptChar = ' ';
            this.m_OpeningBalance.Size = new System.Drawing.Size(112, 21);
            this.m_OpeningBalance.TabIndex = 8;
            // 
            // m_Add
            // 
            this.m_Add.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.m_Add.Location = new System.Drawing.Point(16, 168);
            this.m_Add.Name = "m_Add";
            this.m_Add.SupportThemes = false;
            this.m_Add.TabIndex = 12;
            this.m_Add.Text = "&Add";
            this.m_Add.Click += new System.EventHandler(this.m_Add_Click);
            // 
            // m_Delete
            // 
            this.m_Delete.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.m_Delete.CausesValidation = false;
            this.m_Delete.Location = new System.Drawing.Point(96, 168);
            this.m_Delete.Name = "m_Delete";
            this.m_Delete.SupportThemes = false;
            this.m_Delete.TabIndex = 13;
            this.m_Delete.Text = "&Delete";
            this.m_Delete.Click += new System.EventHandler(this.m_Delete_Click);
            // 
            // m_Cancel
            // 
            this.m_Cancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button3D;
            this.m_Cancel.CausesValidation = false;
            this.m_Cancel.Location = new System.Drawing.Point(176, 168);
            this.m_Cancel.Name = "m_Cancel";
            this.m_Cancel.SupportThemes = false;
            this.m_Cancel.TabIndex = 14;
            this.m_Cancel.Text = "&Cancel";
            this.m_Cancel.Click += new System.EventHandler(this.m_Cancel_Click);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 21);
            this.label5.TabIndex = 10;
            this.label5.Text = "Target Balance:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _TargetBalance
            // 
            this._TargetBalance.Location = new System.Drawing.Point(112, 136);
            this._TargetBalance.MaskInput = "$-nn,nnn,nnn,nnn.nn";
            this._TargetBalance.Name = "_TargetBalance";
            this._TargetBalance.PromptChar = ' ';
            this._TargetBalance.Size = new System.Drawing.Size(112, 21);
            this._TargetBalance.TabIndex = 11;
            // 
            // AccountEditor
            // 
            this.Controls.Add(this._TargetBalance);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.m_Cancel);
            this.Controls.Add(this.m_Delete);
            this.Controls.Add(this.m_Add);
            this.Controls.Add(this.m_OpeningBalance);
            this.Controls.Add(this.m_OpeningDate);
            this.Controls.Add(this.m_Name);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_DebitCredit);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._header);
            this.Name = "AccountEditor";
            this.Size = new System.Drawing.Size(464, 296);
            ((System.ComponentModel.ISupportInitialize)(this.m_DebitCredit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_NameRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Name)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_OpeningBalanceRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_OpeningBalanceValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_OpeningDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_OpeningBalance)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._TargetBalance)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Infragistics.Win.Misc.UltraLabel _header;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private Library.Account m_Account;
        private Infragistics.Win.UltraWinEditors.UltraOptionSet m_DebitCredit;
        private TorsaTo.Conjecture.Validation.ErrorManager m_ErrorManager;
        private TorsaTo.Conjecture.Validation.ValidationManager m_ValidationManager;
        private TorsaTo.Conjecture.Validation.RequiredFieldValidator m_NameRequired;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private TorsaTo.Conjecture.Validation.RequiredFieldValidator m_OpeningBalanceRequired;
        private TorsaTo.Conjecture.Validation.CompareValidator m_OpeningBalanceValue;
        private AccountEditorMode m_Mode;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor m_Name;
        private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor m_OpeningDate;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor m_OpeningBalance;
        private Infragistics.Win.Misc.UltraButton m_Add;
        private Infragistics.Win.Misc.UltraButton m_Delete;
        private Infragistics.Win.Misc.UltraButton m_Cancel;
        private System.Windows.Forms.Label label5;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _TargetBalance;
    }
}
