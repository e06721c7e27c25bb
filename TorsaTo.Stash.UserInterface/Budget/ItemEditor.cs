/*
 * Edits one budget item in a user control: its name, its parent in the budget tree, and its
 * schedules, each shown in a tab that hosts a ScheduleEditor. Setting Item records the item's
 * current parent and rebuilds the form from the item. The parent drop-down is refilled from the
 * whole budget on load and each time the budget raises BudgetUpdated. Save validates every
 * schedule tab, copies the tabs back into their schedules, checks the name, moves the item if its
 * parent changed, drops schedules whose tabs were removed, saves the budget, hides the control and
 * raises the budget update.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace TorsaTo.Stash.UserInterface.Budget
{
	// Stash names the namespace here, not the class TorsaTo.Stash.UserInterface.Stash
	using Stash = TorsaTo.Stash;

	internal class ItemEditor : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraLabel _header;
		private Infragistics.Win.Misc.UltraLabel ultraLabel1;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor _parentSelect;
		private Infragistics.Win.Misc.UltraLabel ultraLabel2;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl _scheduleTabs;
		private Infragistics.Win.Misc.UltraButton _newSchedule;
		private Infragistics.Win.Misc.UltraButton _removeSchedule;
		private Infragistics.Win.Misc.UltraButton _save;
		private Infragistics.Win.Misc.UltraButton _delete;
		private Infragistics.Win.Misc.UltraButton _cancel;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor _name;

		/// <summary>
		/// The item under edit; it stays null until Item is set, and OnItemChanged does nothing
		/// while it is null.
		/// </summary>
		private Stash.Library.Item _item = null;
		private TorsaTo.Conjecture.Validation.ErrorManager _errorManager;
		private TorsaTo.Conjecture.Validation.ValidationManager _validationManager;
		private TorsaTo.Conjecture.Validation.RequiredFieldValidator _nameRequired;
		/// <summary>
		/// The parent when Item was set. Save compares the drop-down choice against it to decide on
		/// a move, and delete and cancel detach the item from it.
		/// </summary>
		private Stash.Library.Item _originalParent = null;
		/// <summary>
		/// Schedules whose tabs were closed. They leave _item.Schedule only in OnSave, and BindItem
		/// clears this list for each newly bound item.
		/// </summary>
		private List<Stash.Library.Schedule> _removedSchedules = new List<Stash.Library.Schedule>();

		public ItemEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// At design time the control neither subscribes to the application's budget nor fills
			// the parent list.
			if (!this.DesignMode)
			{
				Infragistics.Win.Resources.Customizer.SetCustomizedString( "TabManagerTabListButton", "Schedules" );
				// Dispose unsubscribes with a new delegate of the same target and method, which
				// removes this subscription.
				StashApplication.GetStashApplication().Plan.Data.BudgetUpdated += new System.EventHandler(this.Data_BudgetUpdated);
				this.BindItems();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				StashApplication.GetStashApplication().Plan.Data.BudgetUpdated -= new System.EventHandler(this.Data_BudgetUpdated);
				if(components != null)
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
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ItemEditor));
			this._header = new Infragistics.Win.Misc.UltraLabel();
			this.ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
			this._parentSelect = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
			this._name = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this._newSchedule = new Infragistics.Win.Misc.UltraButton();
			this._removeSchedule = new Infragistics.Win.Misc.UltraButton();
			this._save = new Infragistics.Win.Misc.UltraButton();
			this._delete = new Infragistics.Win.Misc.UltraButton();
			this._cancel = new Infragistics.Win.Misc.UltraButton();
			this._scheduleTabs = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this._errorManager = new TorsaTo.Conjecture.Validation.ErrorManager(this.components);
			this._validationManager = new TorsaTo.Conjecture.Validation.ValidationManager(this.components);
			this._nameRequired = new TorsaTo.Conjecture.Validation.RequiredFieldValidator(this.components);
			((System.ComponentModel.ISupportInitialize)(this._parentSelect)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._name)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._scheduleTabs)).BeginInit();
			this._scheduleTabs.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._nameRequired)).BeginInit();
			this.SuspendLayout();
			// 
			// _header
			// 
			appearance1.FontData.SizeInPoints = 10F;
			this._header.Appearance = appearance1;
			this._header.Dock = System.Windows.Forms.DockStyle.Top;
			this._header.Location = new System.Drawing.Point(0, 0);
			this._header.Name = "_header";
			this._header.Size = new System.Drawing.Size(496, 16);
			this._header.TabIndex = 0;
			this._header.Text = "[header]";
			// 
			// ultraLabel1
			// 
			appearance2.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel1.Appearance = appearance2;
			this.ultraLabel1.Location = new System.Drawing.Point(8, 24);
			this.ultraLabel1.Name = "ultraLabel1";
			this.ultraLabel1.TabIndex = 1;
			this.ultraLabel1.Text = "Parent of the item:";
			// 
			// _parentSelect
			// 
			this._parentSelect.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
			this._parentSelect.Location = new System.Drawing.Point(104, 24);
			this._parentSelect.Name = "_parentSelect";
			this._parentSelect.Size = new System.Drawing.Size(384, 21);
			this._parentSelect.TabIndex = 2;
			// 
			// ultraLabel2
			// 
			appearance3.TextVAlign = Infragistics.Win.VAlign.Middle;
			this.ultraLabel2.Appearance = appearance3;
			this.ultraLabel2.Location = new System.Drawing.Point(8, 48);
			this.ultraLabel2.Name = "ultraLabel2";
			this.ultraLabel2.TabIndex = 3;
			this.ultraLabel2.Text = "Name:";
			// 
			// _name
			// 
			this._name.Location = new System.Drawing.Point(104, 48);
			this._name.MaxLength = 50;
			this._name.Name = "_name";
			this._name.Size = new System.Drawing.Size(384, 21);
			this._name.TabIndex = 4;
			// 
			// _newSchedule
			// 
			this._newSchedule.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			this._newSchedule.Location = new System.Drawing.Point(400, 80);
			this._newSchedule.Name = "_newSchedule";
			this._newSchedule.ShowFocusRect = false;
			this._newSchedule.Size = new System.Drawing.Size(88, 23);
			this._newSchedule.SupportThemes = false;
			this._newSchedule.TabIndex = 5;
			this._newSchedule.Text = "New Schedule";
			this._newSchedule.Click += new System.EventHandler(this._newSchedule_Click);
			// 
			// _removeSchedule
			// 
			this._removeSchedule.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			this._removeSchedule.Location = new System.Drawing.Point(240, 80);
			this._removeSchedule.Name = "_removeSchedule";
			this._removeSchedule.ShowFocusRect = false;
			this._removeSchedule.Size = new System.Drawing.Size(152, 23);
			this._removeSchedule.SupportThemes = false;
			this._removeSchedule.TabIndex = 6;
			this._removeSchedule.Text = "Remove Current Schedule";
			this._removeSchedule.Click += new System.EventHandler(this._removeSchedule_Click);
			// 
			// _save
			// 
			this._save.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			this._save.Location = new System.Drawing.Point(8, 80);
			this._save.Name = "_save";
			this._save.ShowFocusRect = false;
			this._save.Size = new System.Drawing.Size(40, 23);
			this._save.SupportThemes = false;
			this._save.TabIndex = 7;
			this._save.Text = "Save";
			this._save.Click += new System.EventHandler(this._save_Click);
			// 
			// _delete
			// 
			this._delete.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			this._delete.Location = new System.Drawing.Point(56, 80);
			this._delete.Name = "_delete";
			this._delete.ShowFocusRect = false;
			this._delete.Size = new System.Drawing.Size(48, 23);
			this._delete.SupportThemes = false;
			this._delete.TabIndex = 8;
			this._delete.Text = "Delete";
			this._delete.Click += new System.EventHandler(this._delete_Click);
			// 
			// _cancel
			// 
			this._cancel.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
			this._cancel.Location = new System.Drawing.Point(112, 80);
			this._cancel.Name = "_cancel";
			this._cancel.ShowFocusRect = false;
			this._cancel.Size = new System.Drawing.Size(48, 23);
			this._cancel.SupportThemes = false;
			this._cancel.TabIndex = 9;
			this._cancel.Text = "Cancel";
			this._cancel.Click += new System.EventHandler(this._cancel_Click);
			// 
			// _scheduleTabs
			// 
			this._scheduleTabs.Controls.Add(this.ultraTabSharedControlsPage1);
			this._scheduleTabs.Location = new System.Drawing.Point(8, 112);
			this._scheduleTabs.Name = "_scheduleTabs";
			this._scheduleTabs.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this._scheduleTabs.Size = new System.Drawing.Size(480, 344);
			this._scheduleTabs.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio2005;
			this._scheduleTabs.TabIndex = 10;
			this._scheduleTabs.ViewStyle = Infragistics.Win.UltraWinTabControl.ViewStyle.VisualStudio;
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(1, 20);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(478, 323);
			// 
			// _errorManager
			// 
			this._errorManager.Image = ((System.Drawing.Image)(resources.GetObject("_errorManager.Image")));
			// 
			// _validationManager
			// 
			this._validationManager.ErrorManager = this._errorManager;
			// 
			// _nameRequired
			// 
			this._nameRequired.ControlToValidate = this._name;
			this._nameRequired.ErrorMessage = "A name must be supplied for each item.";
			this._nameRequired.ValidationManager = this._validationManager;
			// 
			// ItemEditor
			// 
			this.AutoScroll = true;
			this.Controls.Add(this._scheduleTabs);
			this.Controls.Add(this._cancel);
			this.Controls.Add(this._delete);
			this.Controls.Add(this._save);
			this.Controls.Add(this._removeSchedule);
			this.Controls.Add(this._newSchedule);
			this.Controls.Add(this._name);
			this.Controls.Add(this.ultraLabel2);
			this.Controls.Add(this._parentSelect);
			this.Controls.Add(this.ultraLabel1);
			this.Controls.Add(this._header);
			this.Name = "ItemEditor";
			this.Size = new System.Drawing.Size(496, 464);
			((System.ComponentModel.ISupportInitialize)(this._parentSelect)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._name)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._scheduleTabs)).EndInit();
			this._scheduleTabs.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._nameRequired)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Hidden from designer serialization so the designer does not write an item into
		/// InitializeComponent.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Stash.Library.Item Item
		{
			set
			{
				_item = value;
				// The value must not be null, because its Parent is read here before
				// OnItemChanged's null check.
				_originalParent = _item.Parent;
				this.OnItemChanged();
			}
			get
			{
				return _item;
			}
		}

		private void OnItemChanged()
		{
			if (_item == null) return;
			this.BindItem();
			return;
		}

		private void OnSave()
		{
			// Validate schedule tabs
			foreach (Infragistics.Win.UltraWinTabControl.UltraTab tab in _scheduleTabs.Tabs)
			{
				// Each tab page's first control is the ScheduleEditor added in BindItem or
				// OnNewSchedule.
				ScheduleEditor scheduleEditor = (ScheduleEditor) tab.TabPage.Controls[0];
				scheduleEditor.ValidateUI();
				if (!scheduleEditor.UIValid)
				{
					// The first invalid tab is brought forward so its errors are visible, and the
					// save stops before any schedule is written.
					_scheduleTabs.SelectedTab = tab;
					return;
				}
			}
			// Bind schedule tabs
			foreach (Infragistics.Win.UltraWinTabControl.UltraTab tab in _scheduleTabs.Tabs)
			{
				ScheduleEditor scheduleEditor = (ScheduleEditor) tab.TabPage.Controls[0];
				scheduleEditor.BindUIToSchedule();
			}
			// Make sure this entire thing is valid
			_validationManager.Validate();
			if (!_validationManager.IsValid) return;
			// Sort out the node's parentage
			_item.Name = _name.Text;
			Stash.Library.Item newParent = (Stash.Library.Item) _parentSelect.Value;
			// An item cannot move beneath itself or its own descendants. For example, moving A
			// under its child B finds ContainsItem(B.Id) true and refuses.
			if (!_originalParent.Equals(newParent))
			{
				// an item can't go under itself or one of its own items
				if (_item.Equals(newParent) || _item.ContainsItem(newParent.Id))
				{
					MessageBox.Show("The item could not be saved because its parent is the item itself or one of its own items.\nYou should choose another parent for the item.", "Unable to save item...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// The item is detached from the old parent before it is added to the new one, so
				// it sits under one parent only.
				_originalParent.Items.Remove(_item);
				newParent.Items.AddItem(_item);
			}
			// Drop the schedules removed from the tabs
			foreach (Stash.Library.Schedule schedule in _removedSchedules)
			{
				_item.Schedule.Remove(schedule);
			}
			// Save the node
			StashApplication.GetStashApplication().Plan.Data.Budget.Save();
			// disappear the form
			this.Hide();
			// notify planData that the budget has changed
			StashApplication.GetStashApplication().Plan.Data.OnBudgetUpdated();
		}

		/// <summary>
		/// A delete is refused when CanBeDeleted, checked against the financial plan's file,
		/// reports the item in use. Otherwise the item is detached from the parent it had when
		/// bound, not from the drop-down choice.
		/// </summary>
		private void OnDelete()
		{
			// make sure that no cash flow uses the item
			if (_item.CanBeDeleted(StashApplication.GetStashApplication().Plan.Data.FinancialPlan.Filename) == false)
			{
				MessageBox.Show("The item could not be deleted because it is being used.\nYou should check cash flow and first make sure that none is entered for this item.", "Unable to delete item...", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			_originalParent.Items.Remove(_item);
			// Save the node
			StashApplication.GetStashApplication().Plan.Data.Budget.Save();
			// disappear the form
			this.Hide();
			// notify planData that the budget has changed
			StashApplication.GetStashApplication().Plan.Data.OnBudgetUpdated();
		}

		/// <summary>
		/// A new item is already attached to _originalParent, so cancelling detaches it. The name,
		/// a parent move and removed schedules are only applied in OnSave, so cancel leaves them
		/// unapplied.
		/// </summary>
		private void OnCancel()
		{
			// throw away unsaved items
			if (_item.IsNew) _originalParent.Items.Remove(_item);
			// disappear the form
			this.Hide();
		}

		private void OnRemoveSchedule()
		{
			// The remove button is disabled whenever only one tab remains, so a selected tab
			// exists here.
			Stash.Library.Schedule schedule = ((ScheduleEditor) _scheduleTabs.SelectedTab.TabPage.Controls[0]).Schedule;
			_removedSchedules.Add(schedule);
			_scheduleTabs.Tabs.Remove(_scheduleTabs.SelectedTab);
			// For example, removing one of two tabs leaves a count of 1, which disables the
			// button.
			_removeSchedule.Enabled = (_scheduleTabs.Tabs.Count > 1);
		}

		private void OnNewSchedule()
		{
			// create a new schedule
			Stash.Library.Schedule newSchedule = _item.Schedule.NewSchedule();
			// add the tab
			string description = newSchedule.Description;
			// An empty description shows as a placeholder caption. The same rule applies in
			// BindItem and when a description changes.
			if (description.Length == 0) description = "*unnamed schedule";
			Infragistics.Win.UltraWinTabControl.UltraTab newTab = _scheduleTabs.Tabs.Add(newSchedule.Id.ToString(), description);
			// create the tab content
			ScheduleEditor editor = new ScheduleEditor();
			editor.Dock = System.Windows.Forms.DockStyle.Fill;
			editor.Schedule = newSchedule;
			// Keeps the tab caption in step with edits to the schedule's description.
			editor.DescriptionChanged += new System.EventHandler(this.ScheduleEditor_DescriptionChanged);
			newTab.TabPage.Controls.Add(editor);
			// select the new tab
			_scheduleTabs.SelectedTab = _scheduleTabs.Tabs[_scheduleTabs.Tabs.Count - 1];
			// update state of remove button
			_removeSchedule.Enabled = (_scheduleTabs.Tabs.Count > 1);
		}

		/// <summary>
		/// Refills the parent list while keeping the previous selection when that item is still
		/// present. Otherwise it falls back to index 0, the Income root, for example on the first
		/// call, when nothing was selected.
		/// </summary>
		private void BindItems()
		{
			// get the current item selection
			Stash.Library.Item selected = (Stash.Library.Item) _parentSelect.Value;
			// empty the select list
			_parentSelect.Items.Clear();
			// bind very item in the budget
			Stash.Library.Budget budget = StashApplication.GetStashApplication().Plan.Data.Budget;
			// Roots are added in order Income, Expenses, Neutral, each followed depth-first by its
			// descendants.
			this.RecurseBindItem(budget.Income);
			this.RecurseBindItem(budget.Expenses);
			this.RecurseBindItem(budget.Neutral);
			// select the right item
			foreach (Infragistics.Win.ValueListItem listItem in _parentSelect.Items)
			{
				if ((Stash.Library.Item) listItem.DataValue == selected)
				{
					_parentSelect.SelectedItem = listItem;
					return;
				}
			}
			// or if we didn't select anything, make sure the selection is valid
			_parentSelect.SelectedIndex = 0;
		}

		/// <summary>
		/// Adds the item with the item object as its data value and its name as its caption, then
		/// adds each child the same way, parents before children.
		/// </summary>
		private void RecurseBindItem(Stash.Library.Item item)
		{
			// bind the current thing
			_parentSelect.Items.Add(item, item.Name);
			//recurse
			foreach (Stash.Library.Item child in item.Items)
			{
				this.RecurseBindItem(child);
			}
		}

		private void BindItem()
		{
			// set the header string
			string header;
			if (_item.IsNew) header = "Enter details for a new item:";
			else header = "Make changes to item " + _item.Name;
			_header.Text = header;
			// can't delete it unless it exists, you silly fiend
			_delete.Enabled = !_item.IsNew;
			// clear the current tabs
			_scheduleTabs.Tabs.Clear();
			// Removals from a previously bound item must not carry over to this one.
			_removedSchedules.Clear();
			// bind the various fields
			_parentSelect.Value = _item.Parent;
			// Selecting the parent by object relies on the list already filled by BindItems.
			_name.Text = _item.Name;
			// bind the schedules
			_scheduleTabs.Tabs.Clear();
			// An item with no schedules gets a fresh one, so there is always at least one tab to
			// edit.
			if (_item.Schedule.Count == 0)
			{
				this.OnNewSchedule();
				// can't remove the only schedule
				_removeSchedule.Enabled = false;
			}
			else
			{
				foreach (Stash.Library.Schedule schedule in _item.Schedule)
				{
					string description = schedule.Description;
					if (description.Length == 0) description = "*unnamed schedule";
					Infragistics.Win.UltraWinTabControl.UltraTab newTab = _scheduleTabs.Tabs.Add(schedule.Id.ToString(), description);
					// create the tab content
					ScheduleEditor editor = new ScheduleEditor();
					editor.Dock = System.Windows.Forms.DockStyle.Fill;
					editor.Schedule = schedule;
					editor.DescriptionChanged += new System.EventHandler(this.ScheduleEditor_DescriptionChanged);
					newTab.TabPage.Controls.Add(editor);
				}
				// select the last tab
				_scheduleTabs.SelectedTab = _scheduleTabs.Tabs[_scheduleTabs.Tabs.Count - 1];
				// update state of remove button
				_removeSchedule.Enabled = (_scheduleTabs.Tabs.Count > 1);
			}
		}

		private void ScheduleEditor_DescriptionChanged(object sender, System.EventArgs e)
		{
			ScheduleEditor editor = (ScheduleEditor) sender;
			// The editor's parent is the tab page control it was added to in BindItem or
			// OnNewSchedule.
			Infragistics.Win.UltraWinTabControl.UltraTabPageControl containingTab = (Infragistics.Win.UltraWinTabControl.UltraTabPageControl) editor.Parent;
			string description = editor.Description;
			if (description.Length == 0) description = "*unnamed schedule";
			containingTab.Tab.Text = description;
		}

		private void _save_Click(object sender, System.EventArgs e)
		{
			this.OnSave();
		}

		private void _delete_Click(object sender, System.EventArgs e)
		{
			this.OnDelete();
		}

		private void _cancel_Click(object sender, System.EventArgs e)
		{
			this.OnCancel();
		}

		private void _removeSchedule_Click(object sender, System.EventArgs e)
		{
			this.OnRemoveSchedule();
		}

		private void _newSchedule_Click(object sender, System.EventArgs e)
		{
			this.OnNewSchedule();
		}

		private void Data_BudgetUpdated(object sender, System.EventArgs e)
		{
			// Runs after any budget update, including this control's own save or delete, so the
			// parent list reflects renamed, moved or deleted items.
			this.BindItems();
		}
	}
}
