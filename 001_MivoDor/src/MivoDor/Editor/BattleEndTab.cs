/*
 * Shows the single ORK.BattleEnd object in one searchable scroll panel with no entry list, so the
 * constructor sets no filter or data type and ShowSettings uses no index.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	public sealed class BattleEndTab : ORKEditorTab
	{
		public BattleEndTab()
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
			EditorGUILayout.EndScrollView();
		}
		
		public override void ShowSettings()
		{
			EditorAutomation.Automate(ORK.BattleEnd, this);
		}
	}
}
