/*
 * Draws the editor tab for shops: the ORK.Shops list beside search settings and a scrolling panel
 * with the selected shop's fields. ShowSettings lets EditorAutomation draw the shop at the current
 * index. The automation callback for the "label:exchangemenu" info adds an error box when the shop
 * uses the inventory exchange menu but the chosen menu screen lacks an inventory exchange part.
 * Any other info string goes to the base tab.
 */
using UnityEditor;
using UnityEngine;
using System;
using MivoDor;
using MivoDor.Shop;
using MivoDor.Editor;

namespace MivoDor.Editor
{
    /// <summary>
    /// Shops tab.
    /// </summary>
    public sealed class ShopsTab : ORKEditorTab
    {
        public ShopsTab()
        {
            this.filter = new FilteredList(0);
            // Sets up the list filter and records which ORK data kind this tab edits.
            this.type = ORKDataType.Shops;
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

            this.ShowList(ORK.Shops);

            ORKWindow.Instance().TabListDrag();

            EditorGUILayout.BeginVertical();

            this.ShowSearchSettings();

            // Keeps the scroll offset between GUI passes by storing the returned position.
            this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);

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
            // An index of -1, or one at or past Count, draws no shop.
            if (this.index >= 0 && this.index < ORK.Shops.Count)
            {
                ShopSetting setting = ORK.Shops.Get(this.index);

                EditorAutomation.Automate(setting, this);
            }
        }

        public override void AutomationCallback(string info)
        {
            if (info == "label:exchangemenu")
            {
                // Reads the shop at the tab's current index, which is the shop whose fields are
                // being drawn.
                ShopSetting setting = ORK.Shops.Get(this.index);

                // The error appears only when both conditions hold: the inventory exchange menu is
                // on, and the menu screen at menuScreenID reports no inventory exchange part. If
                // the option is off, or the screen has the part, nothing is drawn.
                if (setting.useInventoryExchangeMenu &&
                    !ORK.MenuScreens.Get(setting.menuScreenID).IsInventoryExchange())
                {
                    EditorGUILayout.HelpBox(
                        "The selected menu screen doesn't contain an 'Inventory Exchange' menu part.\n"
                        + "The menu screen will not be displayed.",
                        MessageType.Error);
                }
            }
            else
            {
                base.AutomationCallback(info);
            }
        }
    }
}
