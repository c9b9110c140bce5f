/*
 * Editor tab that shows the area type list from ORK.AreaTypes next to a scrollable settings panel,
 * where EditorAutomation draws the fields of the entry at the tab's current index. The panel is
 * wrapped in a disabled group, so its fields are read-only while editable is false.
 */
using System;
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	public sealed class AreaTypesTab : ORKEditorTab
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AreaTypesTab"/> class.
		/// </summary>
		public AreaTypesTab() : base()
		{
			// Built with 0, where the formulas tab passes 1 and then reads slot 0 of useFilter and
			// filterID, so this list has no filter of its own.
			this.filter = new ORKEditorTab.FilteredList(0);
			this.type = ORKDataType.AreaTypes;
		}
		
		
		/// <summary>
		///   Shows this tab in the editor window.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.AreaTypes);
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
			// The range check skips drawing when index is -1 or points past the end after entries
			// were removed, so Get only receives a valid position.
			if(this.index >= 0 && this.index < ORK.AreaTypes.Count)
			{
				EditorAutomation.Automate(ORK.AreaTypes.Get(this.index), this);
			}
		}
	}
}
