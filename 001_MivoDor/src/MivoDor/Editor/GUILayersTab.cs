/*
 * Draws the editor tab for the GUI layer entries held in ORK.GUILayers. It shows the entry list
 * beside the selected entry's settings inside a scroll view, and the settings are greyed out when
 * the tab is not editable. Field edits come back through AutomationCallback, which keeps the
 * screen-fader flag on at most one layer.
 */
using MivoDor.Behaviours;
using UnityEditor;
using UnityEngine;

namespace MivoDor.Editor
{
    public sealed class GUILayersTab : ORKEditorTab
    {
        public GUILayersTab()
        {
            // The FilteredList backs the search field drawn by ShowSearchSettings; type marks
            // which ORK data set this tab edits.
            this.filter = new FilteredList(0);
            this.type = ORKDataType.GUILayers;
        }

        public override void ShowTab()
        {
            // Called first so each layout pass starts from a reset view state before any group
            // opens.
            this.ClearShow();

            // Must stay paired with EndHorizontal at the end of the method, or the GUI layout
            // throws on mismatched groups.
            EditorGUILayout.BeginHorizontal();
            // window with all settings
            this.ShowList(ORK.GUILayers);

            global::ORKWindow.Instance().TabListDrag();

            // open a new editor group
            EditorGUILayout.BeginVertical();

            // search and setting tools
            this.ShowSearchSettings();
            
            // scroll view
            this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);

            // settings start
            EditorGUI.BeginDisabledGroup(!this.editable);
            // show all settings
            this.ShowSettings();
            EditorGUI.EndDisabledGroup();
            // settings end

            GUILayout.FlexibleSpace();

            //end scrollview
            EditorGUILayout.EndScrollView();

            //close the editor group
            EditorGUILayout.EndVertical();
            EditorGUILayout.EndHorizontal();
        }

        public override void ShowSettings()
        {
            // Draws every field of the entry at the current index and reports edits back through
            // AutomationCallback.
            EditorAutomation.Automate(ORK.GUILayers.Get(this.index), this);
        }

        public override void AutomationCallback(string info)
        {
            if (info == "check:screenfader")
            {
                // Example: with three layers, turning the flag on for index 1 clears it on layers
                // 0 and 2; turning it off changes nothing.
                if (ORK.GUILayers.Get(this.index).isScreenFader)
                {
                    for (int i = 0; i < ORK.GUILayers.Count; i++)
                    {
                        if (i != this.index)
                        {
                            ORK.GUILayers.Get(i).isScreenFader = false;
                        }
                    }
                }
            }
            else
            {
                // Any other callback keeps the base tab behaviour.
                base.AutomationCallback(info);
            }
        }
    }
}
