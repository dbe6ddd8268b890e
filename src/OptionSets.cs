/*
 * An OptionSet holds a key, an AllowAllUp flag and an Inherited flag. OptionSetsCollection holds
 * these sets for a toolbars manager. Both types serialize through ISerializable: a set writes
 * "Key" and "AllowAllUp", and the collection writes "Count" followed by "Item0", "Item1" and so
 * on, which its deserializing constructor reads back in that order. The public add and remove
 * methods wrap internal ones and raise an OptionSets property change. A property change on a
 * member set is forwarded as an OptionSet change. Explicit interface members serve a type editor
 * form.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolbars
{
	#region OptionSet

	/// <summary>
	/// A group of state button tools (those whose OptionSetKey is this Key) of which at most one is
	/// checked. When AllowAllUp is false one of them stays checked.
	/// </summary>
	[Serializable]
	public partial class OptionSet : KeyedSubObjectBase, ISerializable
	{
		private bool allowAllUp = true;
		/// <summary>
		/// Set only through SetInherited. It is not written by GetObjectData, so a deserialized set
		/// starts with false.
		/// </summary>
		private bool inherited;

		public OptionSet( string key ) : this( key, true )
		{
		}

		public OptionSet( string key, bool allowAllUp ) : base( key )
		{
			this.allowAllUp = allowAllUp;
		}

		protected OptionSet( SerializationInfo info, StreamingContext context ) : base( info.GetString( "Key" ) )
		{
			this.allowAllUp = info.GetBoolean( "AllowAllUp" );
		}

		[DefaultValue( true )]
		public bool AllowAllUp
		{
			get { return this.allowAllUp; }
			set
			{
				// Assigning the current value changes nothing and raises no notification.
				if ( value != this.allowAllUp )
				{
					this.allowAllUp = value;
					this.NotifyPropChange( PropertyIds.AllowAllUp );
				}
			}
		}

		[Browsable( false )]
		public bool Inherited
		{
			get { return this.inherited; }
		}

		internal void SetInherited( bool inherited )
		{
			this.inherited = inherited;
		}

		/// <summary>
		/// Returns true for every set, including one whose AllowAllUp is still the default.
		/// </summary>
		public override bool ShouldSerialize()
		{
			return true;
		}

		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "Key", this.Key );
			info.AddValue( "AllowAllUp", this.allowAllUp );
		}
	}

	#endregion // OptionSet

	#region OptionSetsCollection

	/// <summary>
	/// The option sets of a toolbars manager, by index or key.
	/// </summary>
	[Serializable]
	public partial class OptionSetsCollection : KeyedSubObjectsCollectionBase, ISerializable,
		IOptionSetsCollectionDesignerInfo, IOptionSetsCollectionTypeEditorFormInfo
	{
		/// <summary>
		/// Not serialized, so a deserialized collection has a null manager until the
		/// ToolbarsManager setter assigns one.
		/// </summary>
		[NonSerialized]
		private UltraToolbarsManager toolbarsManager;

		public OptionSetsCollection( UltraToolbarsManager toolbarsManager )
		{
			this.toolbarsManager = toolbarsManager;
		}

		protected OptionSetsCollection( SerializationInfo info, StreamingContext context )
		{
			// Uses InternalAdd, so rebuilding the collection raises no property change. For
			// example, a Count of 2 reads "Item0" and then "Item1".
			int count = info.GetInt32( "Count" );
			for ( int i = 0; i < count; i++ )
				this.InternalAdd( (OptionSet)info.GetValue( "Item" + i, typeof( OptionSet ) ) );
		}

		#region Properties

		internal UltraToolbarsManager ToolbarsManager
		{
			get { return this.toolbarsManager; }
			set { this.toolbarsManager = value; }
		}

		public OptionSet this[ int index ]
		{
			get { return (OptionSet)this.GetItem( index ); }
		}

		public OptionSet this[ string key ]
		{
			get { return (OptionSet)this.GetItem( key ); }
		}

		#endregion // Properties

		#region Methods

		public int Add( OptionSet optionSet )
		{
			// A null set throws before anything is added or any notification is raised.
			if ( null == optionSet )
				throw new ArgumentNullException( "optionSet" );

			int index = this.InternalAdd( optionSet );
			this.NotifyPropChange( PropertyIds.OptionSets );
			return index;
		}

		/// <summary>
		/// Takes allowAllUp before key, the reverse of the OptionSet constructor's order.
		/// </summary>
		public int Add( bool allowAllUp, string key )
		{
			return this.Add( new OptionSet( key, allowAllUp ) );
		}

		public int Add( string key )
		{
			return this.Add( true, key );
		}

		public void Remove( OptionSet optionSet )
		{
			// Notifies only when InternalRemove reports that a set was actually removed.
			if ( this.InternalRemove( optionSet ) )
				this.NotifyPropChange( PropertyIds.OptionSets );
		}

		public void RemoveAt( int index )
		{
			this.InternalRemoveAt( index );
			this.NotifyPropChange( PropertyIds.OptionSets );
		}

		public void Clear()
		{
			this.InternalClear();
			this.NotifyPropChange( PropertyIds.OptionSets );
		}

		public override bool ShouldSerialize()
		{
			// An empty collection is not serialized.
			return this.Count > 0;
		}

		public override void Reset()
		{
			this.Clear();
		}

		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			// Wraps the member's change under the OptionSet id, so listeners receive the original
			// change nested inside it.
			this.NotifyPropChange( PropertyIds.OptionSet, propChange );
		}

		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "Count", this.Count );
			for ( int i = 0; i < this.Count; i++ )
				info.AddValue( "Item" + i, this[ i ] );
		}

		#endregion // Methods

		#region IOptionSetsCollectionTypeEditorFormInfo

		object[] IOptionSetsCollectionTypeEditorFormInfo.OptionSets
		{
			get
			{
				// The array is sized to Count and filled starting at index 0.
				object[] optionSets = new object[ this.Count ];
				this.CopyTo( optionSets, 0 );
				return optionSets;
			}
		}

		IComponent IOptionSetsCollectionTypeEditorFormInfo.ComponentForPropertyGrid
		{
			get { return this.toolbarsManager; }
		}

		bool IOptionSetsCollectionTypeEditorFormInfo.GetInherited( object optionSet )
		{
			return ( (OptionSet)optionSet ).Inherited;
		}

		string IOptionSetsCollectionTypeEditorFormInfo.GetKey( object optionSet )
		{
			return ( (OptionSet)optionSet ).Key;
		}

		void IOptionSetsCollectionTypeEditorFormInfo.RemoveOptionSet( object optionSet )
		{
			// Goes through the public Remove, so removal from the editor raises the same
			// notification as a call from code.
			this.Remove( (OptionSet)optionSet );
		}

		#endregion // IOptionSetsCollectionTypeEditorFormInfo
	}

	#endregion // OptionSetsCollection
}
