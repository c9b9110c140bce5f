namespace MivoDor
{
	using System.Collections.Generic;

	/// <summary>
	/// Shop data class that contains wrapper shortcuts.
	/// </summary>
	public class ShopData : ISaveData
	{
		/// <summary>
		/// 0 until set. The constructor documents -1 as no limit.
		/// </summary>
		private float spaceLimit = 0;
		/// <summary>
		/// Null after the parameterless constructor until LoadGame or the setter assigns a list.
		/// </summary>
		private List<ShopWrapperShortcut> items;

		/// <summary>
		/// Initializes a new instance of the MivoDor.ShopData class.
		/// </summary>
		public ShopData()
		{

		}

		/// <summary>
		/// Initializes a new instance of the MivoDor.ShopData class.
		/// </summary>
		/// <param name="spaceLimitChange">Limit of the shop data (-1 for no limit).</param>
		/// <param name="items">Items of the shop as shortcut list.</param>
		public ShopData(float spaceLimitChange, List<ShopWrapperShortcut> items)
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
		/// Gets or sets the items of the shop as ShopWrapperShortcut list.
		/// </summary>
		/// <value>The items.</value>
		public List<ShopWrapperShortcut> Items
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
		/// <returns>Returns a DataObject instance containing saved ShopData informations.</returns>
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
					data[i] = this.items[i].SaveGame();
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
			this.items = new List<ShopWrapperShortcut>();
			if (data != null)
			{
				data.Get("spaceLimit", ref this.spaceLimit);
				DataObject[] itemData = data.GetFileArray("items");
				if (itemData != null)
				{
					for (int i = 0; i < itemData.Length; i++)
					{
						// Entries that fail to load are skipped.
						IShortcut item = ShortcutHelper.Load(itemData[i]);
						if (item != null)
						{
							// The list only ever holds ShopWrapperShortcut entries. Any other
							// loaded shortcut is wrapped, with -1 passed as the second argument.
							if (item is ShopWrapperShortcut)
							{
								this.items.Add((ShopWrapperShortcut)item);
							}
							else
							{
								this.items.Add(new ShopWrapperShortcut(item, -1));
							}
						}
					}
				}
			}
		}
	}
}
