// Stand-in for the base library's tab control: it derives from the Windows Forms tab control;
// each tab, found by key or index, owns one tab page.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabs
{
	// Where the tabs sit and in which direction they run.
	public enum TabOrientation
	{
		Default,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		LeftTop,
		LeftBottom,
		RightTop,
		RightBottom,
	}

	// The look of the tabs.
	public enum TabStyle
	{
		Default,
		Flat,
		PropertyPage,
		PropertyPageFlat,
		VisualStudio,
		Office2003,
		VisualStudio2005,
		Office2007Ribbon,
		Windows7,
		ScenicRibbon,
		Office2010Ribbon,
		Office2013Ribbon,
	}

	// What changed in a tab manager's tabs: it decides what is measured again.
	public enum TabManagerChangeType
	{
		None,
		TabItemText,
		TabItemImage,
		TabItemVisibility,
		AllMetrics,
	}

	// A tab that a tab manager lays out.
	public interface ITabItem
	{
		bool Visible { get; }

		string Text { get; }
	}

	// Measures and lays out a row of tab items: each is as wide as its text plus padding, with the
	// given spacing between them and before and after the row.
	public abstract partial class TabManager
	{
		private static readonly Size TabItemPadding = new Size(12, 8);

		protected abstract IList TabItems { get; }

		public virtual Font Font
		{
			get { return Control.DefaultFont; }
		}

		public int InterTabSpacing { get; set; } = -1;

		public int SpaceBeforeTabs { get; set; } = -1;

		public int SpaceAfterTabs { get; set; } = -1;

		public virtual int InterTabSpacingResolved
		{
			get { return Math.Max(0, this.InterTabSpacing); }
		}

		public virtual int SpaceBeforeTabsResolved
		{
			get { return Math.Max(0, this.SpaceBeforeTabs); }
		}

		public virtual int SpaceAfterTabsResolved
		{
			get { return Math.Max(0, this.SpaceAfterTabs); }
		}

		public UIElementBorderStyle TabPageBorderStyle { get; set; } = UIElementBorderStyle.Solid;

		public virtual Size GetTabItemSize(ITabItem tab)
		{
			Size text = TextRenderer.MeasureText(string.IsNullOrEmpty(tab.Text) ? " " : tab.Text, this.Font);
			return new Size(text.Width + TabItemPadding.Width, text.Height + TabItemPadding.Height);
		}

		public virtual Size TabAreaSize
		{
			get
			{
				int width = 0, height = 0, count = 0;
				foreach (ITabItem tab in this.TabItems)
				{
					if (!tab.Visible)
						continue;

					Size size = this.GetTabItemSize(tab);
					width += size.Width;
					height = Math.Max(height, size.Height);
					count++;
				}

				if (count > 1)
					width += this.InterTabSpacingResolved * (count - 1);

				return new Size(width + this.SpaceBeforeTabsResolved + this.SpaceAfterTabsResolved, height);
			}
		}
	}
}


namespace Infragistics.Win.UltraWinTabControl
{
	// The look of a tab control.
	public enum UltraTabControlStyle
	{
		Default,
		Flat,
		PropertyPage,
		PropertyPageFlat,
		VisualStudio,
		Office2003,
		Wizard,
		VisualStudio2005,
	}

	// Data of a change of the selected tab.
	public partial class SelectedTabChangedEventArgs : EventArgs
	{
		public SelectedTabChangedEventArgs(UltraTab previousSelectedTab, UltraTab tab)
		{
			this.PreviousSelectedTab = previousSelectedTab;
			this.Tab = tab;
		}

		public UltraTab PreviousSelectedTab { get; }

		public UltraTab Tab { get; }
	}

	public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

	// The page a tab shows.
	public partial class UltraTabPageControl : TabPage
	{
		public UltraTab Tab { get; internal set; }
	}

	// The page that holds the controls shared by every tab. A Windows Forms tab control shows only tab
	// pages, so the shared page is kept aside and not shown.
	public partial class UltraTabSharedControlsPage : Panel
	{
	}

	// One tab of a tab control: its key, its text and its page.
	public partial class UltraTab : KeyedSubObjectBase
	{
		private string text;
		private UltraTabPageControl tabPage;
		private AccessibleObject accessibleObject;

		public UltraTab()
		{
		}

		public UltraTab(string key, string text)
			: base(key)
		{
			this.text = text;
		}

		internal UltraTabsCollection Collection { get; set; }

		public string Text
		{
			get { return this.text; }
			set
			{
				this.text = value;
				if (this.tabPage != null)
					this.tabPage.Text = value;
			}
		}

		public UltraTabPageControl TabPage
		{
			get { return this.tabPage; }
			set
			{
				this.tabPage = value;
				if (value == null)
					return;

				value.Tab = this;
				if (this.text != null)
					value.Text = this.text;
			}
		}

		public string ForceApplyResources { get; set; }

		public int Index
		{
			get { return this.Collection != null ? this.Collection.IndexOf(this) : -1; }
		}

		// Its name is kept as the page's AccessibleName; asking the page for its own accessible
		// object would create the page's window before the tab control has one.
		public AccessibleObject AccessibilityObject
		{
			get { return this.accessibleObject ?? (this.accessibleObject = new TabAccessibleObject(this)); }
		}

		private sealed class TabAccessibleObject : AccessibleObject
		{
			private readonly UltraTab tab;

			internal TabAccessibleObject(UltraTab tab)
			{
				this.tab = tab;
			}

