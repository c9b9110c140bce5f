/*
 * Defines an area type that can sit below another area type, so the types form a tree held in
 * ORK.AreaTypes. A type counts as a sub type only when isSubType is on and its parentTypeID
 * differs from its own realID. Every walk here checks this same condition and then continues in
 * the parent fetched from ORK.AreaTypes. This lets callers group types by branch, find the root or
 * build the path from the root down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MivoDor;

namespace MivoDor
{
	[Serializable]
	public class AreaType : BaseLanguageData
	{
		[ORKEditorInfo(
			"Base Settings",
			"Define the base settings of this area type.",
			"")]
		[ORKEditorHelp(
			"Is Sub Type",
			"This area type is a sub type of another area type.",
			""
			)]
		public bool isSubType = false;
		[ORKEditorHelp(
			"Parent Area Type",
			"Select the area type that is the parent type of this area type.\nSelecting the this area type as parent type will result in this type not being a sub type.",
			""
			)]
		[ORKEditorLayout("isSubType", true, endCheckGroup = true)]
		public int parentTypeID = 0;

		public AreaType()
		{}

		public AreaType(string name) : base(name)
		{}

		public int ParentType
		{
			get
			{
				// A type that names itself as parent is treated as top level, and -1 means it has
				// no parent.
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
					return ORK.AreaTypes.Get(this.parentTypeID).RootType;
				}
				return this.realID;
			}
		}

		public bool HasSubTypes()
		{
			// Only direct children count, since the check compares ParentType and not the whole
			// chain.
			for (int i = 0; i < ORK.AreaTypes.Count; i++)
			{
				if (ORK.AreaTypes.Get(i).ParentType == this.realID)
				{
					return true;
				}
			}
			return false;
		}

		public bool IsSubTypeOf(int parentID)
		{
			if (this.isSubType == true && this.parentTypeID != this.realID)
			{
				if (this.parentTypeID == parentID)
				{
					return true;
				}
				return ORK.AreaTypes.Get(this.parentTypeID).IsSubTypeOf(parentID);
			}
			return false;
		}

		/// <summary>
		/// Returns the ancestor, or this type itself, that sits directly below parentID, or -1 if
		/// there is none. Take type 0 as root, 1 under 0 and 2 under 1. Asked for 0, type 2 walks
		/// to 1, whose parent is 0, and gives 1. Asked for -1, it walks up to 0, which has no
		/// parent, and gives 0.
		/// </summary>
		public int GetParentTypeAfter(int parentID)
		{
			if (this.isSubType == true && this.parentTypeID != this.realID)
			{
				if (this.ParentType == parentID)
				{
					return this.ID;
				}
				return ORK.AreaTypes.Get(this.ParentType).GetParentTypeAfter(parentID);
			}
			return parentID == -1 ? this.ID : -1;
		}

		/// <summary>
		/// With parentID -2 every type adds itself. Otherwise a type adds itself when it is
		/// parentID or a direct child of it. A deeper descendant, or any sub type when parentID is
		/// -1, adds its ancestor just below parentID, so each branch appears once. For example,
		/// parentID 0 with type 2 adds 1.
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
			// Inserting at the front makes the result run from the root down, so type 2 gives [0,
			// 1, 2]. The Contains check stops the walk once a parent is already in the list.
			list.Insert(0, this.realID);
			if (this.ParentType != -1 && !list.Contains(this.ParentType))
			{
				ORK.AreaTypes.Get(this.ParentType).AddTypePath(ref list);
			}
		}
		
		public override string GetIconTextCode()
		{
			return TextCode.AreaTypeIcon + this.realID + "#";
		}
	}
}
