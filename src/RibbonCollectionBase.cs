using System;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A keyed collection of the ribbon that serializes its items as "Item0", "Item1", ...
	/// </summary>
	[Serializable]
	public abstract partial class RibbonKeyedCollectionBase<T> : KeyedSubObjectsCollectionBase, ISerializable where T : KeyedSubObjectBase
	{
		protected RibbonKeyedCollectionBase()
		{
		}

		protected RibbonKeyedCollectionBase(SerializationInfo info, StreamingContext context)
		{
			foreach (SerializationEntry entry in info)
			{
				T item = entry.Value as T;
				if (item != null)
					this.InternalAdd(item);
			}
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			for (int i = 0; i < this.Count; i++)
				info.AddValue("Item" + i, this[i]);
		}

		public T this[int index]
		{
			get { return (T)this.GetItem(index); }
		}

		public T this[string key]
		{
			get { return (T)this.GetItem(key); }
		}

		/// <summary>Sets (or clears, with null) the item's parent collection.</summary>
		protected abstract void SetParent(T item, bool attach);

		protected void InitItems()
		{
			foreach (T item in this)
				this.SetParent(item, true);
		}
	}

	/// <summary>
	/// A ribbon collection whose items are added, inserted and removed one at a time.
	/// </summary>
	[Serializable]
	public abstract partial class RibbonEditableCollectionBase<T> : RibbonKeyedCollectionBase<T> where T : KeyedSubObjectBase
	{
		protected RibbonEditableCollectionBase()
		{
		}

		protected RibbonEditableCollectionBase(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		protected abstract T CreateItem(string key, string caption);

		protected abstract void OnChanged();

		public T Add(string key)
		{
			return this.Add(key, key);
		}

		public T Add(string key, string caption)
		{
			T item = this.CreateItem(key, caption);
			this.Add(item);
			return item;
		}

		public int Add(T item)
		{
			this.Insert(this.Count, item);
			return this.Count - 1;
		}

		public void AddRange(T[] items)
		{
			foreach (T item in items)
				this.Add(item);
		}

		public void Insert(int index, T item)
		{
			this.InternalInsert(index, item);
			this.SetParent(item, true);
			this.OnChanged();
		}

		public void Remove(T item)
		{
			int index = this.IndexOf(item);
			if (index >= 0)
				this.RemoveAt(index);
		}

		public void RemoveAt(int index)
		{
			T item = this[index];
			this.InternalRemoveAt(index);
			this.SetParent(item, false);
			this.OnChanged();
		}

		public void Clear()
		{
			while (this.Count > 0)
				this.RemoveAt(this.Count - 1);
		}
	}
}

namespace Infragistics.Win.UltraWinToolbars
{
	internal static partial class RibbonUtils
	{
		/// <summary>Reads a serialized value of the field's own type; returns current when the entry holds none.</summary>
		internal static T Read<T>(SerializationEntry entry, T current)
		{
			return (T)Utils.DeserializeProperty(entry, typeof(T), current);
		}

		/// <summary>The owner's tools collection, created or given its owner on first use.</summary>
		internal static ToolsCollection OwnedTools(ref ToolsCollection tools, IToolsCollectionOwner owner)
		{
			if (tools == null)
				tools = new ToolsCollection(owner);
			else if (tools.CollectionOwner == null)
				tools.InitOwner(owner);

			return tools;
		}
	}
}
