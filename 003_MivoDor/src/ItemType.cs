using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Item type.
	/// </summary>
	public class ItemType : BaseLanguageData
	{
		/// <summary>
		/// True when the item type has a parent type.
		/// </summary>
		[ORKEditorHelp("Is Sub Type", "This item type is a sub type of another item type.",""), 
		 ORKEditorInfo("Base Settings", "Define the base settings of this item type.", "")]
		public bool isSubType = false;
		/// <summary>
		/// The parent type of this type.
		/// </summary>
		[ORKEditorHelp("Parent Item Type","Select the item type that is the parent type of this item type." +
		               "\nSelecting the this item type as parent type will result in this type not being a sub type.", ""),
		 ORKEditorLayout("isSubType", true, endCheckGroup=true)]
		public int parentTypeID = 0;
		/// <summary>
		/// The ID of the selected damage type.
		/// </summary>
		[ORKEditorHelp("Damage Type", "Select the damage type for all items of this item type.\n" +
		               "The damage type defines the animation types that are used for damage, critical damage and evasion." +
		               "\nEach item can individually override their item type\'s damage type.","")]
		public int damageTypeID = 0;

		#region Constructors

		/// <summary>
		/// Creates a new item type instance.
		/// </summary>
		public ItemType()
		{
			// Defaults: no parent, damage type 0.
			this.isSubType = false;
			this.parentTypeID = 0;
			this.damageTypeID = 0;
		}

		/// <summary>
		/// Creates a new item type instance.
		/// </summary>
		/// <param name="name">Name.</param>
		public ItemType(string name) : base(name)
		{
			this.isSubType = false;
			this.parentTypeID = 0;
			this.damageTypeID = 0;
		}

		#endregion

		/// <summary>
		/// Gets the parent type id if this type has one.
		/// </summary>
		/// <value>The parent type.</value>
		public int ParentType
		{
			get
			{
				if(isSubType)
				{
					// A type naming itself as parent counts as having no parent, which stops self
					// recursion.
					if(this.realID == parentTypeID)
					{
						// cannot use itself as parent
						return -1;
					}
					// subtype
					return parentTypeID;
				}
				// -1 means no parent.
				return -1;
			}
		}

		/// <summary>
		/// Gets the root type, when the type does not have a parent, this type will be returned.
		/// </summary>
		/// <value>The root type.</value>
		public int RootType
		{
			get
			{
				// Walks up the parents until a type with no parent or a self parent. A longer
				// cycle, e.g. A parent of B and B parent of A, would recurse without end.
				if(isSubType)
				{
					if(this.realID == parentTypeID)
					{
						// cannot use itself as parent
						return realID;
					}
					// subtype
					return ORK.ItemTypes.Get(parentTypeID).RootType;
				}
				return realID;
			}
		}

		/// <summary>
		/// Determines whether this instance has sub types.
		/// </summary>
		/// <returns><c>true</c> if this instance has sub types; otherwise, <c>false</c>.</returns>
		public bool HasSubTypes()
		{
			// Scans all item types, so the cost grows with the number of types.
			for(int i=0; i<ORK.ItemTypes.Count; i++)
			{
				if(ORK.ItemTypes.Get(i).ParentType == this.realID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Determines whether this instance is sub type of the specified parent type.
		/// </summary>
		/// <returns><c>true</c> if this instance is sub type of the specified parent parent type; otherwise, <c>false</c>.</returns>
		/// <param name="parentID">Parent ID.</param>
		public bool IsSubTypeOf(int parentID)
		{
			// Compares the direct parent first, then recurses upward; same cycle rule as RootType.
			if(isSubType)
			{
				if(this.parentTypeID == this.realID)
				{
					// cannot use itself as parent
					return false;
				}

				// get parent of parent recusively
				if(this.parentTypeID == parentID)
				{
					// yes
					return true;
				}
				else
				{
					// next parent
					return ORK.ItemTypes.Get(this.parentTypeID).IsSubTypeOf(parentID);
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the item type that ends after the parent type.
		/// </summary>
		/// <returns>The parent ID type.</returns>
		/// <param name="parentID">Parent ID.</param>
		public int GetParentTypeAfter(int parentID)
		{
			// Returns the type on this type's path whose parent is parentID, e.g. with path 1 > 4
			// > 7, asking 7 for parent 1 gives 4.
			if(isSubType)
			{
				if(parentTypeID == realID)
				{
					// cannot use itself as parent
					return -1;
				}
				
				// get parent of parent recusively
				if(ParentType == parentID)
				{
					// yes
					return ID;
				}
				else
				{
					// next parent
					return ORK.ItemTypes.Get(ParentType).GetParentTypeAfter(parentID);
				}
			}
			// A root type is the answer only when asking for the top level (-1).
			return parentID == -1 ? ID : -1;
		}

		/// <summary>
		/// Adds the itemtype to the given list.
		/// </summary>
		/// <param name="parentID">Parent ID.</param>
		/// <param name="list">List.</param>
		public void AddTypeToList(int parentID, 
		                ref List<int> list)
		{
			// -2 adds every type as itself; otherwise the type is added when it is the parent
			// asked for or a direct child of it.
			if(parentID == -2 || this.ID == parentID || ParentType == parentID)
			{
				if(!list.Contains(this.ID))
				{
					list.Add(this.ID);
				}
			}
			else if(parentID == -1 || this.IsSubTypeOf(parentID))
			{
				int typeid = GetParentTypeAfter(parentID);
				if(typeid != -1 && !list.Contains(typeid))
				{
					list.Add(typeid);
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
			this.AddTypePath(ref list);
			return list;
		}
		
		void AddTypePath(ref List<int> list)
		{
			// Inserting at the front gives root first, e.g. 1, 4, 7 for type 7.
			list.Insert(0, this.realID);
			// The Contains check stops a parent cycle from looping.
			if(ParentType != -1
			   && !list.Contains(ParentType))
			{
				ORK.ItemTypes.Get(ParentType).AddTypePath(ref list);
			}
		}

		/// <summary>
		/// Gets the icon textcode.
		/// </summary>
		/// <returns>The icon textcode.</returns>
		public override string GetIconTextCode()
		{
			return TextCode.ItemTypeIcon + this.realID + "#";
		}
	}
}
