using System;
using UnityEngine;
using UnityEditor;
using MivoDor;

namespace MivoDor.Editor
{
	/// <summary>
	/// GUIBoxes tab.
	/// </summary>
	public sealed class GUIBoxesTab : ORKEditorTab
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Editor.GUIBoxesTab"/> class.
		/// </summary>
		public GUIBoxesTab()
		{
			// One filter slot, used for the GUI layer filter in ShowFilter.
			this.filter = new ORKEditorTab.FilteredList(1);
			this.type = ORKDataType.GUIBox;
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

			EditorGUILayout.BeginHorizontal();
			
			// show data list
			this.ShowList(ORK.GUIBoxes);
			
			// drag mouse over tab list
			ORKWindow.Instance().TabListDrag();
			
			EditorGUILayout.BeginVertical();
			
			// show search settings
			this.ShowSearchSettings();

			// The editor button appears only for a valid selection. It is placed above the scroll
			// view, so it stays visible while the settings scroll.
			if (this.index >= 0 && this.index < ORK.GUIBoxes.Count)
			{
				// This disabled group is separate from the one around the settings. Each group
				// must end before the scroll view begins.
				EditorGUI.BeginDisabledGroup(!this.editable);
				
				if (ORKEditor.Button(new GUIContent("Open in GUI Editor", EditorContent.Instance.GUIEditorIcon), 
				                     "Open this GUI box in the WYSIWYG GUI Editor.", 
				                     ""))
				{
					// Passes the selected box together with this tab to the layout editor.
					ORKWindow.Instance().OpenGUIEditor(new ORKGUIEditor(ORK.GUIBoxes.Get(this.index), this));
				}

				EditorGUILayout.Separator();
				
				EditorGUI.EndDisabledGroup();
			}
			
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
			// Draws nothing unless the index points at an existing box.
			if (this.index >= 0 && this.index < ORK.GUIBoxes.Count)
			{
				var data = ORK.GUIBoxes.Get(this.index);
				
				EditorAutomation.Automate(data, this);
			}
		}

		#endregion
		#region ShowFilter

		/// <summary>
		/// Shows the filter.
		/// </summary>
		public override void ShowFilter()
		{
			this.filter.useFilter[0] = EditorGUILayout.Toggle(
				"GUI Layer", this.filter.useFilter[0]);
			ORKEditor.CheckHelpText("GUI Layer", 
			                        "Filter the GUI box list by GUI layer.", 
			                        "");
			if (this.filter.useFilter[0])
			{
				// The popup index is stored directly and compared with layerID in
				// CheckFilterCondition.
				this.filter.filterID[0] = EditorGUILayout.Popup(
					this.filter.filterID[0], ORK.GUILayers.GetNames(true));
				ORKEditor.CheckHelpText("GUI Layer", 
				                        "Select the GUI layer the list will be filtered by.", 
				                        "");
			}
		}
		/// <summary>
		/// Check the filter for the entry.
		/// </summary>
		/// <param name="index">Entry index.</param>
		protected override bool CheckFilterCondition(int index)
		{
			// With the filter off, every box passes. Otherwise the popup index must equal the
			// box's layerID.
			return (!this.filter.useFilter[0] || 
				this.filter.filterID[0] == ORK.GUIBoxes.Get(index).layerID);
		}

		#endregion
		#endregion
	}
}
