/*
 * Edits battle menus: ORK.BattleMenus goes to ShowList, and the selected menu is drawn in a scroll
 * panel; if it has a combatant choice, CheckBars is then called on that choice.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	public sealed class BattleMenusTab : ORKEditorTab
	{
		public BattleMenusTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.BattleMenus;
		}
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.BattleMenus);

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
			// An index of -1, or one equal to Count as with an empty list, draws nothing.
			if(this.index >= 0 && this.index < ORK.BattleMenus.Count)
			{
				var m = ORK.BattleMenus.Get(this.index);
				EditorAutomation.Automate(m, this);
				// This runs after Automate, so it sees values edited in the same GUI pass.
				if(m.combatantChoice != null)
				{
					m.combatantChoice.CheckBars();
				}
			}
		}
	}
}
