/*
 * Draws the editor tab for defence attributes: the ORK.DefenceAttributes list next to a scrolling
 * panel with the selected setting's fields. Once Automate has drawn those fields, ShowSettings
 * passes each sub-attribute's start value by reference to ValueHelper.Limit, with the setting's
 * minValue and maxValue. The automation callbacks answer three info strings: one for a placeholder
 * text legend, one for an added sub-attribute and one for a removed one. All other info strings go
 * to the base class.
 */
using UnityEditor;
using UnityEngine;
using System;
using MivoDor;
using MivoDor.Editor;

namespace MivoDor.Editor
{
    /// <summary>
    /// Defence attributes tab.
    /// </summary>
    public sealed class DefenceAttributesTab : ORKEditorTab
    {
        public DefenceAttributesTab()
        {
            // Records which ORK data kind this tab edits; the add and remove callbacks pass the
            // same kind to DataHelper.
            this.filter = new FilteredList(0);
            this.type = ORKDataType.DefenceAttribute;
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
            
            // Opens the horizontal row that holds the list, the drag handle and the settings
            // column; it is closed by the last EndHorizontal, and the nested Begin and End calls
            // must pair up in reverse order.
            EditorGUILayout.BeginHorizontal();

            this.ShowList(ORK.DefenceAttributes);

            ORKWindow.Instance().TabListDrag();

            EditorGUILayout.BeginVertical();

            this.ShowSearchSettings();

            this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);

            // With editable false, the fields drawn by ShowSettings are shown but cannot be
            // changed.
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
            // Out-of-range indices, such as -1 with nothing selected, skip drawing entirely.
            if (this.index >= 0 && this.index < ORK.DefenceAttributes.Count)
            {
                DefenceAttributeSetting setting = ORK.DefenceAttributes.Get(this.index);

                EditorAutomation.Automate(setting, this);

                // Comes after Automate, so a bound or start value changed on this pass is already
                // in place. For example, with minValue 1 and maxValue 50, a start value of 0 goes
                // to Limit together with 1 and 50, by reference.
                for (int i = 0; i < setting.attribute.Length; i++)
                {
                    ValueHelper.Limit(
                        ref setting.attribute[i].startValue, setting.minValue, setting.maxValue);
                }
            }
        }

        // ################################################################################
        // AutomationCallback()
        // ################################################################################
        /// <summary>
        /// Automations the callback.
        /// </summary>
        /// <param name="info">Info.</param>
        public override void AutomationCallback(string info)
        {
            // Draws the placeholder legend at the spot the automated layout marks for the text
            // info label.
            if (info == "label:textinfo")
            {
                ORKEditor.Label(
                    "% = sub-attribute name\n"
                    + "%n = sub-attribute name, %sn = sub-attribute short name, "
                    + "%d = sub-attribute description\n"
                    + "%tn = attribute name, %tsn = attribute short name, %td = attribute description");
            }
            else
            {
                base.AutomationCallback(info);
            }
        }

        // ################################################################################
        // AutomationAddCallback()
        // ################################################################################
        /// <summary>
        /// Automations the add callback.
        /// </summary>
        /// <param name="info">Info.</param>
        public override void AutomationAddCallback(string info)
        {
            // Tells DataHelper that a sub-attribute was added to the defence attribute setting at
            // the current index.
            if (info == "attribute:added")
            {
                DataHelper.Added(ORKDataType.DefenceAttribute, this.index);
            }
            else
            {
                base.AutomationAddCallback(info);
            }
        }

        // ################################################################################
        // AutomationRemoveCallback()
        // ################################################################################
        /// <summary>
        /// Automations the remove callback.
        /// </summary>
        /// <param name="arrayIndex">Array index.</param>
        /// <param name="info">Info.</param>
        public override void AutomationRemoveCallback(int arrayIndex, string info)
        {
            if (info == "attribute:removed")
            {
                // Passes both the setting's index and arrayIndex, the position of the removed
                // sub-attribute within that setting.
                DataHelper.Removed(ORKDataType.DefenceAttribute, this.index, arrayIndex);
            }
            else
            {
                base.AutomationRemoveCallback(arrayIndex, info);
            }
        }
    }
}
