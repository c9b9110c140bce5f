using System;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Crafting type.
	/// </summary>
	public class CraftingType : BaseLanguageData
	{
		#region Variables Declaration
		//-------------------------
		
		private ItemType itemType;
		
		//-------------------------
		#endregion
		
		#region Variables
		//-------------------------
		
		[ORKEditorHelp("Is Sub Type", "This crafting type is a sub type of another crafting type.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of this crafting type.", "")]
		public bool isSubType;
		
		[ORKEditorHelp("Parent Crafting Type", "Select the crafting type that is the parent type of this " +
							"crafting type.\nSelecting the this crafting type as parent type will result in " +
							"this type not being a sub type.", "")]
		[ORKEditorLayout("isSubType", true, endCheckGroup = true)]
		public int parentTypeID;
		
		[ORKEditorHelp("Item Type", "Select the item type of this crafting type.\n" +
								"The item type is used when listing crafting recipes in shops or inventory menus.", "")]
		[ORKEditorInfo(ORKDataType.ItemType, separator = true, endFoldout = true)]
		public int itemTypeID;
		
		//-------------------------
		#endregion
		
		#region Methods
		//-------------------------
		public CraftingType()
		{
			isSubType = false;
			parentTypeID = 0;
			itemTypeID = 0;
		}
		
		public CraftingType(string name) : base(name)
		{
			isSubType = false;
			parentTypeID = 0;
			itemTypeID = 0;
		}
		
		//-------------------------
		#endregion
		
		#region Methods (Get)
		//-------------------------
		
		/// <summary>
		/// Gets the item type.
		/// </summary>
		/// <value>The item type.</value>
		public ItemType ItemType
		{
			get
			{
				// Cached on first access; changing itemTypeID later will not refresh it.
				if(this.itemType == null)
				{
					this.itemType = ORK.ItemTypes.Get(itemTypeID);
				}
				return itemType;
			}
		}
		
		/// <summary>
		/// Gets the parent type.
		/// </summary>
		/// <value>The parent type.</value>
		public int ParentType
		{
			get
			{
				// A type naming itself as parent is treated as a root type, which the editor help
				// also promises; -1 means no parent.
				if(isSubType && realID != parentTypeID)
				{
					return parentTypeID;
				}
				return -1;
			}
		}
		
		/// <summary>
		/// Gets the root type.
		/// </summary>
		/// <value>The root type.</value>
		public int RootType
		{
			get
			{
				if(isSubType && realID != parentTypeID)
				{
					// Walks up the parent chain recursively; a cycle between two or more types
					// would recurse without end.
					return ORK.CraftingTypes.Get(this.parentTypeID).RootType;
				}
				return realID;
			}
		}
		
		/// <summary>
		/// Checks if this crafting type has sub types.
		/// </summary>
		/// <returns><c>true</c>, if sub types exists, <c>false</c> otherwise.</returns>
		public bool HasSubTypes()
		{
			for(int i = 0; i < ORK.CraftingTypes.Count; i++)
			{
				// Scans every crafting type, so this costs a full pass per call.
				if(ORK.CraftingTypes.Get(i).ParentType == this.realID)
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Checks if the crafting type is a sub type of another crafting type.
		/// </summary>
		/// <returns><c>true</c>, if it is a sub type of the given parent ID, <c>false</c> otherwise.</returns>
		/// <param name="parentID">Parent type ID to check.</param>
		public bool IsSubTypeOf(int parentID)
		{
			if(isSubType && parentTypeID != realID)
			{
				if(parentTypeID == parentID)
				{
					return true;
				}
				else
				{
					// Recursive check up the chain, true if parentID is any ancestor, not only the
					// direct parent.
					return ORK.CraftingTypes.Get(parentTypeID).IsSubTypeOf(parentID);
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gets the sub crafting type after the parent.
		/// </summary>
		/// <returns>The crafting type path after the parent ID.</returns>
		/// <param name="parentID">Parent type ID.</param>
		public int GetParentTypeAfter(int parentID)
		{
			// Returns the child of parentID on this type's path to the root, e.g. path 1 > 4 > 7
			// with parentID 1 gives 4 when called on 7. For a root type it returns itself only
			// when asked for the top level (-1).
			if(isSubType && parentTypeID != realID)
			{
				if(ParentType == parentID)
				{
					return this.ID;
				}
				else
				{
					return ORK.CraftingTypes.Get(ParentType).GetParentTypeAfter(parentID);
				}
			}
			return parentID == -1 ? this.ID : -1;
		}
		
		/// <summary>
		/// Adds the type to a list.
		/// </summary>
		/// <param name="parentID">Parent type ID.</param>
		/// <param name="list">ID list.</param>
		public void AddTypeToList(int parentID, ref List<int> list)
		{
			// -2 adds every type; otherwise a type is added when it is the given parent or its
			// direct child. Duplicates are never added.
			if(parentID == -2 || this.ID == parentID || ParentType == parentID)
			{
				if(!list.Contains(this.ID))
				{
					list.Add(this.ID);
				}
			}
			else if(parentID == -1 || IsSubTypeOf(parentID))
			{
				int newParentID = GetParentTypeAfter(parentID);
				if(newParentID != -1 && !list.Contains(newParentID))
				{
					list.Add(newParentID);
				}
			}
		}
		
		/// <summary>
		/// Gets the type path.
		/// </summary>
		/// <returns>The type path.</returns>
		public List<int> GetTypePath()
		{
			List<int> list = new List<int>();
			AddTypePath(ref list);
			return list;
		}
		
		/// <summary>
		/// Adds the type path.
		/// </summary>
		/// <param name="list">List.</param>
		private void AddTypePath(ref List<int> list)
		{
			// Inserting at the front builds the path root first, e.g. 1, 4, 7; the Contains check
			// stops a parent cycle from looping forever.
			list.Insert(0, realID);
			if(ParentType != -1 && !list.Contains(ParentType))
			{
				ORK.CraftingTypes.Get(ParentType).AddTypePath(ref list);
			}
		}

		public override string GetIconTextCode()
		{
			return TextCode.CraftingTypeIcon + realID + "#";
		}
		
		//-------------------------
		#endregion
	}
}
