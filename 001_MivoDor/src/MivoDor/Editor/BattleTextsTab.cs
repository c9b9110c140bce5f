/*
 * Edits the single ORK.BattleTexts object in a searchable scroll panel. When the "label:textinfo"
 * callback arrives, it prints a reference of text codes.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{
	public sealed class BattleTextsTab : ORKEditorTab
	{
		public BattleTextsTab()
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
			EditorAutomation.Automate(ORK.BattleTexts, this);
		}
		
		/// <summary>
		/// Matching uses the exact string; any other value, including one with different casing,
		/// goes to the base handler.
		/// </summary>
		public override void AutomationCallback(string info)
		{
			if(info == "label:textinfo")
			{
				ORKEditor.Label("% = information (e.g. status effect name, level, etc.)\n" +
								"Content related:\n" +
								"%n = name, %sn = short name, %d = description\n" +
								"%tn = type name, %tsn = type short name, %td = type description");
			}
			else
			{
				base.AutomationCallback(info);
			}
		}
	}
}
