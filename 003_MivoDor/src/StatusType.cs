namespace MivoDor
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Defines a status type.
	/// 
	/// Sub types inherit behaviours from the parent type.
	/// </summary>
	public class StatusType : BaseLanguageData
	{
		/// <summary>
		/// Is the type a sub type of another type?
		/// </summary>
		[ORKEditorHelp("Is Sub Type", "This status type is a sub type of another status type.", "")]
		[ORKEditorInfo("Base Settings", "Define the base settings of this status type.", "")]
		public bool isSubType = false;
		/// <summary>
		/// The parent type if this is a sub type.
		/// </summary>
		[ORKEditorHelp("Parent Status Type", "Select the status type that is the parent type of this status type.\nSelecting the this status type as parent type will result in this type not being a sub type.", "")]
		[ORKEditorInfo(ORKDataType.StatusTypes, endFoldout=true)]
		[ORKEditorLayout("isSubType", true, endCheckGroup=true)]
		public int parentTypeID = 0;
		
		/// <summary>
		/// Create instance.
		/// </summary>
		public StatusType()
		{}
		/// <summary>
		/// Create instance.
		/// </summary>
		/// <param name="name">Name</param>
		public StatusType(string name) : base(name)
		{}
		
		
		/// <summary>
		/// Gets the parent type ID.
		/// </summary>
		/// <value>The parent type ID.</value>
		public int ParentType
		{
			get
			{
				// A type whose parent ID is its own ID counts as a root, as the editor help says;
				// -1 means no parent.
				if (this.isSubType && this.realID != this.parentTypeID)
				{
					return this.parentTypeID;
				}
				return -1;
			}
		}
		/// <summary>
		/// Gets the root type ID.
		/// </summary>
		/// <value>The root type ID.</value>
		public int RootType
		{
			get
			{
				if (this.isSubType && this.realID != this.parentTypeID)
				{
					// Walks up the parent chain. Only a self-parent ends it, so every chain must
					// reach a root.
					return ORK.StatusTypes.Get(parentTypeID).RootType;
				}
				return this.realID;
			}
		}
		
		/// <summary>
		/// Determines whether this instance has sub types.
		/// </summary>
		/// <returns><c>true</c> if this instance has sub types; otherwise, <c>false</c>.</returns>
		public bool HasSubTypes()
		{
			for (int i = 0; i < ORK.StatusTypes.Count; ++i)
			{
				// Only direct children count, and the loop index is used as the type ID.
				if (ORK.StatusTypes.Get(i).ParentType == this.realID)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Determines whether this instance is a sub type of the specified parent ID.
		/// </summary>
		/// <returns><c>true</c> if this instance is sub type of the specified parent ID; otherwise, <c>false</c>.</returns>
		/// <param name="parentID">Parent ID.</param>
		public bool IsSubTypeOf(int parentID)
		{
			if (this.isSubType && this.parentTypeID != this.realID)
			{
				if (this.parentTypeID == parentID)
				{
					return true;
				}
				else return ORK.StatusTypes.Get(this.parentTypeID).IsSubTypeOf(parentID);
			}
			return false;
		}
		/// <summary>
		/// Gets the parent type after the specified parent ID.
		/// </summary>
		/// <returns>The parent type after.</returns>
		/// <param name="parentID">Parent ID.</param>
		public int GetParentTypeAfter(int parentID)
		{
			if (this.isSubType && this.parentTypeID != this.realID)
			{
				// Returns the ancestor, or this type, sitting directly below parentID. For root A
				// > B > C, C.GetParentTypeAfter(A) gives B, and -1 gives the root A.
				if (this.ParentType == parentID)
				{
					return this.ID;
				}
				else return ORK.StatusTypes.Get(this.ParentType).GetParentTypeAfter(parentID);
			}
			else return parentID == -1 ? this.ID : -1;
		}
		
		/// <summary>
		/// Adds the type to list if available for the specified parent ID.
		/// Used on storing all status types in a list to loop from the parent type to sub types.
		/// </summary>
		/// <param name="parentID">Parent ID.</param>
		/// <param name="list">List.</param>
		public void AddTypeToList(int parentID, ref List<int> list)
		{
			// -2 adds every type. Otherwise only parentID itself or types one level below it are
			// added, so a deeper descendant adds the child of parentID on its path. With -1 this
			// lists only roots. Duplicates are skipped.
			if (parentID == -2 || this.ID == parentID || this.ParentType == parentID)
			{
				if (!list.Contains(this.ID))
				{
					list.Add(this.ID);
				}
			}
			else if (parentID == -1 || this.IsSubTypeOf(parentID))
			{
				int parentAfter = this.GetParentTypeAfter(parentID);
				if (parentAfter != -1 && !list.Contains(parentAfter))
				{
					list.Add(parentAfter);
				}
			}
		}
		/// <summary>
		/// Gets the type path of this status type.
		/// The type path is a list starting with the root status type, followed by all sub types down to this status type.
		/// </summary>
		/// <returns>The type path.</returns>
		public List<int> GetTypePath()
		{
			List<int> list = new List<int>();
			this.AddTypePath(ref list);
			return list;
		}
		/// <summary>
		/// Adds the type path of this status type to a list.
		/// </summary>
		/// <param name="list">The status type path list.</param>
		private void AddTypePath(ref List<int> list)
		{
			// Inserting at the front puts the root first: C under B under A gives [A, B, C]. The
			// Contains check stops the walk if an ID repeats.
			list.Insert(0, this.realID);
			if (this.ParentType != -1 && !list.Contains(this.ParentType))
			{
				ORK.StatusTypes.Get(this.ParentType).AddTypePath(ref list);
			}
		}

		/// <summary>
		/// Gets the icon text code of this status type.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public override string GetIconTextCode()
		{
			return TextCode.StatusTypeIcon + this.realID + "#";
		}
	}
}
