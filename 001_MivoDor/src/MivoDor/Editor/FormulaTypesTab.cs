/*
 * Editor tab that lists the formula types in ORK.FormulaTypes and lets EditorAutomation draw the
 * type at the current index inside a scroll view. Its settings are disabled while the tab isn't
 * editable. FormulasTab filters its list by these type IDs.
 */
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	public sealed class FormulaTypesTab : ORKEditorTab
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FormulaTypesTab"/> class.
		/// </summary>
		public FormulaTypesTab() : base()
		{
			// Passes 0 filter slots, so unlike FormulasTab this list has no filter toggles.
			this.filter = new ORKEditorTab.FilteredList(0);
			this.type = ORKDataType.FormulaTypes;
		}
		
		
		/// <summary>
		///   Shows this tab in the editor window.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			EditorGUILayout.BeginHorizontal();
			this.ShowList(ORK.FormulaTypes);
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
			// Drawing is skipped when index is outside 0 to Count - 1.
			if(this.index >= 0 && this.index < ORK.FormulaTypes.Count)
			{
				EditorAutomation.Automate(ORK.FormulaTypes.Get(this.index), this);
			}
		}
	}
}
