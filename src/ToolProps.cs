using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ToolAppearances

	[Serializable]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public partial class ToolAppearances : ISerializable, IToolAppearancesDesignerInfo
	{
		private Appearance appearance;
		private Appearance hotTrackAppearance;
		private Appearance pressedAppearance;
		private ToolPropsBase owner;

		internal ToolAppearances( ToolPropsBase owner )
		{
			this.owner = owner;
		}

		protected ToolAppearances( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Appearance": this.appearance = entry.Value as Appearance; break;
					case "HotTrackAppearance": this.hotTrackAppearance = entry.Value as Appearance; break;
					case "PressedAppearance": this.pressedAppearance = entry.Value as Appearance; break;
				}
			}
		}

		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if ( null != this.appearance ) info.AddValue( "Appearance", this.appearance );
			if ( null != this.hotTrackAppearance ) info.AddValue( "HotTrackAppearance", this.hotTrackAppearance );
			if ( null != this.pressedAppearance ) info.AddValue( "PressedAppearance", this.pressedAppearance );
		}

		internal bool HasOwner
		{
			get { return null != this.owner; }
		}

		internal void InitOwner( ToolPropsBase owner )
		{
			this.owner = owner;

			foreach ( Appearance appearance in new Appearance[] { this.appearance, this.hotTrackAppearance, this.pressedAppearance } )
			{
				if ( null != appearance )
					appearance.SubObjectPropChanged += this.OnAppearanceChanged;
			}
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public Appearance Appearance
		{
			get { return this.appearance ?? ( this.appearance = this.CreateAppearance() ); }
		}

		private Appearance CreateAppearance()
		{
			Appearance appearance = new Appearance();
			appearance.SubObjectPropChanged += this.OnAppearanceChanged;
			return appearance;
		}

		private void OnAppearanceChanged( PropChangeInfo propChange )
		{
			if ( null != this.owner )
				this.owner.OnPropChanged( PropertyIds.Appearance );
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public Appearance HotTrackAppearance
		{
			get { return this.hotTrackAppearance ?? ( this.hotTrackAppearance = this.CreateAppearance() ); }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public Appearance PressedAppearance
		{
			get { return this.pressedAppearance ?? ( this.pressedAppearance = this.CreateAppearance() ); }
		}

		internal bool HasAppearance { get { return null != this.appearance; } }
		internal bool HasHotTrackAppearance { get { return null != this.hotTrackAppearance; } }
		internal bool HasPressedAppearance { get { return null != this.pressedAppearance; } }

		internal bool ShouldSerialize()
		{
			return null != this.appearance || null != this.hotTrackAppearance || null != this.pressedAppearance;
		}

		public void Reset()
		{
			this.appearance = null;
			this.hotTrackAppearance = null;
			this.pressedAppearance = null;
		}

		internal void MergeAppearance( AppearanceResolutionPhase phase, ref AppearanceData data, ref AppearancePropFlags requestedProps )
		{
			if ( phase == AppearanceResolutionPhase.HotTrack && null != this.hotTrackAppearance )
				this.hotTrackAppearance.MergeData( ref data, ref requestedProps );
			else if ( phase == AppearanceResolutionPhase.Pressed && null != this.pressedAppearance )
				this.pressedAppearance.MergeData( ref data, ref requestedProps );
			else if ( phase == AppearanceResolutionPhase.Tool && null != this.appearance )
				this.appearance.MergeData( ref data, ref requestedProps );
		}

		internal ToolAppearances Clone( ToolPropsBase owner )
		{
			ToolAppearances clone = new ToolAppearances( null );
			clone.appearance = CloneAppearance( this.appearance );
			clone.hotTrackAppearance = CloneAppearance( this.hotTrackAppearance );
			clone.pressedAppearance = CloneAppearance( this.pressedAppearance );
			clone.InitOwner( owner );
			return clone;
		}

		private static Appearance CloneAppearance( Appearance source )
		{
			if ( null == source )
				return null;

			// A round trip through the serializer copies every property that is set.
			using ( System.IO.MemoryStream stream = new System.IO.MemoryStream() )
			{
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				formatter.Serialize( stream, source );
				stream.Position = 0;
				return (Appearance)formatter.Deserialize( stream );
			}
		}

		object IToolAppearancesDesignerInfo.Appearance
		{
			get { return this.Appearance; }
		}

		object IToolAppearancesDesignerInfo.GetAppearanceImage()
		{
			return null != this.appearance ? this.appearance.Image : null;
		}

		void IToolAppearancesDesignerInfo.SetAppearanceImage( object image )
		{
			this.Appearance.Image = image;

			if ( null != this.owner )
				this.owner.OnPropChanged( PropertyIds.Image );
		}
	}

	#endregion ToolAppearances

	#region ToolPropsBase

	[Serializable]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public abstract partial class ToolPropsBase : SubObjectBase, ISerializable, IToolPropsBaseDesignerInfo
	{
		private string caption;
		private ToolDisplayStyle displayStyle = ToolDisplayStyle.Default;
		private ToolAppearances appearancesSmall;
		private ToolAppearances appearancesLarge;

		internal ToolPropsBase()
		{
		}

		protected ToolPropsBase( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
				this.ReadEntry( entry );
		}

		protected virtual void ReadEntry( SerializationEntry entry )
		{
			switch ( entry.Name )
			{
				case "Caption": this.caption = RibbonUtils.Read( entry, this.caption ); break;
				case "DisplayStyle": this.displayStyle = RibbonUtils.Read( entry, this.displayStyle ); break;
				case "AppearancesSmall": this.appearancesSmall = entry.Value as ToolAppearances; break;
				case "AppearancesLarge": this.appearancesLarge = entry.Value as ToolAppearances; break;
			}
		}

		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if ( null != this.caption ) info.AddValue( "Caption", this.caption );
			if ( this.displayStyle != ToolDisplayStyle.Default ) info.AddValue( "DisplayStyle", this.displayStyle );
			if ( null != this.appearancesSmall && this.appearancesSmall.ShouldSerialize() ) info.AddValue( "AppearancesSmall", this.appearancesSmall );
			if ( null != this.appearancesLarge && this.appearancesLarge.ShouldSerialize() ) info.AddValue( "AppearancesLarge", this.appearancesLarge );
		}

		internal abstract ToolBase OwnerTool { get; }

		internal virtual void OnPropChanged( PropertyIds propId )
		{
			this.NotifyPropChange( propId );

			ToolBase tool = this.OwnerTool;

			if ( null != tool )
				tool.OnPropsChanged( propId );
		}

		// Stores a property's new value and raises its change notification when it differs.
		internal void SetProp<T>( ref T field, T value, PropertyIds propId )
		{
			if ( ToolBase.SetField( ref field, value ) )
				this.OnPropChanged( propId );
		}

		[Localizable( true )]
		public string Caption
		{
			get { return this.caption; }
			set { this.SetProp( ref this.caption, value, PropertyIds.Caption ); }
		}

		public bool ShouldSerializeCaption()
		{
			return null != this.caption;
		}

		public void ResetCaption()
		{
			this.Caption = null;
		}

		public ToolDisplayStyle DisplayStyle
		{
			get { return this.displayStyle; }
			set { this.SetProp( ref this.displayStyle, value, PropertyIds.DisplayStyle ); }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ToolAppearances AppearancesSmall
		{
			get { return this.OwnedAppearances( ref this.appearancesSmall ); }
		}

		private ToolAppearances OwnedAppearances( ref ToolAppearances appearances )
		{
			if ( null == appearances )
				appearances = new ToolAppearances( this );
			else if ( !appearances.HasOwner )
				appearances.InitOwner( this );

			return appearances;
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public ToolAppearances AppearancesLarge
		{
			get { return this.OwnedAppearances( ref this.appearancesLarge ); }
		}

		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Appearance Appearance
		{
			get { return this.AppearancesSmall.Appearance; }
		}

		internal bool HasAppearancesSmall { get { return null != this.appearancesSmall; } }
		internal bool HasAppearancesLarge { get { return null != this.appearancesLarge; } }

		internal bool HasAppearancePropertyBeenSet( bool large, AppearancePropFlags requestedProp )
		{
			ToolAppearances appearances = large ? this.appearancesLarge : this.appearancesSmall;
			return null != appearances && appearances.HasAppearance && appearances.Appearance.HasPropertyBeenSet( requestedProp );
		}

		internal void MergeAppearance( AppearanceResolutionPhase phase, ref AppearanceData data, ref AppearancePropFlags requestedProps, bool large )
		{
			ToolAppearances first = large ? this.appearancesLarge : this.appearancesSmall;
			ToolAppearances second = large ? this.appearancesSmall : this.appearancesLarge;

			if ( null != first )
				first.MergeAppearance( phase, ref data, ref requestedProps );

			if ( null != second )
				second.MergeAppearance( phase, ref data, ref requestedProps );
		}

		internal virtual void CopyFrom( ToolPropsBase source )
		{
			this.caption = source.caption;
			this.displayStyle = source.displayStyle;
			this.appearancesSmall = null != source.appearancesSmall ? source.appearancesSmall.Clone( this ) : null;
			this.appearancesLarge = null != source.appearancesLarge ? source.appearancesLarge.Clone( this ) : null;
		}

		public override void Reset()
		{
			this.caption = null;
			this.displayStyle = ToolDisplayStyle.Default;
			this.appearancesSmall = null;
			this.appearancesLarge = null;
			this.OnPropChanged( PropertyIds.Caption );
		}

		IToolAppearancesDesignerInfo IToolPropsBaseDesignerInfo.AppearancesSmall { get { return this.AppearancesSmall; } }
		IToolAppearancesDesignerInfo IToolPropsBaseDesignerInfo.AppearancesLarge { get { return this.AppearancesLarge; } }
		string IToolPropsBaseDesignerInfo.Caption { get { return this.Caption; } set { this.Caption = value; } }
		bool IToolPropsBaseDesignerInfo.ShouldSerializeCaption() { return this.ShouldSerializeCaption(); }
		ToolDisplayStyle IToolPropsBaseDesignerInfo.DisplayStyle { get { return this.DisplayStyle; } set { this.DisplayStyle = value; } }
	}

	#endregion ToolPropsBase

	#region SharedProps

	[Serializable]
	public partial class SharedProps : ToolPropsBase, ISharedPropsDesignerInfo
	{
		private ToolBase rootTool;
		private List<ToolBase> toolInstances = new List<ToolBase>();
		private EventHandlerList events;

		private bool enabled = true;
		private bool visible = true;
		private bool showInCustomizer = true;
		private string category;
		private string customizerCaption;
		private string customizerDescription;
		private string descriptionOnMenu;
		private string toolTipText;
		private string toolTipTextFormatted;
		private string toolTipTitle;
		private string statusText;
		private string keyTip;
		private string accessibleName;
		private string accessibleDescription;
		private AccessibleRole accessibleRole = AccessibleRole.Default;
		private Shortcut shortcut = Shortcut.None;
		private Shortcut customizedShortcut = Shortcut.None;
		private bool isShortcutCustomized;
		private int width;
		private bool spring;
		private int mergeOrder;
		private object toolTag;

		internal SharedProps( ToolBase rootTool )
		{
			this.rootTool = rootTool;
		}

		protected SharedProps( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected override void ReadEntry( SerializationEntry entry )
		{
			switch ( entry.Name )
			{
				case "Enabled": this.enabled = RibbonUtils.Read( entry, this.enabled ); break;
				case "Visible": this.visible = RibbonUtils.Read( entry, this.visible ); break;
				case "ShowInCustomizer": this.showInCustomizer = RibbonUtils.Read( entry, this.showInCustomizer ); break;
				case "Category": this.category = RibbonUtils.Read( entry, this.category ); break;
				case "CustomizerCaption": this.customizerCaption = RibbonUtils.Read( entry, this.customizerCaption ); break;
				case "CustomizerDescription": this.customizerDescription = RibbonUtils.Read( entry, this.customizerDescription ); break;
				case "DescriptionOnMenu": this.descriptionOnMenu = RibbonUtils.Read( entry, this.descriptionOnMenu ); break;
				case "ToolTipText": this.toolTipText = RibbonUtils.Read( entry, this.toolTipText ); break;
				case "ToolTipTitle": this.toolTipTitle = RibbonUtils.Read( entry, this.toolTipTitle ); break;
				case "StatusText": this.statusText = RibbonUtils.Read( entry, this.statusText ); break;
				case "KeyTip": this.keyTip = RibbonUtils.Read( entry, this.keyTip ); break;
				case "Shortcut": this.shortcut = RibbonUtils.Read( entry, this.shortcut ); break;
				case "CustomizedShortcut": this.customizedShortcut = RibbonUtils.Read( entry, this.customizedShortcut ); this.isShortcutCustomized = true; break;
				case "Width": this.width = RibbonUtils.Read( entry, this.width ); break;
				case "Spring": this.spring = RibbonUtils.Read( entry, this.spring ); break;
				case "ToolTipTextFormatted": this.toolTipTextFormatted = RibbonUtils.Read( entry, this.toolTipTextFormatted ); break;
				case "AccessibleName": this.accessibleName = RibbonUtils.Read( entry, this.accessibleName ); break;
				case "AccessibleDescription": this.accessibleDescription = RibbonUtils.Read( entry, this.accessibleDescription ); break;
				case "AccessibleRole": this.accessibleRole = RibbonUtils.Read( entry, this.accessibleRole ); break;
				case "MergeOrder": this.mergeOrder = RibbonUtils.Read( entry, this.mergeOrder ); break;
				case "Tag": this.toolTag = RibbonUtils.Read( entry, this.toolTag ); break;
				default: base.ReadEntry( entry ); break;
			}
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			if ( !this.enabled ) info.AddValue( "Enabled", false );
			if ( !this.visible ) info.AddValue( "Visible", false );
			if ( !this.showInCustomizer ) info.AddValue( "ShowInCustomizer", false );
			if ( null != this.category ) info.AddValue( "Category", this.category );
			if ( null != this.customizerCaption ) info.AddValue( "CustomizerCaption", this.customizerCaption );
			if ( null != this.customizerDescription ) info.AddValue( "CustomizerDescription", this.customizerDescription );
			if ( null != this.descriptionOnMenu ) info.AddValue( "DescriptionOnMenu", this.descriptionOnMenu );
			if ( null != this.toolTipText ) info.AddValue( "ToolTipText", this.toolTipText );
			if ( null != this.toolTipTitle ) info.AddValue( "ToolTipTitle", this.toolTipTitle );
			if ( null != this.statusText ) info.AddValue( "StatusText", this.statusText );
			if ( null != this.keyTip ) info.AddValue( "KeyTip", this.keyTip );
			if ( this.shortcut != Shortcut.None ) info.AddValue( "Shortcut", this.shortcut );
			if ( this.isShortcutCustomized && ( null == this.rootTool.ToolbarsManager || this.rootTool.ToolbarsManager.SavingCustomizations ) ) info.AddValue( "CustomizedShortcut", this.customizedShortcut );
			if ( this.width != 0 ) info.AddValue( "Width", this.width );
			if ( this.spring ) info.AddValue( "Spring", true );
			if ( null != this.toolTipTextFormatted ) info.AddValue( "ToolTipTextFormatted", this.toolTipTextFormatted );
			if ( null != this.accessibleName ) info.AddValue( "AccessibleName", this.accessibleName );
			if ( null != this.accessibleDescription ) info.AddValue( "AccessibleDescription", this.accessibleDescription );
			if ( this.accessibleRole != AccessibleRole.Default ) info.AddValue( "AccessibleRole", this.accessibleRole );
			if ( this.mergeOrder != 0 ) info.AddValue( "MergeOrder", this.mergeOrder );
			if ( null != this.toolTag && this.toolTag.GetType().IsSerializable ) info.AddValue( "Tag", this.toolTag );
		}

		internal void InitRootTool( ToolBase rootTool )
		{
			this.rootTool = rootTool;
		}

		internal override ToolBase OwnerTool
		{
			get { return this.rootTool; }
		}

		internal override void OnPropChanged( PropertyIds propId )
		{
			this.NotifyPropChange( propId );

			foreach ( ToolBase tool in this.toolInstances.ToArray() )
				tool.NotifyPropChangeInternal( propId );

			if ( null != this.rootTool )
				this.rootTool.OnPropsChanged( propId );
		}

		#region Instances

		[Browsable( false )]
		public ToolBase RootTool
		{
			get { return this.rootTool; }
		}

		internal void RegisterInstance( ToolBase tool )
		{
			if ( tool != this.rootTool && !this.toolInstances.Contains( tool ) )
				this.toolInstances.Add( tool );
		}

		internal void UnregisterInstance( ToolBase tool )
		{
			this.toolInstances.Remove( tool );
		}

		[Browsable( false )]
		public IEnumerable<ToolBase> ToolInstances
		{
			get { return this.toolInstances.ToArray(); }
		}

		internal List<ToolBase> ToolInstancesInternal
		{
			get { return this.toolInstances; }
		}

		internal UltraToolbarsManager ToolbarsManager
		{
			get { return null != this.rootTool && null != this.rootTool.parentCollection ? this.rootTool.parentCollection.ToolbarsManager : null; }
		}

		#endregion Instances

		#region Events

		internal EventHandlerList Events
		{
			get { return this.events ?? ( this.events = new EventHandlerList() ); }
		}

		internal bool HasEvents
		{
			get { return null != this.events; }
		}

		#endregion Events

		#region Settings

		public bool Enabled
		{
			get { return this.enabled; }
			set { this.SetProp( ref this.enabled, value, PropertyIds.Enabled ); }
		}

		public bool Visible
		{
			get { return this.visible; }
			set { this.SetProp( ref this.visible, value, PropertyIds.Visible ); }
		}

		public bool ShowInCustomizer
		{
			get { return this.showInCustomizer; }
			set { this.SetProp( ref this.showInCustomizer, value, PropertyIds.ShowInCustomizer ); }
		}

		public string Category
		{
			get { return this.category; }
			set { this.SetProp( ref this.category, value, PropertyIds.Category ); }
		}

		public string CustomizerCaption
		{
			get { return this.customizerCaption; }
			set { this.SetProp( ref this.customizerCaption, value, PropertyIds.CustomizerCaption ); }
		}

		public string CustomizerDescription
		{
			get { return this.customizerDescription; }
			set { this.SetProp( ref this.customizerDescription, value, PropertyIds.CustomizerCaption ); }
		}

		public string DescriptionOnMenu
		{
			get { return this.descriptionOnMenu; }
			set { this.SetProp( ref this.descriptionOnMenu, value, PropertyIds.DescriptionOnMenu ); }
		}

		[Localizable( true )]
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.SetProp( ref this.toolTipText, value, PropertyIds.ToolTipText ); }
		}

		public string ToolTipTextFormatted
		{
			get { return this.toolTipTextFormatted; }
			set { this.SetProp( ref this.toolTipTextFormatted, value, PropertyIds.ToolTipText ); }
		}

		[Localizable( true )]
		public string ToolTipTitle
		{
			get { return this.toolTipTitle; }
			set { this.SetProp( ref this.toolTipTitle, value, PropertyIds.ToolTipTitle ); }
		}

		public string StatusText
		{
			get { return this.statusText; }
			set { this.SetProp( ref this.statusText, value, PropertyIds.StatusText ); }
		}

		public string KeyTip
		{
			get { return this.keyTip; }
			set { this.SetProp( ref this.keyTip, value, PropertyIds.KeyTip ); }
		}

		public string AccessibleName
		{
			get { return this.accessibleName; }
			set { this.accessibleName = value; }
		}

		public string AccessibleDescription
		{
			get { return this.accessibleDescription; }
			set { this.accessibleDescription = value; }
		}

		public AccessibleRole AccessibleRole
		{
			get { return this.accessibleRole; }
			set { this.accessibleRole = value; }
		}

		public Shortcut Shortcut
		{
			get { return this.shortcut; }
			set { this.SetProp( ref this.shortcut, value, PropertyIds.Shortcut ); }
		}

		internal Shortcut CustomizedShortcut
		{
			get { return this.customizedShortcut; }
			set
			{
				this.customizedShortcut = value;
				this.isShortcutCustomized = true;
				this.OnPropChanged( PropertyIds.CustomizedShortcut );
			}
		}

		internal bool IsShortcutCustomized
		{
			get { return this.isShortcutCustomized; }
		}

		internal void ResetCustomizedShortcut()
		{
			this.customizedShortcut = Shortcut.None;
			this.isShortcutCustomized = false;
			this.OnPropChanged( PropertyIds.CustomizedShortcut );
		}

		public int Width
		{
			get { return this.width; }
			set { this.SetProp( ref this.width, value, PropertyIds.Width ); }
		}

		public bool Spring
		{
			get { return this.spring; }
			set { this.SetProp( ref this.spring, value, PropertyIds.Spring ); }
		}

		public int MergeOrder
		{
			get { return this.mergeOrder; }
			set { this.mergeOrder = value; }
		}

		[Browsable( false )]
		public object ToolTag
		{
			get { return this.toolTag; }
			set { this.toolTag = value; }
		}

		#endregion Settings

		#region Copy

		internal SharedProps Clone( ToolBase newRootTool )
		{
			SharedProps clone = new SharedProps( newRootTool );
			clone.CopyFrom( this );
			return clone;
		}

		internal override void CopyFrom( ToolPropsBase source )
		{
			base.CopyFrom( source );

			SharedProps sp = source as SharedProps;

			if ( null == sp )
				return;

			this.enabled = sp.enabled;
			this.visible = sp.visible;
			this.showInCustomizer = sp.showInCustomizer;
			this.category = sp.category;
			this.customizerCaption = sp.customizerCaption;
			this.customizerDescription = sp.customizerDescription;
			this.descriptionOnMenu = sp.descriptionOnMenu;
			this.toolTipText = sp.toolTipText;
			this.toolTipTextFormatted = sp.toolTipTextFormatted;
			this.toolTipTitle = sp.toolTipTitle;
			this.statusText = sp.statusText;
			this.keyTip = sp.keyTip;
			this.accessibleName = sp.accessibleName;
			this.accessibleDescription = sp.accessibleDescription;
			this.accessibleRole = sp.accessibleRole;
			this.shortcut = sp.shortcut;
			this.width = sp.width;
			this.spring = sp.spring;
		}

		public override void Reset()
		{
			this.enabled = true;
			this.visible = true;
			this.showInCustomizer = true;
			this.category = null;
			this.customizerCaption = null;
			this.customizerDescription = null;
			this.descriptionOnMenu = null;
			this.toolTipText = null;
			this.toolTipTextFormatted = null;
			this.toolTipTitle = null;
			this.statusText = null;
			this.keyTip = null;
			this.shortcut = Shortcut.None;
			this.customizedShortcut = Shortcut.None;
			this.isShortcutCustomized = false;
			this.width = 0;
			this.spring = false;
			base.Reset();
		}

		#endregion Copy

		#region ISharedPropsDesignerInfo

		Shortcut ISharedPropsDesignerInfo.CustomizedShortcut { get { return this.CustomizedShortcut; } set { this.CustomizedShortcut = value; } }
		string ISharedPropsDesignerInfo.CustomizerCaption { get { return this.CustomizerCaption; } set { this.CustomizerCaption = value; } }
		string ISharedPropsDesignerInfo.Category { get { return this.Category; } set { this.Category = value; } }
		bool ISharedPropsDesignerInfo.Enabled { get { return this.Enabled; } set { this.Enabled = value; } }
		bool ISharedPropsDesignerInfo.HasAppearancePropertyBeenSet( bool large, AppearancePropFlags requestedProp ) { return this.HasAppearancePropertyBeenSet( large, requestedProp ); }
		bool ISharedPropsDesignerInfo.IsShortcutCustomized { get { return this.IsShortcutCustomized; } }
		void ISharedPropsDesignerInfo.ResetCustomizedShortcut() { this.ResetCustomizedShortcut(); }
		IToolBaseDesignerInfo ISharedPropsDesignerInfo.RootTool { get { return this.RootTool; } }
		Shortcut ISharedPropsDesignerInfo.Shortcut { get { return this.Shortcut; } set { this.Shortcut = value; } }
		bool ISharedPropsDesignerInfo.ShowInCustomizer { get { return this.ShowInCustomizer; } set { this.ShowInCustomizer = value; } }
		IEnumerable<IToolBaseDesignerInfo> ISharedPropsDesignerInfo.ToolInstances { get { foreach ( ToolBase tool in this.toolInstances.ToArray() ) yield return tool; } }
		bool ISharedPropsDesignerInfo.Visible { get { return this.Visible; } set { this.Visible = value; } }

		#endregion ISharedPropsDesignerInfo
	}

	#endregion SharedProps

	#region InstanceProps

	[Serializable]
	public partial class InstanceProps : ToolPropsBase, IInstancePropsDesignerInfo
	{
		private ToolBase tool;
		private DefaultableBoolean visible = DefaultableBoolean.Default;
		private bool isFirstInGroup;
		private bool recentlyUsed = true;
		private string buttonGroup;
		private RibbonToolSize minimumSizeOnRibbon = RibbonToolSize.Default;
		private RibbonToolSize preferredSizeOnRibbon = RibbonToolSize.Default;
		private int width;

		internal InstanceProps( ToolBase tool )
		{
			this.tool = tool;
		}

		protected InstanceProps( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		protected override void ReadEntry( SerializationEntry entry )
		{
			switch ( entry.Name )
			{
				case "Visible": this.visible = RibbonUtils.Read( entry, this.visible ); break;
				case "IsFirstInGroup": this.isFirstInGroup = RibbonUtils.Read( entry, this.isFirstInGroup ); break;
				case "RecentlyUsed": this.recentlyUsed = RibbonUtils.Read( entry, this.recentlyUsed ); break;
				case "ButtonGroup": this.buttonGroup = RibbonUtils.Read( entry, this.buttonGroup ); break;
				case "MinimumSizeOnRibbon": this.minimumSizeOnRibbon = RibbonUtils.Read( entry, this.minimumSizeOnRibbon ); break;
				case "PreferredSizeOnRibbon": this.preferredSizeOnRibbon = RibbonUtils.Read( entry, this.preferredSizeOnRibbon ); break;
				case "Width": this.width = RibbonUtils.Read( entry, this.width ); break;
				default: base.ReadEntry( entry ); break;
			}
		}

		public override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			if ( this.visible != DefaultableBoolean.Default ) info.AddValue( "Visible", this.visible );
			if ( this.isFirstInGroup ) info.AddValue( "IsFirstInGroup", true );
			if ( !this.recentlyUsed ) info.AddValue( "RecentlyUsed", false );
			if ( null != this.buttonGroup ) info.AddValue( "ButtonGroup", this.buttonGroup );
			if ( this.minimumSizeOnRibbon != RibbonToolSize.Default ) info.AddValue( "MinimumSizeOnRibbon", this.minimumSizeOnRibbon );
			if ( this.preferredSizeOnRibbon != RibbonToolSize.Default ) info.AddValue( "PreferredSizeOnRibbon", this.preferredSizeOnRibbon );
			if ( this.width != 0 ) info.AddValue( "Width", this.width );
		}

		internal void InitTool( ToolBase tool )
		{
			this.tool = tool;
		}

		internal override ToolBase OwnerTool
		{
			get { return this.tool; }
		}

		[Browsable( false )]
		public ToolBase Tool
		{
			get { return this.tool; }
		}

		public DefaultableBoolean Visible
		{
			get { return this.visible; }
			set { this.SetProp( ref this.visible, value, PropertyIds.Visible ); }
		}

		public bool IsFirstInGroup
		{
			get { return this.isFirstInGroup; }
			set { this.SetProp( ref this.isFirstInGroup, value, PropertyIds.IsFirstInGroup ); }
		}

		public bool RecentlyUsed
		{
			get { return this.recentlyUsed; }
			set { this.SetProp( ref this.recentlyUsed, value, PropertyIds.RecentlyUsed ); }
		}

		public string ButtonGroup
		{
			get { return this.buttonGroup; }
			set { this.SetProp( ref this.buttonGroup, value, PropertyIds.ButtonGroup ); }
		}

		public bool ShouldSerializeButtonGroup()
		{
			return !string.IsNullOrEmpty( this.buttonGroup );
		}

		public RibbonToolSize MinimumSizeOnRibbon
		{
			get { return this.minimumSizeOnRibbon; }
			set { this.SetProp( ref this.minimumSizeOnRibbon, value, PropertyIds.MinimumSizeOnRibbon ); }
		}

		public RibbonToolSize PreferredSizeOnRibbon
		{
			get { return this.preferredSizeOnRibbon; }
			set { this.SetProp( ref this.preferredSizeOnRibbon, value, PropertyIds.PreferredSizeOnRibbon ); }
		}

		public int Width
		{
			get { return this.width; }
			set { this.SetProp( ref this.width, value, PropertyIds.Width ); }
		}

		internal InstanceProps Clone( ToolBase tool )
		{
			InstanceProps clone = new InstanceProps( tool );
			clone.CopyFrom( this );
			return clone;
		}

		internal override void CopyFrom( ToolPropsBase source )
		{
			base.CopyFrom( source );

			InstanceProps ip = source as InstanceProps;

			if ( null == ip )
				return;

			this.visible = ip.visible;
			this.isFirstInGroup = ip.isFirstInGroup;
			this.recentlyUsed = ip.recentlyUsed;
			this.buttonGroup = ip.buttonGroup;
			this.minimumSizeOnRibbon = ip.minimumSizeOnRibbon;
			this.preferredSizeOnRibbon = ip.preferredSizeOnRibbon;
			this.width = ip.width;
		}

		public override void Reset()
		{
			this.visible = DefaultableBoolean.Default;
			this.isFirstInGroup = false;
			this.recentlyUsed = true;
			this.buttonGroup = null;
			this.minimumSizeOnRibbon = RibbonToolSize.Default;
			this.preferredSizeOnRibbon = RibbonToolSize.Default;
			this.width = 0;
			base.Reset();
		}

		string IInstancePropsDesignerInfo.ButtonGroup { get { return this.ButtonGroup; } set { this.ButtonGroup = value; } }
		bool IInstancePropsDesignerInfo.IsFirstInGroup { get { return this.IsFirstInGroup; } set { this.IsFirstInGroup = value; } }
		RibbonToolSize IInstancePropsDesignerInfo.MinimumSizeOnRibbon { get { return this.MinimumSizeOnRibbon; } set { this.MinimumSizeOnRibbon = value; } }
		RibbonToolSize IInstancePropsDesignerInfo.PreferredSizeOnRibbon { get { return this.PreferredSizeOnRibbon; } set { this.PreferredSizeOnRibbon = value; } }
		bool IInstancePropsDesignerInfo.RecentlyUsed { get { return this.RecentlyUsed; } set { this.RecentlyUsed = value; } }
		bool IInstancePropsDesignerInfo.ShouldSerializeButtonGroup() { return this.ShouldSerializeButtonGroup(); }
	}

	#endregion InstanceProps
}
