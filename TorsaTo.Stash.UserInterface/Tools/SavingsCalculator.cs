/*
 * A WinForms user control that answers one of three savings questions from five inputs: current
 * savings, a term in years and months, the total saved, a regular top-up and an annual interest
 * rate. The combo box picks the mode, and OnCalculatorChanged shows that mode's description and
 * "<<" marker and makes the mode's result editor read-only. The Calculate button sends control to
 * one routine per mode. Each routine fills the shared calc manager's named references, evaluates a
 * formula string and writes the answer back into the read-only editor. On an error, NaN or
 * infinite result it writes zero instead and shows the error label.
 */
using System;
using System.Windows.Forms;

namespace TorsaTo.Stash.UserInterface.Tools
{
  public class SavingsCalculator : UserControl
  {

    #region Attributes

    /// <summary>
    /// Each value is stored as the data value of a combo item, and SelectedType and
    /// OnCalculatorChanged cast the combo's value back to this enum.
    /// </summary>
    public enum CalculatorType
    {
      AmountSaved,
      SavingsTerm,
      PaymentAmount
    }

    #endregion

    #region Component Designer generated code

    /// <summary>
    /// The three "&lt;&lt;" labels sit beside the term, total and top-up rows. Only the one for the
    /// field being solved is shown.
    /// </summary>
    private Infragistics.Win.Misc.UltraLabel _repaymentAmountHighlight;
    private Infragistics.Win.Misc.UltraLabel _totalHighlight;
    private Infragistics.Win.Misc.UltraLabel _termHighlight;
    private Infragistics.Win.Misc.UltraLabel ultraLabel8;
    private Infragistics.Win.Misc.UltraButton _calculate;
    private System.Windows.Forms.Panel _interestRatePanel;
    private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _interestRate;
    private Infragistics.Win.Misc.UltraLabel ultraLabel6;
    private System.Windows.Forms.Panel _repaymentAmountPanel;
    private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _repaymentAmount;
    private Infragistics.Win.Misc.UltraLabel ultraLabel5;
    private System.Windows.Forms.Panel _amountSavedPanel;
    private Infragistics.Win.Misc.UltraLabel ultraLabel7;
    private System.Windows.Forms.Panel _loanTermPanel;
    private Infragistics.Win.Misc.UltraLabel ultraLabel4;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor _months;
    private Infragistics.Win.Misc.UltraLabel ultraLabel3;
    private Infragistics.Win.UltraWinEditors.UltraNumericEditor _years;
    private Infragistics.Win.Misc.UltraLabel ultraLabel2;
    private Infragistics.Win.Misc.UltraLabel _repaymentDescription;
    private Infragistics.Win.Misc.UltraLabel _amountDescription;
    private Infragistics.Win.Misc.UltraLabel _termDescription;
    private Infragistics.Win.UltraWinEditors.UltraComboEditor _calculatorChoice;
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    /// <summary>
    /// The Calculate routines show this label on failure, and both Calculate and a mode change hide
    /// it again.
    /// </summary>
    private Infragistics.Win.Misc.UltraLabel _unableToCalculateError;
    private System.Windows.Forms.Panel panel1;
    private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _currentSavings;
    private Infragistics.Win.Misc.UltraLabel ultraLabel9;
    private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _amountSaved;
    /// <summary>
    /// Evaluates the formula strings below. Its NamedReferences collection is shared by all three
    /// calculations, so each one clears it before adding its own values.
    /// </summary>
    private Infragistics.Win.UltraWinCalcManager.UltraCalcManager _calcManager;
    private System.ComponentModel.IContainer components = null;

    #endregion

    #region Constructors etc

