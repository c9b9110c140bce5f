using System;
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	/// <summary>
	/// CombatantSelections tab.
	/// </summary>
	public sealed class CombatantSelectionsTab : ORKEditorTab
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Editor.CombatantSelectionsTab"/> class.
		/// </summary>
		public CombatantSelectionsTab()
		{
			// Zero filter slots, so this tab has no ShowFilter override.
			this.filter = new ORKEditorTab.FilteredList(0);
			this.type = ORKDataType.CombatantSelections;
		}

		#endregion
		#region Methods
		#region Show

		/// <summary>
		/// Shows the tab.
		/// </summary>
		public override void ShowTab()
		{
			this.ClearShow();
			
			// Every Begin call must keep its matching End, or the layout breaks.
			EditorGUILayout.BeginHorizontal();
			
			// show data list
			this.ShowList(ORK.CombatantSelections);
			
			// drag mouse over tab list
			ORKWindow.Instance().TabListDrag();
			
			EditorGUILayout.BeginVertical();
			
			// show search settings
			this.ShowSearchSettings();
			
			// scroll begin
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			
			EditorGUI.BeginDisabledGroup(!this.editable);
			
			// show settings
			this.ShowSettings();
			
			EditorGUI.EndDisabledGroup();
			
			GUILayout.FlexibleSpace();
			
			// scroll end
			EditorGUILayout.EndScrollView();
			
			EditorGUILayout.EndVertical();
			
			EditorGUILayout.EndHorizontal();
		}

		#endregion
		#region ShowSettings

		/// <summary>
		/// Shows the settings.
		/// </summary>
		public override void ShowSettings()
		{
			// Draws nothing unless the index points at an existing selection.
			if (this.index >= 0 && this.index < ORK.CombatantSelections.Count)
			{
				var data = ORK.CombatantSelections.Get(this.index);
				
				EditorAutomation.Automate(data, this);

				// combatantChoice can be null. CheckBars runs after the automated fields so that
				// it sees this redraw's edits.
				if (null != data.combatantChoice)
				{
					data.combatantChoice.CheckBars();
				}
			}
		}

		#endregion
		#endregion
	}
}
