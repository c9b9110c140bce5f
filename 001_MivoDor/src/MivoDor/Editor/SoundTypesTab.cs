/*
 * Edits sound types: ORK.SoundTypes goes to ShowList, and the type at the selected index is drawn
 * through EditorAutomation in a searchable scroll panel that is greyed out while editable is
 * false.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	public sealed class SoundTypesTab : ORKEditorTab
	{
		public SoundTypesTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.SoundTypes;
		}
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.SoundTypes);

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
			// The three End calls close the scroll view, the column and the row in reverse order
			// of their Begin calls, as Unity's layout requires.
			EditorGUILayout.EndHorizontal();
		}
		
		public override void ShowSettings()
		{
			EditorAutomation.Automate(ORK.SoundTypes.Get(this.index), this);
		}
	}
}
