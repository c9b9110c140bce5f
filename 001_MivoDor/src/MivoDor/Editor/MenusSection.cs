/*
 * Groups the menu-related editor tabs into one section. It holds a fixed list of subsection names
 * and a list of tab instances in the same order, and gives them out through SUBSECTIONS and TABS.
 */
using UnityEditor;
using UnityEngine;
using MivoDor;
using MivoDor.Shop;
using MivoDor.UI;
using MivoDor.Editor;

namespace MivoDor.Editor
{
    /// <summary>
    /// Menus section.
    /// </summary>
    public sealed class MenusSection : ORKEditorSection
    {
        /// <summary>
        /// The names match the tabs array entry by entry; both hold 14 items. A tab that is added
        /// or moved needs its name at the same position.
        /// </summary>
        private string[] subsections = new string[]
        {
            "Menu Settings",
            "Main Menu",
            "Save Game Menu",
            "GUI Layers",
            "GUI Layouts",
            "GUI Boxes",
            "HUDs",
            "Menu Screens",
            "Combatant Selections",
            "Quantity Selections",
            "Text Display Settings",
            "Shortcut Settings",
			"Cursor Settings",
            "Text Codes"
        };

        /// <summary>
        /// Each tab is created once, together with the section, so its own selection and scroll
        /// state last between GUI passes.
        /// </summary>
        private ORKEditorTab[] tabs = new ORKEditorTab[]
        {
            new MenuSettingsTab(),
            new MainMenuTab(),
            new SaveGameMenuTab(),
            new GUILayersTab(),
            new GUILayoutsTab(),
            new GUIBoxesTab(),
            new HUDsTab(),
            new MenuScreensTab(),
            new CombatantSelectionsTab(),
            new QuantitySelectionsTab(),
            new TextDisplaySettingsTab(),
            new ShortcutSettingsTab(),
			new CursorSettingsTab(),
		    new TextCodeSettingsTab()
        };

        public override string[] SUBSECTIONS
        {
            get
            {
                // Returns the stored array itself, not a copy.
                return this.subsections;
            }
        }

        public override ORKEditorTab[] TABS
        {
            get
            {
                // Returns the stored array itself, so changes made through it affect the section's
                // tabs.
                return this.tabs;
            }
        }
    }
}
