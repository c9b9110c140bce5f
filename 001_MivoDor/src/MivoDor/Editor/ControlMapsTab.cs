/*
 * Edits control maps: ORK.ControlMaps goes to ShowList, and the map at the selected index is drawn
 * through EditorAutomation in a searchable scroll panel.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	public sealed class ControlMapsTab : ORKEditorTab
	{
		public ControlMapsTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.ControlMaps;
		}
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.ControlMaps);

			ORKWindow.Instance().TabListDrag();

			// settings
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
			// The panel stays empty for index -1 or any index at or past Count, for example when
			// no map exists.
			if(this.index >= 0 && this.index < ORK.ControlMaps.Count)
			{
				EditorAutomation.Automate(ORK.ControlMaps.Get(this.index), this);
			}
		}
	}
}
