/*
 * Edits the entries of ORK.Animations: the collection is passed to ShowList, and the entry at
 * index is drawn through EditorAutomation inside a searchable scroll column.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	public sealed class AnimationsTab : ORKEditorTab
	{
		public AnimationsTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.Animations;
		}
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.Animations);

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
			// The End calls close the scroll view, the column and the row in reverse order of
			// their Begin calls, as Unity's layout requires.
			EditorGUILayout.EndHorizontal();
		}
		
		public override void ShowSettings()
		{
			EditorAutomation.Automate(ORK.Animations.Get(this.index), this);
		}
	}
}
