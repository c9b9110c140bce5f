namespace MivoDor
{
	using System.Collections.Generic;
	
	/// <summary>
	/// Limit item used in the learn list.
	/// </summary>
	public class LimitItem : BaseData
	{
		/// <summary>
		/// The item types.
		/// </summary>
		[ORKEditorHelp("Item Type", "Select the item type.", "")]
		[ORKEditorInfo(	ORKDataType.ItemType, noAutoAdd=true)]
		[ORKEditorArray(false,
		                "Add Item Type", "Adds an item type.",
		                "", "Remove", "Removes the item type.", "",
		                isHorizontal=true)]
		public int[] itemType = new int[0];
		/// <summary>
		/// The items.
		/// </summary>
		[ORKEditorHelp("Item", "Select the item.", "")]
		[ORKEditorInfo(	ORKDataType.Item, noAutoAdd=true)]
		[ORKEditorArray(false, 
		                "Add Item", "Adds an item.", 
		                "", "Remove", "Removes the item.", "",
		                isHorizontal=true)]
		public int[] item = new int[0];

		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.LimitItem"/> class.
		/// </summary>
		public LimitItem()
		{
			
		}
		
		/// <summary>
		/// Updates the data from a DataObject.
		/// </summary>
		/// <param name="data">The DataObject.</param>
		public void UpdateData(DataObject data, string typeName, string name)
		{
			// Both arrays are read using key names given by the caller, so the same class serves
			// differently named fields.
			data.Get(typeName, out this.itemType);
			data.Get(name, out this.item);
		}

		/// <summary>
		/// Determines if the limit item types contains a specific item.
		/// </summary>
		/// <returns><c>true</c> if is contains the specified item and item type; otherwise, <c>false</c>.</returns>
		/// <param name="itemID">Item-ID.</param>
		/// <param name="typeID">Item type-ID.</param>
		public bool Contains(int itemID, int typeID)
		{
			// Matches when the item's type path hits a listed type, or when the item id itself is
			// listed. Empty lists match nothing.
			return ContainsType(typeID) || Contains(itemID);
		}

		/// <summary>
		/// Determines if the limit item types contains a specific item.
		/// </summary>
		/// <returns><c>true</c> if is contains the specified item; otherwise, <c>false</c>.</returns>
		/// <param name="itemID">Item-ID.</param>
		public bool Contains(int itemID)
		{
			for(int i = 0; i < this.item.Length; i++)
			{
				if(this.item[i] == itemID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Determines if the set item types contains a specific item type.
		/// </summary>
		/// <returns><c>true</c> if is contains the specified item type; otherwise, <c>false</c>.</returns>
		/// <param name="typeID">Item type-ID.</param>
		public bool ContainsType(int typeID)
		{
			// An empty type list returns false without looking up the type ID.
			if(this.itemType.Length != 0)
			{
				// Checks the item type and each entry in its type path against the list, so a
				// listed type also matches items whose type path contains it.
				// ORK.ItemTypes.Get(typeID) must resolve to a type.
				List<int> typePath = ORK.ItemTypes.Get(typeID).GetTypePath();
				for(int i = 0; i < this.itemType.Length; i++)
				{
					for(int t = 0; t < typePath.Count; t++)
					{
						if(this.itemType[i] == typePath[t])
						{
							return true;
						}
					}
				}
			}
			return false;
		}
	}
}
