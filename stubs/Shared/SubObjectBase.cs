// Stand-in for the base library's sub-object types: objects that report their property changes
// up a chain of owners, keyed objects and the collections that look them up by key and index.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Infragistics.Shared
{
	/// <summary>
	/// Handles a property change reported by a sub-object.
	/// </summary>
	public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

	/// <summary>
	/// Describes one property change: the object that changed, the property's id and the change
	/// inside a sub-object that caused it (null at the innermost change).
	/// </summary>
	public partial class PropChangeInfo
	{
		private readonly object source;
		private readonly object propId;
		private readonly PropChangeInfo trigger;

		public PropChangeInfo(object source, object propId, PropChangeInfo trigger)
		{
			this.source = source;
			this.propId = propId;
			this.trigger = trigger;
		}

		/// <summary>The object whose property changed.</summary>
		public object Source
		{
			get { return this.source; }
		}

		/// <summary>The id of the property that changed.</summary>
		public object PropId
		{
			get { return this.propId; }
		}

		/// <summary>The change inside a sub-object that caused this one, or null.</summary>
		public PropChangeInfo Trigger
		{
			get { return this.trigger; }
		}
	}

	/// <summary>
	/// Base of the objects owned by a component. A change of one of its properties is raised through
	/// <see cref="SubObjectPropChanged"/>; an owner listens with <see cref="SubObjectPropChangeHandler"/>
	/// and passes the change on as the trigger of its own notification.
	/// </summary>
	[Serializable]
	public abstract partial class SubObjectBase : IDisposable
	{
		[NonSerialized]
		private SubObjectPropChangeEventHandler subObjectPropChanged;

		[NonSerialized]
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;

		[NonSerialized]
		private object tag;

		[NonSerialized]
		private bool disposed;

		protected SubObjectBase()
		{
		}

		/// <summary>
		/// Raised after a property of this object (or of one of its sub-objects) changed.
		/// </summary>
		public event SubObjectPropChangeEventHandler SubObjectPropChanged
		{
			add { this.subObjectPropChanged += value; }
			remove { this.subObjectPropChanged -= value; }
		}

		/// <summary>
		/// The handler to hook to the SubObjectPropChanged event of owned sub-objects: it calls
		/// <see cref="OnSubObjectPropChanged"/>. The same instance is returned each time, so it
		/// can be unhooked again.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

		/// <summary>
		/// Called when a sub-object hooked with <see cref="SubObjectPropChangeHandler"/> changed.
		/// Derived classes pass the change on with NotifyPropChange(id, propChange).
		/// </summary>
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
		}

		/// <summary>
		/// Raises <see cref="SubObjectPropChanged"/> for the property.
		/// </summary>
		protected internal void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		/// <summary>
		/// Raises <see cref="SubObjectPropChanged"/> for the property, caused by the trigger change.
		/// </summary>
		protected internal void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			SubObjectPropChangeEventHandler handler = this.subObjectPropChanged;

			if (handler != null)
				handler(new PropChangeInfo(this, propId, trigger));
		}

		/// <summary>
		/// Any object the application wants to keep with this one.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// True when the object holds something to be serialized. The base holds nothing.
		/// </summary>
		public virtual bool ShouldSerialize()
		{
			return false;
		}

		/// <summary>
		/// Returns the properties to their defaults. The base has none.
		/// </summary>
		public virtual void Reset()
		{
		}

		/// <summary>
		/// True after <see cref="Dispose"/> was called.
		/// </summary>
		[Browsable(false)]
		public bool Disposed
		{
			get { return this.disposed; }
		}

		/// <summary>
		/// Releases the object: calls <see cref="OnDispose"/> once and drops the listeners.
		/// </summary>
		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;
			this.OnDispose();
			this.subObjectPropChanged = null;
		}

		/// <summary>
		/// Called once by <see cref="Dispose"/>: derived classes unhook and release their sub-objects.
		/// </summary>
		protected virtual void OnDispose()
		{
		}
	}

	/// <summary>
	/// A sub-object with a string key, by which the keyed collections find it.
	/// </summary>
	[Serializable]
	public abstract partial class KeyedSubObjectBase : SubObjectBase
	{
		private string key;

		[NonSerialized]
		private KeyedSubObjectsCollectionBase primaryCollection;

		protected KeyedSubObjectBase()
		{
		}

		protected KeyedSubObjectBase(string key)
		{
			this.key = key;
		}

		/// <summary>
		/// The key of the object. Within its collection a key is unique (compared ignoring case).
		/// </summary>
		public virtual string Key
		{
			get { return this.key; }
			set
			{
				if (string.Equals(this.key, value, StringComparison.Ordinal))
					return;

				if (this.primaryCollection != null)
					this.primaryCollection.OnKeyChanging(this, value);

				this.key = value;
			}
		}

		/// <summary>
		/// True when the key is neither null nor empty.
		/// </summary>
		public bool HasKey
		{
			get { return !string.IsNullOrEmpty(this.key); }
		}

		/// <summary>
		/// The keyed collection the object was added to first, or null.
		/// </summary>
		protected internal KeyedSubObjectsCollectionBase PrimaryCollection
		{
			get { return this.primaryCollection; }
			internal set { this.primaryCollection = value; }
		}

		public override string ToString()
		{
			return this.key ?? base.ToString();
		}
	}

	/// <summary>
	/// A collection of sub-objects, by index, that passes its items' changes on.
	/// </summary>
	[Serializable]
	public abstract partial class SubObjectsCollectionBase : SubObjectBase, ICollection
	{
		private readonly List<object> list = new List<object>();

		/// <summary>The number of items.</summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>The item at the index.</summary>
		protected object GetItem(int index)
		{
			return this.list[index];
		}

		/// <summary>The items, in order.</summary>
		protected IList List
		{
			get { return this.list; }
		}

		/// <summary>The index of the item, or -1.</summary>
		public int IndexOf(object item)
		{
			return this.list.IndexOf(item);
		}

		/// <summary>True when the item is in the collection.</summary>
		public bool Contains(object item)
		{
			return this.list.Contains(item);
		}

		/// <summary>Adds the item at the end and returns its index.</summary>
		protected virtual int InternalAdd(object item)
		{
			this.InternalInsert(this.list.Count, item);
			return this.list.Count - 1;
		}

		/// <summary>Inserts the item at the index and hooks its notifications.</summary>
		protected virtual void InternalInsert(int index, object item)
		{
			this.list.Insert(index, item);

			SubObjectBase subObject = item as SubObjectBase;
			if (subObject != null)
				subObject.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		/// <summary>Removes the item at the index and unhooks its notifications.</summary>
		protected virtual void InternalRemoveAt(int index)
		{
			object item = this.list[index];
			this.list.RemoveAt(index);

			SubObjectBase subObject = item as SubObjectBase;
			if (subObject != null)
				subObject.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
		}

		/// <summary>Removes the item; false when it was not in the collection.</summary>
		protected bool InternalRemove(object item)
		{
			int index = this.list.IndexOf(item);
			if (index < 0)
				return false;

			this.InternalRemoveAt(index);
			return true;
		}

		/// <summary>Removes every item.</summary>
		protected virtual void InternalClear()
		{
			for (int i = this.list.Count - 1; i >= 0; i--)
				this.InternalRemoveAt(i);
		}

		protected override void OnDispose()
		{
			this.InternalClear();
			base.OnDispose();
		}

		public IEnumerator GetEnumerator()
		{
			return this.list.GetEnumerator();
		}

		public void CopyTo(Array array, int index)
		{
			((ICollection)this.list).CopyTo(array, index);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this.list; }
		}
	}

	/// <summary>
	/// A collection of keyed sub-objects, found by index or by key (ignoring case).
	/// </summary>
	[Serializable]
	public abstract partial class KeyedSubObjectsCollectionBase : SubObjectsCollectionBase
	{
		/// <summary>The item with the key, or null.</summary>
		protected KeyedSubObjectBase GetItem(string key)
		{
			int index = this.IndexOf(key);
			return index < 0 ? null : (KeyedSubObjectBase)this.GetItem(index);
		}

		/// <summary>The index of the item with the key, or -1.</summary>
		public int IndexOf(string key)
		{
			if (string.IsNullOrEmpty(key))
				return -1;

			for (int i = 0; i < this.Count; i++)
			{
				KeyedSubObjectBase item = this.GetItem(i) as KeyedSubObjectBase;
				if (item != null && string.Equals(item.Key, key, StringComparison.OrdinalIgnoreCase))
					return i;
			}

			return -1;
		}

		/// <summary>True when an item has the key.</summary>
		public bool Exists(string key)
		{
			return this.IndexOf(key) >= 0;
		}

		/// <summary>
		/// Inserts the item; its key must be empty or not yet used in the collection.
		/// </summary>
		protected override void InternalInsert(int index, object item)
		{
			KeyedSubObjectBase keyed = item as KeyedSubObjectBase;
			if (keyed != null)
			{
				if (keyed.HasKey && this.Exists(keyed.Key))
					throw new ArgumentException("Key already exists: " + keyed.Key, "item");

				if (keyed.PrimaryCollection == null)
					keyed.PrimaryCollection = this;
			}

			base.InternalInsert(index, item);
		}

		protected override void InternalRemoveAt(int index)
		{
			KeyedSubObjectBase keyed = this.GetItem(index) as KeyedSubObjectBase;
			if (keyed != null && keyed.PrimaryCollection == this)
				keyed.PrimaryCollection = null;

			base.InternalRemoveAt(index);
		}

		/// <summary>
		/// Called before an item's key changes: the new key must not be used by another item.
		/// </summary>
		internal void OnKeyChanging(KeyedSubObjectBase item, string newKey)
		{
			int index = this.IndexOf(newKey);
			if (index >= 0 && this.GetItem(index) != item)
				throw new ArgumentException("Key already exists: " + newKey, "newKey");
		}
	}
}
