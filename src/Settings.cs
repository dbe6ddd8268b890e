/*
 * Keeps sparse, change-notifying property stores for the toolbars manager's settings objects.
 * SettingsBase holds plain values in one dictionary keyed by PropertyIds and appearances in a
 * second dictionary of AppearanceHolder objects. The derived classes only map each public property
 * onto GetValue/SetValue or the appearance helpers, passing its PropertyIds value and default. A
 * value equal to its default is removed rather than stored, so the dictionaries hold only what was
 * set, and ShouldSerialize, Reset and GetObjectData walk them directly. Deserialization rebuilds
 * both dictionaries from entry names, and InitializeFrom then copies a loaded object's entries
 * into a live one, linking its holders to the owner's manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	#region SettingsBase

	/// <summary>
	/// Base of the settings objects of the manager, its toolbars, menus and ribbon groups. Values
	/// left at their default are not stored, so ShouldSerialize is true exactly when something was
	/// set; every change raises a notification with the property's PropertyIds value.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract partial class SettingsBase : SubObjectBase, ISerializable
	{
		#region Private Members

		/// <summary>
		/// Object these settings belong to. ToolbarsManager tests it against the known owner types
		/// to reach the manager; it is null for settings built without an owner and after
		/// deserialization until Owner is assigned.
		/// </summary>
		private object owner;
		private bool forceSerialization;
		/// <summary>
		/// Holds only non-default values, so a missing key means the property is at its default.
		/// This is why IsValueSet is just a key check and why ShouldSerialize is true for any
		/// entry.
		/// </summary>
		private Dictionary<PropertyIds, object> values = new Dictionary<PropertyIds, object>();
		/// <summary>
		/// One holder per appearance property, created lazily by GetAppearanceHolder. Reset leaves
		/// holders in place, so code tests holder.HasAppearance rather than whether the key exists.
		/// </summary>
		private Dictionary<PropertyIds, AppearanceHolder> appearanceHolders = new Dictionary<PropertyIds, AppearanceHolder>();

		#endregion // Private Members

		#region Constructors

		/// <summary>
		/// owner may be null, as ToolNotificationBadgeSettings passes. ToolbarsManager then returns
		/// null and appearance holders get no collection link.
		/// </summary>
		protected SettingsBase( object owner )
		{
			this.owner = owner;
		}

		/// <summary>
		/// Restores both dictionaries from entries named after PropertyIds members. owner is not
		/// set here, so ToolbarsManager stays null until Owner is assigned or the entries are
		/// copied into a live object.
		/// </summary>
		protected SettingsBase( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				PropertyIds id;
				// An entry whose name parses to no PropertyIds member is skipped rather than
				// throwing.
				if ( !Enum.TryParse( entry.Name, out id ) )
					continue;

				// Appearances come back as their holders; the object that takes these settings
				// over (InitializeFrom) hooks their notifications.
				if ( entry.Value is AppearanceHolder )
					this.appearanceHolders[ id ] = (AppearanceHolder)entry.Value;
				else
					this.values[ id ] = entry.Value;
			}
		}

		#endregion // Constructors

		#region Owner / ToolbarsManager

		internal object Owner
		{
			get { return this.owner; }
			set { this.owner = value; }
		}

		/// <summary>
		/// Walks from the owner to its manager by the owner's type. A ribbon group without a
		/// ribbon, an owner of any other type, or a null owner yields null, and callers then skip
		/// the manager-related steps.
		/// </summary>
		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				if ( this.owner is UltraToolbarsManager manager )
					return manager;
				if ( this.owner is UltraToolbarBase toolbar )
					return toolbar.ToolbarsManager;
				if ( this.owner is ToolBase tool )
					return tool.ToolbarsManager;
				if ( this.owner is Ribbon ribbon )
					return ribbon.ToolbarsManager;
				if ( this.owner is RibbonGroup group )
					return null != group.Ribbon ? group.Ribbon.ToolbarsManager : null;
				if ( this.owner is ApplicationMenuAreaBase area )
					return area.ToolbarsManager;
				return null;
			}
		}

		internal bool ForceSerialization
		{
			get { return this.forceSerialization; }
			set { this.forceSerialization = value; }
		}

		#endregion // Owner / ToolbarsManager

		#region Value helpers

		/// <summary>
		/// Returns defaultValue when the key is absent; otherwise the stored value cast to T. A
		/// stored string is converted with T's TypeConverter in the invariant culture, so with T =
		/// int a stored "3" gives 3. When T is string, the text is returned unchanged.
		/// </summary>
		protected T GetValue<T>( PropertyIds id, T defaultValue )
		{
			object value;
			if ( !this.values.TryGetValue( id, out value ) )
				return defaultValue;

			// a value read from an XML layout comes back as its text
			return value is string && typeof( T ) != typeof( string ) ? (T)TypeDescriptor.GetConverter( typeof( T ) ).ConvertFromInvariantString( (string)value ) : (T)value;
		}

		/// <summary>
		/// Compares against the current effective value first, so setting an unchanged value raises
		/// no notification. A value equal to defaultValue removes the key instead of storing it.
		/// For example, setting AllowFloating to Default after True removes the entry and notifies
		/// once. Any other value is stored and NotifyPropChange fires with the id.
		/// </summary>
		protected void SetValue<T>( PropertyIds id, T value, T defaultValue )
		{
			// GetValue converts stored layout text first, so the comparison is made on the
			// converted value.
			if ( EqualityComparer<T>.Default.Equals( this.GetValue( id, defaultValue ), value ) )
				return;

			if ( EqualityComparer<T>.Default.Equals( value, defaultValue ) )
				this.values.Remove( id );
			else
				this.values[ id ] = value;

			this.NotifyPropChange( id );
		}

		/// <summary>
		/// True only for properties holding a non-default value, since defaults are never stored.
		/// </summary>
		protected bool IsValueSet( PropertyIds id )
		{
			return this.values.ContainsKey( id );
		}

		/// <summary>
		/// Notifies only when an entry was actually removed, so resetting a property already at its
		/// default is silent.
		/// </summary>
		protected void ResetValue( PropertyIds id )
		{
			if ( this.values.Remove( id ) )
				this.NotifyPropChange( id );
		}

		#endregion // Value helpers

		#region Appearance helpers

		/// <summary>
		/// Looks up the holder for id. With create true, a missing holder is made and its
		/// SubObjectPropChanged is hooked to this object, so changes inside the appearance reach
		/// OnSubObjectPropChanged. With create false the result can be null.
		/// </summary>
		private AppearanceHolder GetAppearanceHolder( PropertyIds id, bool create )
		{
			AppearanceHolder holder;
			if ( !this.appearanceHolders.TryGetValue( id, out holder ) && create )
			{
				holder = new AppearanceHolder();
				holder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				this.appearanceHolders[ id ] = holder;
			}

			// The collection link is set on every access, so the holder follows the manager the
			// owner is attached to now.
			UltraToolbarsManager manager = this.ToolbarsManager;
			if ( null != holder && null != manager )
				ToolbarsManagerUtilities.SetAppearanceHolderCollection( holder, manager );

			return holder;
		}

		/// <summary>
		/// Passes create true, so merely reading an appearance property allocates a holder. Whether
		/// that property counts as set is then decided by the holder's HasAppearance.
		/// </summary>
		protected AppearanceBase GetAppearance( PropertyIds id )
		{
			return this.GetAppearanceHolder( id, true ).Appearance;
		}

		/// <summary>
		/// Returns early when the holder already holds an appearance equal to value, avoiding a
		/// redundant notification. Otherwise it creates the holder if needed, assigns the
		/// appearance and notifies with id.
		/// </summary>
		protected void SetAppearance( PropertyIds id, AppearanceBase value )
		{
			AppearanceHolder holder = this.GetAppearanceHolder( id, false );
			if ( null != holder && holder.HasAppearance && holder.Appearance == value )
				return;

			this.GetAppearanceHolder( id, true ).Appearance = value;
			this.NotifyPropChange( id );
		}

		/// <summary>
		/// False both for a property never touched and for a holder that exists but holds no
		/// appearance.
		/// </summary>
		protected bool HasAppearanceHolder( PropertyIds id )
		{
			AppearanceHolder holder;
			return this.appearanceHolders.TryGetValue( id, out holder ) && holder.HasAppearance;
		}

		/// <summary>
		/// HasAppearanceHolder runs first, so the indexer only reads a key known to exist.
		/// </summary>
		protected bool ShouldSerializeAppearanceHolder( PropertyIds id )
		{
			return this.HasAppearanceHolder( id ) && this.appearanceHolders[ id ].ShouldSerialize();
		}

		/// <summary>
		/// Notifies only when an appearance was held. The holder itself stays in the dictionary
		/// after its Reset.
		/// </summary>
		protected void ResetAppearanceHolder( PropertyIds id )
		{
			if ( this.HasAppearanceHolder( id ) )
			{
				this.appearanceHolders[ id ].Reset();
				this.NotifyPropChange( id );
			}
		}

		/// <summary>
		/// Maps a change raised by a holder, or by the appearance inside one, to that holder's
		/// PropertyIds value, so listeners learn which appearance property changed and receive the
		/// inner change with it. The first match handles the change and returns. Changes from any
		/// other sub-object go to the base handling.
		/// </summary>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			foreach ( KeyValuePair<PropertyIds, AppearanceHolder> pair in this.appearanceHolders )
			{
				if ( propChange.Source == pair.Value ||
					( pair.Value.HasAppearance && propChange.Source == pair.Value.Appearance ) )
				{
					this.NotifyPropChange( pair.Key, propChange );
					return;
				}
			}

			base.OnSubObjectPropChanged( propChange );
		}

		#endregion // Appearance helpers

		#region Appearances

		/// <summary>
		/// Each appearance property below follows one pattern. The getter creates the holder, Has*
		/// reports a held appearance without creating one, and ShouldSerialize* and Reset* delegate
		/// to the holder helpers with the same id.
		/// </summary>
		public AppearanceBase Appearance
		{
			get { return this.GetAppearance( PropertyIds.Appearance ); }
			set { this.SetAppearance( PropertyIds.Appearance, value ); }
		}

		[Browsable( false )]
		public bool HasAppearance
		{
			get { return this.HasAppearanceHolder( PropertyIds.Appearance ); }
		}

		protected bool ShouldSerializeAppearance()
		{
			return this.ShouldSerializeAppearanceHolder( PropertyIds.Appearance );
		}

		public void ResetAppearance()
		{
			this.ResetAppearanceHolder( PropertyIds.Appearance );
		}

		public AppearanceBase ToolAppearance
		{
			get { return this.GetAppearance( PropertyIds.ToolAppearance ); }
			set { this.SetAppearance( PropertyIds.ToolAppearance, value ); }
		}

		[Browsable( false )]
		public bool HasToolAppearance
		{
			get { return this.HasAppearanceHolder( PropertyIds.ToolAppearance ); }
		}

		protected bool ShouldSerializeToolAppearance()
		{
			return this.ShouldSerializeAppearanceHolder( PropertyIds.ToolAppearance );
		}

		public void ResetToolAppearance()
		{
			this.ResetAppearanceHolder( PropertyIds.ToolAppearance );
		}

		public AppearanceBase HotTrackAppearance
		{
			get { return this.GetAppearance( PropertyIds.HotTrackAppearance ); }
			set { this.SetAppearance( PropertyIds.HotTrackAppearance, value ); }
		}

		[Browsable( false )]
		public bool HasHotTrackAppearance
		{
			get { return this.HasAppearanceHolder( PropertyIds.HotTrackAppearance ); }
		}

		protected bool ShouldSerializeHotTrackAppearance()
		{
			return this.ShouldSerializeAppearanceHolder( PropertyIds.HotTrackAppearance );
		}

		public void ResetHotTrackAppearance()
		{
			this.ResetAppearanceHolder( PropertyIds.HotTrackAppearance );
		}

		public AppearanceBase PressedAppearance
		{
			get { return this.GetAppearance( PropertyIds.PressedAppearance ); }
			set { this.SetAppearance( PropertyIds.PressedAppearance, value ); }
		}

		[Browsable( false )]
		public bool HasPressedAppearance
		{
			get { return this.HasAppearanceHolder( PropertyIds.PressedAppearance ); }
		}

		protected bool ShouldSerializePressedAppearance()
		{
			return this.ShouldSerializeAppearanceHolder( PropertyIds.PressedAppearance );
		}

		public void ResetPressedAppearance()
		{
			this.ResetAppearanceHolder( PropertyIds.PressedAppearance );
		}

		public AppearanceBase HotTrackPressedAppearance
		{
			get { return this.GetAppearance( PropertyIds.HotTrackPressedAppearance ); }
			set { this.SetAppearance( PropertyIds.HotTrackPressedAppearance, value ); }
		}

		[Browsable( false )]
		public bool HasHotTrackPressedAppearance
		{
			get { return this.HasAppearanceHolder( PropertyIds.HotTrackPressedAppearance ); }
		}

		protected bool ShouldSerializeHotTrackPressedAppearance()
		{
			return this.ShouldSerializeAppearanceHolder( PropertyIds.HotTrackPressedAppearance );
		}

		public void ResetHotTrackPressedAppearance()
		{
			this.ResetAppearanceHolder( PropertyIds.HotTrackPressedAppearance );
		}

		public AppearanceBase EditAppearance
		{
			get { return this.GetAppearance( PropertyIds.EditAppearance ); }
			set { this.SetAppearance( PropertyIds.EditAppearance, value ); }
		}

		[Browsable( false )]
		public bool HasEditAppearance
		{
			get { return this.HasAppearanceHolder( PropertyIds.EditAppearance ); }
		}

		protected bool ShouldSerializeEditAppearance()
		{
			return this.ShouldSerializeAppearanceHolder( PropertyIds.EditAppearance );
		}

		public void ResetEditAppearance()
		{
			this.ResetAppearanceHolder( PropertyIds.EditAppearance );
		}

		#endregion // Appearances

		#region ShouldSerialize / Reset / InitializeFrom

		/// <summary>
		/// True as soon as any plain value is stored, since only non-defaults are stored. Otherwise
		/// it is true only if some holder's appearance itself needs serializing. An object whose
		/// holders were only read, never set, returns false.
		/// </summary>
		public override bool ShouldSerialize()
		{
			if ( this.values.Count > 0 )
				return true;

			foreach ( PropertyIds id in this.appearanceHolders.Keys )
			{
				if ( this.ShouldSerializeAppearanceHolder( id ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Loops over copies of the key lists because ResetValue removes entries from the live
		/// dictionary. Each removed value and each held appearance raises its own notification.
		/// </summary>
		public override void Reset()
		{
			foreach ( PropertyIds id in new List<PropertyIds>( this.values.Keys ) )
				this.ResetValue( id );

			foreach ( PropertyIds id in new List<PropertyIds>( this.appearanceHolders.Keys ) )
				this.ResetAppearanceHolder( id );
		}

		/// <summary>
		/// Makes this object match source. It resets first, with notifications, then copies each
		/// stored value and notifies per key. A null source just leaves this object reset.
		/// </summary>
		internal void InitializeFrom( SettingsBase source )
		{
			this.Reset();

			if ( null == source )
				return;

			foreach ( KeyValuePair<PropertyIds, object> pair in source.values )
			{
				// Copied directly, still in whatever form source holds, such as text from a
				// layout. GetValue converts it on read.
				this.values[ pair.Key ] = pair.Value;
				this.NotifyPropChange( pair.Key );
			}

			// The manager comes from this object's owner, not from source, because a deserialized
			// source has no owner.
			UltraToolbarsManager manager = this.ToolbarsManager;
			foreach ( KeyValuePair<PropertyIds, AppearanceHolder> pair in source.appearanceHolders )
			{
				// A loaded holder of a shared appearance finds it by key once it knows the collection.
				if ( null != manager )
					ToolbarsManagerUtilities.SetAppearanceHolderCollection( pair.Value, manager );

				// Holders without an appearance are skipped. Only the appearance is taken over,
				// into this object's own holder, which SetAppearance creates and hooks to this
				// object.
				if ( pair.Value.HasAppearance )
					this.SetAppearance( pair.Key, pair.Value.Appearance );
			}
		}

		#endregion // ShouldSerialize / Reset / InitializeFrom

		#region ISerializable

		/// <summary>
		/// Writes each stored value under its PropertyIds name, the form the deserialization
		/// constructor parses back. Holders are written whole, and only when they hold an
		/// appearance that needs serializing, so defaults and empty holders leave no entry.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			foreach ( KeyValuePair<PropertyIds, object> pair in this.values )
				info.AddValue( pair.Key.ToString(), pair.Value );

			foreach ( KeyValuePair<PropertyIds, AppearanceHolder> pair in this.appearanceHolders )
			{
				if ( pair.Value.HasAppearance && pair.Value.ShouldSerialize() )
					info.AddValue( pair.Key.ToString(), pair.Value );
			}
		}

		#endregion // ISerializable
	}

	#endregion // SettingsBase

	#region ToolbarSettingsBase

	/// <summary>
	/// Settings shared by the manager's ToolbarSettings and each toolbar's own settings. Default
	/// values defer to the next level (toolbar, then manager, then the built-in default).
	/// </summary>
	[Serializable]
	public abstract partial class ToolbarSettingsBase : SettingsBase
	{
		protected ToolbarSettingsBase( object owner ) : base( owner )
		{
		}

		protected ToolbarSettingsBase( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		/// <summary>
		/// Every property of this class is stored only while it differs from its Default member.
		/// ToolbarSettingsResolved turns Default into the manager's value or a built-in one.
		/// </summary>
		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowCustomize
		{
			get { return this.GetValue( PropertyIds.AllowCustomize, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.AllowCustomize, value, DefaultableBoolean.Default ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowDockBottom
		{
			get { return this.GetValue( PropertyIds.AllowDockBottom, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.AllowDockBottom, value, DefaultableBoolean.Default ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowDockLeft
		{
			get { return this.GetValue( PropertyIds.AllowDockLeft, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.AllowDockLeft, value, DefaultableBoolean.Default ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowDockRight
		{
			get { return this.GetValue( PropertyIds.AllowDockRight, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.AllowDockRight, value, DefaultableBoolean.Default ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowDockTop
		{
			get { return this.GetValue( PropertyIds.AllowDockTop, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.AllowDockTop, value, DefaultableBoolean.Default ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowFloating
		{
			get { return this.GetValue( PropertyIds.AllowFloating, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.AllowFloating, value, DefaultableBoolean.Default ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean AllowHiding
		{
			get { return this.GetValue( PropertyIds.AllowHiding, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.AllowHiding, value, DefaultableBoolean.Default ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean FillEntireRow
		{
			get { return this.GetValue( PropertyIds.FillEntireRow, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.FillEntireRow, value, DefaultableBoolean.Default ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean ShowQuickCustomizeButton
		{
			get { return this.GetValue( PropertyIds.ShowQuickCustomizeButton, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.ShowQuickCustomizeButton, value, DefaultableBoolean.Default ); }
		}

		[DefaultValue( GrabHandleStyle.Default )]
		public GrabHandleStyle GrabHandleStyle
		{
			get { return this.GetValue( PropertyIds.GrabHandleStyle, GrabHandleStyle.Default ); }
			set { this.SetValue( PropertyIds.GrabHandleStyle, value, GrabHandleStyle.Default ); }
		}

		[DefaultValue( ToolDisplayStyle.Default )]
		public ToolDisplayStyle ToolDisplayStyle
		{
			get { return this.GetValue( PropertyIds.ToolDisplayStyle, ToolDisplayStyle.Default ); }
			set { this.SetValue( PropertyIds.ToolDisplayStyle, value, ToolDisplayStyle.Default ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean UseLargeImages
		{
			get { return this.GetValue( PropertyIds.UseLargeImages, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.UseLargeImages, value, DefaultableBoolean.Default ); }
		}
	}

	/// <summary>
	/// The toolbar settings of the manager (defaults for every toolbar) or of one toolbar.
	/// </summary>
	[Serializable]
	public partial class ToolbarSettings : ToolbarSettingsBase
	{
		public ToolbarSettings( object owner ) : base( owner )
		{
		}

		protected ToolbarSettings( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
	}

	#endregion // ToolbarSettingsBase

	#region MenuSettings

	/// <summary>
	/// Settings of popup menus: the manager's defaults for every menu, or the settings of one popup
	/// menu tool or menu area.
	/// </summary>
	[Serializable]
	public partial class MenuSettings : SettingsBase
	{
		public MenuSettings( object owner ) : base( owner )
		{
		}

		protected MenuSettings( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		public AppearanceBase IconAreaAppearance
		{
			get { return this.GetAppearance( PropertyIds.IconAreaAppearance ); }
			set { this.SetAppearance( PropertyIds.IconAreaAppearance, value ); }
		}

		[Browsable( false )]
		public bool HasIconAreaAppearance
		{
			get { return this.HasAppearanceHolder( PropertyIds.IconAreaAppearance ); }
		}

		protected bool ShouldSerializeIconAreaAppearance()
		{
			return this.ShouldSerializeAppearanceHolder( PropertyIds.IconAreaAppearance );
		}

		public void ResetIconAreaAppearance()
		{
			this.ResetAppearanceHolder( PropertyIds.IconAreaAppearance );
		}

		public AppearanceBase IconAreaExpandedAppearance
		{
			get { return this.GetAppearance( PropertyIds.IconAreaExpandedAppearance ); }
			set { this.SetAppearance( PropertyIds.IconAreaExpandedAppearance, value ); }
		}

		[Browsable( false )]
		public bool HasIconAreaExpandedAppearance
		{
			get { return this.HasAppearanceHolder( PropertyIds.IconAreaExpandedAppearance ); }
		}

		protected bool ShouldSerializeIconAreaExpandedAppearance()
		{
			return this.ShouldSerializeAppearanceHolder( PropertyIds.IconAreaExpandedAppearance );
		}

		public void ResetIconAreaExpandedAppearance()
		{
			this.ResetAppearanceHolder( PropertyIds.IconAreaExpandedAppearance );
		}

		/// <summary>
		/// These menu properties hold their Default member while unset. MenuSettingsResolved
		/// supplies the effective value.
		/// </summary>
		[DefaultValue( LabelMenuDisplayStyle.Default )]
		public LabelMenuDisplayStyle LabelDisplayStyle
		{
			get { return this.GetValue( PropertyIds.LabelDisplayStyle, LabelMenuDisplayStyle.Default ); }
			set { this.SetValue( PropertyIds.LabelDisplayStyle, value, LabelMenuDisplayStyle.Default ); }
		}

		[DefaultValue( MultiMonitorDropDownBehavior.Default )]
		public MultiMonitorDropDownBehavior MultiMonitorDropDownBehavior
		{
			get { return this.GetValue( PropertyIds.MultiMonitorDropDownBehavior, MultiMonitorDropDownBehavior.Default ); }
			set { this.SetValue( PropertyIds.MultiMonitorDropDownBehavior, value, MultiMonitorDropDownBehavior.Default ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean ShowToolTips
		{
			get { return this.GetValue( PropertyIds.ShowToolTips, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.ShowToolTips, value, DefaultableBoolean.Default ); }
		}

		/// <summary>
		/// Shares its PropertyIds value with ToolbarSettingsBase.ToolDisplayStyle. Each settings
		/// object keeps its own dictionary, so the two never collide.
		/// </summary>
		[DefaultValue( ToolDisplayStyle.Default )]
		public ToolDisplayStyle ToolDisplayStyle
		{
			get { return this.GetValue( PropertyIds.ToolDisplayStyle, ToolDisplayStyle.Default ); }
			set { this.SetValue( PropertyIds.ToolDisplayStyle, value, ToolDisplayStyle.Default ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean UseLargeImages
		{
			get { return this.GetValue( PropertyIds.UseLargeImages, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.UseLargeImages, value, DefaultableBoolean.Default ); }
		}
	}

	#endregion // MenuSettings

	#region RibbonGroupSettings

	/// <summary>
	/// Settings of a ribbon group, or the ribbon's defaults for every group.
	/// </summary>
	[Serializable]
	public partial class RibbonGroupSettings : SettingsBase
	{
		public RibbonGroupSettings( object owner ) : base( owner )
		{
		}

		protected RibbonGroupSettings( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		public AppearanceBase CaptionAppearance
		{
			get { return this.GetAppearance( PropertyIds.CaptionAppearance ); }
			set { this.SetAppearance( PropertyIds.CaptionAppearance, value ); }
		}

		[Browsable( false )]
		public bool HasCaptionAppearance
		{
			get { return this.HasAppearanceHolder( PropertyIds.CaptionAppearance ); }
		}

		protected bool ShouldSerializeCaptionAppearance()
		{
			return this.ShouldSerializeAppearanceHolder( PropertyIds.CaptionAppearance );
		}

		public void ResetCaptionAppearance()
		{
			this.ResetAppearanceHolder( PropertyIds.CaptionAppearance );
		}

		// Key of the tool whose click the group's dialog box launcher raises.
		[DefaultValue( null )]
		public string DialogBoxLauncherKey
		{
			// The type argument is explicit because a null default gives no type to infer. An
			// unset key reads as null, and assigning null removes the entry.
			get { return this.GetValue<string>( PropertyIds.DialogBoxLauncherKey, null ); }
			set { this.SetValue( PropertyIds.DialogBoxLauncherKey, value, null ); }
		}

		[DefaultValue( DefaultableBoolean.Default )]
		public DefaultableBoolean ShowDialogBoxLauncher
		{
			get { return this.GetValue( PropertyIds.ShowDialogBoxLauncher, DefaultableBoolean.Default ); }
			set { this.SetValue( PropertyIds.ShowDialogBoxLauncher, value, DefaultableBoolean.Default ); }
		}
	}

	#endregion // RibbonGroupSettings

	#region ToolNotificationBadgeSettings

	/// <summary>
	/// Settings of the notification badges drawn over tools: the badge's Appearance and the
	/// count it shows.
	/// </summary>
	[Serializable]
	public partial class ToolNotificationBadgeSettings : SettingsBase
	{
		/// <summary>
		/// Built without an owner, so ToolbarsManager is null and badge appearance holders get no
		/// collection link until Owner is set.
		/// </summary>
		public ToolNotificationBadgeSettings() : base( null )
		{
		}

		protected ToolNotificationBadgeSettings( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}

		[DefaultValue( 0 )]
		public int NotificationCount
		{
			// Zero is the default and is not stored. Any other count, negative ones included, is
			// kept as given.
			get { return this.GetValue( PropertyIds.NotificationCount, 0 ); }
			set { this.SetValue( PropertyIds.NotificationCount, value, 0 ); }
		}
	}

	#endregion // ToolNotificationBadgeSettings
}
