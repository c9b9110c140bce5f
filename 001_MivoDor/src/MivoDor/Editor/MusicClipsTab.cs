/*
 * Editor tab listing the music clip entries of ORK.MusicClips, with the entry at the current index
 * drawn by EditorAutomation inside a scroll view. Its fields are greyed out whenever the tab isn't
 * editable.
 */
using System;
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	public sealed class MusicClipsTab : ORKEditorTab
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="MusicClipsTab"/> class.
		/// </summary>
		public MusicClipsTab() : base()
		{
			// Zero filter slots, unlike FormulasTab's one, so there are no filter settings.
			this.filter = new ORKEditorTab.FilteredList(0);
			this.type = ORKDataType.MusicClips;
		}
		
		
		/// <summary>
		///   Shows this tab in the editor window.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.MusicClips);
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
			// Only an index between 0 and Count - 1 is passed to Get.
			if(this.index >= 0 && this.index < ORK.MusicClips.Count)
			{
				EditorAutomation.Automate(ORK.MusicClips.Get(this.index), this);
			}
		}
	}
}
