using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// One item of a gallery tool: a picture with a title and description.
	/// </summary>
	[Serializable]
	public partial class GalleryToolItem : KeyedSubObjectBase, ISerializable, IGalleryToolItemDesignerInfo
	{
		private string title;
		private string description;
		private string toolTipTitle;
		private string toolTipText;
		private Appearance appearance;
		[NonSerialized]
		private GalleryToolItemCollection parentCollection;

		public GalleryToolItem(string key) : base(key)
		{
		}

		public GalleryToolItem(string key, string title) : base(key)
		{
			this.title = title;
		}

		protected GalleryToolItem(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Key": this.Key = RibbonUtils.Read(entry, this.Key); break;
					case "Title": this.title = RibbonUtils.Read(entry, this.title); break;
					case "Description": this.description = RibbonUtils.Read(entry, this.description); break;
					case "ToolTipTitle": this.toolTipTitle = RibbonUtils.Read(entry, this.toolTipTitle); break;
					case "ToolTipText": this.toolTipText = RibbonUtils.Read(entry, this.toolTipText); break;
					case "Appearance": this.appearance = RibbonUtils.Read(entry, this.appearance); break;
				}
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Key", this.Key);
			info.AddValue("Title", this.title);
			info.AddValue("Description", this.description);
			info.AddValue("ToolTipTitle", this.toolTipTitle);
			info.AddValue("ToolTipText", this.toolTipText);
			if (this.appearance != null)
				info.AddValue("Appearance", this.appearance);
		}

		public string Title
		{
			get { return this.title ?? string.Empty; }
			set { this.title = value; this.NotifyPropChange(PropertyIds.Title); }
		}

		public string Description
		{
			get { return this.description ?? string.Empty; }
			set { this.description = value; this.NotifyPropChange(PropertyIds.Description); }
		}

		public string ToolTipTitle
		{
			get { return this.toolTipTitle ?? string.Empty; }
			set { this.toolTipTitle = value; this.NotifyPropChange(PropertyIds.ToolTipTitle); }
		}

		public string ToolTipText
		{
			get { return this.toolTipText ?? string.Empty; }
			set { this.toolTipText = value; this.NotifyPropChange(PropertyIds.ToolTipText); }
		}

		public Appearance Appearance
		{
			get
			{
				if (this.appearance == null)
				{
					this.appearance = new Appearance();
					this.appearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.appearance;
			}
			set { this.appearance = value; this.NotifyPropChange(PropertyIds.Appearance); }
		}

		internal bool HasAppearance
		{
			get { return this.appearance != null; }
		}

		[Browsable(false)]
		public PopupGalleryTool GalleryTool
		{
			get { return this.parentCollection != null ? this.parentCollection.GalleryTool : null; }
		}

		internal void InitParentCollection(GalleryToolItemCollection collection)
		{
			this.parentCollection = collection;
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(PropertyIds.Appearance, propChange);
		}
	}

	/// <summary>
	/// A titled group of a gallery tool's items, kept by item key.
	/// </summary>
	[Serializable]
	public partial class GalleryToolItemGroup : KeyedSubObjectBase, ISerializable, IGalleryToolItemGroupDesignerInfo
	{
		private string text;
		private bool visible = true;
		private GalleryToolItemKeysCollection items;
		[NonSerialized]
		private GalleryToolItemGroupCollection parentCollection;

		public GalleryToolItemGroup(string key) : base(key)
		{
		}

		protected GalleryToolItemGroup(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Key": this.Key = RibbonUtils.Read(entry, this.Key); break;
					case "Text": this.text = RibbonUtils.Read(entry, this.text); break;
					case "Visible": this.visible = RibbonUtils.Read(entry, this.visible); break;
					case "Items": this.items = new GalleryToolItemKeysCollection(this, RibbonUtils.Read<string[]>( entry, null )); break;
				}
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Key", this.Key);
			info.AddValue("Text", this.text);
			info.AddValue("Visible", this.visible);
			if (this.items != null)
				info.AddValue("Items", this.items.Keys.ToArray());
		}

		public string Text
		{
			get { return this.text ?? string.Empty; }
			set { this.text = value; this.NotifyPropChange(PropertyIds.Text); }
		}

		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; this.NotifyPropChange(PropertyIds.Visible); }
		}

		public GalleryToolItemKeysCollection Items
		{
			get { return this.items ?? (this.items = new GalleryToolItemKeysCollection(this, null)); }
		}

		[Browsable(false)]
		public PopupGalleryTool GalleryTool
		{
			get { return this.parentCollection != null ? this.parentCollection.GalleryTool : null; }
		}

		internal void InitParentCollection(GalleryToolItemGroupCollection collection)
		{
			this.parentCollection = collection;
		}

		IGalleryToolItemKeysCollectionDesignerInfo IGalleryToolItemGroupDesignerInfo.Items
		{
			get { return this.Items; }
		}
	}

	/// <summary>
	/// A named choice of the gallery's filter list: it shows only the groups it names.
	/// </summary>
	[Serializable]
	public partial class GalleryToolItemGroupFilter : KeyedSubObjectBase, ISerializable, IGalleryToolItemGroupFilterDesignerInfo
	{
		private string text;
		private GalleryToolItemGroupKeysCollection groups;
		[NonSerialized]
		private GalleryToolItemGroupFilterCollection parentCollection;

		public GalleryToolItemGroupFilter(string key) : base(key)
		{
		}

		protected GalleryToolItemGroupFilter(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Key": this.Key = RibbonUtils.Read(entry, this.Key); break;
					case "Text": this.text = RibbonUtils.Read(entry, this.text); break;
					case "Groups": this.groups = new GalleryToolItemGroupKeysCollection(this, RibbonUtils.Read<string[]>( entry, null )); break;
				}
			}
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Key", this.Key);
			info.AddValue("Text", this.text);
			if (this.groups != null)
				info.AddValue("Groups", this.groups.Keys.ToArray());
		}

		public string Text
		{
			get { return this.text ?? string.Empty; }
			set { this.text = value; this.NotifyPropChange(PropertyIds.Text); }
		}

		public GalleryToolItemGroupKeysCollection Groups
		{
			get { return this.groups ?? (this.groups = new GalleryToolItemGroupKeysCollection(this, null)); }
		}

		[Browsable(false)]
		public PopupGalleryTool GalleryTool
		{
			get { return this.parentCollection != null ? this.parentCollection.GalleryTool : null; }
		}

		internal void InitParentCollection(GalleryToolItemGroupFilterCollection collection)
		{
			this.parentCollection = collection;
		}

		public override string ToString()
		{
			return this.Text.Length > 0 ? this.Text : (this.Key ?? string.Empty);
		}

		/// <summary>True when this is the gallery's selected group filter.</summary>
		[Browsable(false)]
		public bool IsSelected
		{
			get { return this.GalleryTool != null && this.GalleryTool.SelectedGroupFilter == this; }
		}

		IGalleryToolItemGroupKeysCollectionDesignerInfo IGalleryToolItemGroupFilterDesignerInfo.Groups
		{
			get { return this.Groups; }
		}
	}

	/// <summary>
	/// Shared base of the gallery's keyed collections: items owned by a gallery tool.
	/// </summary>
	[Serializable]
	public abstract partial class GalleryToolCollectionBase : KeyedSubObjectsCollectionBase, ISerializable
	{
		[NonSerialized]
		private PopupGalleryTool galleryTool;

		internal GalleryToolCollectionBase(PopupGalleryTool owner)
		{
			this.galleryTool = owner;
		}

		protected GalleryToolCollectionBase(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				if (entry.Value is KeyedSubObjectBase)
				{
					this.InternalAdd(entry.Value);
					this.OnAdded(entry.Value);
				}
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			for (int i = 0; i < this.Count; i++)
				info.AddValue("Item" + i, this.GetItem(i));
		}

		[Browsable(false)]
		public PopupGalleryTool GalleryTool
		{
			get { return this.galleryTool; }
		}

		internal void InitGalleryTool(PopupGalleryTool owner)
		{
			this.galleryTool = owner;
			for (int i = 0; i < this.Count; i++)
				this.OnAdded(this.GetItem(i));
		}

		protected int AddItem(KeyedSubObjectBase item)
		{
			int index = this.InternalAdd(item);
			this.OnAdded(item);
			this.OnChanged();
			return index;
		}

		public void RemoveAt(int index)
		{
			this.InternalRemoveAt(index);
			this.OnChanged();
		}

		public void Clear()
		{
			this.InternalClear();
			this.OnChanged();
		}

		internal abstract void OnAdded(object item);

		private void OnChanged()
		{
			this.NotifyPropChange(PropertyIds.Items);
			if (this.galleryTool != null)
				this.galleryTool.RefreshDropDownContents();
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(PropertyIds.Items, propChange);
		}
	}

	/// <summary>
	/// The items of a gallery tool.
	/// </summary>
	[Serializable]
	public partial class GalleryToolItemCollection : GalleryToolCollectionBase, IGalleryToolItemCollectionDesignInfo, IEnumerable<GalleryToolItem>
	{
		internal GalleryToolItemCollection(PopupGalleryTool owner) : base(owner)
		{
		}

		protected GalleryToolItemCollection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public GalleryToolItem this[int index] { get { return (GalleryToolItem)this.GetItem(index); } }

		public GalleryToolItem this[string key] { get { return (GalleryToolItem)this.GetItem(key); } }

		public GalleryToolItem Add(string key)
		{
			return this.Add(key, key);
		}

		public GalleryToolItem Add(string key, string title)
		{
			GalleryToolItem item = new GalleryToolItem(key, title);
			this.AddItem(item);
			return item;
		}

		public int Add(GalleryToolItem item)
		{
			return this.AddItem(item);
		}

		public void Remove(GalleryToolItem item)
		{
			int index = this.IndexOf(item);
			if (index >= 0)
				this.RemoveAt(index);
		}

		internal override void OnAdded(object item)
		{
			((GalleryToolItem)item).InitParentCollection(this);
		}

		public new IEnumerator<GalleryToolItem> GetEnumerator()
		{
			for (int i = 0; i < this.Count; i++)
				yield return this[i];
		}

		IEnumerator<IGalleryToolItemDesignerInfo> IGalleryToolItemCollectionDesignInfo.GetEnumerator()
		{
			for (int i = 0; i < this.Count; i++)
				yield return this[i];
		}
	}

	/// <summary>
	/// The item groups of a gallery tool.
	/// </summary>
	[Serializable]
	public partial class GalleryToolItemGroupCollection : GalleryToolCollectionBase, IGalleryToolItemGroupCollectionDesignerInfo, IEnumerable<GalleryToolItemGroup>
	{
		internal GalleryToolItemGroupCollection(PopupGalleryTool owner) : base(owner)
		{
		}

		protected GalleryToolItemGroupCollection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public GalleryToolItemGroup this[int index] { get { return (GalleryToolItemGroup)this.GetItem(index); } }

		public GalleryToolItemGroup this[string key] { get { return (GalleryToolItemGroup)this.GetItem(key); } }

		public GalleryToolItemGroup Add(string key)
		{
			GalleryToolItemGroup group = new GalleryToolItemGroup(key);
			this.AddItem(group);
			return group;
		}

		public int Add(GalleryToolItemGroup group)
		{
			return this.AddItem(group);
		}

		public void Remove(GalleryToolItemGroup group)
		{
			int index = this.IndexOf(group);
			if (index >= 0)
				this.RemoveAt(index);
		}

		internal override void OnAdded(object item)
		{
			((GalleryToolItemGroup)item).InitParentCollection(this);
		}

		public new IEnumerator<GalleryToolItemGroup> GetEnumerator()
		{
			for (int i = 0; i < this.Count; i++)
				yield return this[i];
		}

		IEnumerator<IGalleryToolItemGroupDesignerInfo> IGalleryToolItemGroupCollectionDesignerInfo.GetEnumerator()
		{
			for (int i = 0; i < this.Count; i++)
				yield return this[i];
		}
	}

	/// <summary>
	/// The group filters of a gallery tool.
	/// </summary>
	[Serializable]
	public partial class GalleryToolItemGroupFilterCollection : GalleryToolCollectionBase, IGalleryToolItemGroupFilterCollectionDesignerInfo, IEnumerable<GalleryToolItemGroupFilter>
	{
		internal GalleryToolItemGroupFilterCollection(PopupGalleryTool owner) : base(owner)
		{
		}

		protected GalleryToolItemGroupFilterCollection(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public GalleryToolItemGroupFilter this[int index] { get { return (GalleryToolItemGroupFilter)this.GetItem(index); } }

		public GalleryToolItemGroupFilter this[string key] { get { return (GalleryToolItemGroupFilter)this.GetItem(key); } }

		public GalleryToolItemGroupFilter Add(string key)
		{
			GalleryToolItemGroupFilter filter = new GalleryToolItemGroupFilter(key);
			this.AddItem(filter);
			return filter;
		}

		public int Add(GalleryToolItemGroupFilter filter)
		{
			return this.AddItem(filter);
		}

		public void Remove(GalleryToolItemGroupFilter filter)
		{
			int index = this.IndexOf(filter);
			if (index >= 0)
				this.RemoveAt(index);
		}

		internal override void OnAdded(object item)
		{
			((GalleryToolItemGroupFilter)item).InitParentCollection(this);
		}

		public new IEnumerator<GalleryToolItemGroupFilter> GetEnumerator()
		{
			for (int i = 0; i < this.Count; i++)
				yield return this[i];
		}

		IEnumerator<IGalleryToolItemGroupFilterDesignerInfo> IGalleryToolItemGroupFilterCollectionDesignerInfo.GetEnumerator()
		{
			for (int i = 0; i < this.Count; i++)
				yield return this[i];
		}
	}

	/// <summary>
	/// A list of keys that resolves each key against a gallery tool's own collection.
	/// </summary>
	[Serializable]
	public abstract partial class GalleryToolKeysCollectionBase<T> : IEnumerable<T> where T : KeyedSubObjectBase
	{
		private readonly List<string> keys = new List<string>();

		protected GalleryToolKeysCollectionBase(string[] keys)
		{
			if (keys != null)
				this.keys.AddRange(keys);
		}

		internal List<string> Keys
		{
			get { return this.keys; }
		}

		public abstract PopupGalleryTool GalleryTool { get; }

		protected abstract KeyedSubObjectBase Resolve(string key);

		private List<T> Resolved
		{
			get
			{
				List<T> list = new List<T>();
				foreach (string key in this.keys)
				{
					T item = this.Resolve(key) as T;
					if (item != null)
						list.Add(item);
				}
				return list;
			}
		}

		public int Count { get { return this.Resolved.Count; } }

		public T this[int index] { get { return this.Resolved[index]; } }

		public void Add(string key) { this.keys.Add(key); }

		public void AddRange(string[] keys) { this.keys.AddRange(keys); }

		public void Clear() { this.keys.Clear(); }

		public void Insert(int index, string key) { this.keys.Insert(index, key); }

		public void Remove(string key) { this.keys.Remove(key); }

		public void RemoveAt(int index) { this.keys.Remove(this[index].Key); }

		public int IndexOf(T item) { return this.Resolved.IndexOf(item); }

		public bool Contains(string key)
		{
			foreach (string k in this.keys)
			{
				if (string.Equals(k, key, StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		public IEnumerator<T> GetEnumerator() { return this.Resolved.GetEnumerator(); }

		IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

		internal UltraToolbarsManager ToolbarsManager
		{
			get { return this.GalleryTool != null ? this.GalleryTool.ToolbarsManager : null; }
		}
	}

	/// <summary>
	/// The item keys of a gallery item group.
	/// </summary>
	[Serializable]
	public partial class GalleryToolItemKeysCollection : GalleryToolKeysCollectionBase<GalleryToolItem>, IGalleryToolItemKeysCollectionDesignerInfo
	{
		private readonly GalleryToolItemGroup group;

		internal GalleryToolItemKeysCollection(GalleryToolItemGroup group, string[] keys) : base(keys)
		{
			this.group = group;
		}

		public override PopupGalleryTool GalleryTool { get { return this.group.GalleryTool; } }

		protected override KeyedSubObjectBase Resolve(string key)
		{
			PopupGalleryTool tool = this.GalleryTool;
			return tool != null && tool.Items.Exists(key) ? tool.Items[key] : null;
		}

		IPopupGalleryToolDesignerInfo IGalleryToolItemKeysCollectionDesignerInfo.GalleryTool { get { return this.GalleryTool; } }
		IUltraToolbarsManagerDesignerInfo IGalleryToolItemKeysCollectionDesignerInfo.ToolbarsManager { get { return this.ToolbarsManager; } }
		IGalleryToolItemDesignerInfo IGalleryToolItemKeysCollectionDesignerInfo.this[int index] { get { return this[index]; } }
		int IGalleryToolItemKeysCollectionDesignerInfo.IndexOf(IGalleryToolItemDesignerInfo item) { return this.IndexOf(item as GalleryToolItem); }

		IEnumerator<IGalleryToolItemDesignerInfo> IGalleryToolItemKeysCollectionDesignerInfo.GetEnumerator()
		{
			foreach (GalleryToolItem item in this)
				yield return item;
		}
	}

	/// <summary>
	/// The group keys of a gallery group filter.
	/// </summary>
	[Serializable]
	public partial class GalleryToolItemGroupKeysCollection : GalleryToolKeysCollectionBase<GalleryToolItemGroup>, IGalleryToolItemGroupKeysCollectionDesignerInfo
	{
		private readonly GalleryToolItemGroupFilter filter;

		internal GalleryToolItemGroupKeysCollection(GalleryToolItemGroupFilter filter, string[] keys) : base(keys)
		{
			this.filter = filter;
		}

		public override PopupGalleryTool GalleryTool { get { return this.filter.GalleryTool; } }

		protected override KeyedSubObjectBase Resolve(string key)
		{
			PopupGalleryTool tool = this.GalleryTool;
			return tool != null && tool.Groups.Exists(key) ? tool.Groups[key] : null;
		}

		IPopupGalleryToolDesignerInfo IGalleryToolItemGroupKeysCollectionDesignerInfo.GalleryTool { get { return this.GalleryTool; } }
		IUltraToolbarsManagerDesignerInfo IGalleryToolItemGroupKeysCollectionDesignerInfo.ToolbarsManager { get { return this.ToolbarsManager; } }
		IGalleryToolItemGroupDesignerInfo IGalleryToolItemGroupKeysCollectionDesignerInfo.this[int index] { get { return this[index]; } }
		int IGalleryToolItemGroupKeysCollectionDesignerInfo.IndexOf(IGalleryToolItemGroupDesignerInfo group) { return this.IndexOf(group as GalleryToolItemGroup); }

		IEnumerator<IGalleryToolItemGroupDesignerInfo> IGalleryToolItemGroupKeysCollectionDesignerInfo.GetEnumerator()
		{
			foreach (GalleryToolItemGroup group in this)
				yield return group;
		}
	}
}
