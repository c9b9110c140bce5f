/*
 * Editor window tab for damage types. ShowTab puts the list of damage types beside a scrollable
 * settings column. ShowSettings draws the selected damage type through the editor automation.
 */
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	public sealed class DamageTypesTab : ORKEditorTab
	{
		public DamageTypesTab() : base () {
			this.filter = new FilteredList(0);
			this.type = ORKDataType.DamageTypes;
		}

		public override void ShowTab () {
			// Resets the drawing counters first, so foldouts and text areas are counted from the
			// start in each pass.
			this.ClearShow();
			EditorGUILayout.BeginHorizontal ();
			this.ShowList( ORK.DamageTypes );
			ORKWindow.Instance().TabListDrag();
			EditorGUILayout.BeginVertical();
			this.ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			// The settings are still drawn when the tab isn't editable, but they are disabled.
			EditorGUI.BeginDisabledGroup(!this.editable);
			this.ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();
			EditorGUILayout.EndVertical();
			EditorGUILayout.EndHorizontal();
		}

		public override void ShowSettings () {
			if(this.index >= 0 && this.index < ORK.DamageTypes.Count)
			{
				EditorAutomation.Automate(ORK.DamageTypes.Get(this.index), this);
			}
		}
	}
}
