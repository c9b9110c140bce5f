/*
 * Draws the difficulties editor tab, with the difficulty list on the left and, on the right, a
 * search bar above a scrollable settings panel for the selected entry. The panel is greyed out
 * while the tab is not editable, and the Begin/End layout calls must stay paired in this nesting
 * order.
 */
using UnityEditor;
using UnityEngine;

using MivoDor;

namespace MivoDor.Editor
{
	public sealed class DifficultiesTab : ORKEditorTab
	{
		public DifficultiesTab()
		{
			this.filter = new FilteredList(0);
			
			this.type = ORKDataType.Difficulties;
		}
		
		
		public override void ShowTab()
		{
			this.ClearShow();
			
			EditorGUILayout.BeginHorizontal();
			
			this.ShowList(ORK.Difficulties);
			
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
		
		public override void ShowSettings()
		{
			// Nothing is drawn when no entry is selected (index below zero) or the index points
			// past the end of the list.
			if(this.index >= 0 && this.index < ORK.Difficulties.Count)
			{
				EditorAutomation.Automate(ORK.Difficulties.Get(this.index), this);
			}
		}
	}
}
