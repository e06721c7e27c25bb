using TorsaTo.Stash.Library;

namespace TorsaTo.Stash.UserInterface.Tools
{
	/// <summary>
	/// Summary description for LoanCalculator.
	/// </summary>
	partial class LoanCalculator
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton2 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            this._calculatorChoice = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
            this._termDescription = new Infragistics.Win.Misc.UltraLabel();
            this._amountDescription = new Infragistics.Win.Misc.UltraLabel();
            this._repaymentDescription = new Infragistics.Win.Misc.UltraLabel();
            this._loanTermPanel = new System.Windows.Forms.Panel();
            this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            this._months = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            this._years = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
            this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            this._amountBorrowedPanel = new System.Windows.Forms.Panel();
            this._amountBorrowed = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            this._repaymentAmountPanel = new System.Windows.Forms.Panel();
            this._repaymentAmount = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            this._interestRatePanel = new System.Windows.Forms.Panel();
            this._interestRate = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
            this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            this._calculate = new Infragistics.Win.Misc.UltraButton();
            this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            this._loanTermHighlight = new Infragistics.Win.Misc.UltraLabel();
            this._amountBorrowedHighlight = new Infragistics.Win.Misc.UltraLabel();
            this._repaymentAmountHighlight = new Infragistics.Win.Misc.UltraLabel();
            this._calcManager = new Infragistics.Win.UltraWinCalcManager.UltraCalcManager(this.components);
            this._unableToCalculateError = new Infragistics.Win.Misc.UltraLabel();
            ((System.ComponentModel.ISupportInitialize)(this._calculatorChoice)).BeginInit();
            this._loanTermPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._months)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._years)).BeginInit();
            this._amountBorrowedPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._amountBorrowed)).BeginInit();
            this._repaymentAmountPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._repaymentAmount)).BeginInit();
            this._interestRatePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._interestRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._calcManager)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraLabel1
            // 
            this.ultraLabel1.Location = new System.Drawing.Point(8, 8);
            this.ultraLabel1.Name = "ultraLabel1";
            this.ultraLabel1.Size = new System.Drawing.Size(232, 23);
            this.ultraLabel1.TabIndex = 0;
            this.ultraLabel1.Text = "Select what you want to find out:";
            // 
            // _calculatorChoice
            // 
            appearance1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._calculatorChoice.Appearance = appearance1;
            this._calculatorChoice.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
            appearance2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._calculatorChoice.ItemAppearance = appearance2;
            this._calculatorChoice.Location = new System.Drawing.Point(8, 32);
            this._calculatorChoice.Name = "_calculatorChoice";
            this._calculatorChoice.Size = new System.Drawing.Size(488, 21);
            this._calculatorChoice.TabIndex = 1;
            this._calculatorChoice.ValueChanged += new System.EventHandler(this._calculatorChoice_ValueChanged);
            // 
            // _termDescription
            // 
            this._termDescription.Location = new System.Drawing.Point(8, 64);
            this._termDescription.Name = "_termDescription";
            this._termDescription.Size = new System.Drawing.Size(480, 32);
            this._termDescription.TabIndex = 2;
            this._termDescription.Text = "Fill in the amount borrowed, repayment amount and interest rate fields and press 'calculate' to find out how long your loan will go for.";
            // 
            // _amountDescription
            // 
            this._amountDescription.Location = new System.Drawing.Point(10, 64);
            this._amountDescription.Name = "_amountDescription";
            this._amountDescription.Size = new System.Drawing.Size(480, 32);
            this._amountDescription.TabIndex = 3;
            this._amountDescription.Text = "Fill in the loan term, interest rate and repayment amount fields and press \'calcul" +
    "ate\' to find out how much you can borrow.";
            // 
            // _repaymentDescription
            // 
            this._repaymentDescription.Location = new System.Drawing.Point(10, 64);
            this._repaymentDescription.Name = "_repaymentDescription";
            this._repaymentDescription.Size = new System.Drawing.Size(480, 32);
            this._repaymentDescription.TabIndex = 4;
            this._repaymentDescription.Text = "Fill in the amount borrowed, loan term and interest rate fields to find out what " +
    "your repayments will be.";
            // 
            // _loanTermPanel
            // 
            this._loanTermPanel.Controls.Add(this.ultraLabel4);
            this._loanTermPanel.Controls.Add(this._months);
            this._loanTermPanel.Controls.Add(this.ultraLabel3);
            this._loanTermPanel.Controls.Add(this._years);
            this._loanTermPanel.Controls.Add(this.ultraLabel2);
            this._loanTermPanel.Location = new System.Drawing.Point(8, 104);
            this._loanTermPanel.Name = "_loanTermPanel";
            this._loanTermPanel.Size = new System.Drawing.Size(352, 24);
            this._loanTermPanel.TabIndex = 6;
            // 
            // ultraLabel4
            // 
            this.ultraLabel4.Location = new System.Drawing.Point(304, 0);
            this.ultraLabel4.Name = "ultraLabel4";
            this.ultraLabel4.TabIndex = 4;
            this.ultraLabel4.Text = "months";
            // 
            // _months
            // 
            appearance3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._months.Appearance = appearance3;
            this._months.ButtonsRight.Add(spinEditorButton1);
            this._months.Location = new System.Drawing.Point(232, 0);
            this._months.MaskInput = "nn";
            this._months.MaxValue = 11;
            this._months.MinValue = 0;
            this._months.Name = "_months";
            this._months.PromptChar = ' ';
            this._months.Size = new System.Drawing.Size(64, 21);
            this._months.TabIndex = 3;
            this._months.Enter += new System.EventHandler(this._months_Enter);
            // 
            // ultraLabel3
            // 
            this.ultraLabel3.Location = new System.Drawing.Point(192, 0);
            this.ultraLabel3.Name = "ultraLabel3";
            this.ultraLabel3.TabIndex = 2;
            this.ultraLabel3.Text = "years";
            // 
            // _years
            // 
            appearance4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._years.Appearance = appearance4;
            this._years.ButtonsRight.Add(spinEditorButton2);
            this._years.Location = new System.Drawing.Point(120, 0);
            this._years.MaskInput = "nnnnnn";
            this._years.MaxValue = 999999;
            this._years.MinValue = 0;
            this._years.Name = "_years";
            this._years.PromptChar = ' ';
            this._years.Size = new System.Drawing.Size(64, 21);
            this._years.TabIndex = 1;
            this._years.Enter += new System.EventHandler(this._years_Enter);
            // 
            // ultraLabel2
            // 
            this.ultraLabel2.Location = new System.Drawing.Point(0, 0);
            this.ultraLabel2.Name = "ultraLabel2";
            this.ultraLabel2.TabIndex = 0;
            this.ultraLabel2.Text = "Loan term:";
            // 
            // _amountBorrowedPanel
            // 
            this._amountBorrowedPanel.Controls.Add(this._amountBorrowed);
            this._amountBorrowedPanel.Controls.Add(this.ultraLabel7);
            this._amountBorrowedPanel.Location = new System.Drawing.Point(8, 128);
            this._amountBorrowedPanel.Name = "_amountBorrowedPanel";
            this._amountBorrowedPanel.Size = new System.Drawing.Size(352, 24);
            this._amountBorrowedPanel.TabIndex = 7;
            // 
            // _amountBorrowed
            // 
            this._amountBorrowed.Location = new System.Drawing.Point(120, 0);
            this._amountBorrowed.Name = "_amountBorrowed";
            this._amountBorrowed.PromptChar = ' ';
            this._amountBorrowed.Size = new System.Drawing.Size(100, 21);
            this._amountBorrowed.TabIndex = 1;
            this._amountBorrowed.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            this._amountBorrowed.Enter += new System.EventHandler(this._amountBorrowed_Enter);
            // 
            // ultraLabel7
            // 
            this.ultraLabel7.Location = new System.Drawing.Point(0, 0);
            this.ultraLabel7.Name = "ultraLabel7";
            this.ultraLabel7.TabIndex = 0;
            this.ultraLabel7.Text = "Amount borrowed:";
            // 
            // _repaymentAmountPanel
            // 
            this._repaymentAmountPanel.Controls.Add(this._repaymentAmount);
            this._repaymentAmountPanel.Controls.Add(this.ultraLabel5);
            this._repaymentAmountPanel.Location = new System.Drawing.Point(8, 152);
            this._repaymentAmountPanel.Name = "_repaymentAmountPanel";
            this._repaymentAmountPanel.Size = new System.Drawing.Size(352, 24);
            this._repaymentAmountPanel.TabIndex = 8;
            // 
            // _repaymentAmount
            // 
            this._repaymentAmount.Location = new System.Drawing.Point(120, 0);
            this._repaymentAmount.Name = "_repaymentAmount";
            this._repaymentAmount.PromptChar = ' ';
            this._repaymentAmount.Size = new System.Drawing.Size(100, 21);
            this._repaymentAmount.TabIndex = 1;
            this._repaymentAmount.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            this._repaymentAmount.Enter += new System.EventHandler(this._repaymentAmount_Enter);
            // 
            // ultraLabel5
            // 
            this.ultraLabel5.Location = new System.Drawing.Point(0, 0);
            this.ultraLabel5.Name = "ultraLabel5";
            this.ultraLabel5.Size = new System.Drawing.Size(112, 23);
            this.ultraLabel5.TabIndex = 0;
            this.ultraLabel5.Text = "Repayment amount:";
            // 
            // _interestRatePanel
            // 
            this._interestRatePanel.Controls.Add(this._interestRate);
            this._interestRatePanel.Controls.Add(this.ultraLabel6);
            this._interestRatePanel.Location = new System.Drawing.Point(8, 176);
            this._interestRatePanel.Name = "_interestRatePanel";
            this._interestRatePanel.Size = new System.Drawing.Size(352, 24);
            this._interestRatePanel.TabIndex = 9;
            // 
            // _interestRate
            // 
            this._interestRate.Location = new System.Drawing.Point(120, 0);
            this._interestRate.MaskInput = "nn.nn %";
            this._interestRate.Name = "_interestRate";
            this._interestRate.PromptChar = ' ';
            this._interestRate.Size = new System.Drawing.Size(100, 21);
            this._interestRate.TabIndex = 1;
            this._interestRate.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
            this._interestRate.Enter += new System.EventHandler(this._interestRate_Enter);
            // 
            // ultraLabel6
            // 
            this.ultraLabel6.Location = new System.Drawing.Point(0, 0);
            this.ultraLabel6.Name = "ultraLabel6";
            this.ultraLabel6.Size = new System.Drawing.Size(112, 23);
            this.ultraLabel6.TabIndex = 0;
            this.ultraLabel6.Text = "Interest rate:";
            // 
            // _calculate
            // 
            this._calculate.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
            this._calculate.Location = new System.Drawing.Point(8, 208);
            this._calculate.Name = "_calculate";
            this._calculate.ShowFocusRect = false;
            this._calculate.SupportThemes = false;
            this._calculate.TabIndex = 10;
            this._calculate.Text = "Calculate";
            this._calculate.Click += new System.EventHandler(this._calculate_Click);
            // 
            // ultraLabel8
            // 
            this.ultraLabel8.Location = new System.Drawing.Point(8, 248);
            this.ultraLabel8.Name = "ultraLabel8";
            this.ultraLabel8.Size = new System.Drawing.Size(480, 23);
            this.ultraLabel8.TabIndex = 11;
            this.ultraLabel8.Text = "* the results are based on payments and interest being calculated at monthly inte" +
    "rvals.";
            // 
            // _loanTermHighlight
            // 
            this._loanTermHighlight.Location = new System.Drawing.Point(368, 104);
            this._loanTermHighlight.Name = "_loanTermHighlight";
            this._loanTermHighlight.Size = new System.Drawing.Size(24, 23);
            this._loanTermHighlight.TabIndex = 12;
            this._loanTermHighlight.Text = "<<";
            // 
            // _amountBorrowedHighlight
            // 
            this._amountBorrowedHighlight.Location = new System.Drawing.Point(368, 128);
            this._amountBorrowedHighlight.Name = "_amountBorrowedHighlight";
            this._amountBorrowedHighlight.Size = new System.Drawing.Size(24, 23);
            this._amountBorrowedHighlight.TabIndex = 13;
            this._amountBorrowedHighlight.Text = "<<";
            // 
            // _repaymentAmountHighlight
            // 
            this._repaymentAmountHighlight.Location = new System.Drawing.Point(368, 152);
            this._repaymentAmountHighlight.Name = "_repaymentAmountHighlight";
            this._repaymentAmountHighlight.Size = new System.Drawing.Size(24, 23);
            this._repaymentAmountHighlight.TabIndex = 14;
            this._repaymentAmountHighlight.Text = "<<";
            // 
            // _calcManager
            // 
            this._calcManager.ContainingControl = this;
            // 
            // _unableToCalculateError
            // 
            appearance5.BorderColor = System.Drawing.SystemColors.ControlText;
            appearance5.TextVAlign = Infragistics.Win.VAlign.Middle;
            this._unableToCalculateError.Appearance = appearance5;
            this._unableToCalculateError.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
            this._unableToCalculateError.Location = new System.Drawing.Point(96, 208);
            this._unableToCalculateError.Name = "_unableToCalculateError";
            this._unableToCalculateError.Size = new System.Drawing.Size(296, 32);
            this._unableToCalculateError.TabIndex = 16;
            this._unableToCalculateError.Text = "It\'s not possible to calculate an answer based on the values you\'ve entered.";
            // 
            // LoanCalculator
            // 
            this.AutoScroll = true;
            this.AutoScrollMinSize = new System.Drawing.Size(500, 280);
            this.Controls.Add(this._unableToCalculateError);
            this.Controls.Add(this._repaymentAmountHighlight);
            this.Controls.Add(this._amountBorrowedHighlight);
            this.Controls.Add(this._loanTermHighlight);
            this.Controls.Add(this.ultraLabel8);
            this.Controls.Add(this._calculate);
            this.Controls.Add(this._interestRatePanel);
            this.Controls.Add(this._repaymentAmountPanel);
            this.Controls.Add(this._amountBorrowedPanel);
            this.Controls.Add(this._loanTermPanel);
            this.Controls.Add(this._repaymentDescription);
            this.Controls.Add(this._amountDescription);
            this.Controls.Add(this._termDescription);
            this.Controls.Add(this._calculatorChoice);
            this.Controls.Add(this.ultraLabel1);
            this.Name = "LoanCalculator";
            this.Size = new System.Drawing.Size(500, 280);
            ((System.ComponentModel.ISupportInitialize)(this._calculatorChoice)).EndInit();
            this._loanTermPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._months)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._years)).EndInit();
            this._amountBorrowedPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._amountBorrowed)).EndInit();
            this._repaymentAmountPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._repaymentAmount)).EndInit();
            this._interestRatePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._interestRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._calcManager)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _calculatorChoice;
		private Infragistics.Win.Misc.UltraLabel _termDescription;
		private Infragistics.Win.Misc.UltraLabel _amountDescription;
		private Infragistics.Win.Misc.UltraLabel _repaymentDescription;
		private System.Windows.Forms.Panel _loanTermPanel;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor _years;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private System.Windows.Forms.Panel _amountBorrowedPanel;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _amountBorrowed;
		private System.Windows.Forms.Panel _repaymentAmountPanel;
		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _repaymentAmount;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _interestRate;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private System.Windows.Forms.Panel _interestRatePanel;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor _months;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private Infragistics.Win.Misc.UltraButton _calculate;
		private Infragistics.Win.Misc.UltraLabel _loanTermHighlight;
		private Infragistics.Win.Misc.UltraLabel _amountBorrowedHighlight;
		private Infragistics.Win.Misc.UltraLabel _repaymentAmountHighlight;
		private Infragistics.Win.UltraWinCalcManager.UltraCalcManager _calcManager;
		private Infragistics.Win.Misc.UltraLabel _unableToCalculateError;
    }
}
