/*
 * Keeps each toolbar tool's state in three layers and resolves its settings from them. SharedProps
 * is shared by a root tool in the manager's root collection and every instance of that tool on
 * toolbars, menus and ribbon groups. InstanceProps hold per-instance settings. Run-time
 * customizations sit on top. Most resolved properties read the customized value first, then the
 * instance value, then the shared one. An instance finds its root by Key the first time
 * SharedProps is read while it sits in a non-root collection. Serialization and cloning rely on
 * that link to rebuild the sharing. Clicks raise handlers stored in SharedProps and then the
 * manager's event; accessibility and key tips build on the same owner and element lookups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	public abstract partial class ToolBase : ISerializable
	{
		#region Nested types

		/// <summary>
		/// The drawing style of a tool's button, chosen by ButtonStyle from the manager's resolved
		/// ToolbarStyle.
		/// </summary>
		internal enum AreaStyles
		{
			Standard,
			Office2000,
			OfficeXP,
			Office2003,
			VisualStudio2005,
			VistaStyle,
			Office2007Ribbon,
			ScenicRibbon,
			Office2010,
			Office2013,
		}

		/// <summary>
		/// Carries one appearance resolution from phase to phase. ResolveAppearanceCore fills it
		/// once and then changes only Phase between its calls to ResolveAppearancePhase. Those
		/// calls pass it by ref, so a field one phase changes is seen by the phases after it.
		/// </summary>
		protected internal struct ResolveAppearancePhaseInfo
		{
			internal AppearanceResolutionPhase Phase;
			internal ResolutionOrderInfo ResolutionOrder;
			internal UIRole UIRole;
			internal UIRole OwnerUIRole;
			internal UltraToolbarsManager Manager;
			/// <summary>
			/// Which of the settings fields are filled depends on the owner type in
			/// ResolveAppearanceCore; the others stay null.
			/// </summary>
			internal SettingsBase OwnerSettings;
			internal SettingsBase ManagerSettings;
			internal SettingsBase OwnerParentSettings;
			internal SettingsBase OwnerGrandparentSettings;
			internal SettingsBase MenuSettings;
			internal SettingsBase ToolbarSettingsBase;
			internal bool UseLargeImages;
			internal bool EditArea;
			internal bool DrawAsActive;
			internal bool DrawAsPressed;
			internal object Context;
		}

		internal class ResolveAppearanceRibbonButtonInfo
		{
			internal bool IsMouseDown;
			internal bool IsMouseOver;
			internal bool IsStateButton;
			internal bool IsStateButtonDown;

			/// <summary>
			/// Bundles the mouse and state-button flags a ribbon button's appearance depends on.
			/// </summary>
			internal ResolveAppearanceRibbonButtonInfo( bool isMouseDown, bool isMouseOver, bool isStateButton, bool isStateButtonDown )
			{
				this.IsMouseDown = isMouseDown;
				this.IsMouseOver = isMouseOver;
				this.IsStateButton = isStateButton;
				this.IsStateButtonDown = isStateButtonDown;
			}
		}

		#endregion Nested types

		#region Member variables

		/// <summary>
		/// Starts rooted at this tool. Once the tool is an instance, LinkToRootTool replaces it
		/// with the root tool's object, so every instance then reads and writes the same shared
		/// settings and event handlers.
		/// </summary>
		private SharedProps sharedProps;
		private InstanceProps instanceProps;
		/// <summary>
		/// The collection holding the tool, or null for a free tool. Its Owner is the tool's owner,
		/// and its type decides IsRootTool.
		/// </summary>
		internal ToolsCollectionBase parentCollection;
		/// <summary>
		/// The tool InitializeFrom copied this one from; it stays null for tools that were not
		/// cloned.
		/// </summary>
		private ToolBase clonedFromTool;
		/// <summary>
		/// The element GetToolbarUIElement last created; the UIElement getter returns null once it
		/// is disposed.
		/// </summary>
		private UIElement uiElement;
		private ToolBaseUiaProviderStub uiaProviderStub;
		private HashSet<Enum> relevantSubObjectPropChangedPropertyIds;
		private Action<Enum, object> subObjectPropChangedAction;
		private AccessibleObject accessibilityObject;
		private Control control;
		private bool inherited;
		/// <summary>
		/// Raised by OnClick through IncrementClickCount and cleared by ResetClickCount or
		/// ResetState. Any positive count makes RecentlyUsedResolved true unless that is
		/// customized.
		/// </summary>
		private int clickCount;

		/// <summary>
		/// Run-time customizations; null or Default means not customized. Where set, they win over
		/// instance and shared settings. GetObjectData writes only the caption, display style,
		/// first-in-group and visible ones.
		/// </summary>
		private string customizedCaption;
		private Image customizedImage;
		private ToolDisplayStyle customizedDisplayStyle = ToolDisplayStyle.Default;
		private DefaultableBoolean customizedIsFirstInGroup = DefaultableBoolean.Default;
		private DefaultableBoolean customizedRecentlyUsed = DefaultableBoolean.Default;
		private DefaultableBoolean customizedVisible = DefaultableBoolean.Default;
		/// <summary>
		/// Plain storage: unlike the other customizations, setting these raises no change
		/// notification; ResetCustomizations clears them.
		/// </summary>
		private Image ribbonCustomizedLargeImage;
		private Image ribbonCustomizedSmallImage;
		private Image ribbonCustomizedStockLargeImage;
		private Image ribbonCustomizedStockSmallImage;

		/// <summary>
		/// The last measured size. Empty means not measured, so CachedSize measures on read. A tool
		/// that measures 0×0 is also IsEmpty and is measured again on every read.
		/// </summary>
		internal Size cachedSize = Size.Empty;

		#endregion Member variables

		#region Constructors

		/// <summary>
		/// A new tool owns a SharedProps rooted at itself until it is linked to a root tool.
		/// </summary>
		protected ToolBase( string key ) : base( key )
		{
			this.sharedProps = new SharedProps( this );
		}

		/// <summary>
		/// The key is read first so the base is built with it. Entries are matched by name, so
		/// their order does not matter, a missing entry leaves the field's default and an unknown
		/// name is skipped.
		/// </summary>
		protected ToolBase( SerializationInfo info, StreamingContext context ) : base( info.GetString( "Key" ) )
		{
			this.sharedProps = new SharedProps( this );

			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					// A stored SharedProps is handed this tool through InitRootTool before it
					// replaces the default one; a value of another type leaves the default in
					// place.
					case "SharedProps":
						SharedProps sp = entry.Value as SharedProps;
						if ( null != sp )
						{
							sp.InitRootTool( this );
							this.sharedProps = sp;
						}
						break;
					case "InstanceProps":
						this.instanceProps = entry.Value as InstanceProps;
						if ( null != this.instanceProps )
							this.instanceProps.InitTool( this );
						break;
					// Each customization goes through RibbonUtils.Read together with the field's
					// current value.
					case "CustomizedCaption":
						this.customizedCaption = RibbonUtils.Read( entry, this.customizedCaption );
						break;
					case "CustomizedDisplayStyle":
						this.customizedDisplayStyle = RibbonUtils.Read( entry, this.customizedDisplayStyle );
						break;
					case "CustomizedIsFirstInGroup":
						this.customizedIsFirstInGroup = RibbonUtils.Read( entry, this.customizedIsFirstInGroup );
						break;
					case "CustomizedVisible":
						this.customizedVisible = RibbonUtils.Read( entry, this.customizedVisible );
						break;
				}
			}
		}

		/// <summary>
		/// Writes Key always, and writes the other entries only when they carry something, matching
		/// the by-name reading in the deserializing constructor.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "Key", this.Key );

			// Only a root or free tool stores the shared settings. An instance comes back with its
			// own SharedProps and relinks to the root with the same Key when SharedProps is first
			// read.
			if ( this.IsRootTool || this.parentCollection == null )
				info.AddValue( "SharedProps", this.SharedProps );

			// Instance settings are written only once created. Reading the InstanceProps property
			// creates them, so even that read makes them persist.
			if ( null != this.instanceProps )
				info.AddValue( "InstanceProps", this.instanceProps );

			// a layout saved without customizations leaves out what was customized at run time
			if ( null != this.ToolbarsManager && !this.ToolbarsManager.SavingCustomizations )
				return;

			// A tool with no manager writes its customizations too; only a manager that is not
			// saving customizations skips them.
			if ( null != this.customizedCaption )
				info.AddValue( "CustomizedCaption", this.customizedCaption );

			if ( this.customizedDisplayStyle != ToolDisplayStyle.Default )
				info.AddValue( "CustomizedDisplayStyle", this.customizedDisplayStyle );

			if ( this.customizedIsFirstInGroup != DefaultableBoolean.Default )
				info.AddValue( "CustomizedIsFirstInGroup", this.customizedIsFirstInGroup );

			if ( this.customizedVisible != DefaultableBoolean.Default )
				info.AddValue( "CustomizedVisible", this.customizedVisible );
		}

		#endregion Constructors

		#region Clone helpers

		/// <summary>
		/// Builds a tool of the same runtime type through its constructor taking only the key,
		/// public or not. A subclass without such a constructor makes Activator throw.
		/// cloneNewInstance true gives another instance of the same logical tool; false gives an
		/// independent copy.
		/// </summary>
		internal ToolBase CloneHelper( bool cloneNewInstance )
		{
			ToolBase tool = (ToolBase)Activator.CreateInstance( this.GetType(),
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { this.Key }, null );

			tool.InitializeFrom( this, cloneNewInstance );
			return tool;
		}

		/// <summary>
		/// For a new instance, SharedProps is shared and InstanceProps are copied. For an
		/// independent copy, SharedProps is cloned and instance settings are not copied. Either way
		/// the customized caption, display style, first-in-group, image and visible state are
		/// copied, while the recently-used customization and ribbon images are not. Control and Tag
		/// are copied by reference. A shared SharedProps here is not yet registered; LinkToRootTool
		/// registers this tool later because its RootTool is another tool.
		/// </summary>
		protected virtual void InitializeFrom( ToolBase source, bool cloneNewInstance )
		{
			this.clonedFromTool = source;

			if ( cloneNewInstance )
			{
				this.sharedProps = source.SharedProps;

				if ( null != source.instanceProps )
					this.instanceProps = source.instanceProps.Clone( this );
			}
			else
			{
				this.sharedProps = source.SharedProps.Clone( this );
			}

			this.customizedCaption = source.customizedCaption;
			this.customizedDisplayStyle = source.customizedDisplayStyle;
			this.customizedIsFirstInGroup = source.customizedIsFirstInGroup;
			this.customizedImage = source.customizedImage;
			this.customizedVisible = source.customizedVisible;
			this.control = source.control;
			this.Tag = source.Tag;
		}

		/// <summary>
		/// Copies settings from another tool without changing identity or customizations. Null or
		/// itself does nothing. A root tool gets only the shared settings, because its
		/// InstanceProps reads null.
		/// </summary>
		internal virtual void CopyToolSettings( ToolBase source )
		{
			if ( null == source || source == this )
				return;

			this.SharedProps.CopyFrom( source.SharedProps );

			// this.InstanceProps creates instance settings on demand, so a non-root target gains
			// them whenever the source has some.
			if ( null != source.instanceProps && null != this.InstanceProps )
				this.InstanceProps.CopyFrom( source.instanceProps );

			this.NotifyPropChange( PropertyIds.Tools );
		}

		#endregion Clone helpers

		#region Props

		/// <summary>
		/// Reading this getter can relink the tool. While the shared settings are still rooted at
		/// this tool but it sits in a non-root collection, it adopts the root tool's object. Code
		/// that must not relink reads SharedPropsInternal.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public SharedProps SharedProps
		{
			get
			{
				if ( null != this.sharedProps && this.sharedProps.RootTool == this && null != this.parentCollection && !this.IsRootTool )
					this.LinkToRootTool();

				return this.sharedProps;
			}
		}

		/// <summary>
		/// A root or free tool keeps its props. Props already rooted at another tool, as after a
		/// new-instance clone, only need this tool registered. Otherwise the root is looked up by
		/// Key in the manager's root Tools. With no manager or no such key nothing changes, and the
		/// SharedProps getter tries again on its next read.
		/// </summary>
		internal void LinkToRootTool()
		{
			if ( this.IsRootTool || null == this.parentCollection )
				return;

			if ( this.sharedProps.RootTool != this )
			{
				this.sharedProps.RegisterInstance( this );
				return;
			}

			UltraToolbarsManager manager = this.parentCollection.ToolbarsManager;

			if ( null == manager )
				return;

			// Example: an instance with Key "Save" on a toolbar takes the props of
			// manager.Tools["Save"]. If the key is missing the index is -1, and the tool keeps its
			// own props.
			int index = manager.Tools.IndexOf( this.Key );

			if ( index < 0 )
				return;

			ToolBase root = manager.Tools[ index ];

			if ( root == this )
				return;

			this.sharedProps = root.SharedProps;
			this.sharedProps.RegisterInstance( this );
		}

		/// <summary>
		/// The raw field, read without the relinking the SharedProps getter may do.
		/// </summary>
		internal SharedProps SharedPropsInternal
		{
			get { return this.sharedProps; }
		}

		/// <summary>
		/// Null for root tools, which hold shared settings only. For any other tool it is created
		/// on first read, which also makes HasInstanceProps true and GetObjectData write them.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public InstanceProps InstanceProps
		{
			get
			{
				if ( this.IsRootTool )
					return null;

				if ( null == this.instanceProps )
					this.instanceProps = new InstanceProps( this );

				return this.instanceProps;
			}
		}

		internal InstanceProps InstancePropsInternal
		{
			get { return this.instanceProps; }
		}

		internal bool HasInstanceProps
		{
			get { return null != this.instanceProps; }
		}

		/// <summary>
		/// Replaces the shared settings without registering this tool as one of their instances.
		/// </summary>
		internal void SetSharedProps( SharedProps props )
		{
			this.sharedProps = props;
		}

		#endregion Props

		#region Owner

		internal ToolsCollectionBase ParentCollection
		{
			get { return this.parentCollection; }
		}

		internal object OwnerInternal
		{
			get { return null != this.parentCollection ? this.parentCollection.Owner : null; }
		}

		[Browsable( false )]
		public object Owner
		{
			get { return this.OwnerInternal; }
		}

		/// <summary>
		/// Walks up through owners that are tools until it reaches a root tool, a tool without an
		/// owner, or an owner that is not a tool. Example: for a button in a submenu instance held
		/// by a menu instance on a toolbar, the chain runs submenu → menu → toolbar, and the
		/// toolbar is returned.
		/// </summary>
		internal object UltimateOwner
		{
			get
			{
				object owner = this.OwnerInternal;

				// Menus hold their tools in the root menu tool, whose owner is the manager: stop there.
				while ( owner is ToolBase && !( (ToolBase)owner ).IsRootTool && ( (ToolBase)owner ).OwnerInternal != null )
					owner = ( (ToolBase)owner ).OwnerInternal;

				return owner;
			}
		}

		/// <summary>
		/// Each test checks the runtime type of OwnerInternal, so derived owner types pass: a tool
		/// on an UltraTaskPaneToolbar or MdiParentMainMenuBar passes OwnerIsToolbar. Every test is
		/// false when the tool has no owner.
		/// </summary>
		internal bool OwnerIsNull { get { return null == this.OwnerInternal; } }
		internal bool OwnerIsToolbarInternal { get { return this.OwnerInternal is UltraToolbarBase; } }
		internal bool OwnerIsToolbarBase { get { return this.OwnerInternal is UltraToolbarBase; } }
		internal bool OwnerIsToolbar { get { return this.OwnerInternal is UltraToolbar; } }
		internal bool OwnerIsMenuInternal { get { return this.OwnerInternal is PopupMenuTool; } }
		internal bool OwnerIsMenu { get { return this.OwnerInternal is PopupMenuTool; } }
		internal bool OwnerIsRibbonGroup { get { return this.OwnerInternal is RibbonGroup; } }
		internal bool OwnerIsApplicationMenuArea { get { return this.OwnerInternal is ApplicationMenuArea; } }
		internal bool OwnerIsApplicationMenuAreaBase { get { return this.OwnerInternal is ApplicationMenuAreaBase; } }
		internal bool OwnerIsApplicationMenu2010NavigationMenu { get { return this.OwnerInternal is NavigationMenu; } }
		internal bool OwnerIsToolbarsManager { get { return this.OwnerInternal is UltraToolbarsManager; } }

		/// <summary>
		/// Each cast yields null when the owner is of another type or the tool has no owner.
		/// </summary>
		internal UltraToolbarBase OwningToolbarInternal { get { return this.OwnerInternal as UltraToolbarBase; } }
		internal UltraToolbarBase OwningToolbarBase { get { return this.OwnerInternal as UltraToolbarBase; } }
		internal PopupMenuTool OwningMenuInternal { get { return this.OwnerInternal as PopupMenuTool; } }
		internal RibbonGroup OwningRibbonGroup { get { return this.OwnerInternal as RibbonGroup; } }
		internal ApplicationMenuArea OwningApplicationMenuArea { get { return this.OwnerInternal as ApplicationMenuArea; } }
		internal NavigationMenu OwningApplicationMenu2010NavigationMenu { get { return this.OwnerInternal as NavigationMenu; } }

		[Browsable( false )]
		public UltraToolbar OwningToolbar
		{
			get { return this.OwnerInternal as UltraToolbar; }
		}

		[Browsable( false )]
		public PopupMenuTool OwningMenu
		{
			get { return this.OwnerInternal as PopupMenuTool; }
		}

		internal bool IsOnQat
		{
			get { return this.OwnerInternal is QuickAccessToolbar; }
		}

		/// <summary>
		/// True directly in the 2010 navigation menu. Otherwise it asks each owning popup menu in
		/// turn. The menu != this test stops the recursion where a menu would own itself.
		/// </summary>
		internal bool IsOnBackStage
		{
			get
			{
				if ( this.OwnerIsApplicationMenu2010NavigationMenu )
					return true;

				PopupMenuTool menu = this.OwningMenuInternal;
				return null != menu && menu != this && menu.IsOnBackStage;
			}
		}

		/// <summary>The tool's key; one that its collection would refuse (another tool's, or empty) throws. A root
		/// tool's new key is its instances' key too, by which they find it again.</summary>
		public override string Key
		{
			get { return base.Key; }
			set
			{
				// The collection checks the new key before anything changes, so a refused key
				// throws while the old key is still in place.
				if ( null != this.parentCollection )
					this.parentCollection.OnToolKeyChanging( this, value );

				base.Key = value;

				if ( this.IsRootTool && null != this.sharedProps )
				{
					// The loop walks a copy of the instance list, so it holds even if renaming an
					// instance changes that list.
					foreach ( ToolBase instance in this.sharedProps.ToolInstancesInternal.ToArray() )
						instance.Key = value;
				}
			}
		}

		/// <summary>
		/// Root tools are those held by the manager's root collection; instances sit in toolbar,
		/// menu or ribbon group collections.
		/// </summary>
		internal bool IsRootTool
		{
			get { return this.parentCollection is RootToolsCollection; }
		}

		[Browsable( false )]
		public UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// Order: the collection's manager, then the root tool's manager for an instance
				// whose collection has none, then FallbackToolbarsManager. This reads the
				// sharedProps field, not the SharedProps getter, so asking for the manager never
				// triggers linking.
				UltraToolbarsManager manager = null != this.parentCollection ? this.parentCollection.ToolbarsManager : null;

				if ( null == manager && null != this.sharedProps && null != this.sharedProps.RootTool && this.sharedProps.RootTool != this )
					manager = this.sharedProps.RootTool.ToolbarsManager;

				return null != manager ? manager : this.FallbackToolbarsManager;
			}
		}

		internal virtual UltraToolbarsManager FallbackToolbarsManager
		{
			get { return null; }
		}

		internal UltraToolbarsManager ToolbarsManagerInControl
		{
			get { return this.ToolbarsManager; }
		}

		// The MDI child's tool a merged tool stands for (see UltraToolbarsManager.MergeMdiChild)
		internal ToolBase mdiUnderlyingTool;
		/// <summary>
		/// Flags set by MDI merging; HiddenByMdiMerge makes VisibleResolved false ahead of every
		/// other visibility setting.
		/// </summary>
		internal MdiMergeState mdiMergeState;

		/// <summary>
		/// For a merged tool, the MDI child's tool; otherwise this tool. RaiseToolClick takes the
		/// manager from it.
		/// </summary>
		internal ToolBase UnderlyingTool
		{
			get { return this.mdiUnderlyingTool ?? this; }
		}

		internal ToolBase ToolBeingDisplayed
		{
			get { return this; }
		}

		internal ToolBase ClonedFromTool
		{
			get { return this.clonedFromTool; }
		}

		internal PopupToolBase PopupTool
		{
			get { return this as PopupToolBase; }
		}

		/// <summary>
		/// True for the tool itself and for any tool sharing its SharedProps, that is a root and
		/// its instances. Both sides go through the SharedProps getter, so unlinked instances are
		/// linked first.
		/// </summary>
		internal bool IsSameLogicalTool( ToolBase tool )
		{
			return null != tool && ( tool == this || tool.SharedProps == this.SharedProps );
		}

		/// <summary>
		/// Unlike UltimateOwner, this walks past root tools and stops only at an owner that is not
		/// a tool. Example: a button in a submenu on a menu on a toolbar is within the submenu, the
		/// menu and the toolbar.
		/// </summary>
		internal bool IsWithinOwner( object owner )
		{
			for ( object o = this.OwnerInternal; o != null; o = o is ToolBase ? ( (ToolBase)o ).OwnerInternal : null )
			{
				if ( o == owner )
					return true;
			}

			return false;
		}

		[Browsable( false )]
		public int Index
		{
			get { return null != this.parentCollection ? this.parentCollection.IndexOf( this ) : -1; }
		}

		internal bool Inherited
		{
			get { return this.inherited; }
			set { this.inherited = value; }
		}

		internal bool InheritedResolved
		{
			// An instance counts as inherited when its root tool is. The field check keeps a tool
			// with no shared settings from reaching the getter.
			get { return this.inherited || ( null != this.sharedProps && null != this.SharedProps.RootTool && this.SharedProps.RootTool.inherited ); }
		}

		internal bool IsHiddenByMdiMerge { get { return ( this.mdiMergeState & MdiMergeState.HiddenByMdiMerge ) != 0; } }
		internal bool IsMdiMergeTool { get { return null != this.mdiUnderlyingTool; } }
		internal virtual bool IsSpecialTool { get { return false; } }
		internal virtual bool IsControlContainer { get { return false; } }
		internal virtual bool RequiresOffice2007Support { get { return false; } }
		/// <summary>
		/// Defaults: special tools can't be put on the quick access toolbar or modified; subclasses
		/// override these.
		/// </summary>
		internal virtual bool CanAddToQuickAccessToolbar { get { return !this.IsSpecialTool; } }
		internal virtual bool CanBeModified { get { return !this.IsSpecialTool; } }
		internal virtual bool CanSetDisplayStyle { get { return true; } }
		internal virtual bool ClosesApplicationMenuOnToolClick { get { return true; } }
		internal virtual bool IsToolInEditMode { get { return false; } }

		internal virtual void OnExitEditMode( bool applyChanges )
		{
		}
		internal virtual object Editor { get { return null; } }

		/// <summary>
		/// Notifies only when the control actually changes (SetField compares first).
		/// </summary>
		[Browsable( false )]
		public virtual Control Control
		{
			get { return this.control; }
			set
			{
				if ( ToolBase.SetField( ref this.control, value ) )
					this.NotifyPropChange( PropertyIds.Tools );
			}
		}

		#endregion Owner

		#region Resolved settings

		/// <summary>
		/// Order: customized caption, then the instance caption where the instance has one set
		/// (ShouldSerializeCaption), then the shared caption. It never returns null; an unset
		/// shared caption gives an empty string.
		/// </summary>
		internal string CaptionResolved
		{
			get
			{
				if ( null != this.customizedCaption )
					return this.customizedCaption;

				if ( null != this.instanceProps && this.instanceProps.ShouldSerializeCaption() )
					return this.instanceProps.Caption;

				string caption = this.SharedProps.Caption;
				return null != caption ? caption : string.Empty;
			}
		}

		internal string CaptionAsToolTip
		{
			get { return StripMnemonic( this.CaptionResolved ); }
		}

		/// <summary>
		/// Drops each single '&amp;' and turns "&amp;&amp;" into one '&amp;'. Example: "Save
		/// &amp;As &amp;&amp; Close" gives "Save As &amp; Close". A trailing '&amp;' is dropped.
		/// Null and empty strings come back as they are.
		/// </summary>
		internal static string StripMnemonic( string text )
		{
			if ( string.IsNullOrEmpty( text ) )
				return text;

			System.Text.StringBuilder sb = new System.Text.StringBuilder( text.Length );

			for ( int i = 0; i < text.Length; i++ )
			{
				// On "&&" the index skips the second '&', so "&&&X" gives "&X".
				if ( text[ i ] == '&' )
				{
					if ( i + 1 < text.Length && text[ i + 1 ] == '&' )
					{
						sb.Append( '&' );
						i++;
					}
					continue;
				}

				sb.Append( text[ i ] );
			}

			return sb.ToString();
		}

		/// <summary>
		/// The character after the first '&amp;' that is not part of "&amp;&amp;", upper-cased in
		/// the current culture. Example: "&amp;&amp;Fish &amp;chips" gives 'C'. It gives '\0' when
		/// there is none, including when the caption ends in a lone '&amp;'.
		/// </summary>
		internal char MnemonicChar
		{
			get
			{
				string text = this.CaptionResolved;

				// i + 1 < Length keeps text[i + 1] in range, so the last character is never taken
				// as a '&' that starts a mnemonic.
				for ( int i = 0; i + 1 < text.Length; i++ )
				{
					if ( text[ i ] == '&' )
					{
						if ( text[ i + 1 ] == '&' )
						{
							i++;
							continue;
						}

						return char.ToUpper( text[ i + 1 ] );
					}
				}

				return '\0';
			}
		}

		/// <summary>
		/// The shared tooltip text, else the caption without mnemonics. When the manager shows
		/// shortcuts and a shortcut is set, " (" + KeyboardShortcut + ")" is appended. Example: a
		/// tool captioned "&amp;Save" with no tooltip and a Ctrl+S shortcut shows "Save" followed
		/// by the converted shortcut in parentheses.
		/// </summary>
		internal virtual string ToolTipTextResolved
		{
			get
			{
				string text = this.SharedProps.ToolTipText;

				if ( string.IsNullOrEmpty( text ) )
					text = this.CaptionAsToolTip;

				UltraToolbarsManager manager = this.ToolbarsManager;
				Shortcut shortcut = this.ShortcutResolved;

				// Empty text gets no shortcut suffix, so a tool with neither tooltip nor caption
				// shows nothing.
				if ( null != manager && manager.ShowShortcutsInToolTips && shortcut != Shortcut.None && !string.IsNullOrEmpty( text ) )
					text = text + " (" + this.KeyboardShortcut + ")";

				return text;
			}
		}

		internal string ToolTipTextFormattedResolved
		{
			get { return this.SharedProps.ToolTipTextFormatted; }
		}

		internal string CategoryResolved
		{
			get
			{
				// Empty when no category is set: the customizer lists such tools as unassigned.
				string category = this.SharedProps.Category;
				return null != category ? category : string.Empty;
			}
		}

		/// <summary>
		/// Falls back from the customizer caption to the shared caption without mnemonics, then to
		/// Key. Example: no customizer caption and Caption "&amp;Open" give "Open"; no caption at
		/// all gives the key.
		/// </summary>
		internal string CustomizerCaptionResolved
		{
			get
			{
				string caption = this.SharedProps.CustomizerCaption;

				if ( string.IsNullOrEmpty( caption ) )
					caption = StripMnemonic( null != this.SharedProps.Caption ? this.SharedProps.Caption : string.Empty );

				return string.IsNullOrEmpty( caption ) ? this.Key : caption;
			}
		}

		/// <summary>
		/// Falls back from the customizer description to the shared tooltip, then to the customizer
		/// caption, so it is never empty unless the key is.
		/// </summary>
		internal string CustomizerDescriptionResolved
		{
			get
			{
				string text = this.SharedProps.CustomizerDescription;

				if ( string.IsNullOrEmpty( text ) )
					text = this.SharedProps.ToolTipText;

				return string.IsNullOrEmpty( text ) ? this.CustomizerCaptionResolved : text;
			}
		}

		internal object FormattedDescriptionOnMenuResolved
		{
			get
			{
				string text = this.SharedProps.DescriptionOnMenu;
				return string.IsNullOrEmpty( text ) ? null : text;
			}
		}

		/// <summary>
		/// Once the shortcut is customized, the customized value wins even when it is None.
		/// </summary>
		internal Shortcut ShortcutResolved
		{
			get { return this.SharedProps.IsShortcutCustomized ? this.SharedProps.CustomizedShortcut : this.SharedProps.Shortcut; }
		}

		internal string KeyboardShortcut
		{
			get
			{
				Shortcut shortcut = this.ShortcutResolved;

				if ( shortcut == Shortcut.None )
					return string.Empty;

				// Shortcut values are Keys combinations, so the cast keeps modifiers and key. The
				// Keys type converter gives the text, which follows the current culture.
				return TypeDescriptor.GetConverter( typeof( Keys ) ).ConvertToString( (Keys)shortcut );
			}
		}

		/// <summary>
		/// Only the shared Enabled and the manager's Enabled count. Instance settings and
		/// customizations don't disable a tool here, and a tool without a manager is enabled when
		/// its shared Enabled is.
		/// </summary>
		internal virtual bool EnabledResolved
		{
			get
			{
				if ( !this.SharedProps.Enabled )
					return false;

				UltraToolbarsManager manager = this.ToolbarsManager;
				return null == manager || manager.Enabled;
			}
		}

		/// <summary>
		/// Order: hidden by MDI merge, then customized, then instance, then shared. Example: shared
		/// Visible false with instance Visible True shows the tool, unless it is customized to
		/// False.
		/// </summary>
		internal virtual bool VisibleResolved
		{
			get
			{
				if ( this.IsHiddenByMdiMerge )
					return false;

				if ( this.customizedVisible != DefaultableBoolean.Default )
					return this.customizedVisible == DefaultableBoolean.True;

				if ( null != this.instanceProps && this.instanceProps.Visible != DefaultableBoolean.Default )
					return this.instanceProps.Visible == DefaultableBoolean.True;

				return this.SharedProps.Visible;
			}
		}

		internal bool VisibleWhenFloating
		{
			get { return this.VisibleResolved; }
		}

		internal DefaultableBoolean CustomizedVisible
		{
			get { return this.customizedVisible; }
			set
			{
				if ( ToolBase.SetField( ref this.customizedVisible, value ) )
					this.NotifyPropChange( PropertyIds.Visible );
			}
		}

		/// <summary>
		/// There is no shared level. A tool without instance settings, such as a root tool, is
		/// never first in group unless customized.
		/// </summary>
		internal bool IsFirstInGroupResolved
		{
			get
			{
				if ( this.customizedIsFirstInGroup != DefaultableBoolean.Default )
					return this.customizedIsFirstInGroup == DefaultableBoolean.True;

				return null != this.instanceProps && this.instanceProps.IsFirstInGroup;
			}
		}

		/// <summary>
		/// Without a customization, a tool that has no instance settings, root tools included,
		/// always counts as recently used.
		/// </summary>
		internal bool RecentlyUsedResolved
		{
			get
			{
				if ( this.customizedRecentlyUsed != DefaultableBoolean.Default )
					return this.customizedRecentlyUsed == DefaultableBoolean.True;

				// A tool clicked since the usage data was last reset counts as recently used.
				return this.clickCount > 0 || null == this.instanceProps || this.instanceProps.RecentlyUsed;
			}
		}

		/// <summary>
		/// Customized, instance and shared styles are tried in turn, skipping Default.
		/// DefaultForToolType is returned when none is set.
		/// </summary>
		internal ToolDisplayStyle DisplayStyleResolved
		{
			get
			{
				if ( this.customizedDisplayStyle != ToolDisplayStyle.Default )
					return this.customizedDisplayStyle;

				if ( null != this.instanceProps && this.instanceProps.DisplayStyle != ToolDisplayStyle.Default )
					return this.instanceProps.DisplayStyle;

				if ( this.SharedProps.DisplayStyle != ToolDisplayStyle.Default )
					return this.SharedProps.DisplayStyle;

				return ToolDisplayStyle.DefaultForToolType;
			}
		}

		/// <summary>
		/// Only whether an image may show; GetImageResolved decides whether there is one.
		/// TextOnlyInMenus shows images everywhere but in menus. Every other style,
		/// DefaultForToolType included, allows an image.
		/// </summary>
		internal virtual bool InstanceDisplaysImage
		{
			get
			{
				switch ( this.DisplayStyleResolved )
				{
					case ToolDisplayStyle.TextOnlyAlways:
						return false;
					case ToolDisplayStyle.TextOnlyInMenus:
						return !this.OwnerIsMenuInternal;
					default:
						return true;
				}
			}
		}

		internal virtual bool InstanceDisplaysText
		{
			get
			{
				// Example: a toolbar button resolving to DefaultForToolType shows no caption when
				// it has an image, and shows its caption when it has none. In menus a caption
				// always shows. && binds tighter than ||, so the two owner cases are separate.
				switch ( this.DisplayStyleResolved )
				{
					case ToolDisplayStyle.ImageAndText:
					case ToolDisplayStyle.TextOnlyAlways:
					case ToolDisplayStyle.TextOnlyInMenus:
						return true;
					default:
						// Tools on toolbars, and ribbon tools shown image only, show their caption only when they have no image.
						if ( this.OwnerIsToolbarInternal && !this.OwnerIsMenuInternal || this.OwnerIsRibbonGroup && this.SizeOnRibbonResolved == RibbonToolSize.ImageOnly )
							return !this.HasImageResolved;
						return true;
				}
			}
		}

		internal bool HasImageResolved
		{
			get { return null != this.GetImageResolved( this.UseLargeImages ); }
		}

		internal bool IsArrangedVertically
		{
			get
			{
				UltraToolbarBase toolbar = this.OwningToolbarInternal;
				return null != toolbar && toolbar.IsVertical;
			}
		}

		internal bool IsVertical
		{
			get { return this.IsArrangedVertically; }
		}

		internal bool IsLargeRibbonTool
		{
			get { return this.OwnerIsRibbonGroup && this.SizeOnRibbonResolved == RibbonToolSize.Large; }
		}

		// The size the group's layout stepped the tool down to, Default while it shows at its preferred size.
		internal RibbonToolSize SizeOnRibbon;

		// The tool's own preferred size, else the size its group prefers for its tools (Normal when neither is set).
		internal RibbonToolSize PreferredSizeOnRibbonResolved
		{
			get
			{
				// Example: with no instance size and a group that prefers Large, the result is
				// Large. With neither set, it is Normal.
				RibbonToolSize size = null != this.instanceProps ? this.instanceProps.PreferredSizeOnRibbon : RibbonToolSize.Default;
				size = size == RibbonToolSize.Default && this.OwnerIsRibbonGroup ? this.OwningRibbonGroup.PreferredToolSize : size;
				return size == RibbonToolSize.Default ? RibbonToolSize.Normal : size;
			}
		}

		// The smallest size the layout may step the tool down to: its minimum (ImageOnly when not set), never above its preferred size.
		internal RibbonToolSize MinimumSizeOnRibbonResolved
		{
			get
			{
				RibbonToolSize size = null != this.instanceProps && this.instanceProps.MinimumSizeOnRibbon != RibbonToolSize.Default ? this.instanceProps.MinimumSizeOnRibbon : RibbonToolSize.ImageOnly;
				// The enum's underlying values are compared, so the result is whichever of the
				// minimum and the preferred size has the lower value.
				return size < this.PreferredSizeOnRibbonResolved ? size : this.PreferredSizeOnRibbonResolved;
			}
		}

		internal RibbonToolSize SizeOnRibbonResolved
		{
			// The layout's stepped-down size while one is set, otherwise the preferred size.
			get { return this.SizeOnRibbon != RibbonToolSize.Default ? this.SizeOnRibbon : this.PreferredSizeOnRibbonResolved; }
		}

		/// <summary>
		/// Large ribbon tools always use large images. Other tools follow the manager's menu or
		/// toolbar setting, by owner. Without a manager, images are small.
		/// </summary>
		internal bool UseLargeImages
		{
			get
			{
				if ( this.IsLargeRibbonTool )
					return true;

				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( null == manager )
					return false;

				return this.OwnerIsMenuInternal ? manager.UseLargeImagesOnMenu : manager.UseLargeImagesOnToolbar;
			}
		}

		internal bool IsVisibleOnToolbars { get { return this.IsVisibleOnToolbarsCore; } }
		internal bool IsVisibleOnVerticalToolbars { get { return this.IsVisibleOnToolbarsCore; } }
		internal virtual bool IsVisibleOnToolbarsCore { get { return true; } }
		internal virtual bool IsVisibleOnMenus { get { return true; } }
		internal virtual bool IsVisibleOnRibbonGroup { get { return true; } }

		/// <summary>
		/// A menu is never listed as an item of itself.
		/// </summary>
		internal bool IsVisibleOnMenu( PopupMenuTool popupMenuTool )
		{
			return this.IsVisibleOnMenus && this != popupMenuTool;
		}

		internal ImageList ImageList
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( null == manager )
					return null;

				return this.UseLargeImages ? manager.ImageListLargeResolved : manager.ImageListSmallResolved;
			}
		}

		internal virtual HAlign DefaultTextHAlign
		{
			get { return HAlign.Center; }
		}

		internal Color DefaultBackColor
		{
			get { return Color.Transparent; }
		}

		internal Color DefaultForeColor
		{
			get { return SystemColors.ControlText; }
		}

		/// <summary>
		/// Standard without a manager or for styles not listed. Office2007 uses the ribbon style
		/// only inside ribbon groups and the Office2003 style elsewhere.
		/// </summary>
		internal AreaStyles ButtonStyle
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				if ( null == manager )
					return AreaStyles.Standard;

				switch ( manager.StyleResolved )
				{
					case ToolbarStyle.Office2000: return AreaStyles.Office2000;
					case ToolbarStyle.OfficeXP: return AreaStyles.OfficeXP;
					case ToolbarStyle.Office2003: return AreaStyles.Office2003;
					case ToolbarStyle.VisualStudio2005: return AreaStyles.VisualStudio2005;
					case ToolbarStyle.WindowsVista: return AreaStyles.VistaStyle;
					case ToolbarStyle.Office2007: return this.OwnerIsRibbonGroup ? AreaStyles.Office2007Ribbon : AreaStyles.Office2003;
					case ToolbarStyle.ScenicRibbon: return AreaStyles.ScenicRibbon;
					case ToolbarStyle.Office2010: return AreaStyles.Office2010;
					case ToolbarStyle.Office2013: return AreaStyles.Office2013;
					default: return AreaStyles.Standard;
				}
			}
		}

		#endregion Resolved settings

		#region Customizations

		internal string CustomizedCaption
		{
			get { return this.customizedCaption; }
			set
			{
				// Each customization setter notifies only when the value changes. The notification
				// uses the customization's own property id, and the recently-used one uses
				// RecentlyUsed.
				if ( ToolBase.SetField( ref this.customizedCaption, value ) )
					this.NotifyPropChange( PropertyIds.CustomizedCaption );
			}
		}

		internal Image CustomizedImage
		{
			get { return this.customizedImage; }
			set
			{
				if ( ToolBase.SetField( ref this.customizedImage, value ) )
					this.NotifyPropChange( PropertyIds.CustomizedImage );
			}
		}

		internal bool ShouldSerializeCustomizedImage( bool checkInstance )
		{
			return null != this.customizedImage;
		}

		internal ToolDisplayStyle CustomizedDisplayStyle
		{
			get { return this.customizedDisplayStyle; }
			set
			{
				if ( ToolBase.SetField( ref this.customizedDisplayStyle, value ) )
					this.NotifyPropChange( PropertyIds.CustomizedDisplayStyle );
			}
		}

		internal DefaultableBoolean CustomizedIsFirstInGroup
		{
			get { return this.customizedIsFirstInGroup; }
			set
			{
				if ( ToolBase.SetField( ref this.customizedIsFirstInGroup, value ) )
					this.NotifyPropChange( PropertyIds.CustomizedIsFirstInGroup );
			}
		}

		internal DefaultableBoolean CustomizedRecentlyUsed
		{
			get { return this.customizedRecentlyUsed; }
			set
			{
				if ( ToolBase.SetField( ref this.customizedRecentlyUsed, value ) )
					this.NotifyPropChange( PropertyIds.RecentlyUsed );
			}
		}

		/// <summary>
		/// These are not copied by InitializeFrom or written by GetObjectData; ResetCustomizations
		/// clears them.
		/// </summary>
		internal Image RibbonCustomizedLargeImage { get { return this.ribbonCustomizedLargeImage; } set { this.ribbonCustomizedLargeImage = value; } }
		internal Image RibbonCustomizedSmallImage { get { return this.ribbonCustomizedSmallImage; } set { this.ribbonCustomizedSmallImage = value; } }
		internal Image RibbonCustomizedStockLargeImage { get { return this.ribbonCustomizedStockLargeImage; } set { this.ribbonCustomizedStockLargeImage = value; } }
		internal Image RibbonCustomizedStockSmallImage { get { return this.ribbonCustomizedStockSmallImage; } set { this.ribbonCustomizedStockSmallImage = value; } }

		internal bool ShouldSerializeRibbonCustomizedLargeImage() { return null != this.ribbonCustomizedLargeImage; }
		internal bool ShouldSerializeRibbonCustomizedSmallImage() { return null != this.ribbonCustomizedSmallImage; }
		internal bool ShouldSerializeRibbonCustomizedStockLargeImage() { return null != this.ribbonCustomizedStockLargeImage; }
		internal bool ShouldSerializeRibbonCustomizedStockSmallImage() { return null != this.ribbonCustomizedStockSmallImage; }

		/// <summary>
		/// The fields are cleared directly, so no per-property notification fires; one Tools
		/// notification follows. The click count is left alone, unlike ResetState.
		/// </summary>
		internal virtual void ResetCustomizations()
		{
			this.customizedCaption = null;
			this.customizedImage = null;
			this.customizedDisplayStyle = ToolDisplayStyle.Default;
			this.customizedIsFirstInGroup = DefaultableBoolean.Default;
			this.customizedRecentlyUsed = DefaultableBoolean.Default;
			this.customizedVisible = DefaultableBoolean.Default;
			this.ribbonCustomizedLargeImage = null;
			this.ribbonCustomizedSmallImage = null;
			this.ribbonCustomizedStockLargeImage = null;
			this.ribbonCustomizedStockSmallImage = null;
			this.NotifyPropChange( PropertyIds.Tools );
		}

		internal void ResetClickCount()
		{
			this.clickCount = 0;
		}

		internal int ClickCount
		{
			get { return this.clickCount; }
		}

		internal virtual void ResetState()
		{
			this.ResetClickCount();
			this.ResetCustomizations();
		}

		/// <summary>
		/// A free tool is left as it is; otherwise the collection removes it.
		/// </summary>
		internal void Delete()
		{
			if ( null == this.parentCollection )
				return;

			this.parentCollection.Remove( this );
		}

		#endregion Customizations

		#region Appearance

		/// <summary>
		/// Treats the tool as on a toolbar only when not drawing for a menu and not in a ribbon
		/// group. There is no hot tracking, and the image size comes from UseLargeImages.
		/// </summary>
		internal void ResolveAppearance( bool forMenu, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool drawAsActive, bool drawAsPressed )
		{
			this.ResolveAppearanceHelper( forMenu, !forMenu && !this.OwnerIsRibbonGroup, false, ref appearance, ref requestedProps, drawAsActive, drawAsPressed, false, this.UseLargeImages );
		}

		internal void ResolveAppearanceHelper( bool forMenu, bool onToolbar, bool editArea, ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool drawAsActive, bool drawAsPressed, bool hotTracked, bool useLargeImages )
		{
			this.ResolveAppearanceCore( forMenu, onToolbar, editArea, ref appearance, ref requestedProps, drawAsActive, drawAsPressed, hotTracked, useLargeImages, null, null );
		}

		// Form used by menu items: the item's role replaces the tool's.
		internal void ResolveAppearanceHelper( bool forMenu, bool onToolbar, bool editArea, ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool drawAsActive, bool drawAsPressed, bool hotTracked, object context, UIRole role, MenuItemBase menuItem )
		{
			this.ResolveAppearanceCore( forMenu, onToolbar, editArea, ref appearance, ref requestedProps, drawAsActive, drawAsPressed, hotTracked, this.UseLargeImages, context, role );
		}

		/// <summary>
		/// Without a manager only the tool's own appearances are merged, in the Tool phase. With
		/// one, the phases run in a fixed order: Initial, HotTrack (active or hot-tracked only),
		/// Pressed (pressed only), Tool, ToolOwner, Final. All of them merge into the same
		/// appearance and flags. The helpers here clear a property's flag once they set it, so a
		/// value set in an earlier phase is not overwritten later.
		/// </summary>
		private void ResolveAppearanceCore( bool forMenu, bool onToolbar, bool editArea, ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool drawAsActive, bool drawAsPressed, bool hotTracked, bool useLargeImages, object context, UIRole role )
		{
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null == manager )
			{
				this.ResolveToolLevelAppearanceHelper( AppearanceResolutionPhase.Tool, ref appearance, ref requestedProps, useLargeImages, forMenu, false, false );
				return;
			}

			ResolveAppearancePhaseInfo info = new ResolveAppearancePhaseInfo();
			info.Manager = manager;
			info.ResolutionOrder = StyleUtils.GetResolutionOrder( manager );
			// An explicit role (menu items pass one) wins, then the edit-area role, then the role
			// for the current owner.
			info.UIRole = null != role ? role : ( editArea ? this.UIRoleForEditArea : this.CurrentUIRole );
			info.UseLargeImages = useLargeImages;
			info.EditArea = editArea;
			info.DrawAsActive = drawAsActive;
			info.DrawAsPressed = drawAsPressed;
			info.Context = context;

			object owner = this.OwnerInternal;

			// Drawing for a menu takes this branch even when the owner is not a menu. With no
			// owning menu, both menu and owner settings are the manager's MenuSettings and there
			// is no owner role.
			if ( forMenu || owner is PopupMenuTool )
			{
				PopupMenuTool menu = owner as PopupMenuTool;
				info.MenuSettings = null != menu ? (SettingsBase)menu.Settings : manager.MenuSettings;
				info.OwnerSettings = info.MenuSettings;
				info.ManagerSettings = manager.MenuSettings;
				info.OwnerUIRole = null != menu ? menu.UIRoleOnMenus : null;
			}
			else if ( owner is UltraToolbarBase )
			{
				UltraToolbarBase toolbar = (UltraToolbarBase)owner;
				info.OwnerSettings = toolbar.Settings;
				info.ToolbarSettingsBase = toolbar.Settings;
				info.ManagerSettings = manager.ToolbarSettings;
			}
			else if ( owner is RibbonGroup )
			{
				// For ribbon groups ManagerSettings stays null; the ribbon's group settings stand
				// in as the owner's parent.
				RibbonGroup group = (RibbonGroup)owner;
				info.OwnerSettings = group.Settings;
				// Then the settings every group of the ribbon shares.
				info.OwnerParentSettings = null != group.Ribbon ? group.Ribbon.GroupSettings : null;
			}
			else
			{
				// A tool with no owner, or an owner of another type, resolves against the
				// manager's toolbar settings only.
				info.ToolbarSettingsBase = manager.ToolbarSettings;
				info.ManagerSettings = manager.ToolbarSettings;
			}

			info.Phase = AppearanceResolutionPhase.Initial;
			this.ResolveAppearancePhase( ref info, ref appearance, ref requestedProps );

			if ( drawAsActive || hotTracked )
			{
				info.Phase = AppearanceResolutionPhase.HotTrack;
				this.ResolveAppearancePhase( ref info, ref appearance, ref requestedProps );
			}

			if ( drawAsPressed )
			{
				info.Phase = AppearanceResolutionPhase.Pressed;
				this.ResolveAppearancePhase( ref info, ref appearance, ref requestedProps );
			}

			info.Phase = AppearanceResolutionPhase.Tool;
			this.ResolveAppearancePhase( ref info, ref appearance, ref requestedProps );

			info.Phase = AppearanceResolutionPhase.ToolOwner;
			this.ResolveAppearancePhase( ref info, ref appearance, ref requestedProps );

			info.Phase = AppearanceResolutionPhase.Final;
			this.ResolveAppearancePhase( ref info, ref appearance, ref requestedProps );
		}

		/// <summary>
		/// Instance appearance is merged before shared appearance, so an instance value takes
		/// precedence for the same property.
		/// </summary>
		internal void ResolveToolLevelAppearanceHelper( AppearanceResolutionPhase phase, ref AppearanceData appearance, ref AppearancePropFlags requestedProps,
			bool useLargeImages, bool isMenuTool, bool isRibbonGroupDropDown, bool accentuation )
		{
			if ( null != this.instanceProps )
				this.instanceProps.MergeAppearance( phase, ref appearance, ref requestedProps, useLargeImages );

			this.SharedProps.MergeAppearance( phase, ref appearance, ref requestedProps, useLargeImages );
		}

		/// <summary>
		/// A disabled item that is asked for a fore color and has none set gets GrayText, and the
		/// flag is cleared.
		/// </summary>
		internal void ResolveBackStageItemsAppearance( AppearanceResolutionPhase phase, ref AppearanceData appearance, ref AppearancePropFlags requestedProps, bool enabled )
		{
			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) && !enabled )
			{
				appearance.ForeColor = SystemColors.GrayText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
		}

		/// <summary>
		/// Only in the HotTrack phase, and only when no back color is set yet, the item gets the
		/// system highlight color.
		/// </summary>
		internal void ResolveBackStageNavigationMenuItemsAppearance( ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( phaseInfo.Phase == AppearanceResolutionPhase.HotTrack
				&& 0 != ( requestedProps & AppearancePropFlags.BackColor ) && !appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
			{
				appearance.BackColor = SystemColors.Highlight;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		/// <summary>
		/// Only the Image property is resolved, in the Tool phase. A customized image wins over it.
		/// An appearance image is turned into an Image through appearance.GetImage, using the
		/// manager's image list for the size asked, or no list without a manager.
		/// </summary>
		internal Image GetImageResolved( bool large )
		{
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Image;
			this.ResolveToolLevelAppearanceHelper( AppearanceResolutionPhase.Tool, ref appearance, ref flags, large, false, false, false );

			if ( null != this.customizedImage )
				return this.customizedImage;

			if ( null == appearance.Image )
				return null;

			UltraToolbarsManager manager = this.ToolbarsManager;
			ImageList list = null == manager ? null : ( large ? manager.ImageListLargeResolved : manager.ImageListSmallResolved );
			return appearance.GetImage( list );
		}

		internal System.Drawing.Imaging.ColorMap[] GetColorRemapTable( object image, bool onToolbar, bool forMenu )
		{
			return null;
		}

		/// <summary>
		/// Menus and the application menu area use the menu-item role, ribbon groups the
		/// ribbon-group-item role, and every other owner the toolbar-item role. Each is null
		/// without a manager's component role (StyleUtils.GetRole).
		/// </summary>
		internal virtual UIRole CurrentUIRole
		{
			get
			{
				if ( this.OwnerIsMenuInternal || this.OwnerIsApplicationMenuArea )
					return this.UIRoleOnMenus;

				if ( this.OwnerIsRibbonGroup )
					return this.UIRoleOnRibbonGroups;

				return this.UIRoleOnToolbars;
			}
		}

		[Browsable( false )]
		public virtual UIRole UIRoleOnToolbars
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.ToolbarItem ); }
		}

		[Browsable( false )]
		public virtual UIRole UIRoleOnMenus
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.MenuItem ); }
		}

		[Browsable( false )]
		public virtual UIRole UIRoleOnRibbonGroups
		{
			get { return StyleUtils.GetRole( this.ToolbarsManagerInControl, StyleUtils.Role.RibbonGroupItem ); }
		}

		[Browsable( false )]
		public virtual UIRole UIRoleForEditArea
		{
			get { return this.CurrentUIRole; }
		}

		#endregion Appearance

		#region State for drawing

		/// <summary>
		/// The tool is active when the manager's ActiveTool is this very instance, not another
		/// instance of the same tool.
		/// </summary>
		internal bool IsActiveTool
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManagerInControl;
				return null != manager && manager.ActiveTool == this;
			}
			set
			{
				UltraToolbarsManager manager = this.ToolbarsManagerInControl;

				if ( null == manager )
					return;

				// Clearing acts only when this tool is active, so setting false never deactivates
				// another tool.
				if ( value )
					manager.InternalSetActiveTool( this, false, true );
				else if ( manager.ActiveTool == this )
					manager.InternalSetActiveTool( null, false, true );
			}
		}

		internal virtual bool DrawAsActive
		{
			get { return this.IsActiveTool; }
		}

		/// <summary>
		/// A disposed element reads as null, and the field is cleared then.
		/// </summary>
		internal UIElement UIElement
		{
			get
			{
				if ( null != this.uiElement && this.uiElement.Disposed )
					this.uiElement = null;

				return this.uiElement;
			}
			set { this.uiElement = value; }
		}

		// The item that shows the tool in an open menu: of its owner (or an instance of it), of its application menu area or footer.
		internal MenuItemBase OpenMenuItem
		{
			get
			{
				// The search covers the owning menu and its instances, then an open application
				// menu area, then an open footer. A later match replaces an earlier one, so the
				// last match found is returned. Only open menus are asked.
				MenuItemBase found = null;
				PopupMenuTool owner = this.OwningMenuInternal ?? ( this.OwnerIsApplicationMenu2010NavigationMenu ? this.OwningApplicationMenu2010NavigationMenu.ApplicationMenu2010 : null );

				if ( null != owner )
				{
					List<ToolBase> menus = new List<ToolBase>( owner.SharedProps.ToolInstancesInternal );
					menus.Add( owner );

					foreach ( PopupMenuTool menu in menus )
					{
						MenuItemBase item = menu.IsOpen ? menu.MenuAgent.GetMenuItemFromTool( this ) : null;
						found = item ?? found;
					}
				}

				ApplicationMenuArea area = this.OwningApplicationMenuArea;
				if ( null != area && area.FileMenu.IsOpen )
				{
					foreach ( MenuItemBase item in area.MenuItems )
						found = this.Equals( item.Tool ) ? item : found;
				}

				ApplicationMenuFooterToolbar footer = this.OwnerInternal as ApplicationMenuFooterToolbar;
				if ( null != footer && footer.ApplicationMenu.IsOpen )
				{
					foreach ( MenuItemBase item in footer.ApplicationMenu.MenuAgent.GetMenuItems( footer ) )
						found = this.Equals( item.Tool ) ? item : found;
				}

				return found;
			}
		}

		internal Rectangle Bounds
		{
			get
			{
				UIElement element = this.UIElement;

				// a tool shown in an open menu is drawn by its menu item
				if ( null == element && null != this.OpenMenuItem )
					element = this.OpenMenuItem.UIElement;

				// the application menu is drawn by the ribbon's application menu button
				ApplicationMenuBase applicationMenu = this as ApplicationMenuBase;
				if ( null == element && null != applicationMenu && null != applicationMenu.Ribbon )
					element = applicationMenu.Ribbon.GetRibbonElement( typeof( ApplicationMenuButtonUIElement ) );

				// Empty when the tool has no element on a control. The key tip code treats an
				// empty rectangle as not visible.
				if ( null == element || null == element.Control )
					return Rectangle.Empty;

				return element.Control.RectangleToScreen( element.Rect );
			}
		}

		/// <summary>
		/// Covers each tool listed as an instance in the shared settings. Instances without an
		/// element are skipped.
		/// </summary>
		internal void InvalidateToolInstances()
		{
			foreach ( ToolBase tool in this.SharedProps.ToolInstancesInternal )
			{
				UIElement element = tool.UIElement;

				if ( null != element )
					element.Invalidate();
			}
		}

		/// <summary>
		/// Makes the parent element of each instance's element rebuild its children, so a changed
		/// size or layout takes effect.
		/// </summary>
		internal void DirtyOwnerElements()
		{
			foreach ( ToolBase tool in this.SharedProps.ToolInstancesInternal )
			{
				UIElement element = tool.UIElement;

				if ( null != element && null != element.Parent )
					element.Parent.DirtyChildElements( true );
			}
		}

		#endregion State for drawing

		#region Size and elements

		/// <summary>
		/// Always measures again and stores the result for CachedSize.
		/// </summary>
		internal Size CalculateLogicalSizeOfToolInstance()
		{
			Size size = this.CalculateLogicalSizeOfToolInstanceCore();
			this.cachedSize = size;
			return size;
		}

		internal Size CachedSize
		{
			get
			{
				if ( this.cachedSize.IsEmpty )
					return this.CalculateLogicalSizeOfToolInstance();

				return this.cachedSize;
			}
		}

		/// <summary>
		/// The image counts with the manager's image size (ImageSize), not the image's own size.
		/// Text is measured only when InstanceDisplaysText and an image only when
		/// InstanceDisplaysImage finds one.
		/// </summary>
		protected virtual Size CalculateLogicalSizeOfToolInstanceCore()
		{
			Font font = this.FontResolved;
			bool showImage = this.InstanceDisplaysImage;
			bool showText = this.InstanceDisplaysText;
			Image image = showImage ? this.GetImageResolved( this.UseLargeImages ) : null;
			Size imageSize = null != image ? this.ImageSize : Size.Empty;
			string text = showText ? this.CaptionResolved : null;

			if ( this.IsLargeRibbonTool )
			{
				// Large ribbon tools put the caption below the image.
				Size textSize = string.IsNullOrEmpty( text ) ? Size.Empty : TextRenderer.MeasureText( text, font );
				return ButtonTool.CalculateLogicalSizeOfToolInstanceHelper( imageSize, textSize, TextPlacement.BelowImage,
					Size.Empty, UIElementButtonStyle.Default, false );
			}

			return ButtonTool.CalculateLogicalSizeOfToolInstanceHelper( font, text, imageSize, this.IsArrangedVertically );
		}

		internal Size ImageSize
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;

				// Without a manager the image size is 32×32 for large images and 16×16 for small
				// ones.
				if ( null == manager )
					return this.UseLargeImages ? new Size( 32, 32 ) : new Size( 16, 16 );

				return this.UseLargeImages ? manager.ImageSizeLarge : manager.ImageSizeSmall;
			}
		}

		// The control the manager's toolbars are docked within, or null without a manager.
		internal Control DockWithinContainerResolved
		{
			get
			{
				UltraToolbarsManager manager = this.ToolbarsManager;
				return null != manager ? manager.DockWithinContainer : null;
			}
		}

		internal Font FontResolved
		{
			get
			{
				Control control = this.DockWithinContainerResolved;
				return null != control ? control.Font : Control.DefaultFont;
			}
		}

		internal UIElement GetToolbarUIElement( UIElement parent, UIElement existingElement, bool drawAsActive, bool drawAsPressed )
		{
			UIElement element = this.CreateToolbarUIElement( parent, existingElement );
			this.uiElement = element;
			return element;
		}

		/// <summary>
		/// An existing element is reused only when it is exactly a ToolUIElement for this tool. The
		/// exact type check keeps an element of a derived type from being reused; subclasses that
		/// override this build their own elements.
		/// </summary>
		protected virtual UIElement CreateToolbarUIElement( UIElement parent, UIElement existingElement )
		{
			ToolUIElement element = existingElement as ToolUIElement;

			if ( null != element && element.Tool == this && element.GetType() == typeof( ToolUIElement ) )
				return element;

			return new ToolUIElement( parent, this );
		}

		#endregion Size and elements

		#region Click

		/// <summary>
		/// A disabled tool ignores the click and its count stays as it is.
		/// </summary>
		internal void OnClick()
		{
			if ( !this.EnabledResolved )
				return;

			// a click in a collapsed ribbon group's drop-down (or a minimized ribbon's dropped tab page) closes it, as a click on a menu item closes its menu
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null != manager && manager.PopupManager.CurrentMenuAgent is RibbonMenuAgentBase )
				manager.PopupManager.CloseAllPopups();

			// The count rises before the click event, so handlers already see the new ClickCount
			// and RecentlyUsedResolved.
			this.IncrementClickCount();
			this.OnToolClick( null );
		}

		internal int IncrementClickCount()
		{
			return ++this.clickCount;
		}

		internal void OnToolClick()
		{
			this.OnToolClick( null );
		}

		internal virtual void OnToolClick( ListToolItem listToolItem )
		{
			this.RaiseToolClick( listToolItem );
		}

		/// <summary>
		/// Enabled is checked again because OnToolClick can be reached without OnClick.
		/// </summary>
		internal void RaiseToolClick( ListToolItem listToolItem )
		{
			if ( !this.EnabledResolved )
				return;

			// a merged tool clicks in the MDI child's manager
			UltraToolbarsManager manager = this.UnderlyingTool.ToolbarsManager;
			ToolClickEventArgs args = new ToolClickEventArgs( this, listToolItem );

			// The tool's own handlers run first; then the manager's ToolClick gets the same args
			// object.
			this.RaiseToolEvent( TOOLEVENT_TOOLCLICK, args );

			if ( null != manager )
				manager.FireEvent( ToolbarEventIds.ToolClick, args );
		}

		/// <summary>
		/// Handlers are stored in SharedProps.Events, so every instance of a logical tool shares
		/// them, and the sender is the instance raising the event. DynamicInvoke wraps a handler's
		/// exception in a TargetInvocationException.
		/// </summary>
		internal void RaiseToolEvent( object eventKey, EventArgs args )
		{
			if ( null == this.SharedProps || !this.SharedProps.HasEvents )
				return;

			Delegate handler = this.SharedProps.Events[ eventKey ];

			if ( null != handler )
				handler.DynamicInvoke( this, args );
		}

		/// <summary>
		/// Raises the tool's own handlers and then the manager's ToolDoubleClick, with the same
		/// args.
		/// </summary>
		internal void OnToolDoubleClick()
		{
			this.RaiseToolEventAndFire( TOOLEVENT_TOOLDOUBLECLICK, ToolbarEventIds.ToolDoubleClick, new ToolEventArgs( this ) );
		}

		internal void RaiseToolEventAndFire( object eventKey, ToolbarEventIds id, EventArgs args )
		{
			this.RaiseToolEvent( eventKey, args );

			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null != manager )
				manager.FireEvent( id, args );
		}

		internal void OnToolValueChanged()
		{
			ToolEventArgs args = new ToolEventArgs( this );
			this.RaiseToolEvent( TOOLEVENT_TOOLVALUECHANGED, args );

			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null != manager )
				manager.FireEvent( ToolbarEventIds.ToolValueChanged, args );
		}

		/// <summary>
		/// False tells the caller the mnemonic was not taken: the tool is disabled or hidden.
		/// Otherwise the manager's capture is cleared and the tool is clicked.
		/// </summary>
		internal virtual bool OnMnemonicPressed()
		{
			if ( !this.EnabledResolved || !this.VisibleResolved )
				return false;

			// a keyboard click ends as a mouse click does: keyboard mode off, capture released, no tool left active
			UltraToolbarsManager manager = this.ToolbarsManager;

			if ( null != manager )
				manager.ClearCapture();

			this.OnClick();
			return true;
		}

		/// <summary>
		/// Only Enabled is checked here, unlike OnMnemonicPressed, which also needs the tool
		/// visible.
		/// </summary>
		internal virtual bool OnKeyTipActivate()
		{
			if ( !this.EnabledResolved )
				return false;

			this.OnClick();
			return true;
		}

		internal virtual bool PreProcessNavigationKey( Keys keyCode )
		{
			return false;
		}

		internal virtual void PostProcessNavigationKey( Keys keyCode )
		{
		}

		#endregion Click

		#region Accessibility

		/// <summary>
		/// Created once on first read by CreateAccessibilityInstance, which subclasses override,
		/// and then kept.
		/// </summary>
		[Browsable( false )]
		public AccessibleObject AccessibilityObject
		{
			get
			{
				if ( null == this.accessibilityObject )
					this.accessibilityObject = this.CreateAccessibilityInstance();

				return this.accessibilityObject;
			}
		}

		protected virtual AccessibleObject CreateAccessibilityInstance()
		{
			return new ToolAccessibleObject( this );
		}

		/// <summary>
		/// A role set in the shared settings wins. Otherwise tools in menus are menu items and all
		/// others push buttons.
		/// </summary>
		internal virtual AccessibleRole AccessibleRoleResolved
		{
			get
			{
				AccessibleRole role = this.SharedProps.AccessibleRole;

				if ( role != AccessibleRole.Default )
					return role;

				return this.OwnerIsMenuInternal ? AccessibleRole.MenuItem : AccessibleRole.PushButton;
			}
		}

		internal Image GetResolvedImage( bool small )
		{
			return ( (IToolBaseDesignerInfo)this ).GetResolvedImage( small );
		}

		internal virtual string DefaultActionInternal
		{
			get { return SR.GetString( "DefaultAction_Item_On_Menu" ); }
		}

		// Does what a click does: a tool shown in an open menu is clicked through its item (the menu closes).
		internal virtual void DoDefaultActionInternal()
		{
			if ( null != this.OpenMenuItem )
				this.OpenMenuItem.PerformClick();
			else
				this.OnClick();
		}

		internal virtual int AccessibleChildCount
		{
			get { return 0; }
		}

		internal virtual AccessibleObject GetAccessibleChild( int index )
		{
			return null;
		}

		/// <summary>
		/// FirstChild and LastChild ask for child 0 and child AccessibleChildCount - 1; with no
		/// children the base returns null. Sibling moves walk the parent collection and skip hidden
		/// tools.
		/// </summary>
		internal AccessibleObject Navigate( AccessibleNavigation navdir )
		{
			if ( navdir == AccessibleNavigation.FirstChild || navdir == AccessibleNavigation.LastChild )
				return this.GetAccessibleChild( navdir == AccessibleNavigation.FirstChild ? 0 : this.AccessibleChildCount - 1 );

			if ( null == this.parentCollection )
				return null;

			int index = this.parentCollection.IndexOf( this );
			// Next, Down and Right step forward; Previous, Up and Left step back; any other
			// direction gives null.
			int step = navdir == AccessibleNavigation.Next || navdir == AccessibleNavigation.Down || navdir == AccessibleNavigation.Right ? 1
				: navdir == AccessibleNavigation.Previous || navdir == AccessibleNavigation.Up || navdir == AccessibleNavigation.Left ? -1 : 0;

			if ( step == 0 )
				return null;

			// Example: at index 2 moving Next, with tool 3 hidden and tool 4 visible, tool 4's
			// object is returned. Reaching either end returns null.
			for ( int i = index + step; i >= 0 && i < this.parentCollection.Count; i += step )
			{
				ToolBase tool = this.parentCollection[ i ];

				if ( tool.VisibleResolved )
					return tool.AccessibilityObject;
			}

			return null;
		}

		#endregion Accessibility

		#region IComparable

		/// <summary>
		/// Sorts by customizer caption in the current culture, the order the customizer lists tools
		/// in.
		/// </summary>
		int IComparable.CompareTo( object obj )
		{
			ToolBase tool = obj as ToolBase;

			// A value that is not a tool sorts before every tool.
			if ( null == tool )
				return 1;

			return string.Compare( this.CustomizerCaptionResolved, tool.CustomizerCaptionResolved, StringComparison.CurrentCulture );
		}

		#endregion IComparable

		#region IKeyTipProvider

		bool IKeyTipProvider.Activate()
		{
			// a tool shown in an open menu does what a click on its item does
			MenuItemBase item = this.OpenMenuItem;

			// A tool not in an open menu activates through OnKeyTipActivate. A tool in one clicks
			// its item and always reports success.
			if ( null == item )
				return this.OnKeyTipActivate();

			item.PerformClick();
			return true;
		}

		/// <summary>
		/// Two instances of one tool count as the same provider only under the same owner, so
		/// copies on different toolbars keep separate key tips.
		/// </summary>
		bool IKeyTipProvider.Equals( IKeyTipProvider provider )
		{
			ToolBase tool = provider as ToolBase;
			return null != tool && this.IsSameLogicalTool( tool ) && tool.OwnerInternal == this.OwnerInternal;
		}

		// The key tips shown next: those of the menu the tool opened, or of the open menu its click left open.
		IKeyTipContainer IKeyTipProvider.GetContainer()
		{
			PopupMenuTool menu = this as PopupMenuTool;
			MenuItemBase item = this.OpenMenuItem;

			if ( null != menu && menu.IsOpen )
				return menu;

			return null != item ? item.MenuAgent.PopupTool as IKeyTipContainer : null;
		}

		/// <summary>
		/// Matches Location: a tool without its own element, drawn by a menu item, is tipped at the
		/// middle of its left edge; a tool with one is tipped below its centre.
		/// </summary>
		ContentAlignment IKeyTipProvider.Alignment
		{
			get { return null == this.UIElement ? ContentAlignment.MiddleLeft : ContentAlignment.BottomCenter; }
		}

		/// <summary>
		/// The first letter of the caption without mnemonics, upper-cased. Example: "&amp;Open"
		/// gives "O", and no caption gives an empty prefix.
		/// </summary>
		string IKeyTipProvider.AutoGeneratePrefix
		{
			get
			{
				string caption = this.CaptionAsToolTip;
				return string.IsNullOrEmpty( caption ) ? string.Empty : caption.Substring( 0, 1 ).ToUpper();
			}
		}

		string IKeyTipProvider.Caption
		{
			get { return this.CaptionResolved; }
		}

		bool IKeyTipProvider.DeactivateParentContainersOnActivate
		{
			get { return !( this is PopupToolBase ); }
		}

		bool IKeyTipProvider.IsEnabled
		{
			get { return this.EnabledResolved; }
		}

		/// <summary>
		/// A key tip shows only for a visible tool whose bounds can be found on screen.
		/// </summary>
		bool IKeyTipProvider.IsVisible
		{
			get { return this.VisibleResolved && !this.Bounds.IsEmpty; }
		}

		string IKeyTipProvider.KeyTipValue
		{
			get { return this.KeyTipResolvedInternal; }
		}

		internal string KeyTipResolvedInternal
		{
			get { return this.SharedProps.KeyTip; }
		}

		Point IKeyTipProvider.Location
		{
			get
			{
				// The key tip window is placed in screen coordinates: by the tool, or by its item in an open menu.
				Rectangle r = this.Bounds;

				if ( r.IsEmpty )
					return Point.Empty;

				// Example: bounds (100, 50, 40, 20) give (120, 70) when the tool has its own
				// element, and (108, 60) when it is drawn by a menu item.
				return null == this.UIElement ? new Point( r.Left + 8, r.Top + r.Height / 2 ) : new Point( r.Left + r.Width / 2, r.Bottom );
			}
		}

		char IKeyTipProvider.Mnemonic
		{
			get { return this.MnemonicChar; }
		}

		/// <summary>
		/// Null when the tool is drawn only by a menu item and has no element of its own.
		/// </summary>
		Control IKeyTipProvider.OwningControl
		{
			get
			{
				UIElement element = this.UIElement;
				return null != element ? element.Control : null;
			}
		}

		#endregion IKeyTipProvider

		#region IToolBaseDesignerInfo (rest)

		/// <summary>
		/// Forwards these to the owner checks above for the design-time interface.
		/// </summary>
		bool IToolBaseDesignerInfo.OwnerIsApplicationMenu2010NavigationMenu { get { return this.OwnerIsApplicationMenu2010NavigationMenu; } }
		bool IToolBaseDesignerInfo.OwnerIsApplicationMenuArea { get { return this.OwnerIsApplicationMenuArea; } }
		bool IToolBaseDesignerInfo.OwnerIsMenu { get { return this.OwnerIsMenu; } }
		bool IToolBaseDesignerInfo.OwnerIsNull { get { return this.OwnerIsNull; } }
		bool IToolBaseDesignerInfo.OwnerIsToolbarsManager { get { return this.OwnerIsToolbarsManager; } }
		Shortcut IToolBaseDesignerInfo.ShortcutResolved { get { return this.ShortcutResolved; } }

		#endregion IToolBaseDesignerInfo (rest)

		#region Overrides

		internal void NotifyPropChangeInternal( PropertyIds propId )
		{
			this.NotifyPropChange( propId );
		}

		/// <summary>
		/// Notifies, then makes every instance's parent element rebuild so the change is drawn.
		/// </summary>
		internal virtual void OnPropsChanged( PropertyIds propId )
		{
			this.NotifyPropChange( propId );
			this.DirtyOwnerElements();
		}

		// Reads one optional entry of serialized data into the field, which keeps its value without it.
		internal static void ReadSerializedEntry<T>( SerializationInfo info, string name, ref T field )
		{
			// Every entry is compared, so if a name appears more than once the last entry wins.
			foreach ( SerializationEntry entry in info )
			{
				if ( entry.Name == name )
					field = RibbonUtils.Read( entry, field );
			}
		}

		// Stores a property's new value; true when it differed from the old one.
		internal static bool SetField<T>( ref T field, T value )
		{
			// EqualityComparer<T>.Default uses the type's Equals, so setting a string equal by
			// value to the current one changes nothing and returns false.
			if ( EqualityComparer<T>.Default.Equals( field, value ) )
				return false;

			field = value;
			return true;
		}

		public override string ToString()
		{
			return this.Key;
		}

		#endregion Overrides
	}
}
