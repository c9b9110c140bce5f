/*
 * Picks one attack attribute and one of its sub-attributes by index. GetSubAttribute resolves that
 * pair against the attack attribute settings on every call and does not cache the result, so it
 * sees the settings as they are at call time. UpgradeData turns a stored list of per-attribute
 * options into an array of these selections.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using MivoDor;

namespace MivoDor
{
	/// <summary>
	/// An attack attribute for selection.
	/// </summary>
	public class AttackAttributeSelection : BaseData
	{
		[ORKEditorHelp("Attack Attribute", "Select the attack attribute that will be used.", "")]
		[ORKEditorInfo(dataType = ORKDataType.AttackAttribute)]
		public int index = 0;
		
		[ORKEditorHelp("Sub-Attribute", "Select the sub-attribute that will be used.", "")]
		[ORKEditorInfo(dataType = ORKDataType.AttackAttribute, idFieldName = "index")]
		public int subIndex = 0;

		public AttackAttributeSelection()
		{
		}

		public AttackAttributeSelection(int index, int subIndex)
		{
			this.index = index;
			this.subIndex = subIndex;
		}


		/// <summary>
		/// Gets the sub attribute.
		/// </summary>
		/// <returns>The attribute.</returns>
		public AttackSubAttribute GetSubAttribute()
		{
			AttackAttributeSetting attributeSetting = ORK.AttackAttributes.Get(this.index);
			// Only the upper bound of subIndex is checked here. A subIndex at or past the
			// sub-attribute count gives null, as does a missing attribute setting; for example, 3
			// with three sub-attributes gives null.
			if (attributeSetting != null && this.subIndex < attributeSetting.attribute.Length)
			{
				return attributeSetting.attribute[this.subIndex];
			}
			return null;
		}

		/// <summary>
		/// Upgrades the data from a 1.33 AttackAttributeOption field.
		/// </summary>
		/// <returns>The data.</returns>
		/// <param name="data">Data.</param>
		/// <param name="fieldName">Field name.</param>
		public static AttackAttributeSelection[] UpgradeData(DataObject data, string fieldName)
		{
			DataObject[] list = data.GetFileArray(fieldName);
			if (list != null && list.Length > 0)
			{
				List<AttackAttributeSelection> selections = new List<AttackAttributeSelection>();
				
				// The position i in the stored list becomes the attribute index. An entry at
				// position 2 with setAttribute true and attribute 1 yields (2, 1), and unflagged
				// entries still use up their position.
				for (int i = 0; i < list.Length; i++)
				{
					bool select = false;
					list[i].Get("setAttribute", ref select);
					
					if (select)
					{
						int attribute = 0;
						list[i].Get("attribute", ref attribute);
						selections.Add(new AttackAttributeSelection(i, attribute));
					}
				}
				
				return selections.ToArray();
			}
			// A missing or empty list gives an empty array, never null.
			return new AttackAttributeSelection[0];
		}
	}
}
