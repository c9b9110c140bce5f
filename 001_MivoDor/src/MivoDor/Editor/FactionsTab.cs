/*
 * Draws the factions tab with the faction list on the left, a drag bar, and on the right the
 * search settings and an editor built by EditorAutomation.Automate for the selected faction.
 */
using UnityEditor;
using UnityEngine;
using System;
using System.Linq;

namespace MivoDor.Editor
{
	public sealed class FactionsTab : ORKEditorTab
	{
		public FactionsTab()
		{
			// The filter and data type set here tell the base tab which data this tab lists.
			this.filter = new FilteredList(0);
			this.type = ORKDataType.Factions;
		}
		
		public override void ShowTab()
		{
			ClearShow();

			EditorGUILayout.BeginHorizontal();
			ShowList(ORK.Factions);
			ORKWindow.Instance().TabListDrag();
			EditorGUILayout.BeginVertical();
			ShowSearchSettings();		
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();	
		}
		
		public override void ShowSettings()
		{
			// Nothing is drawn when no faction is selected or index is past the end of the list,
			// e.g. after entries are removed.
			if(index >= 0 && index < ORK.Factions.Count)
			{				
				FactionSetting sp = ORK.Factions.Get(index);
				EditorAutomation.Automate(sp,this);
			}		
		}
	}
}
