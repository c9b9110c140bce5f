/*
 * Editor tab that lists the camera position entries of ORK.CameraPositions and draws the settings
 * of the entry at the current index through EditorAutomation. The settings sit in a scroll view
 * whose offset is kept in settingsScroll between repaints, and they are greyed out while the tab
 * isn't editable.
 */
using System;
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	public sealed class CameraPositionsTab : ORKEditorTab
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CameraPositionsTab"/> class.
		/// </summary>
		public CameraPositionsTab() : base()
		{
			this.filter = new ORKEditorTab.FilteredList(0);
			this.type = ORKDataType.CameraPositions;
		}
		
		
		/// <summary>
		///   Shows this tab in the editor window.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.CameraPositions);
			ORKWindow.Instance().TabListDrag();
			EditorGUILayout.BeginVertical();
			this.ShowSearchSettings();
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			// Begin and end calls must pair, so ShowSettings runs between them.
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
			// Nothing is drawn for an index of -1 or one beyond the current count.
			if(this.index >= 0 && this.index < ORK.CameraPositions.Count)
			{
				EditorAutomation.Automate(ORK.CameraPositions.Get(this.index), this);
			}
		}
	}
}
