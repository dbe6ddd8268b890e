// Stand-in for the base library's sub-object types: objects that report their property changes
// up a chain of owners, keyed objects and the collections that look them up by key and index.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Shared
{
	// Handles a property change reported by a sub-object.
	public delegate void SubObjectPropChangeEventHandler(PropChangeInfo propChange);

	// Base of the objects owned by a component. A change of one of its properties is raised through
	// SubObjectPropChanged; an owner listens with SubObjectPropChangeHandler and passes the change on
	// as the trigger of its own notification.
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

		public event SubObjectPropChangeEventHandler SubObjectPropChanged
		{
			add { this.subObjectPropChanged += value; }
			remove { this.subObjectPropChanged -= value; }
		}

		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
		}

		protected internal void NotifyPropChange(Enum propId)
		{
			this.NotifyPropChange(propId, null);
		}

		protected internal void NotifyPropChange(Enum propId, PropChangeInfo trigger)
		{
			SubObjectPropChangeEventHandler handler = this.subObjectPropChanged;

			if (handler != null)
				handler(new PropChangeInfo(this, propId, trigger));
		}

		[Browsable(false)]
		[DefaultValue(null)]
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}

		public virtual bool ShouldSerialize()
		{
			return false;
		}

		public virtual void Reset()
		{
		}

		[Browsable(false)]
		public bool Disposed
		{
			get { return this.disposed; }
		}

		public void Dispose()
		{
			if (this.disposed)
				return;

			this.disposed = true;
			this.OnDispose();
			this.subObjectPropChanged = null;
		}

		protected virtual void OnDispose()
		{
		}
	}

	// A sub-object with a string key, by which the keyed collections find it.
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

		public bool HasKey
		{
			get { return !string.IsNullOrEmpty(this.key); }
		}

		internal KeyedSubObjectsCollectionBase PrimaryCollection
		{
			get { return this.primaryCollection; }
			set { this.primaryCollection = value; }
		}

		public override string ToString()
		{
			return this.key ?? base.ToString();
		}
	}

	// A collection of sub-objects, by index, that passes its items' changes on.
	[Serializable]
	public abstract partial class SubObjectsCollectionBase : SubObjectBase, ICollection
	{
		private readonly List<object> list = new List<object>();

		public int Count
		{
			get { return this.list.Count; }
		}

		protected object GetItem(int index)
		{
			return this.list[index];
		}

		public int IndexOf(object item)
		{
			return this.list.IndexOf(item);
		}

		public bool Contains(object item)
		{
			return this.list.Contains(item);
		}

		protected virtual int InternalAdd(object item)
		{
			this.InternalInsert(this.list.Count, item);
			return this.list.Count - 1;
		}

		protected virtual void InternalInsert(int index, object item)
		{
			this.list.Insert(index, item);

			SubObjectBase subObject = item as SubObjectBase;
			if (subObject != null)
				subObject.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		protected virtual void InternalRemoveAt(int index)
		{
			object item = this.list[index];
			this.list.RemoveAt(index);

			SubObjectBase subObject = item as SubObjectBase;
			if (subObject != null)
				subObject.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
		}

		protected bool InternalRemove(object item)
		{
			int index = this.list.IndexOf(item);
			if (index < 0)
				return false;

			this.InternalRemoveAt(index);
			return true;
		}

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

	// A collection of keyed sub-objects, found by index or by key (ignoring case).
	[Serializable]
	public abstract partial class KeyedSubObjectsCollectionBase : SubObjectsCollectionBase
	{
		protected KeyedSubObjectBase GetItem(string key)
		{
			int index = this.IndexOf(key);
			return index < 0 ? null : (KeyedSubObjectBase)this.GetItem(index);
		}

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

		public bool Exists(string key)
		{
			return this.IndexOf(key) >= 0;
		}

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

		internal void OnKeyChanging(KeyedSubObjectBase item, string newKey)
		{
			int index = this.IndexOf(newKey);
			if (index >= 0 && this.GetItem(index) != item)
				throw new ArgumentException("Key already exists: " + newKey, "newKey");
		}
	}
}

namespace Infragistics.Win
{
	// Describes one property change: the object that changed, the property's id and the change inside
	// a sub-object that caused it (null at the innermost change).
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

		public object Source
		{
			get { return this.source; }
		}

		public object PropId
		{
			get { return this.propId; }
		}

		public PropChangeInfo Trigger
		{
			get { return this.trigger; }
		}
	}
}
