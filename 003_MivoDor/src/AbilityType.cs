using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Ability type class.
	/// </summary>
	public class AbilityType: BaseLanguageData
	{
		public AbilityType()
		{
			this.isSubType = false;
			this.parentTypeID = 0;
			this.damageTypeID = 0;
			this.itemTypeID = 0;
		}

		[ORKEditorHelpAttribute("Is Sub Type", "This ability type is a sub type of another ability type.", ""), 
		ORKEditorInfo("Base Settings", "Define the base settings of this ability type.", "")]
		public bool isSubType;
		[ORKEditorHelpAttribute("Parent Ability Type", 
			"Select the ability type that is the parent type of this ability type." +
			"\nSelecting the this ability type as parent type will result in this type not being a sub type.", ""), 
		ORKEditorLayout("isSubType", true, endCheckGroup = true)]
		public int parentTypeID;

		[ORKEditorHelpAttribute("Damage Type", "Select the damage type for all abilities of this ability type.\n" +
		                        "The damage type defines the animation types that are used for damage, critical damage and evasion." +
		                        "\nEach ability can individually override their ability type's damage type.", "")]
		public int damageTypeID;

		[ORKEditorHelpAttribute("Item Type", 
			"Select the item type of this ability type." +
			"\nThe item type is used when listing abilities in shops.", ""), 
		ORKEditorInfo(ORKDataType.ItemType, separator = true, endFoldout = true)]
		public int itemTypeID;

		#region Creation

		/// <summary>
		/// Cached on first access. A later change to itemTypeID is not picked up once the cache is
		/// set.
		/// </summary>
		private ItemType itemType;

		#endregion

		public AbilityType(string name): base(name)
		{
			this.isSubType = false;
			this.parentTypeID = 0;
			this.damageTypeID = 0;
			this.itemTypeID = 0;
		}

		/// <summary>
		/// Gets the item type.
		/// </summary>
		/// <value>The type of the item.</value>
		public ItemType ItemType
		{
			get
			{
				if(this.itemType == null)
				{
					this.itemType = ORK.ItemTypes.Get(this.itemTypeID);
				}

				return this.itemType;
			}
		}
		
		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>The text code.</returns>
		public override string GetIconTextCode()
		{
			return TextCode.AbilityTypeIcon + this.realID + "#";
		}
		
		/// <summary>
		/// Gets the parent type.
		/// </summary>
		/// <value>The parent type.</value>
		public int ParentType
		{
			get
			{
				// Returns -1 for root types, including one that names itself as parent.
				if(this.isSubType && this.realID != this.parentTypeID)
				{
					return this.parentTypeID;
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
				if(this.isSubType && this.realID != this.parentTypeID)
				{
					// Recurses to the top. A parent cycle between different types would recurse
					// without end.
					return ORK.AbilityTypes.Get(this.parentTypeID).RootType;
				}

				return this.realID;
			}
		}

		/// <summary>
		/// Determines whether this instance has sub types.
		/// </summary>
		/// <returns><c>true</c> if instance has sub types; otherwise, <c>false</c>.</returns>
		public bool HasSubTypes()
		{
			// Scans every type, so the cost grows with the number of types.
			for(int a = 0; a < ORK.AbilityTypes.Count; a++)
			{
				if(ORK.AbilityTypes.Get(a).ParentType == this.realID)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether this instance is sub type of the specified parentID.
		/// </summary>
		/// <returns><c>true</c> if this instance is sub type of the specified parentID; otherwise, <c>false</c>.</returns>
		/// <param name="parentID">Parent ID.</param>
		public bool IsSubTypeOf(int parentID)
		{
			if(this.isSubType && this.parentTypeID != this.realID)
			{
				if(this.parentTypeID == parentID)
				{
					return true;
				}
				else
				{
					// Checks ancestors recursively. It is true only for a proper ancestor, never
					// for the type itself.
					return ORK.AbilityTypes.Get(this.parentTypeID).IsSubTypeOf(parentID);
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the parent type that is after the given parentID when traversing up the parent type hierarchy.
		/// </summary>
		/// <returns>The parent type after.</returns>
		/// <param name="parentID">Parent ID.</param>
		public int GetParentTypeAfter(int parentID)
		{
			if(this.isSubType && this.parentTypeID != this.realID)
			{
				// When the direct parent is the target, this type is the child of parentID on the
				// path.
				if(this.ParentType == parentID)
				{
					return this.ID;
				}
				else
				{
					return ORK.AbilityTypes.Get(this.ParentType).GetParentTypeAfter(parentID);
				}
			}

			// At a root, -1 asks for the topmost type, which is this one. Any other target isn't
			// an ancestor, so the result is -1.
			return ((parentID == -1) ? this.ID : -1);
		}

		/// <summary>
		/// Adds the this ability type (or its highest non-matching parent) to list.
		/// </summary>
		/// <param name="parentID">Parent ID.</param>
		/// <param name="list">List.</param>
		public void AddTypeToList(int parentID, ref List<int> list)
		{
			// -2 adds the type itself. A match with the type itself or its direct parent also adds
			// it directly, and duplicates are skipped.
			if((parentID == -2 || this.ID == parentID) || this.ParentType == parentID)
			{
				if(!list.Contains(this.ID))
				{
					list.Add(this.ID);
				}
			}
			else if(parentID == -1 || this.IsSubTypeOf(parentID))
			{
				// get highest non parentID
				int highestID = this.GetParentTypeAfter(parentID);
				if(highestID != -1 && !list.Contains(highestID))
				{
					list.Add(highestID);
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

		/// <summary>
		/// Adds the type path.
		/// </summary>
		/// <param name="list">List.</param>
		private void AddTypePath(ref List<int> list)
		{
			// Inserting at the front while walking up leaves the root first and this type last,
			// for example [root, parent, this].
			list.Insert(0, this.realID);
			// The Contains check stops a parent cycle from looping forever.
			if(this.ParentType != -1 && !list.Contains(this.ParentType))
			{
				ORK.AbilityTypes.Get(this.ParentType).AddTypePath(ref list);
			}
		}
	}
}
