namespace MivoDor
{
	using System.Collections.Generic;

	/// <summary>
	/// Item box class that contains shortcuts.
	/// </summary>
	public class ItemBoxData : ISaveData
	{
		/// <summary>
		/// 0 until set. The constructor documents -1 as no limit.
		/// </summary>
		private float spaceLimit = 0;
		/// <summary>
		/// Null after the parameterless constructor until LoadGame or the setter assigns a list.
		/// </summary>
		private List<IShortcut> items;

		/// <summary>
		/// Initializes a new instance of the MivoDor.ItemBoxData class.
		/// </summary>
		public ItemBoxData()
		{

		}

		/// <summary>
		/// Initializes a new instance of the MivoDor.ItemBoxData class.
		/// </summary>
		/// <param name="spaceLimitChange">Limit of the item box data (-1 for no limit).</param>
		/// <param name="items">Items of the item box data as shortcut list.</param>
		public ItemBoxData(float spaceLimitChange, List<IShortcut> items)
		{
			this.spaceLimit = spaceLimitChange;
			// The caller's list is stored by reference, so later changes to it show up here.
			this.items = items;
		}

		/// <summary>
		/// Gets or sets the space limit.
		/// </summary>
		/// <value>The limit.</value>
		public float SpaceLimit
		{
			get
			{
				return this.spaceLimit;
			}
			set
			{
				this.spaceLimit = value;
			}
		}

		/// <summary>
		/// Gets or sets the of the item box as IShortcut list.
		/// </summary>
		/// <value>The items.</value>
		public List<IShortcut> Items
		{
			get
			{
				return this.items;
			}
			set
			{
				this.items = value;
			}
		}

		/// <summary>
		/// Saves the game.
		/// </summary>
		/// <returns>Returns a DataObject instance containing saved ItemBoxData informations.</returns>
		public DataObject SaveGame()
		{
			DataObject obj = new DataObject();
			obj.Set("spaceLimit", this.spaceLimit);
			// A null list saves no "items" entry. LoadGame then produces an empty list.
			if (this.items != null)
			{
				DataObject[] data = new DataObject[this.items.Count];
				for (int i = 0; i < data.Length; i++)
				{
					// Every item must also implement ISaveData, or the cast throws
					// InvalidCastException.
					data[i] = items[i].SaveGame();
				}
				obj.Set("items", data);
			}
			return obj;
		}

		/// <summary>
		/// Loads the game.
		/// </summary>
		/// <param name="data">DataObject instance to load saved information from.</param>
		public void LoadGame(DataObject data)
		{
			// A fresh list is made before reading, so null data leaves an empty list and
			// spaceLimit unchanged.
			this.items = new List<IShortcut>();
			if (data != null)
			{
				data.Get("spaceLimit", ref this.spaceLimit);
				DataObject[] itemData = data.GetFileArray("items");
				if (itemData != null)
				{
					for (int i = 0; i < itemData.Length; i++)
					{
						// Entries that fail to load are dropped, so the loaded count can be lower
						// than the saved count.
						IShortcut item = ShortcutHelper.Load(itemData[i]);
						if (item != null)
						{
							this.items.Add(item);
						}
					}
				}
			}
		}
	}
}
