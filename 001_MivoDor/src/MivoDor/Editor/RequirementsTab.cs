/*
 * Editor tab that lists the requirement entries of ORK.Requirements and lets EditorAutomation draw
 * the one at the current index in a scroll view. The drawn settings are read-only while the tab
 * isn't editable.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	public sealed class RequirementsTab : ORKEditorTab
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RequirementsTab"/> class.
		/// </summary>
		public RequirementsTab() : base()
		{
			// Built with 0 filter slots, so the list is shown without filter toggles.
			this.filter = new ORKEditorTab.FilteredList(0);
			this.type = ORKDataType.Requirements;
		}
		
		
		/// <summary>
		///   Shows this tab in the editor window.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.Requirements);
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
			// Drawing happens only when index lies within 0 to Count - 1.
			if(this.index >= 0 && this.index < ORK.Requirements.Count)
			{
				EditorAutomation.Automate(ORK.Requirements.Get(this.index), this);
			}
		}
	}
}
