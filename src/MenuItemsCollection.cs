/*
 * Keeps a menu agent's items in an ordered list and sets each added item's ParentCollection to
 * point back at it. Keyboard navigation walks that list forward or backward, and every navigation
 * method filters items through IsCandidate. GetFirstMenuItem and GetLastMenuItem are
 * GetNextMenuItem and GetPreviousMenuItem started from null with hidden items left out. Clear
 * detaches the items, and disposal runs Clear. A UI Automation stub, created on first use, exposes
 * the list as a Menu element bounded by the agent's popup control; its children are the stubs of
 * the items that have a UIElement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Automation;
using System.Windows.Automation.Provider;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;

namespace Infragistics.Win.UltraWinToolbars
{
	// The ordered items of a menu agent, with the navigation helpers the keyboard uses.
	internal partial class MenuItemsCollection : SubObjectBase, IEnumerable
	{
		#region Member Variables

		/// <summary>
		/// The owning agent, which the automation stub reads for its bounds, its marshalling
		/// control and its parent.
		/// </summary>
		private MenuAgentBase menuAgent;
		private List<MenuItemBase> items = new List<MenuItemBase>( );
		/// <summary>
		/// Created on the first read of AutomationProviderStub and reused after that.
		/// </summary>
		private MenuItemsCollectionUiaProviderStub automationProviderStub;

		#endregion //Member Variables

		#region Constructor

		internal MenuItemsCollection( MenuAgentBase menuAgent )
		{
			this.menuAgent = menuAgent;
		}

		#endregion //Constructor

		#region Properties

		internal MenuAgentBase MenuAgent
		{
			get { return this.menuAgent; }
		}

		internal int Count
		{
			get { return this.items.Count; }
		}

		// The item at the index, or null when the index is out of range.
		internal MenuItemBase this[ int index ]
		{
			get
			{
				if ( index < 0 || index >= this.items.Count )
					return null;

				return this.items[ index ];
			}
		}

		internal MenuItemsCollectionUiaProviderStub AutomationProviderStub
		{
			get
			{
				if ( null == this.automationProviderStub )
					this.automationProviderStub = new MenuItemsCollectionUiaProviderStub( this );

				return this.automationProviderStub;
			}
		}

		#endregion //Properties

		#region Methods

		internal int Add( MenuItemBase item )
		{
			this.items.Add( item );
			item.ParentCollection = this;
			// The new item's index is the last position. For example, adding to a collection of
			// two items returns 2. List.Add does not reject duplicates, so the same item can be
			// added twice, and IndexOf then finds its first position.
			return this.items.Count - 1;
		}

		internal void Clear( )
		{
			foreach ( MenuItemBase item in this.items )
			{
				// Only items still linked to this collection are unlinked, so an item whose
				// ParentCollection now points at another collection keeps that link.
				if ( item.ParentCollection == this )
					item.ParentCollection = null;
			}

			this.items.Clear( );
		}

		internal int IndexOf( MenuItemBase item )
		{
			return this.items.IndexOf( item );
		}

		internal MenuItemBase[] ToArray( )
		{
			return this.items.ToArray( );
		}

		// Marks every item to be measured again.
		internal void DirtyCachedSizes( )
		{
			foreach ( MenuItemBase item in this.items )
				item.DirtyCachedSize( );
		}

		public IEnumerator GetEnumerator( )
		{
			return this.items.GetEnumerator( );
		}

		protected override void OnDispose( )
		{
			// Clears before the base disposal so every item drops its back reference to this
			// collection.
			this.Clear( );
			base.OnDispose( );
		}

		#endregion //Methods

		#region Navigation

		// An item counts when it is shown (not hidden as non recently used, unless hidden items
		// are included) and, for selectable only, when it can be activated.
		private static bool IsCandidate( MenuItemBase item, bool selectableItemsOnly, bool hideNonRecentlyUsedItems, bool includeHiddenItems )
		{
			// A non recently used item is skipped only when hiding is on and includeHiddenItems is
			// false, so includeHiddenItems overrides hiding.
			if ( hideNonRecentlyUsedItems && !includeHiddenItems && !item.RecentlyUsed )
				return false;

			// A label header is never selectable, even when it reports that it can be activated.
			if ( selectableItemsOnly && ( !item.CanActivate || item.IsLabelHeader ) )
				return false;

			return true;
		}

		// The item after the given one (the first item when null), or null at the end.
		internal MenuItemBase GetNextMenuItem( MenuItemBase item, bool selectableItemsOnly, bool hideNonRecentlyUsedItems, bool includeHiddenItems )
		{
			// A null item starts the search at index 0. For an item at index 3, the search starts
			// at index 4 and returns the first candidate after it.
			int start = null == item ? 0 : this.IndexOf( item ) + 1;

			for ( int i = start; i < this.items.Count; i++ )
			{
				if ( IsCandidate( this.items[ i ], selectableItemsOnly, hideNonRecentlyUsedItems, includeHiddenItems ) )
					return this.items[ i ];
			}

			return null;
		}

		// The item before the given one (the last item when null), or null at the start.
		internal MenuItemBase GetPreviousMenuItem( MenuItemBase item, bool selectableItemsOnly, bool hideNonRecentlyUsedItems, bool includeHiddenItems )
		{
			// For the item at index 0, start is -1, so the loop does not run and the method
			// returns null.
			int start = null == item ? this.items.Count - 1 : this.IndexOf( item ) - 1;

			for ( int i = start; i >= 0; i-- )
			{
				if ( IsCandidate( this.items[ i ], selectableItemsOnly, hideNonRecentlyUsedItems, includeHiddenItems ) )
					return this.items[ i ];
			}

			return null;
		}

		internal MenuItemBase GetFirstMenuItem( bool selectableItemsOnly, bool hideNonRecentlyUsedItems )
		{
			// Passes false for includeHiddenItems, so hideNonRecentlyUsedItems alone decides
			// whether non recently used items are skipped.
			return this.GetNextMenuItem( null, selectableItemsOnly, hideNonRecentlyUsedItems, false );
		}

		internal MenuItemBase GetLastMenuItem( bool selectableItemsOnly, bool hideNonRecentlyUsedItems )
		{
			return this.GetPreviousMenuItem( null, selectableItemsOnly, hideNonRecentlyUsedItems, false );
		}

		#endregion //Navigation

		#region MenuItemsCollectionUiaProviderStub

		// Automation stub of the item list: a menu whose children are the items' stubs.
		internal class MenuItemsCollectionUiaProviderStub : FragmentUIAProviderStub
		{
			internal MenuItemsCollectionUiaProviderStub( MenuItemsCollection menuItems )
				: base( menuItems )
			{
			}

			internal MenuItemsCollection MenuItems
			{
				get { return this.Context as MenuItemsCollection; }
			}

			protected override string CreateAutomationId( )
			{
				return "MenuItems";
			}

			public override Rectangle GetBoundingRectangle( )
			{
				// Returns the popup's client area in screen coordinates, or Rectangle.Empty when
				// there is no agent or no popup control.
				MenuAgentBase agent = this.MenuItems.MenuAgent;

				if ( null == agent || null == agent.PopupControl )
					return Rectangle.Empty;

				return agent.PopupControl.RectangleToScreen( agent.PopupControl.ClientRectangle );
			}

			public override ControlType GetControlType( )
			{
				return ControlType.Menu;
			}

			protected override Control GetMarshallingControl( )
			{
				MenuAgentBase agent = this.MenuItems.MenuAgent;
				// Null when there is no agent, and the agent's popup control otherwise, which may
				// also be null.
				return null != agent ? agent.PopupControl : null;
			}

			public override IRawElementProviderFragment GetParent( )
			{
				MenuAgentBase agent = this.MenuItems.MenuAgent;
				IProvideUIAutomation provider = agent as IProvideUIAutomation;

				// The parent is the agent's own provider only when the agent implements
				// IProvideUIAutomation; otherwise it is null, and GetFragmentRoot then returns
				// null as well.
				return null != provider ? provider.UIAutomationProvider : null;
			}

			public override IRawElementProviderFragmentRoot GetFragmentRoot( )
			{
				IRawElementProviderFragment parent = this.GetParent( );
				return null != parent ? parent.FragmentRoot : null;
			}

			protected override List<FragmentUIAProviderStub> GetOrderedChildStubList( )
			{
				List<FragmentUIAProviderStub> list = new List<FragmentUIAProviderStub>( );

				foreach ( MenuItemBase item in this.MenuItems )
				{
					// Items without a UIElement are left out, so the children are the items that
					// have elements, in collection order.
					if ( null != item.UIElement )
						list.Add( item.AutomationProviderStub );
				}

				return list;
			}
		}

		#endregion //MenuItemsCollectionUiaProviderStub
	}
}
