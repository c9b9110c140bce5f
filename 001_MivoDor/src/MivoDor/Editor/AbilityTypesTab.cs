/*
 * Draws the editor tab for ability types: a selectable list of ORK.AbilityTypes on the left and,
 * beside it, search settings and a scrolling panel with the selected entry's fields. ShowTab
 * rebuilds this layout on each GUI pass and calls ShowSettings. ShowSettings hands the entry at
 * the current index to EditorAutomation.Automate, with this tab as the callback target.
 */
using UnityEditor;
using UnityEngine;
using System;
using MivoDor;
using MivoDor.Editor;

namespace MivoDor.Editor
{
    /// <summary>
    /// Ability types tab.
    /// </summary>
    public sealed class AbilityTypesTab : ORKEditorTab
    {
        public AbilityTypesTab()
        {
            // Sets up the list filter and records which ORK data kind this tab edits.
            this.filter = new FilteredList(0);
            this.type = ORKDataType.AbilityType;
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
            
            EditorGUILayout.BeginHorizontal();

            this.ShowList(ORK.AbilityTypes);

            ORKWindow.Instance().TabListDrag();

            EditorGUILayout.BeginVertical();

            this.ShowSearchSettings();

            // The returned position is stored back so the scroll offset is kept between GUI
            // passes.
            this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);

            // While the tab is not editable, every field drawn by ShowSettings appears greyed out
            // and cannot be changed.
            EditorGUI.BeginDisabledGroup(!this.editable);
            this.ShowSettings();
            EditorGUI.EndDisabledGroup();

            GUILayout.FlexibleSpace();

            EditorGUILayout.EndScrollView();

            EditorGUILayout.EndVertical();

            EditorGUILayout.EndHorizontal();
        }

        // ################################################################################
        // ShowSettings()
        // ################################################################################
        /// <summary>
        /// Shows the settings.
        /// </summary>
        public override void ShowSettings()
        {
            // An index of -1, or one past the end (for example 3 in a three-entry list), draws
            // nothing, so no entry is read out of range.
            if (this.index >= 0 && this.index < ORK.AbilityTypes.Count)
            {
                AbilityType setting = ORK.AbilityTypes.Get(this.index);

                EditorAutomation.Automate(setting, this);
            }
        }
    }
}
