/*
 * Editor tab showing the global event list from ORK.GlobalEvents beside a scrollable panel where
 * EditorAutomation draws the event at the current index. The panel is disabled while editable is
 * false, and the scroll offset persists in settingsScroll across repaints.
 */
using System;
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	public sealed class GlobalEventsTab : ORKEditorTab
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="GlobalEventsTab"/> class.
		/// </summary>
		public GlobalEventsTab() : base()
		{
			// Zero filter slots, so this list has no filter toggles.
			this.filter = new ORKEditorTab.FilteredList(0);
			this.type = ORKDataType.GlobalEvents;
		}
		
		
		/// <summary>
		///   Shows this tab in the editor window.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.GlobalEvents);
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
			// Skips drawing for an index of -1 or one past the last event.
			if(this.index >= 0 && this.index < ORK.GlobalEvents.Count)
			{
				EditorAutomation.Automate(ORK.GlobalEvents.Get(this.index), this);
			}
		}
	}
}
