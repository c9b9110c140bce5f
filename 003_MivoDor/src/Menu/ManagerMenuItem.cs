/*
 * Defines one configurable button of a menu screen's manager part. The type field picks what the
 * button does, and the editor attributes show only the settings that type needs. CreateButton
 * builds the visible choice: the global back button content, the content of the shortcut currently
 * in the slot, or the item's own button content, enabled according to the optional requirement.
 * Selected is the action path: it clears overrides on every part of the screen, optionally
 * overrides item or ability types in matching parts, then applies the type's effect. Both
 * GetSlotShortcut and CreateButton read the slot for the screen's combatant.
 */
namespace MivoDor.Menu
{
using System;
using MivoDor;

using MivoDor.Menu.Parts;

/// <summary>
/// Manager menu part item.
/// </summary>
public class ManagerMenuItem : BaseData
{

    /// <summary>
    /// The type picks the branch taken in CreateButton and Selected. Close and Back both close the
    /// screen in Selected, but only Back swaps in the global back button content in CreateButton.
    /// </summary>
    [ORKEditorHelpAttribute("Type", "Select the type of this manager item:\n" +
        "- Default Action: Changes the default action of other menu parts in this menu screen.\n" +
        "- Change Types: Changes the available types of other menu parts in this menu screen.\n" +
        "- Shortcut Slot: Assigns an item or ability from another menu part in this menu screen to a shortcut slot (selection in that menu part).\n" +
        "- Global Event: Calls a global event using the menu user as 'Starting Object' actor.\n" +
        "- Game Event: Starts a game event, using the menu user as 'Event Object' and 'Starting Object' actor.\n" +
        "- Close: Closes this menu screen.\n" +
        "- Back: Closes this menu screen (uses default 'Back' button content).", "")]
    public ManagerMenuItemType type;

    [ORKEditorHelpAttribute("Use On Selection", "Use the button's action upon selecting/highlighting it (i.e. not accepting the choice).", "")]
    public bool useOnSelection;

    /// <summary>
    /// Forwarded to SetOverrideDefaultAction, which is called only for the DefaultAction and
    /// ShortcutSlot types.
    /// </summary>
    [ORKEditorHelpAttribute("Back After Use", "Return to the manager part after using the action.", "")]
    public bool backAfterUse;

    #region Default
    
    /// <summary>
    /// The default action to apply.
    /// For <see cref="ManagerMenuItemType.DefaultAction"/>
    /// </summary>
    [ORKEditorInfoAttribute(separator = true)]
    [ORKEditorLayoutAttribute("type", ManagerMenuItemType.DefaultAction, endCheckGroup = true)]
    public MenuActionSetting defaultAction;

    #endregion

    #region Change Types

    /// <summary>
    /// Change item types.
    /// </summary>
    [ORKEditorHelpAttribute("Change Item Types", "Change the available item types of other menu parts in this menu screen.\nSame as 'Item Types' type.", "")]
    [ORKEditorInfoAttribute(separator = true)]
    public bool changeItemTypes;

    /// <summary>
    /// The new item types(IDs) to use.
    /// </summary>
    [ORKEditorHelpAttribute("Item Type", "Select the item type that will be available.", "")]
    [ORKEditorInfoAttribute(ORKDataType.ItemType, noAutoAdd = true)]
    [ORKEditorArrayAttribute(false,
        "Add Item Type", "Adds an item type that will be available.", "",
        "Remove", "Removes this item type.", "",
        noRemoveCount = 1, isHorizontal = true)]
    [ORKEditorLayoutAttribute("changeItemTypes", true, endCheckGroup = true, autoInit = true, autoSize = 1)]
    public int[] itemTypeID;

    /// <summary>
    /// Change ability types.
    /// </summary>
    [ORKEditorHelpAttribute("Change Ability Types", "Change the available ability types of other menu parts in this menu screen.\nSame as 'Ability Types' type.", "")]
    [ORKEditorInfoAttribute(separator = true)]
    public bool changeAbilityTypes;

