/*
 * Editor window tab for variable condition templates. It shows the list of templates beside a
 * scrollable, search-filtered settings column, and the editor automation draws the selected
 * template.
 */
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	public sealed class VariableConditionTemplatesTab : ORKEditorTab
	{
		public VariableConditionTemplatesTab() : base () {
			this.filter = new FilteredList(0);
			this.type = ORKDataType.VariableConditionTemplate;
		}
		
		public override void ShowTab () {
			// Comes first so each pass counts foldouts and text areas from the start.
			this.ClearShow();
			EditorGUILayout.BeginHorizontal ();
			this.ShowList( ORK.VariableConditionTemplates );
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
		
		public override void ShowSettings () {
			// Passes this tab, so the automation can use its drawing state and callbacks.
			EditorAutomation.Automate(ORK.VariableConditionTemplates.Get(this.index), this);
		}
	}
}
