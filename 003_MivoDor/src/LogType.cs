/*
 * Defines a log type that can sit below another log type, forming a tree in ORK.LogTypes. The tree
 * rules match those of area types. A type is a sub type only if isSubType is on and parentTypeID
 * is not its own realID, and each walk continues in the parent fetched from ORK.LogTypes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;

namespace MivoDor
{
	[Serializable]
	public class LogType : BaseLanguageData
	{
		[ORKEditorInfo(
			"Base Settings",
			"Define the base settings of this log type.",
			"")]
		[ORKEditorHelp(
			"Is Sub Type",
			"This log type is a sub type of another log type.",
			""
			)]
		public bool isSubType = false;
		[ORKEditorHelp(
			"Parent Log Type",
			"Select the log type that is the parent type of this log type.\nSelecting the this log type as parent type will result in this type not being a sub type.",
			""
			)]
		[ORKEditorLayout("isSubType", true, endCheckGroup = true)]
		public int parentTypeID = 0;

		public LogType()
		{}
		
		public LogType(string name) : base(name)
		{}

		public int ParentType
		{
			get
			{
				// -1 marks a top-level type, including one that names itself as parent.
				if (this.isSubType == true && this.realID != this.parentTypeID)
				{
					return this.parentTypeID;
				}
				return -1;
			}
		}

		public int RootType
		{
			get
			{
				if (this.isSubType == true && this.realID != this.parentTypeID)
				{
					// Recurses up one parent at a time until it reaches a type without a parent,
					// then returns that type's realID.
					return ORK.LogTypes.Get(this.parentTypeID).RootType;
				}
				return this.realID;
			}
		}

		public bool HasSubTypes()
		{
			for (int i = 0; i < ORK.LogTypes.Count; i++)
			{
				if (ORK.LogTypes.Get(i).ParentType == this.realID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns true if parentID appears anywhere up the chain, not just as the direct parent.
		/// </summary>
		public bool IsSubTypeOf(int parentID)
		{
			if (this.isSubType == true && this.parentTypeID != this.realID)
			{
				if (this.parentTypeID == parentID)
				{
					return true;
				}
				return ORK.LogTypes.Get(this.parentTypeID).IsSubTypeOf(parentID);
			}
			return false;
		}

		/// <summary>
		/// Gives the ancestor, or this type itself, directly below parentID. With parentID -1 this
		/// is the root. A result of -1 means parentID is not above this type.
		/// </summary>
		public int GetParentTypeAfter(int parentID)
		{
			if (this.isSubType == true && this.parentTypeID != this.realID)
			{
				if (this.ParentType == parentID)
				{
					return this.ID;
				}
				return ORK.LogTypes.Get(this.ParentType).GetParentTypeAfter(parentID);
			}
			return parentID == -1 ? this.ID : -1;
		}

		/// <summary>
		/// With -2 every type lists itself. Otherwise parentID and its direct children list
		/// themselves, and deeper descendants list their branch just below parentID, with each ID
		/// added at most once.
		/// </summary>
		public void AddTypeToList(int parentID, ref List<int> list)
		{
			if (parentID == -2 || this.ID == parentID || this.ParentType == parentID)
			{
				if (!list.Contains(this.ID))
				{
					list.Add(this.ID);
				}
			}
			else if (parentID == -1 || this.IsSubTypeOf(parentID))
			{
				int typeID = this.GetParentTypeAfter(parentID);
				if (typeID != -1 && !list.Contains(typeID))
				{
					list.Add(typeID);
				}
			}
		}

		public List<int> GetTypePath()
		{
			List<int> list = new List<int>();
			this.AddTypePath(ref list);
			return list;
		}

		private void AddTypePath(ref List<int> list)
		{
			// Inserting at the front gives a root-first path, and the Contains check ends the walk
			// on a repeated type.
			list.Insert(0, this.realID);
			if (this.ParentType != -1 && !list.Contains(this.ParentType))
			{
				ORK.LogTypes.Get(this.ParentType).AddTypePath(ref list);
			}
		}
		
		public override string GetIconTextCode()
		{
			return TextCode.LogTypeIcon + this.realID + "#";
		}
	}
}
