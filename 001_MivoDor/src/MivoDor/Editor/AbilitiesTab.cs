using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor tab for abilities: the list on the left, the selected entry's settings drawn by EditorAutomation.
	/// </summary>
	public sealed class AbilitiesTab : ORKEditorTab
	{
		/// <summary>
		/// Creates the tab.
		/// </summary>
		public AbilitiesTab() : base()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.Ability;
		}

		/// <summary>
		/// Shows the list and the settings of the selected entry.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.Abilities);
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
			if(this.index >= 0 && this.index < ORK.Abilities.Count)
			{
				EditorAutomation.Automate(ORK.Abilities.Get(this.index), this);
			}
		}
	}
}
