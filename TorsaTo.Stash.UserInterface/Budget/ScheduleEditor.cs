/*
 * Lets the user edit a budget Schedule. BindSchedule copies a schedule's fields into the controls.
 * BindUIToSchedule writes the controls back and then moves Begins to the first real occurrence for
 * weekly, monthly and yearly patterns. Change handlers swap overlapping panels as the amount type,
 * recurrence type and end type change. The account combos are filled from the application's
 * account list on load and refilled, with their selections kept, whenever that list raises
 * AccountListUpdated. A schedule assigned before the control exists is bound in OnLoad, after the
 * fixed and account combos are filled, because binding selects items that must already be in those
 * combos.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinGrid;

using TorsaTo.Stash.Library;
using TorsaTo.Stash.UserInterface.Interfaces;

namespace TorsaTo.Stash.UserInterface.Budget
{
	/// <summary>
	/// Callers must set Schedule before calling BindUIToSchedule, since every binding method reads
	/// or writes _schedule directly.
	/// </summary>
	public class ScheduleEditor : System.Windows.Forms.UserControl
	{
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor _description;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet _amountType;
		private Infragistics.Win.Misc.UltraLabel ultraLabel3;
		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _fixedAmount;
		private System.Windows.Forms.Panel _fixedPanel;
		private System.Windows.Forms.Panel _interestPanel;
		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _interestRate;
		private Infragistics.Win.Misc.UltraLabel ultraLabel5;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _interestAccount;
		private Infragistics.Win.Misc.UltraLabel ultraLabel4;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _accountOut;
		private Infragistics.Win.Misc.UltraLabel ultraLabel6;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _accountIn;
		private Infragistics.Win.Misc.UltraLabel ultraLabel7;
		private Infragistics.Win.Misc.UltraLabel ultraLabel8;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor _occurrsOn;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor _recurringSchedule;
		private System.Windows.Forms.Panel _recurrPanel;
		private Infragistics.Win.Misc.UltraLabel ultraLabel9;
		private Infragistics.Win.UltraWinEditors.UltraOptionSet _recurringType;
		private System.Windows.Forms.Panel _monthlyOptions;
		private Infragistics.Win.Misc.UltraLabel ultraLabel11;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor _monthlySpecialFrequency;
		private Infragistics.Win.Misc.UltraLabel ultraLabel17;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _monthlyWeekDay;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _monthlyOrdinal;
		private System.Windows.Forms.RadioButton _monthlySpecial;
		private Infragistics.Win.Misc.UltraLabel ultraLabel18;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor _monthlyFrequency;
		private Infragistics.Win.Misc.UltraLabel ultraLabel19;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor _monthlyDay;
		private System.Windows.Forms.RadioButton _monthlyNormal;
		private System.Windows.Forms.Panel _yearlyOptions;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _yearlySpecialMonth;
		private Infragistics.Win.Misc.UltraLabel ultraLabel10;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _yearlyDayOfWeek;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _yearlyOrdinal;
		private System.Windows.Forms.RadioButton _yearlySpecial;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor _yearlyDay;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _yearlyMonth;
		private System.Windows.Forms.RadioButton _yearlyNormal;
		private System.Windows.Forms.Panel _dailyOptions;
		private Infragistics.Win.Misc.UltraLabel ultraLabel15;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor _dailyFrequency;
		private Infragistics.Win.Misc.UltraLabel ultraLabel16;
		private System.Windows.Forms.Panel _weeklyOptions;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor _sunday;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor _thursday;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor _wednesday;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor _tuesday;
		private Infragistics.Win.Misc.UltraLabel ultraLabel13;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor _weeklyFrequency;
		private Infragistics.Win.Misc.UltraLabel ultraLabel14;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor _monday;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor ultraCheckEditor7;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor _friday;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor _saturday;
		private System.Windows.Forms.Panel _endOptions;
		private System.Windows.Forms.Panel _accountOptions;
		private Infragistics.Win.UltraWinEditors.UltraCurrencyEditor _endAccountBalance;
		private Infragistics.Win.Misc.UltraLabel ultraLabel23;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _endAccount;
		private Infragistics.Win.Misc.UltraLabel ultraLabel24;
		private System.Windows.Forms.Panel _dateOptions;
		private Infragistics.Win.UltraWinEditors.UltraDateTimeEditor _endDate;
		private Infragistics.Win.Misc.UltraLabel ultraLabel22;
		private System.Windows.Forms.Panel _numberOfTimesOptions;
		private Infragistics.Win.UltraWinEditors.UltraNumericEditor _numberOfTimes;
		private Infragistics.Win.Misc.UltraLabel ultraLabel20;
		private Infragistics.Win.Misc.UltraLabel ultraLabel21;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _endType;
		private Infragistics.Win.Misc.UltraLabel ultraLabel12;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Validation components: the manager runs its registered validators and reports failures
		/// through _errorManager; _validateWeeklySchedule is attached to the weekly options panel.
		/// </summary>
		private TorsaTo.Conjecture.Validation.ValidationManager _validationManager;
		private TorsaTo.Conjecture.Validation.ErrorManager _errorManager;
		private TorsaTo.Conjecture.Validation.CustomValidator _validateWeeklySchedule;

        /// <summary>
        /// Backing delegate for the DescriptionChanged event, invoked from
        /// _description_TextChanged; it also fires when BindSchedule assigns the description text.
        /// </summary>
        private EventHandler _descriptionChanged = null;

		/// <summary>
		/// Schedule being edited; null until the Schedule property is set.
		/// </summary>
		private TorsaTo.Stash.Library.Schedule _schedule = null;
		private bool _uiValid = false;

		public ScheduleEditor()
		{
			// Only builds the controls; the fixed and account combos stay empty until OnLoad fills
			// them.
			InitializeComponent();

		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// Skipped in the designer because the steps below reach the running application's plan
			// data.
			if (!this.DesignMode)
			{
				// Subscribed here and removed in Dispose, so any change to the account list
				// refills the four account combos while the editor is open.
				StashApplication.GetStashApplication().
					Plan.Data.AccountListUpdated +=new EventHandler(Data_AccountListUpdated);

				// The enum and month items must exist before BindSchedule runs, because it selects
				// them by value.
				LoadFixedComboValues();
				// Fills the account combos before binding; the Set methods used by BindSchedule
				// can only select accounts that are already items.
				BindAccounts();
				// Starts on the first end option, 'never'; BindSchedule replaces it when a
				// schedule is present.
				_endType.SelectedIndex = 0;
				
				if (_schedule != null)
				{
					// Binds a schedule that was assigned before the control was created, now that
					// every combo holds its items.
					this.OnScheduleChanged();
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Removes the handler added in OnLoad; a new delegate for the same method and
				// target matches the one subscribed, so the removal works.
				StashApplication.GetStashApplication().
					Plan.Data.AccountListUpdated -=new EventHandler(Data_AccountListUpdated);
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance49 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance50 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance51 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance52 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance59 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance61 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance62 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance63 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance64 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance65 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance66 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance67 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance68 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance69 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance70 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance71 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance72 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance73 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance74 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance75 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance76 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance77 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance78 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance79 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance80 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance81 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance82 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance83 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance84 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance85 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance86 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance87 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance88 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance89 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance90 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance91 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance92 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance93 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance94 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance95 = new Infragistics.Win.Appearance();
			Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
			Infragistics.Win.Appearance appearance96 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance97 = new Infragistics.Win.Appearance();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this._description = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this._amountType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
			this._fixedAmount = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
			this._fixedPanel = new System.Windows.Forms.Panel();
			this._interestPanel = new System.Windows.Forms.Panel();
			this._interestAccount = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
			this._interestRate = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
			this.ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
			this._accountOut = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
			this._accountIn = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
			this._occurrsOn = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this._recurringSchedule = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this._recurrPanel = new System.Windows.Forms.Panel();
			this._monthlyOptions = new System.Windows.Forms.Panel();
			this.ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
			this._monthlySpecialFrequency = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
			this._monthlyWeekDay = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this._monthlyOrdinal = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this._monthlySpecial = new System.Windows.Forms.RadioButton();
			this.ultraLabel18 = new Infragistics.Win.Misc.UltraLabel();
			this._monthlyFrequency = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
			this._monthlyDay = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this._monthlyNormal = new System.Windows.Forms.RadioButton();
			this._yearlyOptions = new System.Windows.Forms.Panel();
			this._yearlySpecialMonth = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
			this._yearlyDayOfWeek = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this._yearlyOrdinal = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this._yearlySpecial = new System.Windows.Forms.RadioButton();
			this._yearlyDay = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this._yearlyMonth = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this._yearlyNormal = new System.Windows.Forms.RadioButton();
			this._recurringType = new Infragistics.Win.UltraWinEditors.UltraOptionSet();
			this.ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
			this._dailyOptions = new System.Windows.Forms.Panel();
			this.ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
			this._dailyFrequency = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
			this._weeklyOptions = new System.Windows.Forms.Panel();
			this._sunday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this._thursday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this._wednesday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this._tuesday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
			this._weeklyFrequency = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
			this._monday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ultraCheckEditor7 = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this._friday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this._saturday = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this._endOptions = new System.Windows.Forms.Panel();
			this._accountOptions = new System.Windows.Forms.Panel();
			this._endAccountBalance = new Infragistics.Win.UltraWinEditors.UltraCurrencyEditor();
			this.ultraLabel23 = new Infragistics.Win.Misc.UltraLabel();
			this._endAccount = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel24 = new Infragistics.Win.Misc.UltraLabel();
			this._dateOptions = new System.Windows.Forms.Panel();
			this._endDate = new Infragistics.Win.UltraWinEditors.UltraDateTimeEditor();
			this.ultraLabel22 = new Infragistics.Win.Misc.UltraLabel();
			this._numberOfTimesOptions = new System.Windows.Forms.Panel();
			this._numberOfTimes = new Infragistics.Win.UltraWinEditors.UltraNumericEditor();
			this.ultraLabel20 = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
			this._endType = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
			this._validationManager = new TorsaTo.Conjecture.Validation.ValidationManager(this.components);
			this._errorManager = new TorsaTo.Conjecture.Validation.ErrorManager(this.components);
			this._validateWeeklySchedule = new TorsaTo.Conjecture.Validation.CustomValidator(this.components);
			((System.ComponentModel.ISupportInitialize)(this._description)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._amountType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._fixedAmount)).BeginInit();
			this._fixedPanel.SuspendLayout();
			this._interestPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._interestAccount)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._interestRate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._accountOut)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._accountIn)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._occurrsOn)).BeginInit();
			this._recurrPanel.SuspendLayout();
			this._monthlyOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._monthlySpecialFrequency)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._monthlyWeekDay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._monthlyOrdinal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._monthlyFrequency)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._monthlyDay)).BeginInit();
			this._yearlyOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._yearlySpecialMonth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._yearlyDayOfWeek)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._yearlyOrdinal)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._yearlyDay)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._yearlyMonth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._recurringType)).BeginInit();
			this._dailyOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._dailyFrequency)).BeginInit();
			this._weeklyOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._weeklyFrequency)).BeginInit();
			this._endOptions.SuspendLayout();
			this._accountOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._endAccountBalance)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._endAccount)).BeginInit();
			this._dateOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._endDate)).BeginInit();
			this._numberOfTimesOptions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._numberOfTimes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._endType)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._validateWeeklySchedule)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraLabel1
			// 
			appearance49.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel1.Appearance = appearance49;
			this.ultraLabel1.Location = new System.Drawing.Point(8, 8);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.Size = new System.Drawing.Size(136, 23);
			this.ultraLabel1.TabIndex = 0;
			this.ultraLabel1.Text = "Description of schedule:*";
			// 
			// _description
			// 
			this._description.Location = new System.Drawing.Point(144, 8);
			this._description.MaxLength = 50;
			this._description.Name = "_description";
			this._description.Size = new System.Drawing.Size(304, 21);
			this._description.TabIndex = 1;
			this._description.TextChanged += new System.EventHandler(this._description_TextChanged);
			// 
			// ultraLabel2
			// 
			appearance50.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel2.Appearance = appearance50;
			this.ultraLabel2.Location = new System.Drawing.Point(8, 32);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.Size = new System.Drawing.Size(88, 23);
			this.ultraLabel2.TabIndex = 2;
			this.ultraLabel2.Text = "The amount is:";
			// 
			// _amountType
			// 
			appearance51.TextVAlign = Infragistics.Win.VAlign.Middle;
			this._amountType.Appearance = appearance51;
			this._amountType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this._amountType.CheckedIndex = 0;
			this._amountType.ItemAppearance = appearance52;
			valueListItem1.DataValue = "a fixed amount";
			valueListItem1.DisplayText = "";
			valueListItem2.DataValue = "an interest rate";
			this._amountType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																					 valueListItem1,
																					 valueListItem2});
			this._amountType.Location = new System.Drawing.Point(94, 37);
			this._amountType.Name = "_amountType";
			this._amountType.Size = new System.Drawing.Size(288, 23);
			this._amountType.TabIndex = 3;
			this._amountType.Text = "a fixed amount";
			this._amountType.ValueChanged += new System.EventHandler(this._amountType_ValueChanged);
			// 
			// ultraLabel3
			// 
			appearance53.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel3.Appearance = appearance53;
			this.ultraLabel3.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel3.Name = "ultraLabel3";
			this.ultraLabel3.TabIndex = 4;
			this.ultraLabel3.Text = "Fixed Amount:";
			// 
			// _fixedAmount
			// 
			this._fixedAmount.Location = new System.Drawing.Point(88, 0);
			this._fixedAmount.Name = "_fixedAmount";
			this._fixedAmount.PromptChar = ' ';
			this._fixedAmount.Size = new System.Drawing.Size(100, 21);
			this._fixedAmount.TabIndex = 5;
			// 
			// _fixedPanel
			// 
			this._fixedPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this._fixedAmount,
																					  this.ultraLabel3});
			this._fixedPanel.Location = new System.Drawing.Point(8, 56);
			this._fixedPanel.Name = "_fixedPanel";
			this._fixedPanel.Size = new System.Drawing.Size(440, 23);
			this._fixedPanel.TabIndex = 10;
			// 
			// _interestPanel
			// 
			this._interestPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this._interestPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this._interestAccount,
																						 this.ultraLabel5,
																						 this._interestRate,
																						 this.ultraLabel4});
			this._interestPanel.Location = new System.Drawing.Point(8, 56);
			this._interestPanel.Name = "_interestPanel";
			this._interestPanel.Size = new System.Drawing.Size(440, 23);
			this._interestPanel.TabIndex = 11;
			this._interestPanel.Visible = false;
			// 
			// _interestAccount
			// 
			this._interestAccount.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this._interestAccount.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this._interestAccount.Location = new System.Drawing.Point(224, 0);
			this._interestAccount.Name = "_interestAccount";
			this._interestAccount.Size = new System.Drawing.Size(216, 21);
			this._interestAccount.TabIndex = 13;
			// 
			// ultraLabel5
			// 
			appearance54.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel5.Appearance = appearance54;
			this.ultraLabel5.Location = new System.Drawing.Point(160, 0);
			this.ultraLabel5.Name = "ultraLabel5";
			this.ultraLabel5.Size = new System.Drawing.Size(64, 23);
			this.ultraLabel5.TabIndex = 12;
			this.ultraLabel5.Text = "of account:";
			// 
			// _interestRate
			// 
			this._interestRate.Location = new System.Drawing.Point(80, 0);
			this._interestRate.MaskInput = "nn.nn %";
			this._interestRate.Name = "_interestRate";
			this._interestRate.PromptChar = ' ';
			this._interestRate.Size = new System.Drawing.Size(72, 21);
			this._interestRate.TabIndex = 11;
			// 
			// ultraLabel4
			// 
			appearance55.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel4.Appearance = appearance55;
			this.ultraLabel4.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel4.Name = "ultraLabel4";
			this.ultraLabel4.TabIndex = 10;
			this.ultraLabel4.Text = "Interest Rate:";
			// 
			// _accountOut
			// 
			this._accountOut.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this._accountOut.Location = new System.Drawing.Point(48, 80);
			this._accountOut.Name = "_accountOut";
			this._accountOut.Size = new System.Drawing.Size(400, 21);
			this._accountOut.TabIndex = 12;
			// 
			// ultraLabel6
			// 
			appearance56.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel6.Appearance = appearance56;
			this.ultraLabel6.Location = new System.Drawing.Point(8, 80);
			this.ultraLabel6.Name = "ultraLabel6";
			this.ultraLabel6.TabIndex = 14;
			this.ultraLabel6.Text = "Out of:";
			// 
			// _accountIn
			// 
			this._accountIn.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this._accountIn.Location = new System.Drawing.Point(48, 104);
			this._accountIn.Name = "_accountIn";
			this._accountIn.Size = new System.Drawing.Size(400, 21);
			this._accountIn.TabIndex = 15;
			// 
			// ultraLabel7
			// 
			appearance57.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel7.Appearance = appearance57;
			this.ultraLabel7.Location = new System.Drawing.Point(8, 104);
			this.ultraLabel7.Name = "ultraLabel7";
			this.ultraLabel7.TabIndex = 16;
			this.ultraLabel7.Text = "Into:";
			// 
			// ultraLabel8
			// 
			appearance58.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel8.Appearance = appearance58;
			this.ultraLabel8.Location = new System.Drawing.Point(8, 128);
			this.ultraLabel8.Name = "ultraLabel8";
			this.ultraLabel8.TabIndex = 17;
			this.ultraLabel8.Text = "Occurs On:";
			// 
			// _occurrsOn
			// 
			this._occurrsOn.Location = new System.Drawing.Point(80, 128);
			this._occurrsOn.Name = "_occurrsOn";
			this._occurrsOn.PromptChar = ' ';
			this._occurrsOn.TabIndex = 18;
			// 
			// _recurringSchedule
			// 
			this._recurringSchedule.Checked = true;
			this._recurringSchedule.CheckState = System.Windows.Forms.CheckState.Checked;
			this._recurringSchedule.Location = new System.Drawing.Point(232, 128);
			this._recurringSchedule.Name = "_recurringSchedule";
			this._recurringSchedule.Size = new System.Drawing.Size(208, 20);
			this._recurringSchedule.TabIndex = 19;
			this._recurringSchedule.Text = "This is a recurring schedule.";
			this._recurringSchedule.CheckedChanged += new System.EventHandler(this._recurringSchedule_CheckedChanged);
			// 
			// _recurrPanel
			// 
			this._recurrPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this._monthlyOptions,
																					   this._yearlyOptions,
																					   this._recurringType,
																					   this.ultraLabel9,
																					   this._dailyOptions,
																					   this._weeklyOptions,
																					   this._endOptions});
			this._recurrPanel.Location = new System.Drawing.Point(8, 152);
			this._recurrPanel.Name = "_recurrPanel";
			this._recurrPanel.Size = new System.Drawing.Size(440, 168);
			this._recurrPanel.TabIndex = 20;
			// 
			// _monthlyOptions
			// 
			this._monthlyOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this.ultraLabel11,
																						  this._monthlySpecialFrequency,
																						  this.ultraLabel17,
																						  this._monthlyWeekDay,
																						  this._monthlyOrdinal,
																						  this._monthlySpecial,
																						  this.ultraLabel18,
																						  this._monthlyFrequency,
																						  this.ultraLabel19,
																						  this._monthlyDay,
																						  this._monthlyNormal});
			this._monthlyOptions.Location = new System.Drawing.Point(12, 24);
			this._monthlyOptions.Name = "_monthlyOptions";
			this._monthlyOptions.Size = new System.Drawing.Size(416, 48);
			this._monthlyOptions.TabIndex = 11;
			// 
			// ultraLabel11
			// 
			appearance59.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel11.Appearance = appearance59;
			this.ultraLabel11.Location = new System.Drawing.Point(352, 24);
			this.ultraLabel11.Name = "ultraLabel11";
			this.ultraLabel11.TabIndex = 10;
			this.ultraLabel11.Text = "month(s)";
			// 
			// _monthlySpecialFrequency
			// 
			appearance60.ForeColor = System.Drawing.SystemColors.WindowText;
			this._monthlySpecialFrequency.Appearance = appearance60;
			this._monthlySpecialFrequency.Location = new System.Drawing.Point(312, 24);
			this._monthlySpecialFrequency.MaskInput = "nn";
			this._monthlySpecialFrequency.MinValue = 1;
			this._monthlySpecialFrequency.Name = "_monthlySpecialFrequency";
			this._monthlySpecialFrequency.PromptChar = ' ';
			this._monthlySpecialFrequency.Size = new System.Drawing.Size(32, 21);
			this._monthlySpecialFrequency.TabIndex = 9;
			// 
			// ultraLabel17
			// 
			appearance61.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel17.Appearance = appearance61;
			this.ultraLabel17.Location = new System.Drawing.Point(264, 24);
			this.ultraLabel17.Name = "ultraLabel17";
			this.ultraLabel17.TabIndex = 8;
			this.ultraLabel17.Text = "of every";
			// 
			// _monthlyWeekDay
			// 
			appearance62.ForeColor = System.Drawing.SystemColors.WindowText;
			this._monthlyWeekDay.Appearance = appearance62;
			this._monthlyWeekDay.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			appearance63.ForeColor = System.Drawing.SystemColors.WindowText;
			this._monthlyWeekDay.ItemAppearance = appearance63;
			this._monthlyWeekDay.Location = new System.Drawing.Point(144, 24);
			this._monthlyWeekDay.Name = "_monthlyWeekDay";
			this._monthlyWeekDay.Size = new System.Drawing.Size(112, 21);
			this._monthlyWeekDay.TabIndex = 7;
			// 
			// _monthlyOrdinal
			// 
			appearance64.ForeColor = System.Drawing.SystemColors.WindowText;
			this._monthlyOrdinal.Appearance = appearance64;
			this._monthlyOrdinal.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			appearance65.ForeColor = System.Drawing.SystemColors.WindowText;
			this._monthlyOrdinal.ItemAppearance = appearance65;
			this._monthlyOrdinal.Location = new System.Drawing.Point(48, 24);
			this._monthlyOrdinal.Name = "_monthlyOrdinal";
			this._monthlyOrdinal.Size = new System.Drawing.Size(88, 21);
			this._monthlyOrdinal.TabIndex = 6;
			// 
			// _monthlySpecial
			// 
			this._monthlySpecial.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._monthlySpecial.Location = new System.Drawing.Point(0, 24);
			this._monthlySpecial.Name = "_monthlySpecial";
			this._monthlySpecial.TabIndex = 5;
			this._monthlySpecial.Text = "The";
			// 
			// ultraLabel18
			// 
			appearance66.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel18.Appearance = appearance66;
			this.ultraLabel18.Location = new System.Drawing.Point(184, 0);
			this.ultraLabel18.Name = "ultraLabel18";
			this.ultraLabel18.TabIndex = 4;
			this.ultraLabel18.Text = "month(s)";
			// 
			// _monthlyFrequency
			// 
			appearance67.ForeColor = System.Drawing.SystemColors.WindowText;
			this._monthlyFrequency.Appearance = appearance67;
			this._monthlyFrequency.Location = new System.Drawing.Point(144, 0);
			this._monthlyFrequency.MaskInput = "nn";
			this._monthlyFrequency.MinValue = 1;
			this._monthlyFrequency.Name = "_monthlyFrequency";
			this._monthlyFrequency.PromptChar = ' ';
			this._monthlyFrequency.Size = new System.Drawing.Size(32, 21);
			this._monthlyFrequency.TabIndex = 3;
			// 
			// ultraLabel19
			// 
			appearance68.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel19.Appearance = appearance68;
			this.ultraLabel19.Location = new System.Drawing.Point(88, 0);
			this.ultraLabel19.Name = "ultraLabel19";
			this.ultraLabel19.TabIndex = 2;
			this.ultraLabel19.Text = "of every";
			// 
			// _monthlyDay
			// 
			appearance69.ForeColor = System.Drawing.SystemColors.WindowText;
			this._monthlyDay.Appearance = appearance69;
			this._monthlyDay.Location = new System.Drawing.Point(48, 0);
			this._monthlyDay.MaskInput = "nn";
			this._monthlyDay.MaxValue = 31;
			this._monthlyDay.MinValue = 1;
			this._monthlyDay.Name = "_monthlyDay";
			this._monthlyDay.PromptChar = ' ';
			this._monthlyDay.Size = new System.Drawing.Size(32, 21);
			this._monthlyDay.TabIndex = 1;
			// 
			// _monthlyNormal
			// 
			this._monthlyNormal.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._monthlyNormal.Location = new System.Drawing.Point(0, 0);
			this._monthlyNormal.Name = "_monthlyNormal";
			this._monthlyNormal.TabIndex = 0;
			this._monthlyNormal.Text = "Day";
			// 
			// _yearlyOptions
			// 
			this._yearlyOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this._yearlySpecialMonth,
																						 this.ultraLabel10,
																						 this._yearlyDayOfWeek,
																						 this._yearlyOrdinal,
																						 this._yearlySpecial,
																						 this._yearlyDay,
																						 this._yearlyMonth,
																						 this._yearlyNormal});
			this._yearlyOptions.Location = new System.Drawing.Point(12, 24);
			this._yearlyOptions.Name = "_yearlyOptions";
			this._yearlyOptions.Size = new System.Drawing.Size(416, 48);
			this._yearlyOptions.TabIndex = 10;
			// 
			// _yearlySpecialMonth
			// 
			appearance70.ForeColor = System.Drawing.SystemColors.WindowText;
			this._yearlySpecialMonth.Appearance = appearance70;
			this._yearlySpecialMonth.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			appearance71.ForeColor = System.Drawing.SystemColors.WindowText;
			this._yearlySpecialMonth.ItemAppearance = appearance71;
			this._yearlySpecialMonth.Location = new System.Drawing.Point(304, 24);
			this._yearlySpecialMonth.Name = "_yearlySpecialMonth";
			this._yearlySpecialMonth.Size = new System.Drawing.Size(96, 21);
			this._yearlySpecialMonth.TabIndex = 10;
			// 
			// ultraLabel10
			// 
			appearance72.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel10.Appearance = appearance72;
			this.ultraLabel10.Location = new System.Drawing.Point(280, 24);
			this.ultraLabel10.Name = "ultraLabel10";
			this.ultraLabel10.TabIndex = 9;
			this.ultraLabel10.Text = "of";
			// 
			// _yearlyDayOfWeek
			// 
			appearance73.ForeColor = System.Drawing.SystemColors.WindowText;
			this._yearlyDayOfWeek.Appearance = appearance73;
			this._yearlyDayOfWeek.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			appearance74.ForeColor = System.Drawing.SystemColors.WindowText;
			this._yearlyDayOfWeek.ItemAppearance = appearance74;
			this._yearlyDayOfWeek.Location = new System.Drawing.Point(160, 24);
			this._yearlyDayOfWeek.Name = "_yearlyDayOfWeek";
			this._yearlyDayOfWeek.Size = new System.Drawing.Size(112, 21);
			this._yearlyDayOfWeek.TabIndex = 8;
			// 
			// _yearlyOrdinal
			// 
			appearance75.ForeColor = System.Drawing.SystemColors.WindowText;
			this._yearlyOrdinal.Appearance = appearance75;
			this._yearlyOrdinal.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			appearance76.ForeColor = System.Drawing.SystemColors.WindowText;
			this._yearlyOrdinal.ItemAppearance = appearance76;
			this._yearlyOrdinal.Location = new System.Drawing.Point(56, 24);
			this._yearlyOrdinal.Name = "_yearlyOrdinal";
			this._yearlyOrdinal.Size = new System.Drawing.Size(96, 21);
			this._yearlyOrdinal.TabIndex = 4;
			// 
			// _yearlySpecial
			// 
			this._yearlySpecial.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._yearlySpecial.Location = new System.Drawing.Point(0, 24);
			this._yearlySpecial.Name = "_yearlySpecial";
			this._yearlySpecial.TabIndex = 3;
			this._yearlySpecial.Text = "The";
			// 
			// _yearlyDay
			// 
			appearance77.ForeColor = System.Drawing.SystemColors.WindowText;
			this._yearlyDay.Appearance = appearance77;
			this._yearlyDay.Location = new System.Drawing.Point(160, 0);
			this._yearlyDay.MaskInput = "nn";
			this._yearlyDay.MaxValue = 31;
			this._yearlyDay.MinValue = 1;
			this._yearlyDay.Name = "_yearlyDay";
			this._yearlyDay.Size = new System.Drawing.Size(32, 21);
			this._yearlyDay.TabIndex = 2;
			// 
			// _yearlyMonth
			// 
			appearance78.ForeColor = System.Drawing.SystemColors.WindowText;
			this._yearlyMonth.Appearance = appearance78;
			this._yearlyMonth.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			appearance79.ForeColor = System.Drawing.SystemColors.WindowText;
			this._yearlyMonth.ItemAppearance = appearance79;
			this._yearlyMonth.Location = new System.Drawing.Point(56, 0);
			this._yearlyMonth.Name = "_yearlyMonth";
			this._yearlyMonth.Size = new System.Drawing.Size(96, 21);
			this._yearlyMonth.TabIndex = 1;
			// 
			// _yearlyNormal
			// 
			this._yearlyNormal.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._yearlyNormal.Location = new System.Drawing.Point(0, 0);
			this._yearlyNormal.Name = "_yearlyNormal";
			this._yearlyNormal.TabIndex = 0;
			this._yearlyNormal.Text = "Every";
			// 
			// _recurringType
			// 
			appearance80.TextVAlign = Infragistics.Win.VAlign.Middle;
			this._recurringType.Appearance = appearance80;
			this._recurringType.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
			this._recurringType.CheckedIndex = 2;
			this._recurringType.ItemAppearance = appearance81;
			valueListItem3.DataValue = "daily";
			valueListItem4.DataValue = "weekly";
			valueListItem5.DataValue = "monthly";
			valueListItem6.DataValue = "yearly";
			this._recurringType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																						valueListItem3,
																						valueListItem4,
																						valueListItem5,
																						valueListItem6});
			this._recurringType.Location = new System.Drawing.Point(120, 5);
			this._recurringType.Name = "_recurringType";
			this._recurringType.Size = new System.Drawing.Size(288, 23);
			this._recurringType.TabIndex = 5;
			this._recurringType.Text = "monthly";
			this._recurringType.ValueChanged += new System.EventHandler(this._recurringType_ValueChanged);
			// 
			// ultraLabel9
			// 
			appearance82.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel9.Appearance = appearance82;
			this.ultraLabel9.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel9.Name = "ultraLabel9";
			this.ultraLabel9.Size = new System.Drawing.Size(120, 23);
			this.ultraLabel9.TabIndex = 4;
			this.ultraLabel9.Text = "The schedule recurrs:";
			// 
			// _dailyOptions
			// 
			this._dailyOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.ultraLabel15,
																						this._dailyFrequency,
																						this.ultraLabel16});
			this._dailyOptions.Location = new System.Drawing.Point(12, 24);
			this._dailyOptions.Name = "_dailyOptions";
			this._dailyOptions.Size = new System.Drawing.Size(416, 23);
			this._dailyOptions.TabIndex = 9;
			this._dailyOptions.Visible = false;
			// 
			// ultraLabel15
			// 
			appearance83.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel15.Appearance = appearance83;
			this.ultraLabel15.Location = new System.Drawing.Point(80, 0);
			this.ultraLabel15.Name = "ultraLabel15";
			this.ultraLabel15.TabIndex = 2;
			this.ultraLabel15.Text = "Day(s)";
			// 
			// _dailyFrequency
			// 
			this._dailyFrequency.Location = new System.Drawing.Point(40, 0);
			this._dailyFrequency.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
			this._dailyFrequency.MaskInput = "nnn";
			this._dailyFrequency.MinValue = 1;
			this._dailyFrequency.Name = "_dailyFrequency";
			this._dailyFrequency.PromptChar = ' ';
			this._dailyFrequency.Size = new System.Drawing.Size(32, 21);
			this._dailyFrequency.TabIndex = 1;
			// 
			// ultraLabel16
			// 
			appearance84.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel16.Appearance = appearance84;
			this.ultraLabel16.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel16.Name = "ultraLabel16";
			this.ultraLabel16.TabIndex = 3;
			this.ultraLabel16.Text = "Every";
			// 
			// _weeklyOptions
			// 
			this._weeklyOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this._sunday,
																						 this._thursday,
																						 this._wednesday,
																						 this._tuesday,
																						 this.ultraLabel13,
																						 this._weeklyFrequency,
																						 this.ultraLabel14,
																						 this._monday,
																						 this.ultraCheckEditor7,
																						 this._friday,
																						 this._saturday});
			this._weeklyOptions.Location = new System.Drawing.Point(0, 24);
			this._weeklyOptions.Name = "_weeklyOptions";
			this._weeklyOptions.Size = new System.Drawing.Size(416, 72);
			this._weeklyOptions.TabIndex = 8;
			this._weeklyOptions.Visible = false;
			// 
			// _sunday
			// 
			this._sunday.Location = new System.Drawing.Point(88, 48);
			this._sunday.Name = "_sunday";
			this._sunday.Size = new System.Drawing.Size(72, 20);
			this._sunday.TabIndex = 7;
			this._sunday.Text = "Sunday";
			// 
			// _thursday
			// 
			this._thursday.Location = new System.Drawing.Point(264, 24);
			this._thursday.Name = "_thursday";
			this._thursday.Size = new System.Drawing.Size(72, 20);
			this._thursday.TabIndex = 6;
			this._thursday.Text = "Thursday";
			// 
			// _wednesday
			// 
			this._wednesday.Location = new System.Drawing.Point(176, 24);
			this._wednesday.Name = "_wednesday";
			this._wednesday.Size = new System.Drawing.Size(88, 20);
			this._wednesday.TabIndex = 5;
			this._wednesday.Text = "Wednesday";
			// 
			// _tuesday
			// 
			this._tuesday.Location = new System.Drawing.Point(88, 24);
			this._tuesday.Name = "_tuesday";
			this._tuesday.Size = new System.Drawing.Size(88, 20);
			this._tuesday.TabIndex = 4;
			this._tuesday.Text = "Tuesday";
			// 
			// ultraLabel13
			// 
			appearance85.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel13.Appearance = appearance85;
			this.ultraLabel13.Location = new System.Drawing.Point(120, 0);
			this.ultraLabel13.Name = "ultraLabel13";
			this.ultraLabel13.TabIndex = 2;
			this.ultraLabel13.Text = "week(s) on:";
			// 
			// _weeklyFrequency
			// 
			appearance89.ForeColor = System.Drawing.SystemColors.WindowText;
			this._weeklyFrequency.Appearance = appearance89;
			this._weeklyFrequency.Location = new System.Drawing.Point(80, 0);
			this._weeklyFrequency.MaskInput = "nnn";
			this._weeklyFrequency.MinValue = 1;
			this._weeklyFrequency.Name = "_weeklyFrequency";
			this._weeklyFrequency.PromptChar = ' ';
			this._weeklyFrequency.Size = new System.Drawing.Size(32, 21);
			this._weeklyFrequency.TabIndex = 1;
			// 
			// ultraLabel14
			// 
			appearance97.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel14.Appearance = appearance97;
			this.ultraLabel14.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel14.Name = "ultraLabel14";
			this.ultraLabel14.TabIndex = 0;
			this.ultraLabel14.Text = "Recurrs every ";
			// 
			// _monday
			// 
			this._monday.Location = new System.Drawing.Point(0, 24);
			this._monday.Name = "_monday";
			this._monday.Size = new System.Drawing.Size(88, 20);
			this._monday.TabIndex = 3;
			this._monday.Text = "Monday";
			// 
			// ultraCheckEditor7
			// 
			this.ultraCheckEditor7.Location = new System.Drawing.Point(512, 24);
			this.ultraCheckEditor7.Name = "ultraCheckEditor7";
			this.ultraCheckEditor7.Size = new System.Drawing.Size(88, 20);
			this.ultraCheckEditor7.TabIndex = 7;
			this.ultraCheckEditor7.Text = "Friday";
			// 
			// _friday
			// 
			this._friday.Location = new System.Drawing.Point(336, 24);
			this._friday.Name = "_friday";
			this._friday.Size = new System.Drawing.Size(88, 20);
			this._friday.TabIndex = 6;
			this._friday.Text = "Friday";
			// 
			// _saturday
			// 
			this._saturday.Location = new System.Drawing.Point(0, 48);
			this._saturday.Name = "_saturday";
			this._saturday.Size = new System.Drawing.Size(72, 20);
			this._saturday.TabIndex = 3;
			this._saturday.Text = "Saturday";
			// 
			// _endOptions
			// 
			this._endOptions.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this._endOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																					  this._accountOptions,
																					  this._dateOptions,
																					  this._numberOfTimesOptions,
																					  this._endType,
																					  this.ultraLabel12});
			this._endOptions.Location = new System.Drawing.Point(0, 72);
			this._endOptions.Name = "_endOptions";
			this._endOptions.Size = new System.Drawing.Size(440, 96);
			this._endOptions.TabIndex = 7;
			// 
			// _accountOptions
			// 
			this._accountOptions.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this._accountOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																						  this._endAccountBalance,
																						  this.ultraLabel23,
																						  this._endAccount,
																						  this.ultraLabel24});
			this._accountOptions.Location = new System.Drawing.Point(0, 24);
			this._accountOptions.Name = "_accountOptions";
			this._accountOptions.Size = new System.Drawing.Size(440, 48);
			this._accountOptions.TabIndex = 19;
			// 
			// _endAccountBalance
			// 
			this._endAccountBalance.Location = new System.Drawing.Point(112, 24);
			this._endAccountBalance.Name = "_endAccountBalance";
			this._endAccountBalance.PromptChar = ' ';
			this._endAccountBalance.Size = new System.Drawing.Size(100, 21);
			this._endAccountBalance.TabIndex = 9;
			// 
			// ultraLabel23
			// 
			appearance86.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel23.Appearance = appearance86;
			this.ultraLabel23.Location = new System.Drawing.Point(0, 24);
			this.ultraLabel23.Name = "ultraLabel23";
			this.ultraLabel23.Size = new System.Drawing.Size(120, 23);
			this.ultraLabel23.TabIndex = 8;
			this.ultraLabel23.Text = "reaches a balance of:";
			// 
			// _endAccount
			// 
			appearance87.ForeColor = System.Drawing.SystemColors.WindowText;
			this._endAccount.Appearance = appearance87;
			this._endAccount.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			appearance88.ForeColor = System.Drawing.SystemColors.WindowText;
			this._endAccount.ItemAppearance = appearance88;
			this._endAccount.Location = new System.Drawing.Point(80, 0);
			this._endAccount.Name = "_endAccount";
			this._endAccount.Size = new System.Drawing.Size(360, 21);
			this._endAccount.TabIndex = 7;
			// 
			// ultraLabel24
			// 
			appearance90.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel24.Appearance = appearance90;
			this.ultraLabel24.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel24.Name = "ultraLabel24";
			this.ultraLabel24.TabIndex = 0;
			this.ultraLabel24.Text = "When account";
			// 
			// _dateOptions
			// 
			this._dateOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																					   this._endDate,
																					   this.ultraLabel22});
			this._dateOptions.Location = new System.Drawing.Point(0, 24);
			this._dateOptions.Name = "_dateOptions";
			this._dateOptions.Size = new System.Drawing.Size(416, 23);
			this._dateOptions.TabIndex = 18;
			// 
			// _endDate
			// 
			appearance91.ForeColor = System.Drawing.SystemColors.WindowText;
			this._endDate.Appearance = appearance91;
			this._endDate.Location = new System.Drawing.Point(40, 0);
			this._endDate.Name = "_endDate";
			this._endDate.PromptChar = ' ';
			this._endDate.TabIndex = 1;
			// 
			// ultraLabel22
			// 
			appearance92.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel22.Appearance = appearance92;
			this.ultraLabel22.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel22.Name = "ultraLabel22";
			this.ultraLabel22.TabIndex = 0;
			this.ultraLabel22.Text = "Date:";
			// 
			// _numberOfTimesOptions
			// 
			this._numberOfTimesOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																								 this._numberOfTimes,
																								 this.ultraLabel20,
																								 this.ultraLabel21});
			this._numberOfTimesOptions.Location = new System.Drawing.Point(0, 24);
			this._numberOfTimesOptions.Name = "_numberOfTimesOptions";
			this._numberOfTimesOptions.Size = new System.Drawing.Size(256, 23);
			this._numberOfTimesOptions.TabIndex = 17;
			// 
			// _numberOfTimes
			// 
			appearance93.ForeColor = System.Drawing.SystemColors.WindowText;
			this._numberOfTimes.Appearance = appearance93;
			this._numberOfTimes.Location = new System.Drawing.Point(64, 0);
			this._numberOfTimes.MaskInput = "nnnn";
			this._numberOfTimes.MinValue = 1;
			this._numberOfTimes.Name = "_numberOfTimes";
			this._numberOfTimes.PromptChar = ' ';
			this._numberOfTimes.Size = new System.Drawing.Size(72, 21);
			this._numberOfTimes.TabIndex = 1;
			// 
			// ultraLabel20
			// 
			appearance94.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel20.Appearance = appearance94;
			this.ultraLabel20.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel20.Name = "ultraLabel20";
			this.ultraLabel20.TabIndex = 0;
			this.ultraLabel20.Text = "Ends after ";
			// 
			// ultraLabel21
			// 
			appearance95.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel21.Appearance = appearance95;
			this.ultraLabel21.Location = new System.Drawing.Point(144, 0);
			this.ultraLabel21.Name = "ultraLabel21";
			this.ultraLabel21.TabIndex = 2;
			this.ultraLabel21.Text = "times";
			// 
			// _endType
			// 
			this._endType.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			valueListItem7.DataValue = "never or unknown (runs indefinitely)";
			valueListItem8.DataValue = "once a date has been reached";
			valueListItem9.DataValue = "when an account has reached a specific balance";
			valueListItem10.DataValue = "after a number of times";
			this._endType.Items.AddRange(new Infragistics.Win.ValueListItem[] {
																				  valueListItem7,
																				  valueListItem8,
																				  valueListItem9,
																				  valueListItem10});
			this._endType.Location = new System.Drawing.Point(72, 0);
			this._endType.Name = "_endType";
			this._endType.Size = new System.Drawing.Size(368, 21);
			this._endType.TabIndex = 16;
			this._endType.ValueChanged += new System.EventHandler(this._endType_ValueChanged);
			// 
			// ultraLabel12
			// 
			appearance96.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel12.Appearance = appearance96;
			this.ultraLabel12.Location = new System.Drawing.Point(0, 0);
			this.ultraLabel12.Name = "ultraLabel12";
			this.ultraLabel12.Size = new System.Drawing.Size(120, 23);
			this.ultraLabel12.TabIndex = 6;
			this.ultraLabel12.Text = "... and ends:";
			// 
			// _validationManager
			// 
			this._validationManager.ErrorManager = this._errorManager;
			// 
			// _errorManager
			// 
			this._errorManager.Image = null;
			// 
			// _validateWeeklySchedule
			// 
			this._validateWeeklySchedule.ControlToValidate = this._weeklyOptions;
			this._validateWeeklySchedule.ErrorMessage = "You must select at least one day for the weekly schedule to occur on.";
			this._validateWeeklySchedule.ValidationManager = this._validationManager;
			this._validateWeeklySchedule.Validating += new TorsaTo.Conjecture.Validation.CustomValidator.CustomValidationEventHandler(this._validateWeeklySchedule_Validating);
			// 
			// ScheduleEditor
			// 
			this.AutoScroll = true;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this._fixedPanel,
																		  this._recurrPanel,
																		  this._recurringSchedule,
																		  this._occurrsOn,
																		  this.ultraLabel8,
																		  this._accountIn,
																		  this.ultraLabel7,
																		  this._accountOut,
																		  this.ultraLabel6,
																		  this._interestPanel,
																		  this._amountType,
																		  this.ultraLabel2,
																		  this._description,
																		  this.ultraLabel1});
			this.Name = "ScheduleEditor";
			this.Size = new System.Drawing.Size(456, 328);
			((System.ComponentModel.ISupportInitialize)(this._description)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._amountType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._fixedAmount)).EndInit();
			this._fixedPanel.ResumeLayout(false);
			this._interestPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._interestAccount)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._interestRate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._accountOut)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._accountIn)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._occurrsOn)).EndInit();
			this._recurrPanel.ResumeLayout(false);
			this._monthlyOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._monthlySpecialFrequency)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._monthlyWeekDay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._monthlyOrdinal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._monthlyFrequency)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._monthlyDay)).EndInit();
			this._yearlyOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._yearlySpecialMonth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._yearlyDayOfWeek)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._yearlyOrdinal)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._yearlyDay)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._yearlyMonth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._recurringType)).EndInit();
			this._dailyOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._dailyFrequency)).EndInit();
			this._weeklyOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._weeklyFrequency)).EndInit();
			this._endOptions.ResumeLayout(false);
			this._accountOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._endAccountBalance)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._endAccount)).EndInit();
			this._dateOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._endDate)).EndInit();
			this._numberOfTimesOptions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._numberOfTimes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._endType)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._validateWeeklySchedule)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

        #region Public Methods

		/// <summary>
		/// Copies the control values into _schedule, resetting fields the chosen options do not use
		/// so values from an earlier setting do not remain, then moves Begins to the first actual
		/// occurrence of the pattern. Needs _schedule set and the account combos filled. Run
		/// validation first.
		/// </summary>
		public void BindUIToSchedule()
		{
			// Used only to look up the end account's Debit flag.
			IData data = StashApplication.GetStashApplication().Plan.Data;

			_schedule.Description = _description.Text;

			// Index 0 is 'a fixed amount' and index 1 'an interest rate', as in the option set
			// items.
			if (_amountType.CheckedIndex == 0)
			{
				_schedule.AmountType = ScheduleAmountType.Fixed;
				_schedule.Amount = _fixedAmount.Value;
				_schedule.AmountAccount = Guid.Empty;
			}
			else
			{
				_schedule.AmountType = ScheduleAmountType.Interest;
				// The editor shows a percentage and the schedule keeps a fraction: entering 5.25
				// stores 0.0525, and BindSchedule multiplies by 100 to show it again.
				_schedule.Amount =  _interestRate.Value / 100;
				// Expects an account to be selected; SetInterestAccount picks the first account
				// whenever the list is not empty.
				_schedule.AmountAccount = ((Account)_interestAccount.Value).Id;
			}

			// Item 0 of this combo is the '(none)' string placed by BindAccounts; choosing it
			// stores Guid.Empty instead of an account id.
			if (_accountOut.Value.GetType() == typeof(string))
			{
				_schedule.AccountOut = Guid.Empty;
			}
			else
			{
				_schedule.AccountOut = ((Account)_accountOut.Value).Id;
			}

			if (_accountIn.Value.GetType() == typeof(string))
			{
				_schedule.AccountIn = Guid.Empty;
			}
			else
			{
				_schedule.AccountIn = ((Account)_accountIn.Value).Id;
			}

			// The time of day is dropped; the recurrence steps at the end may still move this
			// date.
			_schedule.Begins = _occurrsOn.DateTime.Date;

			// Non-recurring: every recurrence and end field gets a neutral value, with EndDate at
			// DateTime.MaxValue and EndType Never.
			if (_recurringSchedule.Checked == false)
			{
				_schedule.RecurrenceType = ScheduleRecurrenceType.None;
				_schedule.RecurrenceFrequency = 0;
				_schedule.RecurrenceOrdinal = ScheduleMonthlyOrdinal.First;
				_schedule.RecurrenceWeekDay = ScheduleMonthlyWeekDay.Day;
				// Called with no days, so no weekday list is left over from an earlier weekly
				// setting.
				_schedule.SetDays();
				_schedule.DayOfMonth = 0;
				_schedule.Month = 0;
				_schedule.EndType = ScheduleEndType.Never;
				_schedule.EndAccount = Guid.Empty;
				_schedule.EndAccountBalance = 0;
				_schedule.EndAccountCondition = ScheduleEndAccountCondition.TargetBalance;
				_schedule.EndDate = DateTime.MaxValue;
				_schedule.EndNumberOfTimes = 0;
			}
			else
			{
				//Set recurring properties
				if (_recurringType.CheckedIndex == 0)
				{
					// Daily, index 0 of _recurringType: only the frequency matters, and the
					// weekday list, day of month and month are cleared.
					_schedule.RecurrenceType = ScheduleRecurrenceType.Daily;
					_schedule.RecurrenceFrequency = (int)_dailyFrequency.Value;
					_schedule.RecurrenceOrdinal = ScheduleMonthlyOrdinal.First;
					_schedule.RecurrenceWeekDay = ScheduleMonthlyWeekDay.Day;
					_schedule.SetDays();
          _schedule.DayOfMonth = 0;
					_schedule.Month = 0;
				}
				else if (_recurringType.CheckedIndex == 1)
				{
					_schedule.RecurrenceType = ScheduleRecurrenceType.Weekly;
					_schedule.RecurrenceFrequency = (int)_weeklyFrequency.Value;
					_schedule.RecurrenceOrdinal = ScheduleMonthlyOrdinal.First;
					_schedule.RecurrenceWeekDay = ScheduleMonthlyWeekDay.Day;
					_schedule.DayOfMonth = 0;
					_schedule.Month = 0;
					// Ticked boxes are collected in Sunday-to-Saturday order and passed to SetDays
					// as a DayOfWeek array.
					ArrayList al = new ArrayList();
					if (_sunday.Checked) al.Add(DayOfWeek.Sunday);
					if (_monday.Checked) al.Add(DayOfWeek.Monday);
					if (_tuesday.Checked) al.Add(DayOfWeek.Tuesday);
					if (_wednesday.Checked) al.Add(DayOfWeek.Wednesday);
					if (_thursday.Checked) al.Add(DayOfWeek.Thursday);
					if (_friday.Checked) al.Add(DayOfWeek.Friday);
					if (_saturday.Checked) al.Add(DayOfWeek.Saturday);
					_schedule.SetDays((DayOfWeek[])al.ToArray(typeof(DayOfWeek)));
				}
				else if (_recurringType.CheckedIndex == 2)
				{
					// Chooses between 'Day N of every M months' and 'The <ordinal> <weekday> of
					// every M months'.
					if (_monthlyNormal.Checked)
					{
						_schedule.RecurrenceType = ScheduleRecurrenceType.Monthly;
						_schedule.DayOfMonth = (int)_monthlyDay.Value;
						_schedule.RecurrenceFrequency = (int)_monthlyFrequency.Value;
						_schedule.RecurrenceOrdinal = ScheduleMonthlyOrdinal.First;
						_schedule.RecurrenceWeekDay = ScheduleMonthlyWeekDay.Day;
						_schedule.Month = 0;
					}
					else
					{
						_schedule.RecurrenceType = ScheduleRecurrenceType.MonthlySpecialized;
						_schedule.DayOfMonth = 0;
						_schedule.RecurrenceFrequency = (int)_monthlySpecialFrequency.Value;
						// Casting SelectedIndex to the enum works only while the items added in
						// LoadFixedComboValues keep the same order as the enum values.
						_schedule.RecurrenceOrdinal = (ScheduleMonthlyOrdinal)_monthlyOrdinal.SelectedIndex;
						_schedule.RecurrenceWeekDay = (ScheduleMonthlyWeekDay)_monthlyWeekDay.SelectedIndex;
						_schedule.Month = 0;
					}
				}
				else if (_recurringType.CheckedIndex == 3)
				{
					if (_yearlyNormal.Checked)
					{
						// Yearly schedules always store frequency 0 because the panel has no
						// yearly interval.
						_schedule.RecurrenceType = ScheduleRecurrenceType.Yearly;
						_schedule.RecurrenceFrequency = 0;
						_schedule.DayOfMonth = (int)_yearlyDay.Value;
						// _yearlyMonth carries the month numbers 1 to 12 as item values.
						_schedule.Month = (int)_yearlyMonth.Value;
						_schedule.RecurrenceOrdinal = ScheduleMonthlyOrdinal.First;
						_schedule.RecurrenceWeekDay = ScheduleMonthlyWeekDay.Day;
						_schedule.SetDays();
					}
					else
					{
						_schedule.RecurrenceType = ScheduleRecurrenceType.YearlySpecialized;
						_schedule.RecurrenceFrequency = 0;
						_schedule.DayOfMonth = 0;
						// The month comes from the specialised month combo, not from _yearlyMonth.
						_schedule.Month = (int)_yearlySpecialMonth.Value;
						_schedule.RecurrenceOrdinal = (ScheduleMonthlyOrdinal)_yearlyOrdinal.SelectedIndex;
						_schedule.RecurrenceWeekDay = (ScheduleMonthlyWeekDay)_yearlyDayOfWeek.SelectedIndex;
				  	_schedule.SetDays();
					}
				}

				//Set Ending values
				if (_endType.SelectedIndex == 0)
				{
					// End index order here (never, date, account, number of times) is the same one
					// BindSchedule relies on when it sets SelectedIndex from (int)EndType.
					_schedule.EndType = ScheduleEndType.Never;
					_schedule.EndAccount = Guid.Empty;
					_schedule.EndAccountBalance = 0;
					_schedule.EndAccountCondition = ScheduleEndAccountCondition.TargetBalance;
					_schedule.EndDate = DateTime.MaxValue;
					_schedule.EndNumberOfTimes = 0;
				}
				else if (_endType.SelectedIndex == 1)
				{
					_schedule.EndType = ScheduleEndType.Date;
					_schedule.EndAccount = Guid.Empty;
					_schedule.EndAccountBalance = 0;
					_schedule.EndAccountCondition = ScheduleEndAccountCondition.TargetBalance;
					_schedule.EndDate = _endDate.DateTime.Date;
					_schedule.EndNumberOfTimes = 0;
				}
				else if (_endType.SelectedIndex == 2)
				{
					_schedule.EndType = ScheduleEndType.Account;
					// Expects an end account to be selected; the item's data value is the Account
					// object.
					_schedule.EndAccount = ((Account)_endAccount.Value).Id;
					//the balance entered is the one the account reaches
					_schedule.EndAccountCondition = ScheduleEndAccountCondition.SpecificBalance;
					// For an account that is not a debit account the entered balance is stored
					// negated: entering 500 stores -500. BindSchedule flips the sign back when
					// showing it.
					if (!data.AccountList.GetAccount(_schedule.EndAccount).Debit)
					{
						_schedule.EndAccountBalance = -_endAccountBalance.Value;
					}
					else
					{
						_schedule.EndAccountBalance = _endAccountBalance.Value;
					}
					// The date editor's value is copied here although the date panel is hidden for
					// this end type.
					_schedule.EndDate = _endDate.DateTime.Date;
					_schedule.EndNumberOfTimes = 0;
				}
				else
				{
					_schedule.EndType = ScheduleEndType.NumberOfTimes;
					_schedule.EndAccount = Guid.Empty;
					_schedule.EndAccountBalance = 0;
					_schedule.EndAccountCondition = ScheduleEndAccountCondition.TargetBalance;
					_schedule.EndDate = _endDate.DateTime.Date;
					_schedule.EndNumberOfTimes = (int)_numberOfTimes.Value;
				}
			}

			//Set begins field so that it is the first accurance of the 
			//recurring schedule and not the date the schedule begins (if different).
			if (_schedule.RecurrenceType == ScheduleRecurrenceType.Weekly)
			{
				//get the day of week that the schedule begins
				DayOfWeek firstDay = _schedule.Begins.DayOfWeek;

				//if the selected days does not contain the first day, it is 
				//needed to take it to the next most, which in turn will put it on 
				//the earliest day possible
				ArrayList days = new ArrayList(_schedule.Days);
				// Runs only when the start date's weekday is not one of the selected days;
				// otherwise Begins already is an occurrence.
				if (!days.Contains(firstDay))
				{
					// Offset from Monday of the earliest selected day on a Monday = 0 to Sunday =
					// 6 scale; stays 0 when Monday is selected.
					int dayAheadValue = 0;

					//is monday set?
					if (!days.Contains(DayOfWeek.Monday))
					{
						//is tuesday set?
						if (days.Contains(DayOfWeek.Tuesday))
						{
							dayAheadValue = 1;
						}
						//is wednesday set?
						else if (days.Contains(DayOfWeek.Wednesday))
						{
							dayAheadValue = 2;
						}
						//is thursday set?
						else if (days.Contains(DayOfWeek.Thursday))
						{
							dayAheadValue = 3;
						}
						//is friday set?
						else if (days.Contains(DayOfWeek.Friday))
						{
							dayAheadValue = 4;
						}
						//is saturday set?
						else if (days.Contains(DayOfWeek.Saturday))
						{
							dayAheadValue = 5;
						}
						//is sunday set?
						else if (days.Contains(DayOfWeek.Sunday))
						{
							dayAheadValue = 6;
						}
					}

					//get the number of days past the start of the week that the schedule starts
					int daysPass = 0;

					// Offset of the start date from Monday on the same Monday = 0 to Sunday = 6
					// scale.
					if (firstDay == DayOfWeek.Monday)
					{
						daysPass = 0;
					}
					else if (firstDay == DayOfWeek.Tuesday)
					{
						daysPass = 1;
					}
					else if (firstDay == DayOfWeek.Wednesday)
					{
						daysPass = 2;
					}
					else if (firstDay == DayOfWeek.Thursday)
					{
						daysPass = 3;
					}
					else if (firstDay == DayOfWeek.Friday)
					{
						daysPass = 4;
					}
					else if (firstDay == DayOfWeek.Saturday)
					{
						daysPass = 5;
					}
					else if (firstDay == DayOfWeek.Sunday)
					{
						daysPass = 6;
					}

					//calculate the difference between the start of the week and the start
					//of the schedule to set the begins date
					_schedule.Begins = _schedule.Begins.AddDays(dayAheadValue - daysPass);

					//a day before the start moves on to the next selected day after it
					while (_schedule.Begins < _occurrsOn.DateTime.Date || !days.Contains(_schedule.Begins.DayOfWeek))
					{
						// Steps forward one day at a time until the date is on or after the
						// occurs-on date and falls on a selected weekday. Example: a Saturday
						// start with only Monday ticked gives 0 - 5 = -5, the Monday before, which
						// is earlier than occurs-on, so the loop walks on to the next Monday. A
						// Wednesday start with only Friday ticked gives 4 - 2 = +2, already
						// Friday. The loop needs at least one selected day, which the weekly
						// validator checks.
						_schedule.Begins = _schedule.Begins.AddDays(1);
					}
				}
			}
			else if (_schedule.RecurrenceType == ScheduleRecurrenceType.Monthly)
			{
				// Monthly: Begins moves within its own month to DayOfMonth, which can be earlier
				// than the entered date.
				if (_schedule.DayOfMonth != _schedule.Begins.Day)
				{
					int numberOfDays = 
						DateTime.DaysInMonth(_schedule.Begins.Year, _schedule.Begins.Month);

					// Clamped to the month's length: day 31 with a start in April gives 30 April.
					if (_schedule.DayOfMonth <= numberOfDays)
					{
						_schedule.Begins = new DateTime(_schedule.Begins.Year, _schedule.Begins.Month, 
							_schedule.DayOfMonth);
					}
					else
					{
						_schedule.Begins = new DateTime(_schedule.Begins.Year, _schedule.Begins.Month, 
							numberOfDays);
					}
				}
			}
			else if (_schedule.RecurrenceType == ScheduleRecurrenceType.MonthlySpecialized)
			{

				//Create a list of days for the schedule to occur on
				ArrayList dayOfWeek = new ArrayList();

				// Turns the weekday choice into the set of days that count: Day accepts every day,
				// WeekDay Monday to Friday, WeekendDay Saturday and Sunday, and the others one day
				// each.
				if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Day)
				{
					dayOfWeek.AddRange(new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Tuesday, 
														   DayOfWeek.Wednesday, DayOfWeek.Thursday, 
														   DayOfWeek.Friday, DayOfWeek.Saturday,
														   DayOfWeek.Sunday });
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.WeekDay)
				{
					dayOfWeek.AddRange(new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Tuesday, 
														   DayOfWeek.Wednesday, DayOfWeek.Thursday, 
														   DayOfWeek.Friday });
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.WeekendDay)
				{
					dayOfWeek.AddRange(new DayOfWeek[] { DayOfWeek.Saturday, DayOfWeek.Sunday });
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Monday)
				{
					dayOfWeek.Add(DayOfWeek.Monday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Tuesday)
				{
					dayOfWeek.Add(DayOfWeek.Tuesday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Wednesday)
				{
					dayOfWeek.Add(DayOfWeek.Wednesday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Thursday)
				{
					dayOfWeek.Add(DayOfWeek.Thursday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Friday)
				{
					dayOfWeek.Add(DayOfWeek.Friday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Saturday)
				{
					dayOfWeek.Add(DayOfWeek.Saturday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Sunday)
				{
					dayOfWeek.Add(DayOfWeek.Sunday);
				}

				//take the last weekday in the month if it's the last of something
				if (_schedule.RecurrenceOrdinal == ScheduleMonthlyOrdinal.Last)
				{
					// For Last, start on the month's final day and step back to the nearest
					// matching day.
					DateTime start = new DateTime(_schedule.Begins.Year, _schedule.Begins.Month, 
						DateTime.DaysInMonth(_schedule.Begins.Year, _schedule.Begins.Month));

					while (!dayOfWeek.Contains(start.DayOfWeek))
					{
						start = start.AddDays(-1);
					}

					_schedule.Begins = start;
				}
				//otherwise step their until we find the correct occurance of the day and number based on the ordinal
				else
				{
					// Counts matching days from the 1st until the count equals the ordinal.
					// Example: the second weekday of a month that starts on Saturday skips the 1st
					// and 2nd, counts Monday the 3rd as 1 and stops on Tuesday the 4th.
					DateTime start = new DateTime(_schedule.Begins.Year, _schedule.Begins.Month, 1);
					int day = 0;

					while (true)
					{
						if (dayOfWeek.Contains(start.DayOfWeek))
						{
							day++;

							// Only First to Fourth reach this test, since Last was handled above;
							// every month has at least four of each weekday, so the match falls
							// within the month.
							if (((_schedule.RecurrenceOrdinal == ScheduleMonthlyOrdinal.First && day == 1) ||
								(_schedule.RecurrenceOrdinal == ScheduleMonthlyOrdinal.Second && day == 2) ||
								(_schedule.RecurrenceOrdinal == ScheduleMonthlyOrdinal.Third && day == 3) ||
								(_schedule.RecurrenceOrdinal == ScheduleMonthlyOrdinal.Fourth && day == 4)))
							{
								break;
							}
						}

						start = start.AddDays(1);
					}

					_schedule.Begins = start;
				}
			}
			else if (_schedule.RecurrenceType == ScheduleRecurrenceType.Yearly)
			{
				//Use the current year as no year was entered
				if (_schedule.Begins.Month != _schedule.Month ||
					_schedule.Begins.Day != _schedule.DayOfMonth)
				{
					// The year comes from the clock, not from the entered date, so Begins lands in
					// the current year even when the entered date lies in another year.
					DateTime now = DateTime.Now;

					int numberOfDays = 
						DateTime.DaysInMonth(DateTime.Now.Year, _schedule.Month);

					// Clamped as in the monthly case: day 30 of February becomes the last day of
					// February in the current year.
					if (_schedule.DayOfMonth <= numberOfDays)
					{
						_schedule.Begins = new DateTime(now.Year, _schedule.Month, _schedule.DayOfMonth);
					}
					else
					{
						_schedule.Begins = new DateTime(now.Year, _schedule.Month, numberOfDays);
					}
				}
			}
			else if (_schedule.RecurrenceType == ScheduleRecurrenceType.YearlySpecialized)
			{
				//Use the current year as no year was entered
				_schedule.Begins = new DateTime(DateTime.Now.Year, _schedule.Month, 1);
	
				//Create a list of days for the schedule to occur on
				ArrayList dayOfWeek = new ArrayList();

				// Same weekday mapping and ordinal search as the monthly specialised case, applied
				// to the chosen month of the current year.
				if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Day)
				{
					dayOfWeek.AddRange(new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Tuesday, 
														   DayOfWeek.Wednesday, DayOfWeek.Thursday, 
														   DayOfWeek.Friday, DayOfWeek.Saturday,
														   DayOfWeek.Sunday });
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.WeekDay)
				{
					dayOfWeek.AddRange(new DayOfWeek[] { DayOfWeek.Monday, DayOfWeek.Tuesday, 
														   DayOfWeek.Wednesday, DayOfWeek.Thursday, 
														   DayOfWeek.Friday });
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.WeekendDay)
				{
					dayOfWeek.AddRange(new DayOfWeek[] { DayOfWeek.Saturday, DayOfWeek.Sunday });
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Monday)
				{
					dayOfWeek.Add(DayOfWeek.Monday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Tuesday)
				{
					dayOfWeek.Add(DayOfWeek.Tuesday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Wednesday)
				{
					dayOfWeek.Add(DayOfWeek.Wednesday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Thursday)
				{
					dayOfWeek.Add(DayOfWeek.Thursday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Friday)
				{
					dayOfWeek.Add(DayOfWeek.Friday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Saturday)
				{
					dayOfWeek.Add(DayOfWeek.Saturday);
				}
				else if (_schedule.RecurrenceWeekDay == ScheduleMonthlyWeekDay.Sunday)
				{
					dayOfWeek.Add(DayOfWeek.Sunday);
				}

				//take the last weekday in the month if it's the last of something
				if (_schedule.RecurrenceOrdinal == ScheduleMonthlyOrdinal.Last)
				{
					DateTime start = new DateTime(_schedule.Begins.Year, _schedule.Begins.Month, 
						DateTime.DaysInMonth(_schedule.Begins.Year, _schedule.Begins.Month));

					while (!dayOfWeek.Contains(start.DayOfWeek))
					{
						start = start.AddDays(-1);
					}

					_schedule.Begins = start;
				}
					//otherwise step their until we find the correct occurance of the day and number based on the ordinal
				else
				{
					DateTime start = new DateTime(_schedule.Begins.Year, _schedule.Begins.Month, 1);
					int day = 0;

					while (true)
					{
						if (dayOfWeek.Contains(start.DayOfWeek))
						{
							day++;

							if (((_schedule.RecurrenceOrdinal == ScheduleMonthlyOrdinal.First && day == 1) ||
								(_schedule.RecurrenceOrdinal == ScheduleMonthlyOrdinal.Second && day == 2) ||
								(_schedule.RecurrenceOrdinal == ScheduleMonthlyOrdinal.Third && day == 3) ||
								(_schedule.RecurrenceOrdinal == ScheduleMonthlyOrdinal.Fourth && day == 4)))
							{
								break;
							}
						}

						start = start.AddDays(1);
					}

					_schedule.Begins = start;
				}
			}
		}

		public void ValidateUI()
		{
			// Runs every validator the manager holds; UIValid then reports the result.
			_validationManager.Validate();
		}

		public bool UIValid
		{
			get 
			{
				// Read this after ValidateUI; IsValid validates and returns the result in one
				// call.
				return this._validationManager.IsValid;
			}
		}
		#endregion

        #region Private Methods

		/// <summary>
		/// The fixed and interest panels sit at the same position, so exactly one of them is shown.
		/// </summary>
		private void _amountType_ValueChanged(object sender, System.EventArgs e)
		{
			if (_amountType.CheckedIndex == 0)
			{
				_fixedPanel.Show();
				_interestPanel.Hide();
			}
			else
			{
				_interestPanel.Show();
				_fixedPanel.Hide();
			}
		}

		/// <summary>
		/// Passes every text change, including those made by BindSchedule, on to DescriptionChanged
		/// subscribers.
		/// </summary>
		private void _description_TextChanged(object sender, System.EventArgs e)
		{
            if (_descriptionChanged != null)
            {
                _descriptionChanged(this, EventArgs.Empty);
            }
		}

		private void _recurringSchedule_CheckedChanged(object sender, System.EventArgs e)
		{
			// Hiding the panel keeps its values; BindUIToSchedule ignores them while the box is
			// unchecked.
			this._recurrPanel.Visible = this._recurringSchedule.Checked;
		}

		/// <summary>
		/// Shows the panel for the chosen recurrence and moves the end options right under it,
		/// since the panels differ in height: daily ends at 47, weekly at 96, monthly and yearly at
		/// 72.
		/// </summary>
		private void _recurringType_ValueChanged(object sender, System.EventArgs e)
		{
			if (_recurringType.CheckedIndex == 0)
			{
				_dailyOptions.Show();
				_weeklyOptions.Hide();
				_monthlyOptions.Hide();
				_yearlyOptions.Hide();
				_endOptions.Top = _dailyOptions.Bottom;
			}
			else if (_recurringType.CheckedIndex == 1)
			{
				_dailyOptions.Hide();
				_weeklyOptions.Show();
				_monthlyOptions.Hide();
				_yearlyOptions.Hide();
				_endOptions.Top = _weeklyOptions.Bottom;
			}
			else if (_recurringType.CheckedIndex == 2)
			{
				_dailyOptions.Hide();
				_weeklyOptions.Hide();
				_monthlyOptions.Show();
				_yearlyOptions.Hide();
				_endOptions.Top = _monthlyOptions.Bottom;
			}
			else
			{
				_dailyOptions.Hide();
				_weeklyOptions.Hide();
				_monthlyOptions.Hide();
				_yearlyOptions.Show();
				_endOptions.Top = _yearlyOptions.Bottom;
			}
		}

		/// <summary>
		/// The three end-option panels overlap at the same spot; only the one for the selected end
		/// type is shown, and none for 'never'.
		/// </summary>
		private void _endType_ValueChanged(object sender, System.EventArgs e)
		{
			if (_endType.SelectedIndex == 0)
			{
				_accountOptions.Hide();
				_dateOptions.Hide();
				_numberOfTimesOptions.Hide();
			}
			else if (_endType.SelectedIndex == 1)
			{
				_accountOptions.Hide();
				_dateOptions.Show();
				_numberOfTimesOptions.Hide();
			}
			else if (_endType.SelectedIndex == 2)
			{
				_accountOptions.Show();
				_dateOptions.Hide();
				_numberOfTimesOptions.Hide();
			}
			else
			{
				_accountOptions.Hide();
				_dateOptions.Hide();
				_numberOfTimesOptions.Show();				
			}
		}

		/// <summary>
		/// Resets every end control before BindSchedule applies the saved end values; the end date
		/// defaults to the schedule's Begins, so _schedule must be set.
		/// </summary>
		private void SetDefaultEndOptions()
		{
			// Picks the first account when there is one, otherwise clears the selection.
			if (_endAccount.Items.Count > 0)
			{
				_endAccount.SelectedIndex = 0;
			}
			else
			{
				_endAccount.SelectedIndex = -1;
			}

			_endAccountBalance.Value = 0;
			_numberOfTimes.Value = 1;
			_endDate.Value = _schedule.Begins;
		}
        #endregion 

        #region Public Properties

        public string Description
        {
            // Trimmed, unlike the raw text BindUIToSchedule stores in the schedule.
            get { return this._description.Text.Trim(); }
        }
		#endregion
        #region Added Events

        /// <summary>
        /// Explicit accessors store handlers in _descriptionChanged, which _description_TextChanged
        /// invokes.
        /// </summary>
        public event EventHandler DescriptionChanged
        {
            add
            {
                _descriptionChanged += value;
            }
            remove
            {
                _descriptionChanged -= value;
            }
        }
        #endregion

        #region Binding
		/// <summary>
		/// Hidden from designer serialization so the form designer does not write a Schedule value
		/// into generated code.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TorsaTo.Stash.Library.Schedule Schedule
		{
			get
			{
				return _schedule;
			}
			set
			{
				// Setting null after creation makes BindSchedule dereference null, so assign a
				// real schedule.
				_schedule = value;
				//before load the combos are empty: OnLoad binds the schedule once they are filled
				if (this.Created) this.OnScheduleChanged();
			}
		}

		private void OnScheduleChanged()
		{
			// Single place where a new schedule is pushed into the controls.
			this.BindSchedule();
		}

		/// <summary>
		/// Fills the controls from _schedule. Defaults are written for all four recurrence types
		/// first, so panels the schedule does not use still hold sensible values if the user
		/// switches type.
		/// </summary>
		private void BindSchedule()
		{
			_uiValid = false;

			_description.Text = _schedule.Description;

			IData data = StashApplication.GetStashApplication().Plan.Data;

			if (_schedule.AmountType == ScheduleAmountType.Fixed)
			{
				_amountType.CheckedIndex = 0;
				_fixedAmount.Value = _schedule.Amount;
				_interestRate.Value = 0;
				SetInterestAccount(null);
			}
			else
			{
				_amountType.CheckedIndex = 1;
				_fixedAmount.Value = 0;
				_interestRate.Value = _schedule.Amount * 100;
				// SetInterestAccount falls back to the first account when no item equals the
				// looked-up account.
				SetInterestAccount(data.AccountList.GetAccount(_schedule.AmountAccount));
			}

			// SetAccountOut and SetAccountIn fall back to '(none)' when the account is null or not
			// in the combo.
			SetAccountOut(data.AccountList.GetAccount(_schedule.AccountOut));

			SetAccountIn(data.AccountList.GetAccount(_schedule.AccountIn));

			// Recurrence defaults below read Begins from the schedule, not from this editor.
			_occurrsOn.DateTime = _schedule.Begins;

			SetDefaultDailyRecurrenceOptions();

			SetDefaultWeeklyRecurrenceOptions();

			SetDefaultMonthlyRecurrenceOptions();

			SetDefaultYearlyRecurrenceOptions();

			//set recurrence options
			_recurringSchedule.Checked = true;
			// Checked was set true first so a recurring schedule clears the unchecked state left
			// by an earlier non-recurring one.
			if (_schedule.RecurrenceType == ScheduleRecurrenceType.None)
			{
				_recurringSchedule.Checked = false;
			}
			else if (_schedule.RecurrenceType == ScheduleRecurrenceType.Daily)
			{
				_recurringType.CheckedIndex = 0;
				_dailyFrequency.Value = _schedule.RecurrenceFrequency;
			}
			else if (_schedule.RecurrenceType == ScheduleRecurrenceType.Weekly)
			{
				_recurringType.CheckedIndex = 1;
				_weeklyFrequency.Value = _schedule.RecurrenceFrequency;

				// The boxes were cleared by SetDefaultWeeklyRecurrenceOptions, so only the saved
				// days end up ticked.
				foreach (DayOfWeek specialday in (DayOfWeek[])_schedule.Days.Clone())
				{
					if (specialday == DayOfWeek.Sunday)
					{
						_sunday.Checked = true;
					}
					if (specialday == DayOfWeek.Monday)
					{
						_monday.Checked = true;
					}
					if (specialday == DayOfWeek.Tuesday)
					{
						_tuesday.Checked = true;
					}
					if (specialday == DayOfWeek.Wednesday)
					{
						_wednesday.Checked = true;
					}
					if (specialday == DayOfWeek.Thursday)
					{
						_thursday.Checked = true;
					}
					if (specialday == DayOfWeek.Friday)
					{
						_friday.Checked = true;
					}
					if (specialday == DayOfWeek.Saturday)
					{
						_saturday.Checked = true;
					}
				}
			}
			else if (_schedule.RecurrenceType == ScheduleRecurrenceType.Monthly ||
				_schedule.RecurrenceType == ScheduleRecurrenceType.MonthlySpecialized)
			{
				_recurringType.CheckedIndex = 2;

				if (_schedule.RecurrenceType == ScheduleRecurrenceType.Monthly)
				{
					_monthlyNormal.Checked = true;
					_monthlyDay.Value = _schedule.DayOfMonth;
					_monthlyFrequency.Value = _schedule.RecurrenceFrequency;
				}
				else
				{
					_monthlySpecial.Checked = true;
					// Selected by value, because the combo items carry the enum members as data
					// values.
					_monthlyOrdinal.Value = _schedule.RecurrenceOrdinal;
					_monthlyWeekDay.Value = _schedule.RecurrenceWeekDay;
					_monthlySpecialFrequency.Value = _schedule.RecurrenceFrequency;
				}
			}
			else
			{
				_recurringType.CheckedIndex = 3;

				if (_schedule.RecurrenceType == ScheduleRecurrenceType.Yearly)
				{
					_yearlyNormal.Checked = true;
					// Month numbers match the item values 1 to 12 added in LoadFixedComboValues.
					_yearlyMonth.Value = _schedule.Month;
					_yearlyDay.Value = _schedule.DayOfMonth;
				}
				else
				{
					_yearlySpecial.Checked = true;
					_yearlyOrdinal.Value = _schedule.RecurrenceOrdinal;
					_yearlyDayOfWeek.Value = _schedule.RecurrenceWeekDay;
					_yearlySpecialMonth.Value = _schedule.Month;
				}
			}

			//set ends option
			_endType.SelectedIndex = (int)_schedule.EndType;

			// Runs after the end type is chosen so every end panel holds a default; the branch
			// below overwrites only the one that applies.
			SetDefaultEndOptions();

			//if set to anything but never (0), get the necessary controls populated
			if (_schedule.EndType == ScheduleEndType.Never)
			{
				//do nothing
			}
			else if (_schedule.EndType == ScheduleEndType.Date)
			{
				_endDate.Value = _schedule.EndDate;
			}
			else if (_schedule.EndType == ScheduleEndType.Account)
			{
				if (_schedule.EndAccount != Guid.Empty)
				{
					SetEndAccount(data.AccountList.GetAccount(_schedule.EndAccount));
				}
				else
				{
					SetEndAccount(null);
				}

				// Same sign rule as BindUIToSchedule: a non-debit account's stored negative
				// balance is shown as a positive number.
				if (!data.AccountList.GetAccount(_schedule.EndAccount).Debit)
				{
					_endAccountBalance.Value = -_schedule.EndAccountBalance;
				}
				else
				{
					_endAccountBalance.Value = _schedule.EndAccountBalance;
				}
			}
			else if (_schedule.EndType == ScheduleEndType.NumberOfTimes)
			{
				// Overwrites the default of 1 set by SetDefaultEndOptions.
				_numberOfTimes.Value = _schedule.EndNumberOfTimes;
			}		
		}

		private void SetDefaultDailyRecurrenceOptions()
		{
			// Frequency 1 means every day.
			_dailyFrequency.Value = 1;
		}

		private void SetDefaultWeeklyRecurrenceOptions()
		{
			// One-week interval with no days ticked; BindSchedule ticks the saved days afterwards.
			_weeklyFrequency.Value = 1;
			_sunday.Checked = _monday.Checked = _tuesday.Checked =
				_wednesday.Checked = _thursday.Checked = _friday.Checked =
				_saturday.Checked = _sunday.Checked = false;
		}

		private void SetDefaultMonthlyRecurrenceOptions()
		{
			this._monthlyNormal.Checked = true;
			// Monthly defaults follow the schedule's start date; the specialised form defaults to
			// the first day with frequency 1.
			this._monthlyDay.Value = _schedule.Begins.Day;
			this._monthlyWeekDay.Value = 1;
			_monthlyOrdinal.Value = ScheduleMonthlyOrdinal.First;
			_monthlyWeekDay.Value = ScheduleMonthlyWeekDay.Day;
			_monthlySpecialFrequency.Value = 1;
		}

		private void SetDefaultYearlyRecurrenceOptions()
		{
			// Both yearly month combos default to the start month, and the ordinal and weekday
			// combos to 'first day'.
			_yearlyNormal.Checked = true;
			_yearlyMonth.Value = _yearlySpecialMonth.Value = _schedule.Begins.Month;
			_yearlyDay.Value = _schedule.Begins.Day;
			_yearlyOrdinal.Value = ScheduleMonthlyOrdinal.First;
			_yearlyDayOfWeek.Value = ScheduleMonthlyWeekDay.Day;
		}

		/// <summary>
		/// Selects the item equal to account, else the first item, or nothing when the combo is
		/// empty.
		/// </summary>
		private void SetInterestAccount(Account account)
		{
			bool selectionMade = false;

			if (account != null)
			{
				foreach (ValueListItem item in _interestAccount.Items)
				{
					Account itemAccount = (Account)item.DataValue;

					if (itemAccount.Equals(account))
					{
						_interestAccount.Value = itemAccount;
						selectionMade = true;
						break;
					}
				}
			}

			if (!selectionMade)
			{
				if (_interestAccount.Items.Count > 0)
				{
					_interestAccount.SelectedIndex = 0;
				}
				else
				{
					_interestAccount.SelectedIndex = -1;
				}
			}
		}

		private void SetAccountOut(Account account)
		{
			bool selectionMade = false;

			if (account != null)
			{
				foreach (ValueListItem item in _accountOut.Items)
				{
					// Skips the '(none)' string item, which cannot be cast to Account.
					if (item.DataValue.GetType() != typeof(string))
					{
						Account itemAccount = (Account)item.DataValue;

						if (itemAccount.Equals(account))
						{
							_accountOut.Value = itemAccount;
							selectionMade = true;
							break;
						}
					}
				}
			}

			if (!selectionMade)
			{
				// Index 0 is '(none)', so a null or unlisted account ends up as no account.
				_accountOut.SelectedIndex = 0;
			}
		}

		private void SetAccountIn(Account account)
		{
			bool selectionMade = false;

			if (account != null)
			{
				foreach (ValueListItem item in _accountIn.Items)
				{
					if (item.DataValue.GetType() != typeof(string))
					{
						Account itemAccount = (Account)item.DataValue;

						if (itemAccount.Equals(account))
						{
							_accountIn.Value = itemAccount;
							selectionMade = true;
							break;
						}
					}
				}
			}

			if (!selectionMade)
			{
				_accountIn.SelectedIndex = 0;
			}
		}

		private void SetEndAccount(Account account)
		{
			bool selectionMade = false;

			if (account != null)
			{
				foreach (ValueListItem item in _endAccount.Items)
				{
					// Every item here is an Account, since this combo has no '(none)' entry.
					Account itemAccount = (Account)item.DataValue;

					if (itemAccount.Equals(account))
					{
						_endAccount.Value = itemAccount;
						selectionMade = true;
						break;
					}
				}
			}

			if (!selectionMade)
			{
				if (_endAccount.Items.Count > 0)
				{
					_endAccount.SelectedIndex = 0;
				}
				else
				{
					_endAccount.SelectedIndex = -1;
				}
			}
		}

		/// <summary>
		/// Rebuilds all four account combos from the current account list while keeping each
		/// selection: selections are read first, the items are cleared and refilled, then the Set
		/// methods reselect by Account.Equals.
		/// </summary>
		private void BindAccounts()
		{
			// Null before the first fill; SetInterestAccount then picks the first account.
			Account interestAccount = (Account)_interestAccount.Value;
			Account accountOut;
			
			// Index 0 is the '(none)' entry and -1 means nothing is selected; both become null, so
			// the later Set call chooses '(none)'.
			if (_accountOut.SelectedIndex < 1)
			{
				accountOut = null;
			}
			else
			{
				accountOut = (Account)_accountOut.Value;
			}
		
			Account accountIn;
			
			if (_accountIn.SelectedIndex < 1)
			{
				accountIn = null;
			}
			else
			{
				accountIn = (Account)_accountIn.Value;
			}

			Account endAccount = (Account)_endAccount.Value;

			_interestAccount.Items.Clear();

			_accountOut.Items.Clear();
			// The '(none)' string always sits at index 0; BindUIToSchedule and the Set methods
			// rely on that position and type.
			_accountOut.Items.Add("(none)");

			_accountIn.Items.Clear();
			_accountIn.Items.Add("(none)");

			_endAccount.Items.Clear();

			AccountList list = StashApplication.
				GetStashApplication().Plan.Data.AccountList;

			
			// Each account is added with itself as data value and its name as display text, so
			// Value returns the Account object.
			foreach (Account account in list)
			{
				_interestAccount.Items.Add(account, account.Name);
				_accountOut.Items.Add(account, account.Name);
				_accountIn.Items.Add(account, account.Name);
				_endAccount.Items.Add(account, account.Name);	
			}

			this.SetInterestAccount(interestAccount);
			this.SetAccountOut(accountOut);
			this.SetAccountIn(accountIn);
			this.SetEndAccount(endAccount);
		}

		private void Data_AccountListUpdated(object sender, EventArgs e)
		{
			// Refills the combos whenever the plan's account list changes, keeping current choices
			// where the accounts still exist.
			this.BindAccounts();
		}

		/// <summary>
		/// Item data values are enum members or month numbers, letting BindSchedule select by
		/// value; the order must stay in step with the enum casts on SelectedIndex in
		/// BindUIToSchedule.
		/// </summary>
		private void LoadFixedComboValues()
		{
			_monthlyOrdinal.Items.Add(ScheduleMonthlyOrdinal.First, "first");
			_monthlyOrdinal.Items.Add(ScheduleMonthlyOrdinal.Second, "second");
			_monthlyOrdinal.Items.Add(ScheduleMonthlyOrdinal.Third, "third");
			_monthlyOrdinal.Items.Add(ScheduleMonthlyOrdinal.Fourth, "fourth");
			_monthlyOrdinal.Items.Add(ScheduleMonthlyOrdinal.Last, "last");

			_monthlyWeekDay.Items.Add(ScheduleMonthlyWeekDay.Day, "day");
			_monthlyWeekDay.Items.Add(ScheduleMonthlyWeekDay.WeekDay, "weekday");
			_monthlyWeekDay.Items.Add(ScheduleMonthlyWeekDay.WeekendDay, "weekend day");
			_monthlyWeekDay.Items.Add(ScheduleMonthlyWeekDay.Sunday, "Sunday");
			_monthlyWeekDay.Items.Add(ScheduleMonthlyWeekDay.Monday, "Monday");
			_monthlyWeekDay.Items.Add(ScheduleMonthlyWeekDay.Tuesday, "Tuesday");
			_monthlyWeekDay.Items.Add(ScheduleMonthlyWeekDay.Wednesday, "Wednesday");
			_monthlyWeekDay.Items.Add(ScheduleMonthlyWeekDay.Thursday, "Thursday");
			_monthlyWeekDay.Items.Add(ScheduleMonthlyWeekDay.Friday, "Friday");
			_monthlyWeekDay.Items.Add(ScheduleMonthlyWeekDay.Saturday, "Saturday");

			_yearlyOrdinal.Items.Add(ScheduleMonthlyOrdinal.First, "first");
			_yearlyOrdinal.Items.Add(ScheduleMonthlyOrdinal.Second, "second");
			_yearlyOrdinal.Items.Add(ScheduleMonthlyOrdinal.Third, "third");
			_yearlyOrdinal.Items.Add(ScheduleMonthlyOrdinal.Fourth, "fourth");
			_yearlyOrdinal.Items.Add(ScheduleMonthlyOrdinal.Last, "last");

			_yearlyDayOfWeek.Items.Add(ScheduleMonthlyWeekDay.Day, "day");
			_yearlyDayOfWeek.Items.Add(ScheduleMonthlyWeekDay.WeekDay, "weekday");
			_yearlyDayOfWeek.Items.Add(ScheduleMonthlyWeekDay.WeekendDay, "weekend day");
			_yearlyDayOfWeek.Items.Add(ScheduleMonthlyWeekDay.Sunday, "Sunday");
			_yearlyDayOfWeek.Items.Add(ScheduleMonthlyWeekDay.Monday, "Monday");
			_yearlyDayOfWeek.Items.Add(ScheduleMonthlyWeekDay.Tuesday, "Tuesday");
			_yearlyDayOfWeek.Items.Add(ScheduleMonthlyWeekDay.Wednesday, "Wednesday");
			_yearlyDayOfWeek.Items.Add(ScheduleMonthlyWeekDay.Thursday, "Thursday");
			_yearlyDayOfWeek.Items.Add(ScheduleMonthlyWeekDay.Friday, "Friday");
			_yearlyDayOfWeek.Items.Add(ScheduleMonthlyWeekDay.Saturday, "Saturday");

			_yearlyMonth.Items.Add(1, "January");
			_yearlyMonth.Items.Add(2, "February");
			_yearlyMonth.Items.Add(3, "March");
			_yearlyMonth.Items.Add(4, "April");
			_yearlyMonth.Items.Add(5, "May");
			_yearlyMonth.Items.Add(6, "June");
			_yearlyMonth.Items.Add(7, "July");
			_yearlyMonth.Items.Add(8, "August");
			_yearlyMonth.Items.Add(9, "September");
			_yearlyMonth.Items.Add(10, "October");
			_yearlyMonth.Items.Add(11, "November");
			_yearlyMonth.Items.Add(12, "December");

			_yearlySpecialMonth.Items.Add(1, "January");
			_yearlySpecialMonth.Items.Add(2, "February");
			_yearlySpecialMonth.Items.Add(3, "March");
			_yearlySpecialMonth.Items.Add(4, "April");
			_yearlySpecialMonth.Items.Add(5, "May");
			_yearlySpecialMonth.Items.Add(6, "June");
			_yearlySpecialMonth.Items.Add(7, "July");
			_yearlySpecialMonth.Items.Add(8, "August");
			_yearlySpecialMonth.Items.Add(9, "September");
			_yearlySpecialMonth.Items.Add(10, "October");
			_yearlySpecialMonth.Items.Add(11, "November");
			_yearlySpecialMonth.Items.Add(12, "December");
		}	
        #endregion

        #region Internal Methods

		internal bool IsValid()
		{
			// Validates and returns the result in one call, unlike ValidateUI plus UIValid.
			_validationManager.Validate();
			return _validationManager.IsValid;
		}
		#endregion

		/// <summary>
		/// Only the weekly recurrence needs a ticked day; every other type passes. The weekly
		/// Begins search in BindUIToSchedule depends on this check.
		/// </summary>
		private void _validateWeeklySchedule_Validating(object sender, TorsaTo.Conjecture.Validation.CustomValidator.CustomValidationEventArgs e)
		{
			if (_recurringType.CheckedIndex == 1)
			{
				e.IsValid = _sunday.Checked || _monday.Checked || _tuesday.Checked ||
					_wednesday.Checked || _thursday.Checked || _friday.Checked ||
					_saturday.Checked || _sunday.Checked;
			}
			else
			{
				e.IsValid = true;
			}
		}
	} // ScheduleEditor Class
}
