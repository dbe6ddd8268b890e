/*
 * Keeps ordered, key-addressed lists of tools and routes every change through the policies of an
 * owner: read-only, whether a tool may be added, cloning on add, and duplicate or empty keys. An
 * insert checks those policies, clones a tool taken from another live collection, inserts at a
 * clamped index, points the tool back at the collection, links it to its root, subscribes to its
 * changes, tells the owner and raises a Tools change. Removal mirrors this in reverse. A
 * deserialized collection holds its tools without an owner until InitOwner replays the add steps.
 * ToolsCollection adds fresh instances looked up by key through the toolbars manager.
 * RootToolsCollection always clones, demands unique, non-empty keys and removes every instance
 * when a root tool goes. MergedToolsCollection never clones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolsCollectionBase

	[Serializable]
	public abstract partial class ToolsCollectionBase : SubObjectBase, IEnumerable<ToolBase>, ICollection, ISerializable, IToolsCollectionBaseDesignerInfo
	{
		/// <summary>
		/// List order is the order of the tools. Each entry's parentCollection is set to this
		/// collection.
		/// </summary>
		private List<ToolBase> list = new List<ToolBase>();
		private IToolsCollectionOwner owner;
		/// <summary>
		/// Created on first need and reused afterwards.
		/// </summary>
		private NewToolPlaceHolderTool newToolPlaceHolder;

		internal ToolsCollectionBase( IToolsCollectionOwner owner )
		{
			this.owner = owner;
		}

		/// <summary>
		/// No owner is set here, and OnToolAdded is not run. InitOwner must follow to hook events
		/// and notify the owner. Entry names are ignored; every ToolBase value is taken in
		/// enumeration order.
		/// </summary>
		protected ToolsCollectionBase( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				ToolBase tool = entry.Value as ToolBase;

				if ( null != tool )
				{
					tool.parentCollection = this;
					this.list.Add( tool );
				}
			}
		}

		/// <summary>
		/// Entries are named by list index, so skipped merged tools leave gaps. If index 1 is
		/// merged, the names are Tool0 and Tool2, which the constructor accepts because it ignores
		/// names.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			for ( int i = 0; i < this.list.Count; i++ )
			{
				// a saved layout leaves out what an MDI child merged in
				if ( this.ToolbarsManager == null || !this.ToolbarsManager.mdiMergeAddedTools.Contains( this.list[ i ] ) )
					info.AddValue( "Tool" + i.ToString( System.Globalization.CultureInfo.InvariantCulture ), this.list[ i ] );
			}
		}

		/// <summary>
		/// Iterates a snapshot so that changes to the list made during owner callbacks cannot break
		/// the loop.
		/// </summary>
		internal void InitOwner( IToolsCollectionOwner owner )
		{
			this.owner = owner;

			foreach ( ToolBase tool in this.list.ToArray() )
			{
				tool.parentCollection = this;
				this.OnToolAdded( tool );
			}
		}

		#region Owner

		internal IToolsCollectionOwner CollectionOwner
		{
			get { return this.owner; }
		}

		[Browsable( false )]
		public object Owner
		{
			get { return null != this.owner ? this.owner.Object : null; }
		}

		[Browsable( false )]
		public UltraToolbarsManager ToolbarsManager
		{
			get { return null != this.owner ? this.owner.ToolbarsManager : null; }
		}

		internal bool OwnerIsToolbar { get { return this.Owner is UltraToolbarBase; } }
		internal bool OwnerIsPopupMenu { get { return this.Owner is PopupMenuTool; } }
		internal bool OwnerIsQuickAccessToolbar { get { return this.Owner is QuickAccessToolbar; } }
		internal bool OwnerIsRibbonGroup { get { return this.Owner is RibbonGroup; } }

		internal bool IsReadOnly
		{
			// With no owner the collection is never read-only.
			get { return null != this.owner && this.owner.CollectionIsReadOnly( this ); }
		}

		// The New Tool place holder shown after the tools where the active customizer says so (design time): it
		// points at this collection, as a new tool goes there, but is none of its tools, so is neither saved nor counted
		internal NewToolPlaceHolderTool NewToolPlaceHolder
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( null == manager || null == manager.Customizer || !manager.Customizer.ShouldDisplayNewToolPlaceHolder( this.Owner ) )
					return null;

				if ( null == this.newToolPlaceHolder )
					this.newToolPlaceHolder = new NewToolPlaceHolderTool( string.Empty ) { parentCollection = this };

				return this.newToolPlaceHolder;
			}
		}

		#endregion Owner

		#region Access

		public int Count
		{
			get { return this.list.Count; }
		}

		public ToolBase this[ int index ]
		{
			get { return this.list[ index ]; }
		}

		/// <summary>
		/// Throws instead of returning null when the key is missing; Exists can be checked first.
		/// </summary>
		public ToolBase this[ string key ]
		{
			get
			{
				int index = this.IndexOf( key );

				if ( index < 0 )
					throw new ArgumentException( SR.GetString( "LE_ToolKeyNotFound", key ), "key" );

				return this.list[ index ];
			}
		}

		public int IndexOf( ToolBase tool )
		{
			return this.list.IndexOf( tool );
		}

		/// <summary>
		/// The match is ordinal and ignores case, and the first match wins, so "Bold" finds a tool
		/// keyed "BOLD". A null key returns -1.
		/// </summary>
		public int IndexOf( string key )
		{
			if ( null == key )
				return -1;

			for ( int i = 0; i < this.list.Count; i++ )
			{
				if ( string.Equals( this.list[ i ].Key, key, StringComparison.OrdinalIgnoreCase ) )
					return i;
			}

			return -1;
		}

		public bool Exists( string key )
		{
			return this.IndexOf( key ) >= 0;
		}

		public bool Contains( ToolBase tool )
		{
			return this.list.Contains( tool );
		}

		internal bool ContainsVisibleTools( bool includeSpecialTools )
		{
			foreach ( ToolBase tool in this.list )
			{
				if ( tool.VisibleResolved && ( includeSpecialTools || !tool.IsSpecialTool ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Gives a 1-based position among entries that are the same logical tool, counting up to
		/// and including the given tool. For [A, B, A2, C] with A2 matching A, A2 gives 2. If the
		/// tool is absent, every match is counted.
		/// </summary>
		internal int GetOccurrenceNumber( ToolBase tool )
		{
			int count = 0;

			foreach ( ToolBase t in this.list )
			{
				if ( t.IsSameLogicalTool( tool ) )
					count++;

				if ( t == tool )
					break;
			}

			return count;
		}

		internal ToolBase GetNextTool( ToolBase fromTool, bool wrap, bool visibleOnly, bool enabledOnly, bool includeSpecialTools )
		{
			return this.GetAdjacentTool( fromTool, 1, wrap, visibleOnly, enabledOnly, includeSpecialTools );
		}

		internal ToolBase GetPreviousTool( ToolBase fromTool, bool wrap, bool visibleOnly, bool enabledOnly, bool includeSpecialTools )
		{
			return this.GetAdjacentTool( fromTool, -1, wrap, visibleOnly, enabledOnly, includeSpecialTools );
		}

		/// <summary>
		/// Walks up to count steps from fromTool, skipping fromTool itself and any tool filtered
		/// out. A missing or null fromTool starts just outside the list, so the first candidate is
		/// index 0 going forward or count-1 going back. Without wrap, the first step past either
		/// end returns null. Example: count 5, fromTool at 3, step 1, wrap: the indexes tried are
		/// 4, 0, 1, 2, then 3, which is skipped, so null results only if everything was filtered.
		/// </summary>
		private ToolBase GetAdjacentTool( ToolBase fromTool, int step, bool wrap, bool visibleOnly, bool enabledOnly, bool includeSpecialTools )
		{
			int count = this.list.Count;

			if ( count == 0 )
				return null;

			int start = null == fromTool ? -1 : this.list.IndexOf( fromTool );

			if ( start < 0 )
				start = step > 0 ? -1 : count;

			for ( int n = 1; n <= count; n++ )
			{
				int i = start + step * n;

				if ( i < 0 || i >= count )
				{
					if ( !wrap )
						return null;

					// Keeps negative values in range: -1 with count 5 gives ((-1 % 5) + 5) % 5 =
					// 4.
					i = ( ( i % count ) + count ) % count;
				}

				ToolBase tool = this.list[ i ];

				if ( tool == fromTool )
					continue;

				if ( visibleOnly && !tool.VisibleResolved )
					continue;

				if ( enabledOnly && !tool.EnabledResolved )
					continue;

				if ( !includeSpecialTools && tool.IsSpecialTool )
					continue;

				return tool;
			}

			return null;
		}

		/// <summary>
		/// Returns a copy, so changing the array does not change the collection.
		/// </summary>
		[Browsable( false )]
		public object[] All
		{
			get { return this.list.ToArray(); }
		}

		internal ToolBase[] ToArray()
		{
			return this.list.ToArray();
		}

		public IEnumerator<ToolBase> GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		public void CopyTo( ToolBase[] array, int index )
		{
			this.list.CopyTo( array, index );
		}

		void ICollection.CopyTo( Array array, int index )
		{
			( (ICollection)this.list ).CopyTo( array, index );
		}

		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this.list; } }

		#endregion Access

		#region Changing

		/// <summary>
		/// Returns the index where the tool ended up. If the tool is already present, that is its
		/// existing position.
		/// </summary>
		public int Add( ToolBase tool )
		{
			return this.InternalInsertAt( tool, this.list.Count, false );
		}

		public void AddRange( ToolBase[] tools )
		{
			if ( null == tools )
				throw new ArgumentNullException( "tools" );

			foreach ( ToolBase tool in tools )
				this.Add( tool );
		}

		public void Insert( int index, ToolBase tool )
		{
			this.InternalInsertAt( tool, index, false );
		}

		/// <summary>
		/// The checks run in order: null, read-only, owner veto, clone, already present, duplicate
		/// key, empty key. The key checks therefore apply to the clone. The index is clamped, so 10
		/// with three tools inserts at 3 and -2 inserts at 0.
		/// </summary>
		internal virtual int InternalInsertAt( ToolBase tool, int index, bool ensureUniqueKey )
		{
			if ( null == tool )
				throw new ArgumentNullException( "tool" );

			if ( this.IsReadOnly )
				throw new NotSupportedException( SR.GetString( "LE_ToolsCollectionReadOnly" ) );

			if ( null != this.owner && !this.owner.CanAddTool( tool, this ) )
				throw new ArgumentException( SR.GetString( "LE_CannotAddTool", tool.Key ), "tool" );

			// A tool that already sits in a live collection is copied as a new instance (a
			// deserialized collection has no owner yet, so its tools are taken as they are).
			if ( null != tool.parentCollection && tool.parentCollection != this && null != tool.parentCollection.CollectionOwner
				&& this.CloneToolsWhenAdded )
				tool = tool.Clone( true );

			// The same instance is not added twice. Its current index is returned without moving
			// it or raising a change.
			if ( this.list.Contains( tool ) )
				return this.list.IndexOf( tool );

			if ( !this.AllowDuplicateKeys && this.Exists( tool.Key ) )
				throw new ArgumentException( SR.GetString( "LE_ToolKeyExists", tool.Key ), "tool" );

			if ( !this.AllowEmptyKeys && string.IsNullOrEmpty( tool.Key ) )
				throw new ArgumentException( SR.GetString( "LE_ToolKeyEmpty" ), "tool" );

			index = Math.Max( 0, Math.Min( index, this.list.Count ) );
			this.list.Insert( index, tool );
			tool.parentCollection = this;
			this.OnToolAdded( tool );
			this.NotifyPropChange( PropertyIds.Tools );
			return index;
		}

		/// <summary>
		/// Only validates and never renames. A tool may take its own key in another case, because
		/// the match found is the tool itself.
		/// </summary>
		internal void OnToolKeyChanging( ToolBase tool, string key )
		{
			int index = this.IndexOf( key );

			if ( !this.AllowDuplicateKeys && index >= 0 && this.list[ index ] != tool )
				throw new ArgumentException( SR.GetString( "LE_ToolKeyExists", key ), "value" );

			if ( !this.AllowEmptyKeys && string.IsNullOrEmpty( key ) )
				throw new ArgumentException( SR.GetString( "LE_ToolKeyEmpty" ), "value" );
		}

		/// <summary>
		/// Unsubscribing before subscribing keeps a single handler when this runs again, as it does
		/// in InitOwner.
		/// </summary>
		protected virtual void OnToolAdded( ToolBase tool )
		{
			tool.LinkToRootTool();
			tool.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			tool.SubObjectPropChanged += this.SubObjectPropChangeHandler;

			if ( null != this.owner )
				this.owner.OnToolAddedToCollection( tool, this );
		}

		/// <summary>
		/// A change inside any tool is reported as a Tools change that wraps the original.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PropertyIds.Tools, propChange );
		}

		/// <summary>
		/// Does nothing if the tool is not in the list.
		/// </summary>
		public void Remove( ToolBase tool )
		{
			int index = this.list.IndexOf( tool );

			if ( index >= 0 )
				this.RemoveAt( index );
		}

		/// <summary>
		/// The owner hears about the removal before the tool leaves the list and again afterwards
		/// in OnToolRemoved. A bad index throws from the list indexer.
		/// </summary>
		public virtual void RemoveAt( int index )
		{
			if ( this.IsReadOnly )
				throw new NotSupportedException( SR.GetString( "LE_ToolsCollectionReadOnly" ) );

			ToolBase tool = this.list[ index ];

			if ( null != this.owner )
				this.owner.OnBeforeToolRemovedFromCollection( tool, this );

			this.list.RemoveAt( index );
			this.OnToolRemoved( tool );
			this.NotifyPropChange( PropertyIds.Tools );
		}

		/// <summary>
		/// parentCollection is cleared only if it still points here, since the tool may already
		/// belong to another collection.
		/// </summary>
		protected virtual void OnToolRemoved( ToolBase tool )
		{
			tool.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if ( null != tool.SharedProps )
				tool.SharedProps.UnregisterInstance( tool );

			if ( null != tool.UIElement )
				tool.UIElement = null;

			if ( tool.parentCollection == this )
				tool.parentCollection = null;

			if ( null != this.owner )
				this.owner.OnToolRemovedFromCollection( tool, this );

			if ( null != this.ToolbarsManager )
				this.ToolbarsManager.DropFromDesignerSelection( tool );
		}

		/// <summary>
		/// Removing from the end keeps the remaining indexes valid. Each removal raises its own
		/// notifications.
		/// </summary>
		public void Clear()
		{
			for ( int i = this.list.Count - 1; i >= 0; i-- )
				this.RemoveAt( i );
		}

		/// <summary>
		/// newIndex applies after the tool is taken out. Moving A to 2 in [A, B, C] gives [B, C]
		/// and then [B, C, A]. There is no read-only check and no owner callback.
		/// </summary>
		internal void ChangeIndexOf( ToolBase tool, int newIndex )
		{
			int index = this.list.IndexOf( tool );

			if ( index < 0 || index == newIndex )
				return;

			this.list.RemoveAt( index );
			newIndex = Math.Max( 0, Math.Min( newIndex, this.list.Count ) );
			this.list.Insert( newIndex, tool );
			this.NotifyPropChange( PropertyIds.Tools );
		}

		internal void ResetCustomizations()
		{
			foreach ( ToolBase tool in this.list.ToArray() )
				tool.ResetCustomizations();
		}

		internal void RefreshOwnerDropDownContents()
		{
			PopupMenuTool menu = this.Owner as PopupMenuTool;

			if ( null != menu )
				menu.RefreshDropDownContents();
		}

		/// <summary>
		/// With no owner, the defaults are no cloning and allowing both duplicate and empty keys.
		/// </summary>
		internal virtual bool CloneToolsWhenAdded
		{
			get { return null != this.owner && this.owner.CloneToolsWhenAddedToCollection( this ); }
		}

		internal virtual bool AllowDuplicateKeys
		{
			// Duplicates are refused only when the owner answers Never.
			get { return null == this.owner || this.owner.AllowDuplicateKeysInCollection( this ) != Infragistics.Win.UltraWinToolbars.AllowDuplicates.Never; }
		}

		internal virtual bool AllowEmptyKeys
		{
			get { return null == this.owner || this.owner.AllowEmptyKeysInCollection( this ); }
		}

		#endregion Changing

		#region IToolsCollectionBaseDesignerInfo

		void IToolsCollectionBaseDesignerInfo.Add( IToolBaseDesignerInfo tool ) { this.Add( (ToolBase)tool ); }
		void IToolsCollectionBaseDesignerInfo.ChangeIndexOf( IToolBaseDesignerInfo tool, int newIndex ) { this.ChangeIndexOf( (ToolBase)tool, newIndex ); }
		int IToolsCollectionBaseDesignerInfo.Count { get { return this.Count; } }
		bool IToolsCollectionBaseDesignerInfo.Exists( string key ) { return this.Exists( key ); }
		/// <summary>
		/// Enumerates a snapshot, so the designer may change the collection while iterating.
		/// </summary>
		IEnumerator<IToolBaseDesignerInfo> IToolsCollectionBaseDesignerInfo.GetEnumerator() { foreach ( ToolBase tool in this.list.ToArray() ) yield return tool; }
		int IToolsCollectionBaseDesignerInfo.GetOccurrenceNumber( IToolBaseDesignerInfo tool ) { return this.GetOccurrenceNumber( (ToolBase)tool ); }
		int IToolsCollectionBaseDesignerInfo.IndexOf( string key ) { return this.IndexOf( key ); }
		int IToolsCollectionBaseDesignerInfo.IndexOf( IToolBaseDesignerInfo tool ) { return this.IndexOf( (ToolBase)tool ); }
		int IToolsCollectionBaseDesignerInfo.InternalInsertAt( IToolBaseDesignerInfo tool, int index, bool value ) { return this.InternalInsertAt( (ToolBase)tool, index, value ); }
		IToolBaseDesignerInfo IToolsCollectionBaseDesignerInfo.this[ string key ] { get { return this[ key ]; } }
		IToolBaseDesignerInfo IToolsCollectionBaseDesignerInfo.this[ int index ] { get { return this[ index ]; } }
		void IToolsCollectionBaseDesignerInfo.Remove( IToolBaseDesignerInfo tool ) { this.Remove( (ToolBase)tool ); }
		object IToolsCollectionBaseDesignerInfo.Owner { get { return this.Owner; } }
		IUltraToolbarsManagerDesignerInfo IToolsCollectionBaseDesignerInfo.ToolbarsManager { get { return this.ToolbarsManager; } }
		bool IToolsCollectionBaseDesignerInfo.OwnerIsToolbar { get { return this.OwnerIsToolbar; } }
		bool IToolsCollectionBaseDesignerInfo.OwnerIsPopupMenu { get { return this.OwnerIsPopupMenu; } }
		void IToolsCollectionBaseDesignerInfo.RefreshOwnerDropDownContents() { this.RefreshOwnerDropDownContents(); }
		void IToolsCollectionBaseDesignerInfo.ResetCustomizations() { this.ResetCustomizations(); }
		bool IToolsCollectionBaseDesignerInfo.OwnerIsQuickAccessToolbar { get { return this.OwnerIsQuickAccessToolbar; } }

		#endregion IToolsCollectionBaseDesignerInfo
	}

	#endregion ToolsCollectionBase

	#region ToolsCollection

	[Serializable]
	public partial class ToolsCollection : ToolsCollectionBase, IToolsCollectionDesignerInfo
	{
		internal ToolsCollection( IToolsCollectionOwner owner ) : base( owner )
		{
		}

		protected ToolsCollection( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		public ToolBase AddTool( string key )
		{
			return this.InsertTool( this.Count, key );
		}

		public void AddToolRange( string[] keys )
		{
			this.InsertToolRange( this.Count, keys );
		}

		/// <summary>
		/// Needs a toolbars manager. The key is looked up in the manager's Tools, and a new
		/// instance of that root tool is inserted. The tool returned is the one at the index
		/// InternalInsertAt reports.
		/// </summary>
		public ToolBase InsertTool( int index, string key )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null == manager )
				throw new InvalidOperationException( SR.GetString( "LE_ToolsCollectionNoManager" ) );

			int rootIndex = manager.Tools.IndexOf( key );

			if ( rootIndex < 0 )
				throw new ArgumentException( SR.GetString( "LE_ToolKeyNotFound", key ), "key" );

			ToolBase tool = manager.Tools[ rootIndex ].Clone( true );
			index = this.InternalInsertAt( tool, index, false );
			return this[ index ];
		}

		/// <summary>
		/// A negative index means append. The index advances after each key, so keys [x, y] at 1
		/// land at 1 and 2. A missing key throws after earlier keys were already inserted.
		/// </summary>
		public void InsertToolRange( int index, string[] keys )
		{
			if ( null == keys )
				throw new ArgumentNullException( "keys" );

			if ( index < 0 )
				index = this.Count;

			foreach ( string key in keys )
			{
				this.InsertTool( index, key );
				index++;
			}
		}

		IToolBaseDesignerInfo IToolsCollectionDesignerInfo.AddTool( string key ) { return this.AddTool( key ); }
		IToolBaseDesignerInfo IToolsCollectionDesignerInfo.InsertTool( int index, string key ) { return this.InsertTool( index, key ); }
		void IToolsCollectionDesignerInfo.InsertToolRange( int index, string[] keys ) { this.InsertToolRange( index, keys ); }
	}

	#endregion ToolsCollection

	#region RootToolsCollection

	[Serializable]
	public partial class RootToolsCollection : ToolsCollectionBase
	{
		internal RootToolsCollection( IToolsCollectionOwner owner ) : base( owner )
		{
		}

		protected RootToolsCollection( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		/// <summary>
		/// Tools that come from another owned collection are always copied, and keys must be unique
		/// and non-empty, whatever the owner says.
		/// </summary>
		internal override bool CloneToolsWhenAdded
		{
			get { return true; }
		}

		internal override bool AllowDuplicateKeys
		{
			get { return false; }
		}

		internal override bool AllowEmptyKeys
		{
			get { return false; }
		}

		/// <summary>
		/// A tool whose SharedProps belong to a different root gets its own copy through
		/// SetSharedProps before the base steps link it.
		/// </summary>
		protected override void OnToolAdded( ToolBase tool )
		{
			if ( tool.SharedProps.RootTool != tool )
			{
				SharedProps own = tool.SharedProps.Clone( tool );
				tool.SetSharedProps( own );
			}

			base.OnToolAdded( tool );
		}

		/// <summary>
		/// Removes every instance that shares this tool's SharedProps from its own collection. The
		/// loop runs over a copy because each removal unregisters an instance. The root tool has
		/// already left the list, so if it is listed among the instances, Remove finds nothing to
		/// do.
		/// </summary>
		protected override void OnToolRemoved( ToolBase tool )
		{
			foreach ( ToolBase instance in new List<ToolBase>( tool.SharedProps.ToolInstancesInternal ) )
			{
				if ( null != instance.ParentCollection )
					instance.ParentCollection.Remove( instance );
			}

			base.OnToolRemoved( tool );
		}
	}

	#endregion RootToolsCollection

	#region MergedToolsCollection

	[Serializable]
	public partial class MergedToolsCollection : ToolsCollectionBase
	{
		internal MergedToolsCollection( IToolsCollectionOwner owner ) : base( owner )
		{
		}

		protected MergedToolsCollection( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		/// <summary>
		/// Added tools are never copied; the same instance is inserted and its parentCollection now
		/// points here.
		/// </summary>
		internal override bool CloneToolsWhenAdded
		{
			get { return false; }
		}
	}

	#endregion MergedToolsCollection
}
