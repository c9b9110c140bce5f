/*
 * Editor tab for the color list in ORK.Colors; EditorAutomation draws the color at the current
 * index and calls back here with label keys. For the first two entries the callback adds a bold
 * note naming them the default text color and default text shadow color. Any other callback key
 * goes to the base tab.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	public sealed class ColorsTab : ORKEditorTab
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ColorsTab"/> class.
		/// </summary>
		public ColorsTab() : base()
		{
			this.filter = new ORKEditorTab.FilteredList(0);
			// Set to 2, matching the two fixed entries at indices 0 and 1 that AutomationCallback
			// labels as the default text and shadow colors.
			this.noRemoveCount = 2;
			this.type = ORKDataType.Colors;
		}
		
		
		/// <summary>
		///   Shows this tab in the editor window.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.Colors);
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
			EditorAutomation.Automate(ORK.Colors.Get(index), this);
		}
		
		public override void AutomationCallback(string info)
		{
			// This exact key marks where the automated settings want the note; index 0 or 1 gets a
			// bold label, any other index draws nothing here.
			if(info == "label:indexCheck")
			{
				if(this.index == 0)
				{
					ORKEditor.BoldLabel("This is the default text color!");
				}
				else if(this.index == 1)
				{
					ORKEditor.BoldLabel("This is the default text shadow color!");
				}
			}
			else
			{
				base.AutomationCallback (info);
			}
		}
	}
}
