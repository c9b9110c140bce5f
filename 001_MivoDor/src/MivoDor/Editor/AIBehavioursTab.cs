using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor tab for AI behaviours: the list on the left, the selected entry's settings drawn by EditorAutomation.
	/// </summary>
	public sealed class AIBehavioursTab : ORKEditorTab
	{
		/// <summary>
		/// Creates the tab.
		/// </summary>
		public AIBehavioursTab() : base()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.AIBehaviours;
		}

		/// <summary>
		/// Shows the list and the settings of the selected entry.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.AIBehaviours);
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
			if(this.index >= 0 && this.index < ORK.AIBehaviours.Count)
			{
				EditorAutomation.Automate(ORK.AIBehaviours.Get(this.index), this);
			}
		}
	}
}
