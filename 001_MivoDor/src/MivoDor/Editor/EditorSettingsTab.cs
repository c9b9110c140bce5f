/*
 * Draws the editor settings tab: the search settings, then a scroll view whose fields
 * EditorAutomation.Automate builds from ORK.EditorSettings with this tab passed in.
 * AutomationCallback draws the Reset Drag Bars button for the "button:resetDrag" key and passes
 * every other key to the base class.
 */
using UnityEditor;
using UnityEngine;


namespace MivoDor.Editor
{
	public sealed class EditorSettingsTab : ORKEditorTab
	{
		public EditorSettingsTab()
		{
			
		}
		public override void ShowTab()
		{
			this.ClearShow();
			ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			EditorGUI.BeginDisabledGroup(!this.editable);
			this.ShowSettings();
			EditorGUI.EndDisabledGroup();
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndScrollView();	
		}
		
		public override void ShowSettings()
		{
			EditorAutomation.Automate(ORK.EditorSettings,this);
		}
		

		public override void AutomationCallback(string info)
		{
			// The key must match exactly, or the call goes to the base handling.
			if(info == "button:resetDrag")
			{
				EditorGUILayout.Separator();
				if(ORKEditor.Button("Reset Drag Bars","Reset the drag bars to their default positions.",""))
				{
					// Puts the window's drag bars back to their default positions.
					ORKWindow.Instance().ResetDrags();
				}
			}
			else
				base.AutomationCallback(info);
		}
	}
}
