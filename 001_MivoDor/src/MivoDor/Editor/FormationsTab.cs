using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Editor tab for formations: the list on the left, the selected entry's settings drawn by EditorAutomation.
	/// </summary>
	public sealed class FormationsTab : ORKEditorTab
	{
		/// <summary>
		/// Creates the tab.
		/// </summary>
		public FormationsTab() : base()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.Formations;
		}

		/// <summary>
		/// Shows the list and the settings of the selected entry.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.Formations);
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
			if(this.index >= 0 && this.index < ORK.Formations.Count)
			{
				EditorAutomation.Automate(ORK.Formations.Get(this.index), this);
			}
		}
	}
}
