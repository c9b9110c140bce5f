/*
 * Edits classes from ORK.Classes. After the selected class is drawn, each ability granted at a
 * level is raised to at least level 1, and a callback adds a text code hint.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Editor;

namespace MivoDor.Editor
{	
	public sealed class ClassesTab : ORKEditorTab
	{
		/// <summary>
		/// Holds the class drawn most recently; it is reassigned on each pass that has a valid
		/// index.
		/// </summary>
		private Class cl;
		
		public ClassesTab()
		{
			this.filter = new FilteredList(0);
			this.type = ORKDataType.Classes;
		}
		
		public override void ShowTab()
		{
			ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.Classes);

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
			if(this.index >= 0 && this.index < ORK.Classes.Count)
			{
				cl = ORK.Classes.Get(this.index);
				EditorAutomation.Automate(cl, this);
				
				// Runs after the fields are drawn, so a level typed as 0 or -3 becomes 1 in the
				// same pass; levels of 1 or more are left unchanged.
				for(var i=0; i<cl.abilityDevelopment.atLevel.Length; i++)
				{
					if(cl.abilityDevelopment.atLevel[i].ability.level < 1)
					{
						cl.abilityDevelopment.atLevel[i].ability.level = 1;
					}
				}
			}
		}

		public override void AutomationCallback(string info)
		{
			if(info == "textcodes:description")
			{
				ORKEditor.Label("%bonus = bonuses");
			}
			else
			{
				base.AutomationCallback(info);
			}
		}
	}
}
