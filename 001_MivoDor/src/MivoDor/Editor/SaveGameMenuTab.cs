using UnityEditor;
using UnityEngine;
using MivoDor;
using MivoDor.Editor;

namespace MivoDor.Editor
{
    /// <summary>
    /// Save game menu tab.
    /// </summary>
    public sealed class SaveGameMenuTab : ORKEditorTab
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MivoDor.Editor.SaveGameMenuTab"/> class.
        /// </summary>
        public SaveGameMenuTab()
        {
            
        }
        
        // ################################################################################
        // ShowTab()
        // ################################################################################
        /// <summary>
        /// Show this instance.
        /// </summary>
        public override void ShowTab()
        {
            // The save game menu is a single object with no list, so there is no index check or
            // list column.
            this.ClearShow();
				
			this.ShowSearchSettings();
			
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
				
			EditorGUI.BeginDisabledGroup(!this.editable);
				
			this.ShowSettings();
				
			EditorGUI.EndDisabledGroup();
				
			GUILayout.FlexibleSpace();
				
			EditorGUILayout.EndScrollView();
        }
        
        // ################################################################################
        // ShowSettings()
        // ################################################################################
        /// <summary>
        /// Shows the settings.
        /// </summary>
        public override void ShowSettings()
        {
            EditorAutomation.Automate(ORK.SaveGameMenu, this);
        }

		/// <summary>
		/// Handles the "check:gamevariables" key; every other key goes to the base class.
		/// </summary>
		public override void AutomationCallback(string info)
		{
			if (info == "check:gamevariables")
			{
				SaveGameMenuSettings setting = ORK.SaveGameMenu;

				// With no variables saved, the list is dropped so no leftover variable names are kept.
				if (setting.gameVariableSelector == Selector.None)
				{
					setting.gameVariableList = null;
				}
				else
				{
					// Select (include) or All (exclude) needs an array to edit, so a null list becomes an empty
					// one.
					if (setting.gameVariableList == null)
					{
						setting.gameVariableList = new string[0];
					}
					// The heading follows the selector, so the same list is labelled as either
					// included or excluded variables.
					if (Selector.Select == setting.gameVariableSelector)
					{
						ORKEditor.BoldLabel("Include Game Variables");
					}
					else if (Selector.All == setting.gameVariableSelector)
					{
						ORKEditor.BoldLabel("Exclude Game Variables");
					}
				}
			}
			else
			{
				base.AutomationCallback(info);
			}
		}
	}
}