    /// <summary>
    /// The new ability types(IDs) to use.
    /// </summary>
    [ORKEditorHelpAttribute("Ability Type", "Select the ability type that will be available.", "")]
    [ORKEditorInfoAttribute(ORKDataType.AbilityType, noAutoAdd = true)]
    [ORKEditorArrayAttribute(false,
        "Add Ability Type", "Adds an ability type that will be available.", "",
        "Remove", "Removes this ability type.", "",
        noRemoveCount = 1, isHorizontal = true)]
    [ORKEditorLayoutAttribute("changeAbilityTypes", true, endCheckGroup = true, endGroups = 2, autoInit = true, autoSize = 1)]
    public int[] abilityTypeID;

    #endregion

    #region SlotDisplay

    /// <summary>
    /// The shortcut slot.
    /// </summary>
    [ORKEditorInfoAttribute(separator = true)]
    [ORKEditorLayoutAttribute("type", ManagerMenuItemType.ShortcutSlot, autoInit = true)]
    public ShortcutSlot slot;

    /// <summary>
    /// If true, the assigned button's content layout uses the own layout.
    /// </summary>
    [ORKEditorHelpAttribute("Own Layout", "Use a custom content layout for the assigned slot button.", "")]
    [ORKEditorLayoutAttribute(endCheckGroup = true)]
    public bool ownSlotLayout;

    /// <summary>
    /// Used only when ownSlotLayout is true and the slot currently holds a shortcut. Otherwise
    /// CreateButton uses the assignedLayout passed in by the caller.
    /// </summary>
    [ORKEditorInfoAttribute("Assigned Slot Layout", "Define the layout of the assigned shortcut slot button.", "", endFoldout = true)]
    public ContentLayout assignedSlotLayout;

    #endregion

    #region GlobalEvent

    /// <summary>
    /// The global event ID.
    /// </summary>
    [ORKEditorHelpAttribute("Global Event", "Select the global event that will be called.", "")]
    [ORKEditorInfoAttribute(ORKDataType.GlobalEvents)]
    [ORKEditorLayoutAttribute("type", ManagerMenuItemType.GlobalEvent, endCheckGroup = true)]
    public int eventID;

    #endregion

    #region GameEvent

    /// <summary>
    /// The game event.
    /// </summary>
    [ORKEditorHelpAttribute("Game Event", "Select a game event that will be started.", "")]
    [ORKEditorLayoutAttribute("type", ManagerMenuItemType.GameEvent, endCheckGroup = true, autoInit = true)]
    public MivoDor.AssetSource<ORKGameEvent> gameEvent;

    #endregion

    #region Requirement

    /// <summary>
    /// If true, the requirement is used.
    /// </summary>
    [ORKEditorHelpAttribute("Use Requirement", "A defined requirement must be valid to display this manager item.", "")]
    [ORKEditorInfoAttribute(separator = true)]
    public bool useReq;

    /// <summary>
    /// The requirement ID.
    /// </summary>
    [ORKEditorHelpAttribute("Requirement", "Select the requirement that must be valid.", "")]
    [ORKEditorInfoAttribute(ORKDataType.Requirements)]
    [ORKEditorLayoutAttribute("useReq", true)]
    public int reqID;

    /// <summary>
    /// If true, the menu item gets hidden if the requirement is invalid.
    /// </summary>
    [ORKEditorHelpAttribute("Hide", "The button wont be displayed if the requirement is invalid.\n" +
        "If disabled, the button will only be deactivated.", "")]
    [ORKEditorLayoutAttribute(endCheckGroup = true)]
    public bool reqHide;

    #endregion

    /// <summary>
    /// The button content.
    /// </summary>
    [ORKEditorInfoAttribute("Button Content", "The content of this manager item's button.\n" +
        "For 'Shortcut Slot' buttons this is the unassigned/empty button.", "", endFoldout = true,
        label = new [] {"Shortcut Slot: Used as unassigned/empty slot button."})]
    [ORKEditorLayoutAttribute("type", ManagerMenuItemType.Back, elseCheckGroup = true, endCheckGroup = true)]
    public ContentButton button;
    
