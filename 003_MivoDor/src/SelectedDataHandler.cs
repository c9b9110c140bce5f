namespace MivoDor
{
	using System;
	using System.Collections.Generic;
	using System.Collections;

	/// <summary>
	/// Class for keeping track of selected objects.
	/// </summary>
	public class SelectedDataHandler
	{
		/// <summary>
		/// Created lazily by Set, Add or the key constructor. Every reader treats null as empty.
		/// </summary>
		private Dictionary<string, List<object>> selectedData;
		
		/// <summary>
		/// Initializes a new instance of the MivoDor.SelectedDataHandler class.
		/// </summary>
		public SelectedDataHandler()
		{
		}

		/// <summary>
		/// Initializes a new instance of the MivoDor.SelectedDataHandler class.
		/// </summary>
		/// <param name="key">Key of the data.</param>
		/// <param name="data">Object to be added.</param>
		public SelectedDataHandler(string key, object data)
		{
			selectedData = new Dictionary<string, List<object>>();
			Change(key, data, ListChangeType.Add);
		}

		/// <summary>
		/// Clear this instance.
		/// </summary>
		public void Clear()
		{
			if (this.selectedData != null)
			{
				this.selectedData.Clear();
			}
		}

		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
		public int Count
		{
			get
			{
				// Counts keys, not the objects stored under them.
				return this.selectedData != null ? this.selectedData.Count : 0;
			}
		}

		/// <summary>
		/// Check if the selected data contains entries for the given key.
		/// </summary>
		/// <returns><c>true</c>, if key exists, <c>false</c> otherwise.</returns>
		/// <param name="key">Key to check.</param>
		public bool ContainsKey(string key)
		{
			return this.selectedData != null && this.selectedData.ContainsKey(key);
		}

		/// <summary>
		/// Gets the number of selected objects for the key.
		/// </summary>
		/// <returns>The amount of selected object for the key.</returns>
		/// <param name="key">Key.</param>
		public int GetCount(string key)
		{
			List<object> list;
			if (this.selectedData != null && this.selectedData.TryGetValue(key, out list) == true)
			{
				return list.Count;
			}
			return 0;
		}

		/// <summary>
		/// Get the selected objects for the key.
		/// </summary>
		/// <returns>The list of the key, <c>null</c> if there is no data for the key.</returns>
		/// <param name="key">The key.</param>
		public List<object> Get(string key)
		{
			List<object> list;
			if (this.selectedData != null && this.selectedData.TryGetValue(key, out list) == true)
			{
				// This is the stored list itself, so changing it changes the selection.
				return list;
			}
			return null;
		}

		/// <summary>
		/// Get the selected objects for the key and adds it to the given object collection.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="add">Add.</param>
		public void Get(string key, ref List<object> add)
		{
			// Appends to add without clearing it first. add must not be null if the key exists.
			List<object> list;
			if (this.selectedData != null && this.selectedData.TryGetValue(key, out list) == true)
			{
				for (int i = 0; i < list.Count; i++)
				{
					add.Add(list[i]);
				}
			}
		}

		/// <summary>
		/// Change the specified key, data and changeType.
		/// The data can either be a single object or an IList of objects depending on the changeType.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="data">Data.</param>
		/// <param name="changeType">Change type.</param>
		public void Change(string key, object data, ListChangeType changeType)
		{
			// Clear drops the whole key, and data is ignored.
			if (ListChangeType.Clear == changeType)
			{
				// clear the selected object from the key. (data = null)
				if (this.selectedData != null && this.selectedData.ContainsKey(key) == true)
				{
					this.selectedData.Remove(key);
				}
				return;
			}
			if (ListChangeType.Set == changeType)
			{
				// clears the selected object from the key, then adds the data.
				if (this.selectedData == null)
				{
					this.selectedData = new Dictionary<string, List<object>>();
				}
				List<object> oldData;
				if (this.selectedData.TryGetValue(key, out oldData) == true)
				{
					// The existing list is reused rather than replaced, so lists returned by Get
					// see the new contents.
					oldData.Clear();
				}
				else
				{
					oldData = new List<object>();
					this.selectedData.Add(key, oldData);
				}
				// An IList is flattened into single entries. Any other value, null included,
				// becomes one entry.
				if (data is IList)
				{
					IList col = (IList)data;
					for (int i = 0; i < col.Count; i++)
					{
						oldData.Add(col[i]);
					}
				}
				else
				{
					oldData.Add(data);
				}
				return;
			}
			// Remove with no dictionary does nothing. Add creates the dictionary and the key's
			// list on demand.
			if (ListChangeType.Remove != changeType || this.selectedData != null)
			{
				// ADD: adds the data to the key.
				// REMOVE: remove the data from the key.
				if (this.selectedData == null)
				{
					this.selectedData = new Dictionary<string, List<object>>();
				}
				List<object> oldData;
				if (this.selectedData.TryGetValue(key, out oldData) == false)
				{
					oldData = new List<object>();
					this.selectedData.Add(key, oldData);
				}
				if (changeType == ListChangeType.Add)
				{
					if (data is IList)
					{
						IList col = (IList)data;
						for (int i = 0; i < col.Count; i++)
						{
							oldData.Add(col[i]);
						}
					}
					else
					{
						oldData.Add(data);
					}
				}
				else if (ListChangeType.Remove == changeType)
				{
					if (data is IList)
					{
						IList col = (IList)data;
						for (int i = 0; i < col.Count; i++)
						{
							// List.Remove takes only the first equal entry, so duplicates added
							// twice need two removals.
							oldData.Remove(col[i]);
						}
					}
					else
					{
						oldData.Remove(data);
					}
				}
			}
		}
	}
}
