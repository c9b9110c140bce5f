using System.Collections.Generic;

namespace MivoDor.AI
{
	/// <summary>
	/// An AI type, used to sort AI behaviours and AI rulesets. Sub types belong to a parent type.
	/// </summary>
	public class AIType : BaseLanguageData
	{
		/// <summary>
		/// Is the type a sub type of another type?
		/// </summary>
		[ORKEditorHelp("Is Sub Type", "This AI type is a sub type of another AI type.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of this AI type.", "")]
		public bool isSubType = false;

		/// <summary>
		/// The parent type if this is a sub type.
		/// </summary>
		[ORKEditorHelp("Parent AI Type", "Select the AI type that is the parent type of this AI type.", "")]
		[ORKEditorInfo(ORKDataType.AIType, endFoldout = true)]
		[ORKEditorLayout("isSubType", true, endCheckGroup = true)]
		public int parentTypeID = 0;

		/// <summary>
		/// Creates a AI type.
		/// </summary>
		public AIType()
		{
		}

		/// <summary>
		/// Creates a AI type with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public AIType(string name) : base(name)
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
		/// True if another AI type is a sub type of this type.
		/// </summary>
		public bool HasSubTypes()
		{
			for(int i = 0; i < ORK.AITypes.Count; i++)
			{
				if(ORK.AITypes.Get(i).ParentType == this.realID)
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
				return ORK.AITypes.Get(this.parentTypeID).IsSubTypeOf(parentID);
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
				AIType type = this;
				while(type.ParentType != parentID)
				{
					type = ORK.AITypes.Get(type.ParentType);
				}
				id = type.ID;
			}
			else if(parentID == -1)
			{
				AIType type = this;
				while(type.ParentType >= 0)
				{
					type = ORK.AITypes.Get(type.ParentType);
				}
				id = type.ID;
			}
			if(id >= 0 && !list.Contains(id))
			{
				list.Add(id);
			}
		}

		/// <summary>
		/// Gets the text code of the icon, AI types have no own icon code.
		/// </summary>
		public override string GetIconTextCode()
		{
			return "";
		}
	}
}
