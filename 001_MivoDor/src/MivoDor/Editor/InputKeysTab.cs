/*
 * Edits input keys: ORK.InputKeys goes to ShowList, and the key at the selected index is drawn
 * through EditorAutomation in a scroll panel below ShowSearchSettings.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	public sealed class InputKeysTab : ORKEditorTab
	{
		public InputKeysTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.InputKey;
		}
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.InputKeys);

			ORKWindow.Instance().TabListDrag();

			// settings
			EditorGUILayout.BeginVertical();
			this.ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			
			EditorGUI.BeginDisabledGroup(!this.editable);
			// Inside the disabled group, fields are still shown when editable is false but cannot
			// be changed.
			this.ShowSettings();
			EditorGUI.EndDisabledGroup();
			
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}
		
		public override void ShowSettings()
		{
			// An out-of-range index, such as -1 with an empty collection, draws nothing.
			if(this.index >= 0 && this.index < ORK.InputKeys.Count)
			{
				EditorAutomation.Automate(ORK.InputKeys.Get(this.index), this);
			}
		}
	}
}
