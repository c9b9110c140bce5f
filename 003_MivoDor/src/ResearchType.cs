using UnityEngine;
using MivoDor;
using MivoDor.UI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MivoDor
{
	/// <summary>
	/// Research types.
	/// </summary>
	public class ResearchType : BaseLanguageData
	{
		[ORKEditorHelp("Is Sub Type", "This research type is a sub type of another research type.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of this research type.")]
		public bool isSubType = false;

		[ORKEditorHelp("Parent Research Type", "Select the research type that is the parent type of this research type.\nSelecting the this research type as parent type will result in this type not being a sub type.", "")]
		[ORKEditorInfo(dataType = ORKDataType.ResearchTypes, endFoldout = true)]
		[ORKEditorLayout("isSubType", true, endCheckGroup = true)]
		public int parentTypeID = 0;



		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchType"/> class.
		/// </summary>
		public ResearchType() : base()
		{

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.ResearchType"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public ResearchType(string name) : base(name)
		{

		}



		/// <summary>
		/// Gets the parent type.
		/// </summary>
		/// <value>The parent type.</value>
		public int ParentType
		{
			get
			{
				// A sub type whose parent is set to itself counts as having no parent. -1 marks a
				// top-level type.
				if (isSubType && this.realID != this.parentTypeID)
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
				if (isSubType && this.realID != this.parentTypeID)
				{
					// Walks up the parent chain. The chain must end at a top-level type for the
					// recursion to stop.
					return ORK.ResearchTypes.Get(this.parentTypeID).RootType;
				}
				return this.realID;
			}
		}

		/// <summary>
		/// Determines whether this research type has sub types.
		/// </summary>
		/// <returns><c>true</c> if this research type has sub types; otherwise, <c>false</c>.</returns>
		public bool HasSubTypes()
		{
			// Linear scan over all research types. Only direct children count, not deeper
			// descendants.
			for (int i = 0; i < ORK.ResearchTypes.Count; i++)
			{
				if (ORK.ResearchTypes.Get(i).ParentType == this.realID)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Determines whether this type is a research type within the specified research type.
		/// </summary>
		/// <returns><c>true</c> if this type is a sub type of the specified ID; otherwise, <c>false</c>.</returns>
		/// <param name="parentID">Parent identifier.</param>
		public bool IsSubTypeOf(int parentID)
		{
			// True for any ancestor, not only the direct parent. A type is never a sub type of
			// itself.
			if (this.isSubType && this.parentTypeID != this.realID)
			{
				if (this.parentTypeID == parentID)
				{
					return true;
				}
				else
				{
					return ORK.ResearchTypes.Get(this.parentTypeID).IsSubTypeOf(parentID);
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the parent type after the parent.
		/// </summary>
		/// <returns>The parent type after the parent.</returns>
		/// <param name="parentID">Parent ID.</param>
		public int GetParentTypeAfter(int parentID)
		{
			// Returns the type on this type's path that sits directly below parentID. For chain A
			// -> B -> C, C.GetParentTypeAfter(A) is B.
			if (this.isSubType && this.parentTypeID != this.realID)
			{
				if (this.ParentType == parentID)
				{
					return this.ID;
				}
				else
				{
					return ORK.ResearchTypes.Get(this.ParentType).GetParentTypeAfter(parentID);
				}
			}
			// With parentID -1 this yields the root type. If parentID is not on the chain, it
			// yields -1.
			return (parentID == -1 ? this.ID : -1);
		}

		/// <summary>
		/// Adds the type to list.
		/// </summary>
		/// <param name="parentID">Parent ID.</param>
		/// <param name="list">List.</param>
		public void AddTypeToList(int parentID, ref List<int> list)
		{
			// With -2, every type is added as itself. Otherwise the type itself or a direct child
			// of parentID is added.
			if (parentID == -2 || this.ID == parentID || this.ParentType == parentID)
			{
				if (!list.Contains(this.ID))
				{
					list.Add(this.ID);
				}
			}
			else if (parentID == -1 || this.IsSubTypeOf(parentID))
			{
				int id = this.GetParentTypeAfter(parentID);
				if (id != -1 && !list.Contains(id))
				{
					list.Add(id);
				}
			}
		}

		/// <summary>
		/// Gets the path of this type.
		/// </summary>
		/// <returns>The type path.</returns>
		public List<int> GetTypePath()
		{
			List<int> list = new List<int>();
			this.AddTypePath(ref list);
			return list;
		}

		/// <summary>
		/// Adds the path to the specified list.
		/// </summary>
		/// <param name="list">List.</param>
		private void AddTypePath(ref List<int> list)
		{
			// Inserting at the front puts the root first, so the path runs from root to this type.
			// The Contains check stops a parent loop.
			list.Insert(0, this.realID);
			if (this.ParentType != -1 && !list.Contains(this.ParentType))
			{
				ORK.ResearchTypes.Get(this.ParentType).AddTypePath(ref list);
			}
		}

		public override string GetIconTextCode()
		{
			return TextCode.ResearchTypeIcon + this.realID + "#";
		}
	}
}