    /// <summary>
    /// Initializes a new instance of the <see cref="MivoDor.Menu.ManagerMenuItem"/> class.
    /// </summary>
    public ManagerMenuItem()
    {
        // Defaults give a DefaultAction item with a fresh action setting, no type overrides and no
        // requirement.
        this.type = ManagerMenuItemType.DefaultAction;

        this.useOnSelection = false;

        this.backAfterUse = false;
        

        this.defaultAction = new MenuActionSetting();
        this.changeItemTypes = false;
        this.changeAbilityTypes = false;

        this.ownSlotLayout = false;
        this.eventID = 0;

        this.useReq = false;
        this.reqID = 0;
        this.reqHide = false;

        // Created up front because CreateButton falls back to this content whenever no other
        // content was produced.
        this.button = new ContentButton();
    }

    
    /// <summary>
    /// Gets the shortcut if type is <see cref="ManagerMenuItemType.ShortcutSlot"/>.
    /// </summary>
    /// <returns>The shortcut.</returns>
    /// <param name="origin">Origin.</param>
    public virtual IShortcut GetSlotShortcut(BaseMenuPart origin)
    {
        // Only ShortcutSlot items resolve a shortcut. Every other type returns null.
        if (ManagerMenuItemType.ShortcutSlot == this.type)
        {
            Combatant tempuser = null;
            // The combatant returned through tempuser is discarded; only the shortcut is returned.
            return this.slot.GetShortcutForVisual(origin.Screen.Combatant, out tempuser);
        }

        return null;
    }

    /// <summary>
    /// Creates the button.
    /// </summary>
    /// <returns>The button.</returns>
    /// <param name="origin">Origin.</param>
    /// <param name="layout">Content layout.</param>
    /// <param name="assignedLayout">Assigned layout.</param>
    public virtual ChoiceContent CreateButton(BaseMenuPart origin,
        ContentLayout layout,
        ContentLayout assignedLayout)
    {
        // Stays null unless a branch below fills it, which sends it to the fallback at the end.
        ChoiceContent choice = null;

        if (ManagerMenuItemType.Back == this.type)
        {
            // Back ignores this.button and uses the global default back button content, still laid
            // out with the given layout.
            choice = layout.GetChoiceContent(ORK.GUI.Settings.defaultButtons.backButton);
        }
        else if (ManagerMenuItemType.ShortcutSlot == this.type)
        {
            Combatant tempuser = null;
            IShortcut shortcut = this.slot.GetShortcutForVisual(origin.Screen.Combatant, out tempuser);
            // An empty slot gives a null shortcut, so choice stays null and the fallback uses
            // this.button as the unassigned slot look.
            if (shortcut != null)
            {
                // custom for assigned slot
                if (this.ownSlotLayout == true)
                {
                    // The combatant found together with the shortcut is passed on so the content
                    // is built for that user.
                    choice = this.assignedSlotLayout.GetChoiceContent(shortcut, tempuser);
                }
                else
                {
                    choice = assignedLayout.GetChoiceContent(shortcut, tempuser);
                }
            }
        }

        // Reached by every type except Back and a filled ShortcutSlot. For example, a GlobalEvent
        // item or an empty ShortcutSlot item both end up showing this.button.
        if (choice == null)
        {
            choice = layout.GetChoiceContent(this.button);
        }

        // Without a requirement the button is always active. With one, requirement reqID is
        // checked once, when the button is built, and a failing check only deactivates it here.
        choice.Active = (this.useReq == false ? true : ORK.Requirements.Get(this.reqID).Check());

        return choice;
    }

    /// <summary>
    /// Clear the overrides in the different menu parts of the screen.
    /// </summary>
    /// <param name="origin">Origin.</param>
    /// <param name="refresh">If set to <c>true</c> refresh.</param>
    public static void Clear(BaseMenuPart origin, bool refresh)
    {
        // Static, so it can reset the whole screen. It visits every part of the screen that owns
        // origin, including origin itself, and forwards refresh to each part.
        for (int i = 0; i < origin.Screen.part.Length; i++)
        {
            // Each part drops whatever type or default-action overrides an earlier Selected call
            // set.
            origin.Screen.part[i].ClearOverrides(refresh);
        }
    }

