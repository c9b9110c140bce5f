namespace MivoDor.Menu
{
using System;
using System.Collections.Generic;
using MivoDor;

using MivoDor.Menu.Parts;

/// <summary>
/// Manager part item.
/// </summary>
public class MenuListMenuItem : BaseData
{

    /// <summary>
    /// Used as an index into ORK.MenuScreens. An ID outside the list makes every method below do
    /// nothing, or return null or false.
    /// </summary>
    [ORKEditorHelpAttribute("Menu Screen", "Select the menu screen that will be called.", "")]
    [ORKEditorInfoAttribute(ORKDataType.MenuScreens)]
    public int screenID = 0;

    [ORKEditorInfoAttribute(separator = true, labelText = "Button Content")]
    public ContentButton button = new ContentButton();


    /// <summary>
    /// The 'Requirements' foldout starts here and covers useReq, reqID and the combatant
    /// requirement below.
    /// </summary>
    [ORKEditorHelpAttribute("Hide", "The button won't be displayed if the requirements are invalid.\n" +
        "If disabled, the button will only be deactivated.", "")]
    [ORKEditorInfoAttribute("Requirements", "Optionally only display this menu item when defined requirements are valid.\n" +
        "Using status requirements or object variables will check the current user of the menu.", "")]
    public bool reqHide = false;

    [ORKEditorHelpAttribute("Use Requirement", "A defined requirement must be valid to display this menu item.", "")]
    public bool useReq = false;

    [ORKEditorHelpAttribute("Requirement", "Select the requirement that must be valid.", "")]
    [ORKEditorInfoAttribute(ORKDataType.Requirements)]
    [ORKEditorLayoutAttribute("useReq", true, endCheckGroup = true)]
    public int reqID = 0;

    /// <summary>
    /// The requirement.
    /// </summary>
    [ORKEditorInfoAttribute(separator = true, endFoldout = true)]
    public SimpleCombatantRequirement requirement = new SimpleCombatantRequirement();

    /// <summary>
    /// Initializes a new instance of the <see cref="MivoDor.Menu.MenuListMenuItem"/> class.
    /// </summary>
    public MenuListMenuItem()
    {
    }


    /// <summary>
    /// Checks the requirements.
    /// </summary>
    /// <returns><c>true</c>, if requirements was checked, <c>false</c> otherwise.</returns>
    /// <param name="user">The user.</param>
    public bool CheckRequirements(Combatant user)
    {
        // Both checks must pass. The combatant requirement is always checked, even when useReq is
        // false. It is skipped only when the global requirement already failed.
        return (this.useReq == false || ORK.Requirements.Get(this.reqID).Check()) && this.requirement.Check(user);
    }

    /// <summary>
    /// Gets the screen.
    /// </summary>
    /// <returns>The screen.</returns>
    public MenuScreen GetScreen()
    {
        // IDs outside the list return null instead of throwing, so callers must handle a null
        // screen.
        if (this.screenID >= 0 && this.screenID < ORK.MenuScreens.Count)
        {
            return ORK.MenuScreens.Get(this.screenID);
        }

        return null;
    }

    /// <summary>
    /// Open this instance.
    /// </summary>
    public void Open()
    {
        // An invalid ID is silently ignored; no screen is shown.
        if (this.screenID >= 0 && this.screenID < ORK.MenuScreens.Count)
        {
            ORK.MenuScreens.Get(this.screenID).Show();
        }
    }

    /// <summary>
    /// Close this instance.
    /// </summary>
    public void Close()
    {
        if (this.screenID >= 0 && this.screenID < ORK.MenuScreens.Count)
        {
            ORK.MenuScreens.Get(this.screenID).Close();
        }
    }

    /// <summary>
    /// Determines whether this instance is open.
    /// </summary>
    /// <returns><c>true</c> if this instance is open; otherwise, <c>false</c>.</returns>
    public bool IsOpen()
    {
        if (this.screenID >= 0 && this.screenID < ORK.MenuScreens.Count)
        {
            MenuScreen screen = ORK.MenuScreens.Get(this.screenID);
            // A screen that is still opening already counts as open. A closing screen counts as
            // not open.
            return screen.Status == MenuStatus.Opening
                || screen.Status == MenuStatus.Opened;
        }
        return false;
    }
}

/// <summary>
/// Menu customization:
/// Combatant list information display.
/// </summary>
public class CombatantListInformationDisplay : BaseCombatantInformationDisplay
{
    /// <summary>
    /// If true use button, otherwise text only.
    /// </summary>
    [ORKEditorHelpAttribute("Show As Button", "Each combatant's information is displayed as a button.\n" +
        "Note that every combatant is displayed using the GUI box choice settings, regardless of whether it is displayed as a button or not.", "")]
    public bool isButton = false;

    /// <summary>
    /// If true show the choice icon.
    /// </summary>
    [ORKEditorHelpAttribute("Show Choice Icon", "Show the choice icon of the GUI box on the button of the user.", "")]
    public bool showChoiceIcon = false;

    /// <summary>
    /// The custom skin, null for none.
    /// </summary>
    [ORKEditorLayoutAttribute("isButton", true, endCheckGroup = true), ORKEditorInfoAttribute(separator = true)]
    public MivoDor.UI.CustomChoiceSkin customSkin = new MivoDor.UI.CustomChoiceSkin();

    /// <summary>
    /// Initializes a new instance of the <see cref="MivoDor.Menu.CombatantListInformationDisplay"/> class.
    /// </summary>
    public CombatantListInformationDisplay()
    {
    }

    /// <summary>
    /// Gets the page.
    /// </summary>
    /// <returns>The page.</returns>
    /// <param name="parent">Parent.</param>
    /// <param name="combatant">Combatant.</param>
    /// <param name="list">List.</param>
    /// <param name="pageIndex">The page index.</param>
    public virtual DialogueContent GetPage(IChoice parent, Combatant combatant, List<Combatant> list,
        int pageIndex)
    {
        // pageIndex is used without a range check here, so the caller must pass an existing page.
        return this.page[pageIndex].GetCombatantPage(parent, combatant, list, this.isButton, this.showChoiceIcon, this.customSkin);
    }

    /// <summary>
    /// Updates the page.
    /// </summary>
    /// <param name="content">Content.</param>
    /// <param name="combatant">Combatant.</param>
    /// <param name="list">List.</param>
    /// <param name="pageIndex">The page index.</param>
    public virtual void UpdatePage(DialogueContent content, Combatant combatant, List<Combatant> list, int pageIndex)
    {
        // Same page index rule as GetPage. The button, choice icon and skin settings are passed
        // again so the update matches how the page was built.
        this.page[pageIndex].UpdateCombatantPage(content, combatant, list, this.isButton, this.showChoiceIcon, this.customSkin);
    }
}
}
