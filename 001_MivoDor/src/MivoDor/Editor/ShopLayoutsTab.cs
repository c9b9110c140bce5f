/*
 * Draws the editor tab for shop layouts: the ORK.ShopLayouts list beside search settings and a
 * scrolling panel with the selected layout's fields. After EditorAutomation draws those fields,
 * ShowSettings calls CheckBars on the layout's combatant choice, if it has one.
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
    /// Shop layouts tab.
    /// </summary>
    public sealed class ShopLayoutsTab : ORKEditorTab
    {
		public ShopLayoutsTab()
        {
            // Sets up the list filter and records which ORK data kind this tab edits.
            this.filter = new FilteredList(0);
            this.type = ORKDataType.ShopLayouts;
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

            this.ShowList(ORK.ShopLayouts);

            ORKWindow.Instance().TabListDrag();

            EditorGUILayout.BeginVertical();

			this.ShowSearchSettings();
			
			this.settingsScroll = EditorGUILayout.BeginScrollView(this.settingsScroll);
				
			// Fields stay visible but cannot be changed while the tab is not editable.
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
			// Skips drawing for index -1 or any index past the last layout.
			if (this.index >= 0 && this.index < ORK.ShopLayouts.Count)
			{
                ShopLayout setting = ORK.ShopLayouts.Get(this.index);

                EditorAutomation.Automate(setting, this);

				// combatantChoice can be null, and CheckBars runs only when it is set. The call
				// comes after Automate, so edits from this pass are included.
				if (setting.listPart.combatantChoice != null)
				{
					setting.listPart.combatantChoice.CheckBars();
				}
			}
		}
    }
}
