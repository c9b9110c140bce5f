using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// A list of items with unique IDs that can be found by their ID.
	/// </summary>
	public class GUIDCollection<T> where T : IGUID
	{
		private List<T> list = new List<T>();

		private Dictionary<string, T> byGUID = new Dictionary<string, T>();

		/// <summary>
		/// Creates an empty collection.
		/// </summary>
		public GUIDCollection()
		{
		}

		/// <summary>
		/// The number of items.
		/// </summary>
		public int Count
		{
			get { return this.list.Count; }
		}

		/// <summary>
		/// A new list of the items, in the order they were added.
		/// </summary>
		public List<T> Values
		{
			get { return new List<T>(this.list); }
		}

		/// <summary>
		/// Creates an ID no item of the collection has.
		/// </summary>
		public string CreateGUID()
		{
			string guid = System.Guid.NewGuid().ToString();
			while(this.byGUID.ContainsKey(guid))
			{
				guid = System.Guid.NewGuid().ToString();
			}
			return guid;
		}

		/// <summary>
		/// Adds the item (an item with the same ID is replaced).
		/// </summary>
		public void Add(T item)
		{
			// an item without ID gets a new one (e.g. a split stack)
			if(string.IsNullOrEmpty(item.GUID))
			{
				item.GUID = this.CreateGUID();
			}
			T old;
			if(this.byGUID.TryGetValue(item.GUID, out old))
			{
				this.list.Remove(old);
			}
			this.byGUID[item.GUID] = item;
			this.list.Add(item);
		}

		/// <summary>
		/// Adds the items.
		/// </summary>
		public void AddRange(IEnumerable<T> items)
		{
			foreach(T item in items)
			{
				this.Add(item);
			}
		}

		/// <summary>
		/// Adds the item if it isn't in the collection.
		/// </summary>
		public void AddIfNotYetAdded(T item)
		{
			if(!this.Contains(item))
			{
				this.Add(item);
			}
		}

		/// <summary>
		/// True if the item is in the collection.
		/// </summary>
		public bool Contains(T item)
		{
			return item != null && this.list.Contains(item);
		}

		/// <summary>
		/// Returns the item with the ID (default if there is none).
		/// </summary>
		public T Get(string guid)
		{
			T item;
			return guid != null && this.byGUID.TryGetValue(guid, out item) ? item : default(T);
		}

		/// <summary>
		/// Removes the item; returns false if it wasn't in the collection.
		/// </summary>
		public bool Remove(T item)
		{
			if(this.list.Remove(item))
			{
				this.byGUID.Remove(item.GUID);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Finds the item under its new ID after its ID changed.
		/// </summary>
		public void GUIDChanged(T item, string oldGUID)
		{
			T stored;
			if(oldGUID != null && this.byGUID.TryGetValue(oldGUID, out stored) && ReferenceEquals(stored, item))
			{
				this.byGUID.Remove(oldGUID);
				this.byGUID[item.GUID] = item;
			}
		}

		/// <summary>
		/// Removes all items.
		/// </summary>
		public void Clear()
		{
			this.list.Clear();
			this.byGUID.Clear();
		}
	}
}
