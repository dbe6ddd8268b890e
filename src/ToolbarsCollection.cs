using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	// The toolbars of an UltraToolbarsManager, found by index or key
	[Serializable]
	public partial class ToolbarsCollection : SubObjectBase, IEnumerable<UltraToolbar>, IToolbarsCollectionDesignerInfo, ISerializable
	{
		private UltraToolbarsManager manager;
		private List<UltraToolbar> list = new List<UltraToolbar>();

		// Creates the toolbars collection of the manager
		public ToolbarsCollection( UltraToolbarsManager manager )
		{
			this.manager = manager;
		}

		// Reads the toolbars from a stream
		protected ToolbarsCollection( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				UltraToolbar toolbar = entry.Value as UltraToolbar;

				if ( toolbar != null )
					this.list.Add( toolbar );
			}
		}

		// Writes the toolbars to a stream
		[SecurityPermission( SecurityAction.LinkDemand, SerializationFormatter = true )]
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			for ( int i = 0; i < this.list.Count; i++ )
			{
				if ( !this.list[ i ].IsMdiMergeToolbar )
					info.AddValue( "Toolbar" + i.ToString( System.Globalization.CultureInfo.InvariantCulture ), this.list[ i ] );
			}
		}

		#region Properties

		// The manager that owns the toolbars
		public UltraToolbarsManager ToolbarsManager
		{
			get { return this.manager; }
		}

		// The number of toolbars
		public int Count
		{
			get { return this.list.Count; }
		}

		// The toolbar at the index
		public UltraToolbar this[ int index ]
		{
			get { return this.list[ index ]; }
		}

		// The toolbar with the key (case insensitive)
		public UltraToolbar this[ string key ]
		{
			get
			{
				int index = this.IndexOf( key );

				if ( index < 0 )
					throw new ArgumentException( "No toolbar has the key '" + key + "'.", "key" );

				return this.list[ index ];
			}
		}

		#endregion Properties

		#region Methods

		// Adds the toolbar and returns its index
		public int Add( UltraToolbar toolbar )
		{
			if ( toolbar == null )
				throw new ArgumentNullException( "toolbar" );

			if ( this.list.Contains( toolbar ) )
				return this.list.IndexOf( toolbar );

			if ( toolbar.Key != null && toolbar.Key.Length > 0 && this.Exists( toolbar.Key ) )
				throw new ArgumentException( "A toolbar with the key '" + toolbar.Key + "' already exists.", "toolbar" );

			this.list.Add( toolbar );
			toolbar.ParentCollection = this;
			toolbar.SaveInitialState();
			toolbar.InitializeManager( this.manager );
			toolbar.SubObjectPropChanged += this.OnToolbarPropChanged;

			this.NotifyPropChange( PropertyIds.Toolbars );
			toolbar.RefreshDockAreaContents();

			return this.list.Count - 1;
		}

		// Gives a collection read from a stream its manager
		internal void InitializeManager( UltraToolbarsManager manager )
		{
			this.manager = manager;

			foreach ( UltraToolbar toolbar in this.list )
			{
				toolbar.ParentCollection = this;
				toolbar.SaveInitialState();
				toolbar.InitializeManager( manager );
				toolbar.SubObjectPropChanged -= this.OnToolbarPropChanged;
				toolbar.SubObjectPropChanged += this.OnToolbarPropChanged;
			}

			if ( manager != null )
				manager.DirtyAllElements();
		}

		// Creates a toolbar with the key, adds it and returns it
		public UltraToolbar Add( string key )
		{
			UltraToolbar toolbar = new UltraToolbar( key );
			this.Add( toolbar );
			return toolbar;
		}

		// Adds the toolbars (the form designer's code uses this)
		public void AddRange( UltraToolbar[] toolbars )
		{
			if ( toolbars == null )
				throw new ArgumentNullException( "toolbars" );

			foreach ( UltraToolbar toolbar in toolbars )
				this.Add( toolbar );
		}

		// Removes the toolbar
		public void Remove( UltraToolbar toolbar )
		{
			int index = this.list.IndexOf( toolbar );

			if ( index >= 0 )
				this.RemoveAt( index );
		}

		// Removes the toolbar at the index
		public void RemoveAt( int index )
		{
			UltraToolbar toolbar = this.list[ index ];

			this.list.RemoveAt( index );
			toolbar.SubObjectPropChanged -= this.OnToolbarPropChanged;
			toolbar.ParentCollection = null;
			toolbar.InitializeManager( null );

			// a removed (or, by a load, replaced) toolbar's floating window goes with it
			if ( toolbar.FloatingWindow != null )
				toolbar.FloatingWindow.Dispose();

			this.NotifyPropChange( PropertyIds.Toolbars );

			if ( this.manager != null )
				this.manager.DirtyAllElements();
		}

		// Removes every toolbar
		public void Clear( )
		{
			for ( int i = this.list.Count - 1; i >= 0; i-- )
				this.RemoveAt( i );
		}

		// True when a toolbar has the key (case insensitive)
		public bool Exists( string key )
		{
			return this.IndexOf( key ) >= 0;
		}

		// The index of the toolbar, or -1
		public int IndexOf( UltraToolbar toolbar )
		{
			return this.list.IndexOf( toolbar );
		}

		// The index of the toolbar with the key (case insensitive), or -1
		public int IndexOf( string key )
		{
			if ( key == null )
				return -1;

			for ( int i = 0; i < this.list.Count; i++ )
			{
				if ( string.Compare( this.list[ i ].Key, key, true, System.Globalization.CultureInfo.CurrentCulture ) == 0 )
					return i;
			}

			return -1;
		}

		// True when the toolbar is in the collection
		public bool Contains( UltraToolbar toolbar )
		{
			return this.list.Contains( toolbar );
		}

		// Copies the toolbars to an array
		public UltraToolbar[] ToArray( )
		{
			return this.list.ToArray();
		}

		// Enumerates the toolbars
		public IEnumerator<UltraToolbar> GetEnumerator( )
		{
			return this.list.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator( )
		{
			return this.list.GetEnumerator();
		}

		private void OnToolbarPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( PropertyIds.Toolbars, propChange );
		}

		// Disposes the toolbars
		protected override void OnDispose( )
		{
			foreach ( UltraToolbar toolbar in this.list.ToArray() )
			{
				toolbar.SubObjectPropChanged -= this.OnToolbarPropChanged;
				toolbar.Dispose();
			}

			this.list.Clear();
			base.OnDispose();
		}

		#endregion Methods

		#region IToolbarsCollectionDesignerInfo

		int IToolbarsCollectionDesignerInfo.Add( IUltraToolbarDesignerInfo toolbar )
		{
			return this.Add( (UltraToolbar)toolbar );
		}

		bool IToolbarsCollectionDesignerInfo.Exists( string key )
		{
			return this.Exists( key );
		}

		void IToolbarsCollectionDesignerInfo.Remove( IUltraToolbarDesignerInfo toolbar )
		{
			this.Remove( toolbar as UltraToolbar );
		}

		IEnumerator<IUltraToolbarDesignerInfo> IToolbarsCollectionDesignerInfo.GetEnumerator( )
		{
			foreach ( UltraToolbar toolbar in this.list )
				yield return toolbar;
		}

		#endregion IToolbarsCollectionDesignerInfo
	}
}
