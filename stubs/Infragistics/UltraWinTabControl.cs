// Stands in for Infragistics NetAdvantage (Infragistics.Win.UltraWinTabControl): a tab control whose tabs have keys.
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabControl
{
	public enum UltraTabControlStyle { Default, Flat, VisualStudio2005 }
	public enum ViewStyle { Default, Standard, VisualStudio }

	public class UltraTab
	{
		internal UltraTab(string key, string text)
		{
			Key = key;
			TabPage = new UltraTabPageControl(this);
			TabPage.Text = text;
		}
		public string Key { get; }
		public UltraTabPageControl TabPage { get; }
		public string Text
		{
			get { return TabPage.Text; }
			set { TabPage.Text = value; }
		}
	}

	public class UltraTabPageControl : TabPage
	{
		internal UltraTabPageControl(UltraTab tab) { Tab = tab; }
		public UltraTab Tab { get; }
	}

	// The page of controls shown on every tab; this tab control has none, so it stays out of the pages.
	public class UltraTabSharedControlsPage : Panel
	{
	}

	public class UltraTabsCollection : IEnumerable
	{
		private readonly UltraTabControl _control;
		internal UltraTabsCollection(UltraTabControl control) { _control = control; }

		public int Count { get { return _control.TabPages.Count; } }
		public UltraTab this[int index] { get { return ((UltraTabPageControl)_control.TabPages[index]).Tab; } }
		public UltraTab Add(string key, string text)
		{
			UltraTab tab = new UltraTab(key, text);
			_control.TabPages.Add(tab.TabPage);
			return tab;
		}
		public void Remove(UltraTab tab) { _control.TabPages.Remove(tab.TabPage); }
		public void Clear() { _control.TabPages.Clear(); }
		public IEnumerator GetEnumerator()
		{
			foreach (UltraTabPageControl page in _control.TabPages) yield return page.Tab;
		}
	}

	/// <summary>
	/// Derives from the WinForms TabControl, so each tab is a TabPage; the real UltraTabControl is
	/// a control of its own.
	/// </summary>
	public class UltraTabControl : TabControl, ISupportInitialize
	{
		public UltraTabControl() { Tabs = new UltraTabsCollection(this); }

		public UltraTabsCollection Tabs { get; }
		public UltraTabSharedControlsPage SharedControlsPage { get; set; }
		/// <summary>
		/// Style and ViewStyle are only stored here; on the real control they set how the tabs
		/// look.
		/// </summary>
		public UltraTabControlStyle Style { get; set; }
		public ViewStyle ViewStyle { get; set; }
		public new UltraTab SelectedTab
		{
			get { return base.SelectedTab == null ? null : ((UltraTabPageControl)base.SelectedTab).Tab; }
			set { base.SelectedTab = value == null ? null : value.TabPage; }
		}

		protected override Control.ControlCollection CreateControlsInstance() { return new Pages(this); }

		private class Pages : TabControl.ControlCollection
		{
			public Pages(TabControl owner) : base(owner) { }
			public override void Add(Control value)
			{
				if (!(value is UltraTabSharedControlsPage)) base.Add(value);
			}
		}

		public void BeginInit() { }
		public void EndInit() { }
	}
}
