/*
 * Draws the animation types editor: ORK.AnimationTypes goes to ShowList at the start of a
 * horizontal row, and beside it a column holds ShowSearchSettings and a scroll panel. That panel
 * shows the selected type's fields, followed by fields that belong to the collection as a whole.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	public sealed class AnimationTypesTab : ORKEditorTab
	{
		public AnimationTypesTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.AnimationTypes;
		}
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.AnimationTypes);

			ORKWindow.Instance().TabListDrag();

			// settings
			EditorGUILayout.BeginVertical();
			this.ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			
			// While editable is false, the controls are still drawn but greyed out and cannot be
			// changed.
			EditorGUI.BeginDisabledGroup(!this.editable);
			this.ShowSettings();
			EditorGUI.EndDisabledGroup();
			
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}
		
		public override void ShowSettings()
		{
			EditorAutomation.Automate(ORK.AnimationTypes.Get(this.index), this);
			EditorGUILayout.Separator();
			ORKEditor.BoldLabel("The following settings aren't bound to a single animation type.");
			// Passing the whole collection rather than one entry draws the shared settings below
			// the separator, whichever type is selected.
			EditorAutomation.Automate(ORK.AnimationTypes, this);
		}
	}
}
