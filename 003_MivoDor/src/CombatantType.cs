using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// A combatant type. Sub types belong to a parent type.
	/// </summary>
	public class CombatantType : BaseLanguageData
	{
		/// <summary>
		/// Is the type a sub type of another type?
		/// </summary>
		[ORKEditorHelp("Is Sub Type", "This combatant type is a sub type of another combatant type.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of this combatant type.", "")]
		public bool isSubType = false;

		/// <summary>
		/// The parent type if this is a sub type.
		/// </summary>
		[ORKEditorHelp("Parent Combatant Type", "Select the combatant type that is the parent type of this combatant type.", "")]
		[ORKEditorInfo(ORKDataType.CombatantTypes, endFoldout = true)]
		[ORKEditorLayout("isSubType", true, endCheckGroup = true)]
		public int parentTypeID = 0;

		/// <summary>
		/// Creates a combatant type.
		/// </summary>
		public CombatantType()
		{
		}

		/// <summary>
		/// Creates a combatant type with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public CombatantType(string name) : base(name)
		{
		}

		/// <summary>
		/// The parent type ID, -1 if this isn't a sub type.
		/// </summary>
		public int ParentType
		{
			get
			{
				if(this.isSubType && this.realID != this.parentTypeID)
				{
					return this.parentTypeID;
				}
				return -1;
			}
		}

		/// <summary>
		/// True if another combatant type has this type as its parent type.
		/// </summary>
		public bool HasSubTypes()
		{
			for(int i = 0; i < ORK.CombatantTypes.Count; i++)
			{
				if(ORK.CombatantTypes.Get(i).ParentType == this.realID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True if this type is a (direct or indirect) sub type of the parent type.
		/// </summary>
		/// <param name="parentID">The parent type ID.</param>
		public bool IsSubTypeOf(int parentID)
		{
			if(this.isSubType && this.parentTypeID != this.realID)
			{
				if(this.parentTypeID == parentID)
				{
					return true;
				}
				return ORK.CombatantTypes.Get(this.parentTypeID).IsSubTypeOf(parentID);
			}
			return false;
		}

		/// <summary>
		/// Adds the type to the list if it is the parent type or one level below it; a deeper
		/// type adds its ancestor one level below the parent. -2 adds every type, -1 the roots.
		/// </summary>
		/// <param name="parentID">The parent type ID.</param>
		/// <param name="list">The list.</param>
		public void AddTypeToList(int parentID, ref List<int> list)
		{
			int id = -1;
			if(parentID == -2 || this.ID == parentID || this.ParentType == parentID)
			{
				id = this.ID;
			}
			else if(this.ParentType >= 0 && this.IsSubTypeOf(parentID))
			{
				CombatantType type = this;
				while(type.ParentType != parentID)
				{
					type = ORK.CombatantTypes.Get(type.ParentType);
				}
				id = type.ID;
			}
			else if(parentID == -1)
			{
				CombatantType type = this;
				while(type.ParentType >= 0)
				{
					type = ORK.CombatantTypes.Get(type.ParentType);
				}
				id = type.ID;
			}
			if(id >= 0 && !list.Contains(id))
			{
				list.Add(id);
			}
		}
	}
}
