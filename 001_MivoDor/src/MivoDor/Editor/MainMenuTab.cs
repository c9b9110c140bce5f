using UnityEditor;
using UnityEngine;
using MivoDor;
using MivoDor.UI;
using MivoDor.Editor;

namespace MivoDor.Editor
{
    /// <summary>
    /// Main menu tab.
    /// </summary>
    public sealed class MainMenuTab : ORKEditorTab
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MivoDor.Editor.MainMenuTab"/> class.
        /// </summary>
        public MainMenuTab()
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
            // The main menu is a single settings object with no list, so there is no selection
            // index to check and no list column.
            this.ClearShow();
				
			this.ShowSearchSettings();
			
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
				
			// The whole settings block is disabled when the tab is not editable.
			EditorGUI.BeginDisabledGroup(!this.editable);
				
			this.ShowSettings();
				
			EditorGUI.EndDisabledGroup();
				
			GUILayout.FlexibleSpace();
				
			// Closes the scroll view opened above; the two calls must stay paired.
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
            // Edits ORK.MainMenu in place.
            EditorAutomation.Automate(ORK.MainMenu, this);
        }
    }
}
