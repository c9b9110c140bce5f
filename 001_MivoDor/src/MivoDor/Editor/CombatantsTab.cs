using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor tab for combatants: the list on the left, the selected entry's settings drawn by EditorAutomation.
	/// </summary>
	public sealed class CombatantsTab : ORKEditorTab
	{
		/// <summary>
		/// Creates the tab.
		/// </summary>
		public CombatantsTab() : base()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.Combatant;
		}

		/// <summary>
		/// Shows the list and the settings of the selected entry.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.Combatants);
			ORKWindow.Instance().TabListDrag();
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

		/// <summary>
		/// Shows the settings of the selected entry.
		/// </summary>
		public override void ShowSettings()
		{
			if(this.index >= 0 && this.index < ORK.Combatants.Count)
			{
				EditorAutomation.Automate(ORK.Combatants.Get(this.index), this);
			}
		}
	}
}