    /// <summary>
    /// Called when the button get either selected or clicked depending on <see cref="useOnSelection"/>.
    /// </summary>
    /// <param name="origin">Origin.</param>
    /// <param name="isAccepted">If set to <c>true</c> is accepted.</param>
    public virtual void Selected(BaseMenuPart origin, bool isAccepted)
    {
        // reset old changes
        ManagerMenuItem.Clear(origin, true);

        // change item types
        if (this.changeItemTypes == true)
        {
            // These flags are checked regardless of type, so any item can also change types.
            // Because of the else-if, when both flags are set only the item types are applied.
            for (int i = 0; i < origin.Screen.part.Length; i++)
            {
                // Only parts that list item types receive the item type IDs. Other parts keep
                // their cleared state.
                if (ORKDataType.ItemType == origin.Screen.part[i].TypeDataType)
                {
                    // change the item type
                    origin.Screen.part[i].SetOverrideType(origin, this.itemTypeID, isAccepted);
                }
            }
        }
        else if (this.changeAbilityTypes == true)
        {
            for (int i = 0; i < origin.Screen.part.Length; i++)
            {
                // Same filtering as for item types, using the ability type IDs.
                if (ORKDataType.AbilityType == origin.Screen.part[i].TypeDataType)
                {
                    // change the ability type
                    origin.Screen.part[i].SetOverrideType(origin, this.abilityTypeID, isAccepted);
                }
            }
        }

        // what to do
        if (this.type == ManagerMenuItemType.DefaultAction)
        {
            // set default action
            for (int i = 0; i < origin.Screen.part.Length; i++)
            {
                // Every part, including origin, gets the same action setting. What each part does
                // with the override is up to that part.
                origin.Screen.part[i].SetOverrideDefaultAction(origin, this.backAfterUse, this.defaultAction, isAccepted);
            }
        }
        else if (ManagerMenuItemType.ShortcutSlot == this.type)
        {
            // change slot
            for (int i = 0; i < origin.Screen.part.Length; i++)
            {
                // A new setting is built for each part, so no two parts share one action instance.
                MenuActionSetting action = new MenuActionSetting();
                // With this action, using an item or ability in another part assigns it to a
                // shortcut instead of its usual action.
                action.type = MenuActionType.AssignShortcut;
                action.shortcutMenu = new AssignShortcutMenu();
                // Limits the assignment to the single slot configured on this item rather than
                // offering a choice of slots.
                action.shortcutMenu.useSingleSlot = true;
                action.shortcutMenu.slot = this.slot;
                // set default action
                origin.Screen.part[i].SetOverrideDefaultAction(origin, this.backAfterUse, action, isAccepted);
            }
        }
        else if (ManagerMenuItemType.GlobalEvent == this.type)
        {
            // start an event
            ORK.GlobalEvents.CallGlobalEvent(this.eventID, origin.Screen.Combatant);
        }
        else if (ManagerMenuItemType.Close == this.type
            || ManagerMenuItemType.Back == this.type)
        {
            // close screen
            origin.Screen.Close();
        }
        else if (ManagerMenuItemType.GameEvent == this.type)
        {
            // start game event
            ORKGameEvent gameEvent = (ORKGameEvent) this.gameEvent;
            // When no game event is resolved, nothing starts, but the overrides were already
            // cleared at the start of Selected. A resolved event gets the screen's combatant both
            // as event object and as starting object, and pauses the game according to the
            // screen's pauseGame setting.
            if (gameEvent != null)
            {
                // start event
                ORK.GameEventTicker.StartEvent(gameEvent, origin.Screen.Combatant, origin.Screen.Combatant,
                    null, null, origin.Screen.pauseGame, null);
            }
        }
    }
    
}
}
