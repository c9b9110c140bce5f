/*
 * Edits combatant groups: ORK.CombatantGroups goes to ShowList, and the group at the selected
 * index is drawn through EditorAutomation in a scroll panel that is greyed out while editable is
 * false.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{	
	public sealed class CombatantGroupsTab : ORKEditorTab
	{
		public CombatantGroupsTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.CombatantGroups;
		}
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.CombatantGroups);

			ORKWindow.Instance().TabListDrag();

			// settings
			EditorGUILayout.BeginVertical();
			this.ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			
			EditorGUI.BeginDisabledGroup(!this.editable);
			this.ShowSettings();
			EditorGUI.EndDisabledGroup();
			
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}
		
		public override void ShowSettings()
		{
			// With no valid selection, e.g. index -1 or an index at or past Count, the panel stays
			// empty rather than reading outside the collection.
			if(this.index >= 0 && this.index < ORK.CombatantGroups.Count)
			{
				var c = ORK.CombatantGroups.Get(this.index);
				EditorAutomation.Automate(c, this);
			}
		}
	}
}
