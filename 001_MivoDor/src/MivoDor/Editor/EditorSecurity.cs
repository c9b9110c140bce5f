/*
 * Supplies fixed editor restrictions: FullAccess is constantly false, SaveProject hands straight
 * off to ORKAssetHelper.SaveORKProject, and GetLimit maps an ORKDataType to the maximum entry
 * count for that data list. ORKEditorTab uses that limit to disable its Add button and to mark
 * list entries whose index reaches the limit as not editable.
 */
using System;
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor: Editor security.
	/// </summary>
	public sealed class EditorSecurity
	{
		/// <summary>
		/// Gets the value that indicates that all restrictions are lifted.<br />
		/// <b>Always returns false</b>.
		/// </summary>
		/// <value><c>true</c> if full access; otherwise, <c>false</c>.</value>
		public bool FullAccess { get { return(false); } }
		
		// <summary>
		// Saves the ORK project.
		// </summary>
		public void SaveProject(bool saveAssetDatabase)
		{
			// Passes the flag through unchanged and does nothing else.
			ORKAssetHelper.SaveORKProject(saveAssetDatabase);
		}
		
		/// <summary>
		/// Gets the data limit.
		/// </summary>
		/// <returns>The data limit.</returns>
		/// <param name="type">Type.</param>
		public int GetLimit(ORKDataType type)
		{
			// Checks run top to bottom and the first match returns; each type is tested once, so
			// reordering them keeps every result. A limit of 0 leaves no index below it, so every
			// entry of that list is not editable and Add stays disabled.
			if((ORKDataType)1 == type)
				return(0);
			if((ORKDataType)2 == type)
				return(1);
			if((ORKDataType)6 == type)
				return(10);
			if((ORKDataType)11 == type)
				return(20);
			if((ORKDataType)12 == type)
				return(10);
			if((ORKDataType)13 == type)
				return(20);
			if((ORKDataType)3 == type)
				return(2);
			if((ORKDataType)4 == type)
				return(10);
			if((ORKDataType)5 == type)
				return(3);
			if((ORKDataType)9 == type)
				return(20);
			if((ORKDataType)33 == type)
				return(20);
			if((ORKDataType)22 == type)
				return(10);
			if((ORKDataType)18 == type)
				return(10);
			if((ORKDataType)27 == type)
				return(10);
			if((ORKDataType)28 == type)
				return(20);
			if((ORKDataType)34 == type)
				return(2);
			if((ORKDataType)35 == type)
				return(2);
			if((ORKDataType)37 == type)
				return(20);
			if((ORKDataType)39 == type)
				return(20);
			if((ORKDataType)40 == type)
				return(10);
			if((ORKDataType)43 == type)
				return(20);
			if((ORKDataType)46 == type)
				return(10);
			// ORKEditorTab checks this same limit before offering to create an ability
			// development.
			if(ORKDataType.AbilityDevelopments == type)
				return(10);
			if((ORKDataType)49 == type)
				return(20);
			if((ORKDataType)51 == type)
				return(20);
			if((ORKDataType)52 == type)
				return(20);
			if((ORKDataType)54 == type)
				return(20);
			if((ORKDataType)66 == type)
				return(10);
			if((ORKDataType)69 == type)
				return(10);
			if((ORKDataType)59 == type)
				return(10);
			if((ORKDataType)60 == type)
				return(10);
			if((ORKDataType)65 == type)
				return(3);
			if(ORKDataType.BattleRangeTemplates == type)
				return(10);
			if((ORKDataType)71 == type)
				return(10);
			if((ORKDataType)76 == type)
				return(20);
			if((ORKDataType)79 == type)
				return(3);
			if((ORKDataType)80 == type)
				return(3);
			if((ORKDataType)78 == type)
				return(10);
			// Any unlisted type, including the default value, gets 5: a list holding 5 entries
			// disables Add since 5 >= 5.
			return(5);
		}
	}
}
