using System;
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	/// <summary>
	/// ItemTypes tab.
	/// </summary>
	public sealed class ItemTypesTab : ORKEditorTab
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Editor.ItemTypesTab"/> class.
		/// </summary>
		public ItemTypesTab()
		{
			// Zero filter slots, so this tab has no ShowFilter override.
			this.filter = new ORKEditorTab.FilteredList(0);
			this.type = ORKDataType.ItemType;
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
			this.ShowList(ORK.ItemTypes);
			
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
			// Draws nothing unless the index points at an existing item type.
			if (this.index >= 0 && this.index < ORK.ItemTypes.Count)
			{
				var data = ORK.ItemTypes.Get(this.index);

				EditorAutomation.Automate(data, this);
			}
		}

		#endregion
		#endregion
	}
}
