/*
 * Draws the one ORK.BattleSettings object through EditorAutomation in a searchable scroll view
 * with no list column; its fields are greyed out while editable is false.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	public sealed class BattleSettingsTab : ORKEditorTab
	{
		public BattleSettingsTab()
		{
		}
		
		public override void ShowTab()
		{
			ClearShow();
			this.ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			
			EditorGUI.BeginDisabledGroup(!this.editable);
			this.ShowSettings();
			EditorGUI.EndDisabledGroup();
			
			GUILayout.FlexibleSpace();
			// The scroll view is the only layout group opened here, so it is the only one closed.
			EditorGUILayout.EndScrollView();
		}
		
		public override void ShowSettings()
		{
			EditorAutomation.Automate(ORK.BattleSettings, this);
		}
	}
}
