using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor tab for quest tasks: the list on the left, the selected entry's settings drawn by EditorAutomation.
	/// </summary>
	public sealed class QuestTasksTab : ORKEditorTab
	{
		/// <summary>
		/// Creates the tab.
		/// </summary>
		public QuestTasksTab() : base()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.QuestTask;
		}

		/// <summary>
		/// Shows the list and the settings of the selected entry.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.QuestTasks);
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
			if(this.index >= 0 && this.index < ORK.QuestTasks.Count)
			{
				EditorAutomation.Automate(ORK.QuestTasks.Get(this.index), this);
			}
		}
	}
}
