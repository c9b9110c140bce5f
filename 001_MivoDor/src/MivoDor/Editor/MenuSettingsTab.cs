/*
 * Draws the editor tab for the single ORK.MenuSettings object: search settings, then a scrolling
 * panel whose fields EditorAutomation generates with this tab as the callback target. There is no
 * entry list, so no index check is needed.
 */
using UnityEditor;
using UnityEngine;
using MivoDor;
using MivoDor.UI;
using MivoDor.Editor;

namespace MivoDor.Editor
{
    /// <summary>
    /// Menu settings tab.
    /// </summary>
    public sealed class MenuSettingsTab : ORKEditorTab
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MivoDor.Editor.MenuSettingsTab"/> class.
        /// </summary>
        public MenuSettingsTab()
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
            this.ClearShow();
				
			this.ShowSearchSettings();
			
			// Storing the returned position keeps the scroll offset between GUI passes.
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
				
			// Fields appear greyed out and cannot be changed while the tab is not editable.
			EditorGUI.BeginDisabledGroup(!this.editable);
				
			this.ShowSettings();
				
			EditorGUI.EndDisabledGroup();
				
			// Takes up the leftover height inside the scroll view, which keeps the fields at the
			// top.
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
            EditorAutomation.Automate(ORK.MenuSettings, this);
        }
    }
}
