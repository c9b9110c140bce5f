using System;
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	/// <summary>
	/// EquipmentParts tab.
	/// </summary>
	public sealed class EquipmentPartsTab : ORKEditorTab
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Editor.EquipmentPartsTab"/> class.
		/// </summary>
		public EquipmentPartsTab()
		{
			// Zero filter slots, so this tab has no ShowFilter override.
			this.filter = new ORKEditorTab.FilteredList(0);
			this.type = ORKDataType.EquipmentParts;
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
			
			// The list sits on the left, search and settings on the right. Every Begin call must
			// keep its matching End, or the layout breaks.
			EditorGUILayout.BeginHorizontal();
			
			// show data list
			this.ShowList(ORK.EquipmentParts);
			
			// drag mouse over tab list
			ORKWindow.Instance().TabListDrag();
			
			EditorGUILayout.BeginVertical();
			
			// show search settings
			this.ShowSearchSettings();
			
			// scroll begin
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
			
			// Greys out the settings while the tab is not editable.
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
			// The index can be -1 or out of range after a deletion, so settings are drawn only for
			// a valid entry.
			if (this.index >= 0 && this.index < ORK.EquipmentParts.Count)
			{
				var data = ORK.EquipmentParts.Get(this.index);

				EditorAutomation.Automate(data, this);
			}
		}

		#endregion
		#endregion
	}
}
