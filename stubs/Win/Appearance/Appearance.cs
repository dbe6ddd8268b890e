// Stand-in for the base library: appearance objects, the holder that owns or shares one, and the
// collection of shared appearances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win
{
	// A set of appearance properties; each one left unset is taken from elsewhere.
	[Serializable]
	public abstract partial class AppearanceBase : KeyedSubObjectBase, ISerializable
	{
		private AppearanceData data;

		protected AppearanceBase()
		{
		}

		protected AppearanceBase( string key ) : base( key )
		{
		}

		protected AppearanceBase( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				if ( entry.Name == "Key" )
				{
					this.Key = (string)entry.Value;
					continue;
				}

				AppearancePropFlags flag;
				if ( Enum.TryParse( entry.Name, out flag ) )
					this.data.SetValue( flag, entry.Value );
			}
		}

		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if ( !string.IsNullOrEmpty( this.Key ) )
				info.AddValue( "Key", this.Key );

			AppearancePropFlags props = this.data.SetProps & ~AppearancePropFlags.Cursor;

			for ( int bit = 0; bit < 64; bit++ )
			{
				AppearancePropFlags flag = (AppearancePropFlags)( 1L << bit );

				if ( 0 != ( props & flag ) )
					info.AddValue( flag.ToString(), this.data.GetValue( flag ) );
			}
		}

		// Returns true if any of the given properties is set.
		public bool HasPropertyBeenSet( AppearancePropFlags props )
		{
			return this.data.HasPropertyBeenSet( props );
		}

		// Copies into appData each property that requestedProps still includes and this appearance has set, and clears its flag.
		public void MergeData( ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
			AppearanceData.MergeAppearance( ref appData, ref this.data, ref requestedProps );
		}

		// Returns true when any property is set.
		public override bool ShouldSerialize()
		{
			return this.data.SetProps != 0;
		}

		// Clears every property.
		public override void Reset()
		{
			if ( this.data.SetProps == 0 )
				return;

			this.data = new AppearanceData();
			this.NotifyPropChange( AppearancePropIds.Appearance );
		}

		private void Set( AppearancePropFlags flag, AppearancePropIds id, object value )
		{
			if ( object.Equals( this.data.GetValue( flag ), value ) && this.data.HasPropertyBeenSet( flag ) )
				return;

			this.data.SetValue( flag, value );
			this.NotifyPropChange( id );
		}

		public Color BackColor { get { return this.data.BackColor; } set { this.Set( AppearancePropFlags.BackColor, AppearancePropIds.BackColor, value ); } }
		public Color BackColor2 { get { return this.data.BackColor2; } set { this.Set( AppearancePropFlags.BackColor2, AppearancePropIds.BackColor2, value ); } }
		public Color BackColorDisabled { get { return this.data.BackColorDisabled; } set { this.Set( AppearancePropFlags.BackColorDisabled, AppearancePropIds.BackColorDisabled, value ); } }
		public Color BackColorDisabled2 { get { return this.data.BackColorDisabled2; } set { this.Set( AppearancePropFlags.BackColorDisabled2, AppearancePropIds.BackColorDisabled2, value ); } }
		public Color ForeColor { get { return this.data.ForeColor; } set { this.Set( AppearancePropFlags.ForeColor, AppearancePropIds.ForeColor, value ); } }
		public Color ForeColorDisabled { get { return this.data.ForeColorDisabled; } set { this.Set( AppearancePropFlags.ForeColorDisabled, AppearancePropIds.ForeColorDisabled, value ); } }
		public Color BorderColor { get { return this.data.BorderColor; } set { this.Set( AppearancePropFlags.BorderColor, AppearancePropIds.BorderColor, value ); } }
		public Color BorderColor2 { get { return this.data.BorderColor2; } set { this.Set( AppearancePropFlags.BorderColor2, AppearancePropIds.BorderColor2, value ); } }
		public Color BorderColor3DBase { get { return this.data.BorderColor3DBase; } set { this.Set( AppearancePropFlags.BorderColor3DBase, AppearancePropIds.BorderColor3DBase, value ); } }
		public Alpha BackColorAlpha { get { return this.data.BackColorAlpha; } set { this.Set( AppearancePropFlags.BackColorAlpha, AppearancePropIds.BackColorAlpha, value ); } }
		public Alpha ImageAlpha { get { return this.data.ImageAlpha; } set { this.Set( AppearancePropFlags.ImageAlpha, AppearancePropIds.ImageAlpha, value ); } }
		public Alpha BorderAlpha { get { return this.data.BorderAlpha; } set { this.Set( AppearancePropFlags.BorderAlpha, AppearancePropIds.BorderAlpha, value ); } }
		public Alpha ThemedElementAlpha { get { return this.data.ThemedElementAlpha; } set { this.Set( AppearancePropFlags.ThemedElementAlpha, AppearancePropIds.ThemedElementAlpha, value ); } }
		public short AlphaLevel { get { return this.data.AlphaLevel; } set { this.Set( AppearancePropFlags.AlphaLevel, AppearancePropIds.AlphaLevel, value ); } }
		public GradientStyle BackGradientStyle { get { return this.data.BackGradientStyle; } set { this.Set( AppearancePropFlags.BackGradientStyle, AppearancePropIds.BackGradientStyle, value ); } }
		public GradientAlignment BackGradientAlignment { get { return this.data.BackGradientAlignment; } set { this.Set( AppearancePropFlags.BackGradientAlignment, AppearancePropIds.BackGradientAlignment, value ); } }
		public BackHatchStyle BackHatchStyle { get { return this.data.BackHatchStyle; } set { this.Set( AppearancePropFlags.BackHatchStyle, AppearancePropIds.BackHatchStyle, value ); } }
		// An Image, or the index or key of an image in the image list.
		public object Image { get { return this.data.Image; } set { this.Set( AppearancePropFlags.Image, AppearancePropIds.Image, value ); } }
		public Image ImageBackground { get { return this.data.ImageBackground; } set { this.Set( AppearancePropFlags.ImageBackground, AppearancePropIds.ImageBackground, value ); } }
		public Image ImageBackgroundDisabled { get { return this.data.ImageBackgroundDisabled; } set { this.Set( AppearancePropFlags.ImageBackgroundDisabled, AppearancePropIds.ImageBackgroundDisabled, value ); } }
		public ImageBackgroundStyle ImageBackgroundStyle { get { return this.data.ImageBackgroundStyle; } set { this.Set( AppearancePropFlags.ImageBackgroundStyle, AppearancePropIds.ImageBackgroundStyle, value ); } }
		public HAlign ImageHAlign { get { return this.data.ImageHAlign; } set { this.Set( AppearancePropFlags.ImageHAlign, AppearancePropIds.ImageHAlign, value ); } }
		public VAlign ImageVAlign { get { return this.data.ImageVAlign; } set { this.Set( AppearancePropFlags.ImageVAlign, AppearancePropIds.ImageVAlign, value ); } }
		public HAlign TextHAlign { get { return this.data.TextHAlign; } set { this.Set( AppearancePropFlags.TextHAlign, AppearancePropIds.TextHAlign, value ); } }
		public VAlign TextVAlign { get { return this.data.TextVAlign; } set { this.Set( AppearancePropFlags.TextVAlign, AppearancePropIds.TextVAlign, value ); } }
		public StringTrimming TextTrimming { get { return this.data.TextTrimming; } set { this.Set( AppearancePropFlags.TextTrimming, AppearancePropIds.TextTrimming, value ); } }
		public Cursor Cursor { get { return this.data.Cursor; } set { this.Set( AppearancePropFlags.Cursor, AppearancePropIds.Cursor, value ); } }

		// The font settings; set the whole value to change them.
		public FontData FontData
		{
			// FontData is a struct in this stub, so this getter returns a copy. A line such as
			// appearance.FontData.Bold = DefaultableBoolean.True does not compile here: the whole
			// value must be read, changed and assigned back through the setter. In Infragistics,
			// FontData is a class, and that line sets the member in place on the appearance.
			get { return this.data.FontData; }
			set
			{
				this.data.FontData = value;
				this.NotifyPropChange( AppearancePropIds.FontData );
			}
		}

		public override string ToString()
		{
			return this.Key ?? string.Empty;
		}
	}

	// An appearance that can be created directly or added to an appearances collection.
	[Serializable]
	public partial class Appearance : AppearanceBase
	{
		public Appearance()
		{
		}

		public Appearance( string key ) : base( key )
		{
		}

		protected Appearance( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
	}

	// Owns an appearance made on first use, or shares one of the control's appearances collection. Changes inside the appearance are relayed as changes of the holder; its owner notifies when it assigns or resets the appearance.
	[Serializable]
	public partial class AppearanceHolder : SubObjectBase, ISerializable
	{
		private AppearanceBase appearance;
		private AppearancesCollection collection;
		private string pendingKey;

		public AppearanceHolder()
		{
		}

		protected AppearanceHolder( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				if ( entry.Name == "Appearance" )
					this.SetAppearance( (AppearanceBase)entry.Value );
				else if ( entry.Name == "AppearanceKey" )
					this.pendingKey = (string)entry.Value;
			}
		}

		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if ( this.appearance == null )
				return;

			if ( this.IsShared )
				info.AddValue( "AppearanceKey", this.appearance.Key );
			else
				info.AddValue( "Appearance", this.appearance );
		}

		// The collection a shared appearance comes from; a key read by deserialization is looked up in it.
		public AppearancesCollection Collection
		{
			get { return this.collection; }
			set
			{
				this.collection = value;

				if ( this.pendingKey != null && value != null && value.Exists( this.pendingKey ) )
				{
					this.SetAppearance( value[ this.pendingKey ] );
					this.pendingKey = null;
				}
			}
		}

		// The appearance; one is made on first read.
		public AppearanceBase Appearance
		{
			get
			{
				if ( this.appearance == null )
					this.SetAppearance( new Appearance() );

				return this.appearance;
			}
			set
			{
				if ( value != this.appearance )
					this.SetAppearance( value );
			}
		}

		// True when an appearance has been made or assigned.
		public bool HasAppearance
		{
			get { return this.appearance != null; }
		}

		private bool IsShared
		{
			get { return this.collection != null && !string.IsNullOrEmpty( this.appearance.Key ) && this.collection.Contains( this.appearance ); }
		}

		// True when the appearance is shared or has properties set.
		public override bool ShouldSerialize()
		{
			return this.appearance != null && ( this.IsShared || this.appearance.ShouldSerialize() );
		}

		// Drops the appearance.
		public override void Reset()
		{
			if ( this.appearance == null )
				return;

			this.SetAppearance( null );
		}

		private void SetAppearance( AppearanceBase value )
		{
			if ( this.appearance != null )
				this.appearance.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.appearance = value;

			if ( this.appearance != null )
				this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( AppearancePropIds.Appearance, propChange );
		}
	}

	// The appearances a control shares among its objects, by key.
	[Serializable]
	public partial class AppearancesCollection : KeyedSubObjectsCollectionBase, ISerializable
	{
		public AppearancesCollection()
		{
		}

		public AppearancesCollection( object owner )
		{
			this.Owner = owner;
		}

		public object Owner { get; }

		protected AppearancesCollection( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				AppearanceBase item = entry.Value as AppearanceBase;
				if ( item != null )
					this.Add( item );
			}
		}

		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			for ( int i = 0; i < this.Count; i++ )
				info.AddValue( "Item" + i, this[ i ] );
		}

		public AppearanceBase this[ int index ]
		{
			get { return (AppearanceBase)this.GetItem( index ); }
		}

		// The appearance with the key; an ArgumentException when there is none.
		public AppearanceBase this[ string key ]
		{
			get
			{
				AppearanceBase item = (AppearanceBase)this.GetItem( key );
				if ( item == null )
					throw new ArgumentException( "No appearance has the key '" + key + "'.", "key" );
				return item;
			}
		}

		// Makes an appearance with the given key and adds it.
		public AppearanceBase Add( string key )
		{
			return this.Add( new Appearance( key ) );
		}

		public AppearanceBase Add( AppearanceBase appearance )
		{
			this.InternalAdd( appearance );
			this.NotifyPropChange( AppearancePropIds.Appearance );
			return appearance;
		}

		public void Remove( AppearanceBase appearance )
		{
			if ( this.InternalRemove( appearance ) )
				this.NotifyPropChange( AppearancePropIds.Appearance );
		}

		public void Clear()
		{
			this.InternalClear();
			this.NotifyPropChange( AppearancePropIds.Appearance );
		}

		public override bool ShouldSerialize()
		{
			return this.Count > 0;
		}

		public override void Reset()
		{
			this.Clear();
		}

		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			this.NotifyPropChange( AppearancePropIds.Appearance, propChange );
		}
	}
}