    /// <summary>
    /// The cast assumes the first right-hand button of the years and months editors is the spin
    /// button added in InitializeComponent. Its clicks go to the custom handlers below.
    /// </summary>
    public SavingsCalculator()
    {
      InitializeComponent();

      _calculatorChoice.Items.Add(CalculatorType.AmountSaved, "How much can I save?");
      _calculatorChoice.Items.Add(CalculatorType.SavingsTerm, "How long will I have to save for?");
      _calculatorChoice.Items.Add(CalculatorType.PaymentAmount, "How much will I have to put away?");
      var yearsUpButton = (Infragistics.Win.UltraWinEditors.SpinEditorButton)_years.ButtonsRight[0];
      yearsUpButton.SpinButtonClick += new Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler(yearsUpDown_SpinButtonClick);
      var monthsUpButton = (Infragistics.Win.UltraWinEditors.SpinEditorButton)_months.ButtonsRight[0];
      monthsUpButton.SpinButtonClick += new Infragistics.Win.UltraWinEditors.SpinButtonClickEventHandler(monthsUpDown_SpinButtonClick);

    }

    /// <summary>
    /// Setting the value raises ValueChanged, so the AmountSaved layout is applied on load. Until
    /// then every description, marker and the error label are visible, and SelectedType has no
    /// value to cast.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
      _calculatorChoice.Value = CalculatorType.AmountSaved;
    }


    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton1 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinEditors.SpinEditorButton spinEditorButton2 = new Infragistics.Win.UltraWinEditors.SpinEditorButton();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      this._repaymentAmountHighlight = new Infragistics.Win.Misc.UltraLabel();
      this._totalHighlight = new Infragistics.Win.Misc.UltraLabel();
      this._termHighlight = new Infragistics.Win.Misc.UltraLabel();
      this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
      this._calculate = new Infragistics.Win.Misc.UltraButton();
      this._interestRatePanel = new System.Windows.Forms.Panel();
      this._interestRate = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
      this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
      this._repaymentAmountPanel = new System.Windows.Forms.Panel();
      this._repaymentAmount = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
      this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
      this._amountSavedPanel = new System.Windows.Forms.Panel();
      this._amountSaved = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
      this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
      this._loanTermPanel = new System.Windows.Forms.Panel();
      this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
      this._months = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
      this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
      this._years = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
      this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
      this._repaymentDescription = new Infragistics.Win.Misc.UltraLabel();
      this._amountDescription = new Infragistics.Win.Misc.UltraLabel();
      this._termDescription = new Infragistics.Win.Misc.UltraLabel();
      this._calculatorChoice = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
      this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
      this._unableToCalculateError = new Infragistics.Win.Misc.UltraLabel();
      this.panel1 = new System.Windows.Forms.Panel();
      this._currentSavings = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
      this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
      this._calcManager = new Infragistics.Win.UltraWinCalcManager.UltraCalcManager(this.components);
      this._interestRatePanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._interestRate)).BeginInit();
      this._repaymentAmountPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._repaymentAmount)).BeginInit();
      this._amountSavedPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._amountSaved)).BeginInit();
      this._loanTermPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._months)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._years)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._calculatorChoice)).BeginInit();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._currentSavings)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._calcManager)).BeginInit();
      this.SuspendLayout();
      // 
      // _repaymentAmountHighlight
      // 
      this._repaymentAmountHighlight.Location = new System.Drawing.Point(366, 176);
      this._repaymentAmountHighlight.Name = "_repaymentAmountHighlight";
      this._repaymentAmountHighlight.Size = new System.Drawing.Size(24, 23);
      this._repaymentAmountHighlight.TabIndex = 30;
      this._repaymentAmountHighlight.Text = "<<";
      // 
      // _totalHighlight
      // 
      this._totalHighlight.Location = new System.Drawing.Point(366, 152);
      this._totalHighlight.Name = "_totalHighlight";
      this._totalHighlight.Size = new System.Drawing.Size(24, 23);
      this._totalHighlight.TabIndex = 29;
      this._totalHighlight.Text = "<<";
      // 
      // _termHighlight
      // 
      this._termHighlight.Location = new System.Drawing.Point(366, 128);
      this._termHighlight.Name = "_termHighlight";
      this._termHighlight.Size = new System.Drawing.Size(24, 23);
      this._termHighlight.TabIndex = 28;
      this._termHighlight.Text = "<<";
      // 
      // ultraLabel8
      // 
      this.ultraLabel8.Location = new System.Drawing.Point(6, 272);
      this.ultraLabel8.Name = "ultraLabel8";
      this.ultraLabel8.Size = new System.Drawing.Size(480, 23);
      this.ultraLabel8.TabIndex = 27;
      this.ultraLabel8.Text = "* the results are based on payments and interest being calculated at monthly inte" +
          "rvals.";
      // 
      // _calculate
      // 
      this._calculate.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
      this._calculate.Location = new System.Drawing.Point(6, 232);
      this._calculate.Name = "_calculate";
      this._calculate.ShowFocusRect = false;
      this._calculate.SupportThemes = false;
      this._calculate.TabIndex = 26;
      this._calculate.Text = "Calculate";
      this._calculate.Click += new System.EventHandler(this._calculate_Click);
      // 
      // _interestRatePanel
      // 
      this._interestRatePanel.Controls.Add(this._interestRate);
      this._interestRatePanel.Controls.Add(this.ultraLabel6);
      this._interestRatePanel.Location = new System.Drawing.Point(6, 200);
      this._interestRatePanel.Name = "_interestRatePanel";
      this._interestRatePanel.Size = new System.Drawing.Size(352, 24);
      this._interestRatePanel.TabIndex = 25;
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
      // _repaymentAmountPanel
      // 
      this._repaymentAmountPanel.Controls.Add(this._repaymentAmount);
      this._repaymentAmountPanel.Controls.Add(this.ultraLabel5);
      this._repaymentAmountPanel.Location = new System.Drawing.Point(6, 176);
      this._repaymentAmountPanel.Name = "_repaymentAmountPanel";
      this._repaymentAmountPanel.Size = new System.Drawing.Size(352, 24);
      this._repaymentAmountPanel.TabIndex = 24;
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
      this.ultraLabel5.Text = "Regular topup:";
      // 
      // _amountSavedPanel
      // 
      this._amountSavedPanel.Controls.Add(this._amountSaved);
      this._amountSavedPanel.Controls.Add(this.ultraLabel7);
      this._amountSavedPanel.Location = new System.Drawing.Point(6, 152);
      this._amountSavedPanel.Name = "_amountSavedPanel";
      this._amountSavedPanel.Size = new System.Drawing.Size(352, 24);
      this._amountSavedPanel.TabIndex = 23;
      // 
      // _amountSaved
      // 
      this._amountSaved.Location = new System.Drawing.Point(120, 0);
      this._amountSaved.Name = "_amountSaved";
      this._amountSaved.PromptChar = ' ';
      this._amountSaved.Size = new System.Drawing.Size(100, 21);
      this._amountSaved.TabIndex = 1;
      this._amountSaved.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
      this._amountSaved.Enter += new System.EventHandler(this._amountSaved_Enter);
      // 
      // ultraLabel7
      // 
      this.ultraLabel7.Location = new System.Drawing.Point(0, 0);
      this.ultraLabel7.Name = "ultraLabel7";
      this.ultraLabel7.TabIndex = 0;
      this.ultraLabel7.Text = "Total saved:";
      // 
      // _loanTermPanel
      // 
      this._loanTermPanel.Controls.Add(this.ultraLabel4);
      this._loanTermPanel.Controls.Add(this._months);
      this._loanTermPanel.Controls.Add(this.ultraLabel3);
      this._loanTermPanel.Controls.Add(this._years);
      this._loanTermPanel.Controls.Add(this.ultraLabel2);
      this._loanTermPanel.Location = new System.Drawing.Point(6, 128);
      this._loanTermPanel.Name = "_loanTermPanel";
      this._loanTermPanel.Size = new System.Drawing.Size(352, 24);
      this._loanTermPanel.TabIndex = 22;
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
      appearance1.ForeColor = System.Drawing.SystemColors.WindowText;
      this._months.Appearance = appearance1;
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
      appearance2.ForeColor = System.Drawing.SystemColors.WindowText;
      this._years.Appearance = appearance2;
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
      this.ultraLabel2.Text = "Savings term:";
      // 
      // _repaymentDescription
      // 
      this._repaymentDescription.Location = new System.Drawing.Point(8, 64);
      this._repaymentDescription.Name = "_repaymentDescription";
      this._repaymentDescription.Size = new System.Drawing.Size(480, 32);
      this._repaymentDescription.TabIndex = 20;
      this._repaymentDescription.Text = "Fill in how much you currently have saved, how long you want to save for, how muc" +
          "h you want to save in total and the interest rate to find out how much extra you" +
          " need to save.";
      // 
      // _amountDescription
      // 
      this._amountDescription.Location = new System.Drawing.Point(8, 64);
      this._amountDescription.Name = "_amountDescription";
      this._amountDescription.Size = new System.Drawing.Size(480, 32);
      this._amountDescription.TabIndex = 19;
      this._amountDescription.Text = "Fill in how much you currently have saved, how long you want to save for, how muc" +
          "h extra you\'ll put away and the interest rate to find out how much you can save." +
          "";
      // 
      // _termDescription
      // 
      this._termDescription.Location = new System.Drawing.Point(6, 64);
      this._termDescription.Name = "_termDescription";
      this._termDescription.Size = new System.Drawing.Size(480, 32);
      this._termDescription.TabIndex = 18;
      this._termDescription.Text = "Fill in how much you currently have saved, how much you want to save, how much ex" +
          "tra you\'ll put away and the interest rate to find out how long you need to save" +
          " for.";
      // 
      // _calculatorChoice
      // 
      appearance3.ForeColor = System.Drawing.SystemColors.WindowText;
      this._calculatorChoice.Appearance = appearance3;
      this._calculatorChoice.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
      appearance4.ForeColor = System.Drawing.SystemColors.WindowText;
      this._calculatorChoice.ItemAppearance = appearance4;
      this._calculatorChoice.Location = new System.Drawing.Point(6, 32);
      this._calculatorChoice.Name = "_calculatorChoice";
      this._calculatorChoice.Size = new System.Drawing.Size(488, 21);
      this._calculatorChoice.TabIndex = 17;
      this._calculatorChoice.ValueChanged += new System.EventHandler(this._calculatorChoice_ValueChanged);
      // 
      // ultraLabel1
      // 
      this.ultraLabel1.Location = new System.Drawing.Point(6, 8);
      this.ultraLabel1.Name = "ultraLabel1";
      this.ultraLabel1.Size = new System.Drawing.Size(232, 23);
      this.ultraLabel1.TabIndex = 16;
      this.ultraLabel1.Text = "Select what you want to find out:";
      // 
      // _unableToCalculateError
      // 
      appearance5.BorderColor = System.Drawing.SystemColors.ControlText;
      appearance5.TextVAlign = Infragistics.Win.VAlign.Middle;
      this._unableToCalculateError.Appearance = appearance5;
      this._unableToCalculateError.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Solid;
      this._unableToCalculateError.Location = new System.Drawing.Point(102, 232);
      this._unableToCalculateError.Name = "_unableToCalculateError";
      this._unableToCalculateError.Size = new System.Drawing.Size(296, 32);
      this._unableToCalculateError.TabIndex = 32;
      this._unableToCalculateError.Text = "It\'s not possible to calculate an answer based on the values you\'ve entered.";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this._currentSavings);
      this.panel1.Controls.Add(this.ultraLabel9);
      this.panel1.Location = new System.Drawing.Point(6, 104);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(352, 24);
      this.panel1.TabIndex = 33;
      // 
      // _currentSavings
      // 
      this._currentSavings.Location = new System.Drawing.Point(120, 0);
      this._currentSavings.Name = "_currentSavings";
      this._currentSavings.PromptChar = ' ';
      this._currentSavings.Size = new System.Drawing.Size(100, 21);
      this._currentSavings.TabIndex = 1;
      this._currentSavings.TabNavigation = Infragistics.Win.UltraWinMaskedEdit.MaskedEditTabNavigation.NextControl;
      this._currentSavings.Enter += new System.EventHandler(this._currentSavings_Enter);
      // 
      // ultraLabel9
      // 
      this.ultraLabel9.Location = new System.Drawing.Point(0, 0);
      this.ultraLabel9.Name = "ultraLabel9";
      this.ultraLabel9.TabIndex = 0;
      this.ultraLabel9.Text = "Current savings:";
      // 
      // _calcManager
      // 
      this._calcManager.ContainingControl = this;
      // 
      // SavingsCalculator
      // 
      this.Controls.Add(this.panel1);
      this.Controls.Add(this._unableToCalculateError);
      this.Controls.Add(this._repaymentAmountHighlight);
      this.Controls.Add(this._totalHighlight);
      this.Controls.Add(this._termHighlight);
      this.Controls.Add(this.ultraLabel8);
      this.Controls.Add(this._calculate);
      this.Controls.Add(this._interestRatePanel);
      this.Controls.Add(this._repaymentAmountPanel);
      this.Controls.Add(this._amountSavedPanel);
      this.Controls.Add(this._loanTermPanel);
      this.Controls.Add(this._calculatorChoice);
      this.Controls.Add(this.ultraLabel1);
      this.Controls.Add(this._repaymentDescription);
      this.Controls.Add(this._amountDescription);
      this.Controls.Add(this._termDescription);
      this.Name = "SavingsCalculator";
      this.Size = new System.Drawing.Size(500, 400);
      this._interestRatePanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._interestRate)).EndInit();
      this._repaymentAmountPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._repaymentAmount)).EndInit();
      this._amountSavedPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._amountSaved)).EndInit();
      this._loanTermPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._months)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._years)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._calculatorChoice)).EndInit();
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this._currentSavings)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._calcManager)).EndInit();
      this.ResumeLayout(false);

    }
    
    #endregion

    #region Private Methods
    private void DisplayUnableToCalculateError()
    {
      this._unableToCalculateError.Show();
    }
    private void HideUnableToCalculateError()
    {
      this._unableToCalculateError.Hide();
    }

    /// <summary>
    /// Ignores clicks while the editor is read-only, which is the case in SavingsTerm mode.
    /// NextItem lowers the value and the other button raises it, kept between 0 and the editor's
    /// MaxValue of 999999.
    /// </summary>
    private void yearsUpDown_SpinButtonClick(object sender, Infragistics.Win.UltraWinEditors.SpinButtonClickEventArgs e)
    {
      if (_years.ReadOnly) return;
      if (e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.NextItem)
      {
        int newValue = (int)_years.Value;
        if (newValue > (int)_months.MinValue)
        {
          _years.Value = --newValue;
        }
      }
      else
      {
        int newValue = (int)_years.Value;
        if (newValue < (int)_years.MaxValue)
        {
          _years.Value = ++newValue;
        }
      }
    }

    /// <summary>
    /// Works like the years handler within 0 to 11. Stepping past either end stops there and does
    /// not carry into years.
    /// </summary>
    private void monthsUpDown_SpinButtonClick(object sender, Infragistics.Win.UltraWinEditors.SpinButtonClickEventArgs e)
    {
      if (_months.ReadOnly) return;
      if (e.ButtonType == Infragistics.Win.UltraWinEditors.SpinButtonItem.NextItem)
      {
        int newValue = (int)_months.Value;
        if (newValue > (int)_months.MinValue)
        {
          _months.Value = --newValue;
        }
      }
      else
      {
        int newValue = (int)_months.Value;
        if (newValue < (int)_months.MaxValue)
        {
          _months.Value = ++newValue;
        }
      }
    }

    private void _calculate_Click(object sender, EventArgs e)
    {
      Calculate();
    }

    private CalculatorType SelectedType
    {
      get
      {
        return (CalculatorType)_calculatorChoice.Value;
      }
    }

    /// <summary>
    /// The error is hidden first so that a failure from an earlier run does not remain on screen
    /// after this one succeeds.
    /// </summary>
    private void Calculate()
    {
      this.HideUnableToCalculateError();

      switch (this.SelectedType)
      {
        case CalculatorType.AmountSaved:
          CalculateAmountSaved();
          break;
        case CalculatorType.PaymentAmount:
          CalculatePaymentAmount();
          break;
        case CalculatorType.SavingsTerm:
          CalculateSavingsTerm();
          break;
      }
    }

    private decimal Pv
    {
      get { return this._currentSavings.Value; }
    }

    private decimal Pmt
    {
      get { return this._repaymentAmount.Value; }
    }

    /// <summary>
    /// The total number of months, used as the period count. For example, 2 years and 3 months
    /// gives 27.
    /// </summary>
    private decimal Nper
    {
      get { return ((int)this._years.Value * 12) + ((int)this._months.Value); }
    }

    /// <summary>
    /// Turns the annual percentage into a monthly fraction. For example, 6.00 % gives 0.06 / 12 =
    /// 0.005.
    /// </summary>
    private decimal Rate
    {
      get { return (this._interestRate.Value / 100) / 12; }
    }

    private decimal Fv
    {
      get { return this._amountSaved.Value; }
    }

    /// <summary>
    /// Steps through each month: it adds the top-up, then applies one month's interest through the
    /// formula and rounds the result to cents. Example: Pv 1000, Pmt 100 and 12 % give a monthly
    /// rate of 0.01. Month 1 is 1100 × 1.01 = 1111.00, and month 2 is 1211 × 1.01 = 1223.11. With a
    /// term of zero months the result is Pv unchanged.
    /// </summary>
    private void CalculateAmountSaved()
    {
      decimal result = this.Pv;

      string formula = "[//pv]*(1 + [//rate])";

      for (int i = 0; i < Nper; i++)
      {
        // The references are rebuilt each month so the formula sees the balance that includes this
        // month's top-up.
        this._calcManager.NamedReferences.Clear();
        result += Pmt;
        this._calcManager.NamedReferences.Add("pv", result.ToString());
        this._calcManager.NamedReferences.Add("rate", Rate.ToString());
        var calcResult = this._calcManager.Calculate(formula);
        if (calcResult.IsError)
        {
          _amountSaved.Value = 0;
          DisplayUnableToCalculateError();
          return;
        }
        else
        {
          var v = (double)calcResult.Value;
          if (Double.IsNaN(v) || Double.IsInfinity(v))
          {
            DisplayUnableToCalculateError();
            _amountSaved.Value = 0;
            return;
          }
          else
          {
            result = Convert.ToDecimal(v);
            // Rounding inside the loop means each month's interest is computed on an amount
            // already held to two decimal places.
            result = Math.Round(result, 2);
          }
        }
      }

      _amountSaved.Value = result;
    }

    /// <summary>
    /// Evaluates the calc manager's pmt function once over the whole term. fv is negated so it has
    /// the opposite sign to pv. The value is written unrounded and with whatever sign pmt returns.
    /// </summary>
    private void CalculatePaymentAmount()
    {
      string formula = "pmt([//rate],[//nper],[//pv],[//fv])";
      this._calcManager.NamedReferences.Clear();
      this._calcManager.NamedReferences.Add("rate", Rate.ToString());
      this._calcManager.NamedReferences.Add("nper", Nper.ToString());
      this._calcManager.NamedReferences.Add("pv", Pv.ToString());
      this._calcManager.NamedReferences.Add("fv", ((-1) * Fv).ToString());

      var result = this._calcManager.Calculate(formula);
      if (result.IsError)
      {
        _repaymentAmount.Value = 0;
        DisplayUnableToCalculateError();
      }
      else
      {
        var v = (double)result.Value;
        if (Double.IsNaN(v) || Double.IsInfinity(v))
        {
          DisplayUnableToCalculateError();
          _repaymentAmount.Value = 0;
        }
        else
        {
          _repaymentAmount.Value = Convert.ToDecimal(v);
        }
      }
    }

    /// <summary>
    /// Evaluates nper with the top-up and current savings negated and the target positive, so
    /// pay-ins and the target have opposite signs. A negative period count is treated as
    /// impossible, the same as an error, NaN or infinity.
    /// </summary>
    private void CalculateSavingsTerm()
    {
      string formula = "nper([//rate],[//pmt],[//pv],[//fv])";
      this._calcManager.NamedReferences.Clear();
      this._calcManager.NamedReferences.Add("rate", Rate.ToString());
      this._calcManager.NamedReferences.Add("pmt", ((-1) * Pmt).ToString());
      this._calcManager.NamedReferences.Add("pv", ((-1) * Pv).ToString());
      this._calcManager.NamedReferences.Add("Fv", Fv.ToString());

      var result = this._calcManager.Calculate(formula);
      if (result.IsError)
      {
        _years.Value = 0;
        _months.Value = 0;
        DisplayUnableToCalculateError();
      }
      else
      {
        var v = (double)result.Value;
        if (Double.IsNaN(v) || Double.IsInfinity(v) || v < 0)
        {
          DisplayUnableToCalculateError();
          _years.Value = 0;
          _months.Value = 0;
        }
        else
        {
          // Rounds up to whole months and then splits the count. For example, 27.3 becomes 28,
          // which gives 2 years and 4 months.
          v = Math.Ceiling(v);
          int years = (int)(v / 12);
          int months = (int)v - (years * 12);
          _years.Value = Math.Abs(years);
          _months.Value = Math.Abs(months);
        }
      }
    }
    private void _calculatorChoice_ValueChanged(object sender, EventArgs e)
    {
      OnCalculatorChanged();
    }

    /// <summary>
    /// Exactly one mode is shown. Its Show method makes its output read-only, and the Hide methods
    /// make the other modes' fields editable again, so every field except the answer can be typed
    /// into.
    /// </summary>
    private void OnCalculatorChanged()
    {
      this.HideUnableToCalculateError();

      CalculatorType mode = (CalculatorType)this._calculatorChoice.Value;
      switch (mode)
      {
        case CalculatorType.SavingsTerm:
          {
            ShowSavingsTerm();
            HideAmountSaved();
            HidePaymentAmount();
            break;
          }

        case CalculatorType.AmountSaved:
          {
            HideSavingsTerm();
            ShowAmountSaved();
            HidePaymentAmount();
            break;
          }

        case CalculatorType.PaymentAmount:
          {
            HideSavingsTerm();
            HideAmountSaved();
            ShowPaymentAmount();
            break;
          }
      }
    }

    // Mode visibiliy
    private void ShowSavingsTerm()
    {
      this._termDescription.Show();
      this._termHighlight.Show();
      // Read-only also makes the spin handlers ignore clicks, so the computed term cannot be
      // stepped.
      this._years.ReadOnly = true;
      this._months.ReadOnly = true;
    }
    private void HideSavingsTerm()
    {
      this._termDescription.Hide();
      this._termHighlight.Hide();
      this._years.ReadOnly = false;
      this._months.ReadOnly = false;
    }

    private void ShowAmountSaved()
    {
      this._amountDescription.Show();
      this._totalHighlight.Show();
      this._amountSaved.ReadOnly = true;
    }
    private void HideAmountSaved()
    {
      this._amountDescription.Hide();
      this._totalHighlight.Hide();
      this._amountSaved.ReadOnly = false;
    }

    private void ShowPaymentAmount()
    {
      this._repaymentDescription.Show();
      this._repaymentAmountHighlight.Show();
      this._repaymentAmount.ReadOnly = true;
    }
    private void HidePaymentAmount()
    {
      this._repaymentDescription.Hide();
      this._repaymentAmountHighlight.Hide();
      this._repaymentAmount.ReadOnly = false;
    }

    #endregion

    #region Editor Behavior - Select All on Enter

    /// <summary>
    /// Each editor selects its whole content on entry, so typing replaces the value instead of
    /// inserting into the mask.
    /// </summary>
    private void _currentSavings_Enter(object sender, EventArgs e)
    {
      this._currentSavings.SelectAll();
    }

    private void _years_Enter(object sender, EventArgs e)
    {
      this._years.SelectAll();
    }
    private void _months_Enter(object sender, EventArgs e)
    {
      this._months.SelectAll();
    }
    private void _amountSaved_Enter(object sender, EventArgs e)
    {
      this._amountSaved.SelectAll();
    }

    private void _repaymentAmount_Enter(object sender, EventArgs e)
    {
      this._repaymentAmount.SelectAll();
    }

    private void _interestRate_Enter(object sender, EventArgs e)
    {
      this._interestRate.SelectAll();
    }

    #endregion
  }
}
