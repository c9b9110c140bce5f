/*
 * Editor window tab for status requirement templates. It shows the list of templates beside a
 * scrollable, search-filtered settings column, and the editor automation draws the selected
 * template.
 */
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	public sealed class StatusRequirementTemplatesTab : ORKEditorTab
	{
		public StatusRequirementTemplatesTab() : base () {
			this.filter = new FilteredList(0);
			this.type = ORKDataType.StatusRequirementTemplate;
		}

		public override void ShowTab () {
			this.ClearShow();
			EditorGUILayout.BeginHorizontal ();
			this.ShowList( ORK.StatusRequirementTemplates );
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
			// Passes this tab, so the automation can use its foldout, search and callback state.
			EditorAutomation.Automate(ORK.StatusRequirementTemplates.Get(this.index), this);
		}
	}
}