			public override string Name
			{
				get { return this.tab.tabPage != null && this.tab.tabPage.AccessibleName != null ? this.tab.tabPage.AccessibleName : this.tab.text; }
				set
				{
					if (this.tab.tabPage != null)
						this.tab.tabPage.AccessibleName = value;
				}
			}

			public override AccessibleRole Role
			{
				get { return AccessibleRole.PageTab; }
			}
		}
	}

	// The tabs of a tab control, by index or key.
	public partial class UltraTabsCollection : KeyedSubObjectsCollectionBase
	{
		private readonly UltraTabControl control;

		internal UltraTabsCollection(UltraTabControl control)
		{
			this.control = control;
		}

		public UltraTab this[int index]
		{
			get { return (UltraTab)this.GetItem(index); }
		}

		public UltraTab this[string key]
		{
			get { return (UltraTab)this.GetItem(key); }
		}

		public UltraTab Add(string key, string text)
		{
			UltraTab tab = new UltraTab(key, text);
			this.Add(tab);
			return tab;
		}

		public int Add(UltraTab tab)
		{
			return this.InternalAdd(tab);
		}

		public void AddRange(UltraTab[] tabs)
		{
			foreach (UltraTab tab in tabs)
				this.Add(tab);
		}

		public void Remove(UltraTab tab)
		{
			this.InternalRemove(tab);
		}

		public int IndexOf(UltraTab tab)
		{
			return base.IndexOf(tab);
		}

		protected override void InternalInsert(int index, object item)
		{
			base.InternalInsert(index, item);

			UltraTab tab = (UltraTab)item;
			tab.Collection = this;

			if (tab.TabPage == null)
				tab.TabPage = new UltraTabPageControl();

			if (!this.control.TabPages.Contains(tab.TabPage))
				this.control.TabPages.Insert(Math.Min(index, this.control.TabPages.Count), tab.TabPage);
		}

		protected override void InternalRemoveAt(int index)
		{
			UltraTab tab = this[index];
			base.InternalRemoveAt(index);

			tab.Collection = null;
			if (tab.TabPage != null)
				this.control.TabPages.Remove(tab.TabPage);
		}
	}

	// A tab control whose tabs have keys. The page of the shared controls is kept aside.
	public partial class UltraTabControl : TabControl, ISupportInitialize
	{
		private readonly UltraTabsCollection tabs;
		private UltraTab lastSelectedTab;

		public UltraTabControl()
		{
			this.tabs = new UltraTabsCollection(this);
		}

		public event SelectedTabChangedEventHandler SelectedTabChanged;

		public UltraTabsCollection Tabs
		{
			get { return this.tabs; }
		}

		public new UltraTab SelectedTab
		{
			get
			{
				UltraTabPageControl page = base.SelectedTab as UltraTabPageControl;
				return page != null ? page.Tab : null;
			}
			set { base.SelectedTab = value != null ? value.TabPage : null; }
		}

		public UltraTabSharedControlsPage SharedControlsPage { get; set; }

		private UltraTabControlStyle style;

		// Wizard shows no tab headers: the code switches the pages.
		public UltraTabControlStyle Style
		{
			get { return this.style; }
			set
			{
				this.style = value;
				if (value == UltraTabControlStyle.Wizard)
				{
					this.Appearance = TabAppearance.FlatButtons;
					this.ItemSize = new Size(0, 1);
					this.SizeMode = TabSizeMode.Fixed;
				}
			}
		}

		public UIElementButtonStyle TabButtonStyle { get; set; }

		public Infragistics.Win.UltraWinTabs.TabOrientation TabOrientation
		{
			get
			{
				switch (this.Alignment)
				{
					case TabAlignment.Bottom:
						return Infragistics.Win.UltraWinTabs.TabOrientation.BottomLeft;
					case TabAlignment.Left:
						return Infragistics.Win.UltraWinTabs.TabOrientation.LeftTop;
					case TabAlignment.Right:
						return Infragistics.Win.UltraWinTabs.TabOrientation.RightTop;
				}

				return Infragistics.Win.UltraWinTabs.TabOrientation.TopLeft;
			}
			set
			{
				string name = value.ToString();
				this.Alignment = name.StartsWith("Bottom") ? TabAlignment.Bottom
					: name.StartsWith("Left") ? TabAlignment.Left
					: name.StartsWith("Right") ? TabAlignment.Right
					: TabAlignment.Top;
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);

			UltraTab previous = this.lastSelectedTab;
			this.lastSelectedTab = this.SelectedTab;

			SelectedTabChangedEventHandler handler = this.SelectedTabChanged;
			if (handler != null)
				handler(this, new SelectedTabChangedEventArgs(previous, this.lastSelectedTab));
		}

		protected override Control.ControlCollection CreateControlsInstance()
		{
			return new TabControlControls(this);
		}

		void ISupportInitialize.BeginInit()
		{
			this.SuspendLayout();
		}

		void ISupportInitialize.EndInit()
		{
			this.ResumeLayout();
		}

		private sealed class TabControlControls : TabControl.ControlCollection
		{
			private readonly UltraTabControl owner;

			internal TabControlControls(UltraTabControl owner)
				: base(owner)
			{
				this.owner = owner;
			}

			public override void Add(Control value)
			{
				UltraTabSharedControlsPage shared = value as UltraTabSharedControlsPage;
				if (shared != null)
				{
					this.owner.SharedControlsPage = shared;
					return;
				}

				base.Add(value);
			}
		}
	}
}
