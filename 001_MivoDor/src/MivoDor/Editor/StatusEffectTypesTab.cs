/*
 * Editor window tab for status effect types. The list of types sits beside a scrollable settings
 * column, and the editor automation draws the selected type.
 */
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	public sealed class StatusEffectTypesTab : ORKEditorTab
	{
		public StatusEffectTypesTab () : base () {
			this.filter = new FilteredList(0);
			this.type = ORKDataType.StatusEffectTypes;
		}
		
		public override void ShowTab () {
			// Resets the foldout and text area counters, so this pass matches their stored states.
			this.ClearShow();
			EditorGUILayout.BeginHorizontal ();
			this.ShowList( ORK.StatusEffectTypes );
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
			// An index outside 0 to Count - 1 draws no settings.
			if (this.index >= 0 && this.index < ORK.StatusEffectTypes.Count) {
				EditorAutomation.Automate(ORK.StatusEffectTypes.Get(this.index), this);
			}
		}
	}
}
