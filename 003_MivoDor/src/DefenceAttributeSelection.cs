/*
 * Picks one defence attribute and one of its sub-attributes by index. GetSubAttribute resolves the
 * pair against the defence attribute settings each time it is called. UpgradeData rebuilds such
 * selections from a stored list in which each entry's position is its attribute index.
 */
using System;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// A defence attribute for selection.
	/// </summary>
	public class DefenceAttributeSelection : BaseData
	{
		[ORKEditorHelp("Defence Attribute", "Select the defence attribute that will be used.", "")]
		[ORKEditorInfo(dataType = ORKDataType.DefenceAttribute)]
		public int index = 0;
		
		[ORKEditorHelp("Sub-Attribute", "Select the sub-attribute that will be used.", "")]
		[ORKEditorInfo(dataType = ORKDataType.DefenceAttribute, idFieldName = "index")]
		public int subIndex = 0;

		
		public DefenceAttributeSelection()
		{
		}
		
		public DefenceAttributeSelection(int index, int subIndex)
		{
			this.index = index;
			this.subIndex = subIndex;
		}

		/// <summary>
		/// Gets the sub attribute.
		/// </summary>
		/// <returns>The attribute.</returns>
		public DefenceSubAttribute GetSubAttribute()
		{
			DefenceAttributeSetting attributeSetting = ORK.DefenceAttributes.Get(this.index);
			// Returns null when the setting is missing or subIndex reaches the sub-attribute
			// count. For example, subIndex 2 with two sub-attributes returns null; the lower bound
			// is not checked.
			if (attributeSetting != null && this.subIndex < attributeSetting.attribute.Length)
			{
				return attributeSetting.attribute[this.subIndex];
			}
			return null;
		}
		/// <summary>
		/// Upgrades the data from a 1.33 DefenceAttributeOption field.
		/// </summary>
		/// <returns>The data.</returns>
		/// <param name="data">Data.</param>
		/// <param name="fieldName">Field name.</param>
		public static DefenceAttributeSelection[] UpgradeData(DataObject data, string fieldName)
		{
			DataObject[] list = data.GetFileArray(fieldName);
			if (list != null && list.Length > 0)
			{
				List<DefenceAttributeSelection> selections = new List<DefenceAttributeSelection>();
				
				// Unflagged entries are skipped but still count as positions, so flags on entries
				// 0 and 3 give selections with index 0 and index 3.
				for (int i = 0; i < list.Length; i++)
				{
					bool select = false;
					list[i].Get("setAttribute", ref select);
					
					if (select)
					{
						int attribute = 0;
						list[i].Get("attribute", ref attribute);
						selections.Add(new DefenceAttributeSelection(i, attribute));
					}
				}
				
				return selections.ToArray();
			}
			// Returns an empty array, not null, when the field is absent or holds no entries.
			return new DefenceAttributeSelection[0];
		}
	}
}
