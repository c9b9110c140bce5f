/*
 * Draws the editor tab for attack attributes: the ORK.AttackAttributes list beside a scrolling
 * panel with the selected setting's fields. After the automated fields are drawn, ShowSettings
 * passes each sub-attribute's start value to ValueHelper.Limit, together with the setting's
 * minimum and maximum. Automation callbacks are picked by their info string. One draws a
 * placeholder legend for the text info label, and two tell DataHelper when a sub-attribute is
 * added or removed. Any other info is passed to the base tab.
 */
using UnityEditor;
using UnityEngine;
using System;
using MivoDor;
using MivoDor.Editor;

namespace MivoDor.Editor
{
    /// <summary>
    /// Attack attributes tab.
    /// </summary>
    public sealed class AttackAttributesTab : ORKEditorTab
    {
        public AttackAttributesTab()
        {
            // Records which ORK data kind this tab edits; the same kind is passed to DataHelper in
            // the add and remove callbacks.
            this.filter = new FilteredList(0);
            this.type = ORKDataType.AttackAttribute;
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
            
            // The list, the drag handle and the vertical settings column sit side by side. Each
            // Begin call below has its End near the bottom of the method, closed in reverse order
            // as Unity's layout requires.
            EditorGUILayout.BeginHorizontal();

            this.ShowList(ORK.AttackAttributes);

            ORKWindow.Instance().TabListDrag();

            EditorGUILayout.BeginVertical();

            this.ShowSearchSettings();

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
            // Draws nothing for an index of -1 or one past the end, so an empty list or a removed
            // selection reads no entry.
            if (this.index >= 0 && this.index < ORK.AttackAttributes.Count)
            {
                AttackAttributeSetting setting = ORK.AttackAttributes.Get(this.index);

                EditorAutomation.Automate(setting, this);

                // Runs after Automate, so values typed on this pass, including a new min or max,
                // are handled at once. For example, with min 0 and max 100, a start value of 150
                // is handed by reference to Limit along with 0 and 100, and the helper can rewrite
                // it in place.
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
            // The placeholder legend appears where the automated layout asks for the text info
            // label.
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
            // Reports the addition with this tab's data kind and the index of the attribute
            // setting being edited.
            if (info == "attribute:added")
            {
                DataHelper.Added(ORKDataType.AttackAttribute, this.index);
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
                // arrayIndex is the position of the removed sub-attribute inside the current
                // setting; it is passed along with the setting's own index.
                DataHelper.Removed(ORKDataType.AttackAttribute, this.index, arrayIndex);
            }
            else
            {
                base.AutomationRemoveCallback(arrayIndex, info);
            }
        }
    }
}
