/*
 * Draws the editor tab for HUDs: the ORK.HUDs list, an 'Open in GUI Editor' button for the
 * selected HUD, and a scrolling panel with that HUD's automated fields. After the fields are
 * drawn, ShowSettings checks the HUD type. For combatant, turn order and latest turn HUDs, it
 * casts the settings to the matching class and passes that class's status elements to CheckBars.
 * CheckBars calls CheckImages on the bar of each status, time bar, cast time or inventory space
 * element that has one.
 */
using UnityEditor;
using UnityEngine;
using System;
using MivoDor;
using MivoDor.UI;
using MivoDor.Editor;

namespace MivoDor.Editor
{
    /// <summary>
    /// HUDs tab.
    /// </summary>
    public sealed class HUDsTab : ORKEditorTab
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MivoDor.Editor.HUDsTab"/> class.
        /// </summary>
        public HUDsTab()
        {
            this.filter = new FilteredList(0);
            // Records which ORK data kind this tab edits.
            this.type = ORKDataType.HUDs;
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

            this.ShowList(ORK.HUDs);

            ORKWindow.Instance().TabListDrag();

            EditorGUILayout.BeginVertical();

            this.ShowSearchSettings();

            // The button appears only when a valid entry is selected, since it opens that entry;
            // otherwise only the settings area follows.
            if (this.index >= 0 && this.index < ORK.HUDs.Count)
            {
                // Greys out the button and separator along with the rest of the tab when it is not
                // editable.
                EditorGUI.BeginDisabledGroup(!this.editable);

                if (ORKEditor.Button(
                    new GUIContent("Open in GUI Editor", EditorContent.Instance.GUIEditorIcon),
                    "Open this HUD in the WYSIWYG GUI Editor.", ""))
                {
                    // The GUI editor is built from the selected HUD and this tab, and is opened
                    // through the window instance.
                    ORKWindow.Instance().OpenGUIEditor(
                        new ORKGUIEditor(ORK.HUDs.Get(this.index), this));
                }

                EditorGUILayout.Separator();

                EditorGUI.EndDisabledGroup();
            }

            this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);

            // Greys out the automated fields when the tab is not editable.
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
            // Reads nothing when the index is -1 or past the end of ORK.HUDs.
            if (this.index >= 0 && this.index < ORK.HUDs.Count)
            {
                HUDSetting setting = ORK.HUDs.Get(this.index);

                EditorAutomation.Automate(setting, this);

                // Each cast depends on settings being of the class that matches type. Any HUD type
                // other than these three gets no bar check.
                if (HUDType.Combatant == setting.type)
                {
                    CombatantHUDSetting combatant = (CombatantHUDSetting)setting.settings;

                    this.CheckBars(combatant.element);
                }
                else if (HUDType.TurnOrder == setting.type)
                {
                    TurnOrderHUDSetting order = (TurnOrderHUDSetting)setting.settings;

                    this.CheckBars(order.element);
                }
                else if (HUDType.LatestTurn == setting.type)
                {
                    LatestTurnHUDSetting latest = (LatestTurnHUDSetting)setting.settings;

                    this.CheckBars(latest.element);
                }
            }
        }

        /// <summary>
        /// Element types other than the four listed are skipped, and an element whose bar is null
        /// is left alone.
        /// </summary>
        private void CheckBars(HUDStatus[] element)
        {
            for (int i = 0; i < element.Length; i++)
            {
                if (HUDStatusType.Status == element[i].type)
                {
                    if (element[i].status.bar != null)
                    {
                        element[i].status.bar.CheckImages();
                    }
                }
                else if (HUDStatusType.TimeBar == element[i].type)
                {
                    if (element[i].timebar.bar != null)
                    {
                        element[i].timebar.bar.CheckImages();
                    }
                }
                else if (HUDStatusType.CastTime == element[i].type)
                {
                    if (element[i].castTime.bar != null)
                    {
                        element[i].castTime.bar.CheckImages();
                    }
                }
                else if (HUDStatusType.InventorySpace == element[i].type)
                {
                    if (element[i].invSpace.bar != null)
                    {
                        element[i].invSpace.bar.CheckImages();
                    }
                }
            }
        }
    }
}
