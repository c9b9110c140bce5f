/*
 * Shows a menu-screen list of teleports the player can use, optionally grouped by area type, in
 * one or two GUI boxes: `box` holds the types and `box2` holds the teleports. `Show` stores the
 * screen and then opens either the type box (through `ShowTypes`) or only the teleport box
 * (through `ShowTeleports`). Each of those rebuilds its buttons first: `CreateTypeList` and
 * `CreateTypeChoices` for types, `CreateTeleportChoices` for teleports. The GUI boxes call back
 * into `ChoiceSelected`, `SelectionChanged`, `TabChanged`, `Canceled` and `Closed`, which move
 * between parent types, switch boxes and use teleports. Those callbacks share the indexes
 * `current` and `current2`, the navigation level `currentParentType`, the box-less type choice
 * `tmpTypeID` and the per-parent memory `lastTypeSelection`. Combatant events only mark the part
 * for refresh; `Refresh` then rebuilds whichever boxes are active.
 */
using System.Collections.Generic;
using MivoDor.UI;

namespace MivoDor.Menu.Parts
{
    /// <summary>
    /// A teleport list in a menu screen.
    /// </summary>
    [ORKEditorHelp("Teleport", "Displays available teleport locations.\n" +
                               "The teleports can be separated by area type.", "")]
    public class TeleportMenuPart : BaseMenuPart,
        IChoice, IChoiceSimple, ITabChoice
    {
        #region Member-Variables

        /// <summary>
        /// Only read by `CloseAfterUse`, together with the two flags below. Those two flags only
        /// matter when this one is set.
        /// </summary>
        [ORKEditorHelp("Close After Use", "Close this menu screen after using a teleport.")]
        public bool closeAfter = false;
        [ORKEditorHelp("Don't Return",
             "Don't return to previously opened menu screens when closing the screen after using a teleport.")]
        [ORKEditorLayout("closeAfter", true)]
        public bool closeAfterNoReturn = false;
        [ORKEditorHelp("Close All", "Close all currently opened menu screens.")]
        [ORKEditorLayout("closeAfterNoReturn", true, endCheckGroup = true, endGroups = 2)]
        public bool closeAfterAll = false;

        /// <summary>
        /// When set, the type list comes from every area type, or from the teleport registry. When
        /// cleared, it comes from `availableTypeID`, which also makes `CreateTypeList` treat the
        /// list as explicit sub-items.
        /// </summary>
        [ORKEditorHelp("All Area Types", "All area types will be available.\n" +
                                         "If disabled, you have to select the area types that will" +
                                         " be available.")]
        [ORKEditorInfo("Available Area Types", "Define what area types will be displayed in " +
                                               "this menu screen.")]
        public bool allTypes = true;
        /// <summary>
        /// Passed to every teleport and area-type lookup as the merge flag. It also stops
        /// `ChoiceSelected` from drilling into sub-types.
        /// </summary>
        [ORKEditorHelp("Merge Sub-Types", "Display all teleports from sub-types of a selected type." +
                                          "\nOnly the root parent types (or lowest available types) " +
                                          "will be displayed.")]
        public bool mergeSubTypes = false;
        [ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position is" +
                                         " over a type menu item.")]
        public bool enableTypeTooltip = false;

        /// <summary>
        /// Orders `areaTypes` in `CreateTypeList` before the 'All' entry is inserted, so the 'All'
        /// entry always stays first or last.
        /// </summary>
        public TypeSorter typeSorter = new TypeSorter();

        [ORKEditorHelp("Set Start Parent Type", "Set an area type to be used as start partent type." +
                                                "\nOnly sub types of the selected parent type will " +
                                                "be displayed.")]
        [ORKEditorInfo(separator = true)]
        public bool setStartParentType = false;
        /// <summary>
        /// Used as the top navigation level instead of -1. `Cancel` closes the screen when
        /// `currentParentType` equals this value rather than climbing further up.
        /// </summary>
        [ORKEditorHelp("Start Parent Type", "Select the area type that will be used as start " +
                                            "parent type.\nOnly sub types of the selected parent type " +
                                            "will be displayed.")]
        [ORKEditorLayout("setStartParentType", true, endCheckGroup = true)]
        public int startParentTypeID = 0;

        /// <summary>
        /// Adds the marker -2 to `areaTypes`. It only takes effect while `allTypes` is set and
        /// `currentParentType` is at the start level.
        /// </summary>
        [ORKEditorHelp("Add 'All' Type", "Add an 'All' type choice for all displayed area types, " +
                                         "showing all available teleports.")]
        [ORKEditorInfo(separator = true)]
        [ORKEditorLayout("allTypes", true, setDefault = true, defaultValue = false)]
        public bool addAllTypeChoice = false;
        [ORKEditorHelp("'All' Type First", "The 'All' type choice will be the first choice in the list.")]
        [ORKEditorLayout("addAllTypeChoice", true)]
        public bool allTypeChoiceFirst = true;

        [ORKEditorInfo("'All' Type Button", "Define the name, description and icon of the 'All' type button.",
            endFoldout = true)]
        [ORKEditorLayout(endCheckGroup = true, autoInit = true)]
        public ContentButton allTypeButton;

        /// <summary>
        /// Explicit area type IDs used when `allTypes` is off. Negative entries are skipped in the
        /// sub-type check of `CreateTypeList`.
        /// </summary>
        [ORKEditorHelp("Area Type", "Select the area type that will be available.")]
        [ORKEditorArray(false, "Add Area Type", "Adds an area type that will be available.", "",
            "Remove", "Removes this area type.", "", noRemoveCount = 1, isHorizontal = true)]
        [ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true, autoInit = true, autoSize = 1)]
        public int[] availableTypeID;

        /// <summary>
        /// Read every frame by `Tick`. The keys step through types by plus or minus one with
        /// wraparound, in every display mode.
        /// </summary>
        [ORKEditorHelp("Use Change Keys", "The area type can be changed by input keys.")]
        [ORKEditorInfo("Type Change Keys", "The area type can be changed by input keys.")]
        [ORKEditorLayout("typeDisplay", MenuTypeDisplay.Merged, elseCheckGroup = true,
            setDefault = true, defaultValue = false)]
        public bool useTypeKeys = false;
        [ORKEditorHelp("Next Type", "Select the key used to select the next area type.")]
        [ORKEditorInfo(ORKDataType.InputKey)]
        [ORKEditorLayout("useTypeKeys", true)]
        public int nextTypeKey = 0;
        [ORKEditorHelp("Previous Type", "Select the key used to select the previous area type.")]
        [ORKEditorInfo(ORKDataType.InputKey)]
        public int prevTypeKey = 0;
        [ORKEditorHelp("Play Audio", "Select which audio clip of the GUI box will be played when" +
                                     " changing the type.")]
        [ORKEditorInfo(endFoldout = true, endFolds = 2)]
        [ORKEditorLayout(endCheckGroup = true, endGroups = 2)]
        public GUIBoxAudioType typeKeysAudioType = GUIBoxAudioType.Cursor;

        /// <summary>
        /// Drives most branching in this class. GUIBox uses two boxes and parent navigation, Tabs
        /// puts the types on `box2`, Merged collects all teleports into one list, and None relies
        /// on `tmpTypeID` and the change keys.
        /// </summary>
        [ORKEditorHelp("Type Display", "Select how the area types will be displayed:\n" +
                                       "- None: The types wont be displayed, they can be changed using" +
                                       " the type change keys.\n" +
                                       "- GUI Box: The types are displayed in their own GUI box.\n" +
                                       "- Merged: The types are merged together, i.e. no type separation.\n" +
                                       "- Tabs: The types are displayed as tabs in the teleport box.")]
        [ORKEditorInfo("Type Box Settings", "Define the content and layout of the area type box.")]
        public MenuTypeDisplay typeDisplay = MenuTypeDisplay.GUIBox;

        [ORKEditorHelp("Show Empty Types", "Empty area types (without any available teleports) " +
                                           "will be displayed (with inactive buttons).\n" +
                                           "If disabled, only the area types available to the " +
                                           "combatant will be displayed.")]
        public bool showEmptyTypes = false;
        [ORKEditorHelp("Active Buttons", "Empty type buttons will be displayed using active buttons " +
                                         "(i.e. can be used).")]
        [ORKEditorInfo(indent = true)]
        [ORKEditorLayout("showEmptyTypes", true, endCheckGroup = true)]
        public bool activeEmptyTypes = false;

        /// <summary>
        /// Only meaningful for the GUIBox type display. It decides how `ChoiceSelected`, `Cancel`
        /// and `Closed` hand focus and visibility between the type box and the teleport box.
        /// </summary>
        [ORKEditorHelp("Display Type>Teleports", "Select the box display mode:\n" +
                                                 "- Same: Types and teleports use the same GUI box.\n" +
                                                 "- One: Only one box will be displayed at a time. Types and " +
                                                 "teleports use different GUI boxes.\n" +
                                                 "- Multi: Multiple boxes are displayed at the same time. " +
                                                 "Types and teleports use different GUI boxes.\n" +
                                                 "- Sequence: Same as 'Multi', but the teleports will only " +
                                                 "be displayed when a type was selected.")]
        [ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
        [ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox, setDefault = true,
            defaultValue = MenuBoxDisplay.Multi)]
        public MenuBoxDisplay display = MenuBoxDisplay.Multi;
        /// <summary>
        /// In Same mode, `Show(MenuScreen)` overwrites this with `guiBoxID2`, so both the type and
        /// teleport lists open in the teleport box setup.
        /// </summary>
        [ORKEditorHelp("Type Box", "Select the GUI box used to display the area types.")]
        [ORKEditorInfo(ORKDataType.GUIBox)]
        [ORKEditorLayout("display", MenuBoxDisplay.Same, elseCheckGroup = true, endCheckGroup = true)]
        public int guiBoxID = 0;

        [ORKEditorInfo(separator = true)]
        public AddBackButton typeBackButton = new AddBackButton();

        [ORKEditorHelp("Show Title", "Display a title in the name box of the used type GUI box.")]
        [ORKEditorInfo(separator = true, labelText = "Title Settings")]
        [ORKEditorLayout(setDefault = true, defaultValue = false)]
        public bool useTypeTitle = false;

        [ORKEditorHelp("Title", "The title of the box.")]
        [ORKEditorInfo(expandWidth = true)]
        [ORKEditorArray(ORKDataType.Language)]
        [ORKEditorLayout("useTypeTitle", true, endCheckGroup = true, endGroups = 2,
            autoInit = true, autoLangSize = true)]
        public string[] typeTitle;

        [ORKEditorInfo("Type Content Layout", "Define the layout for area type buttons.",
            endFoldout = true)]
        public ContentLayout typeContentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None);

        [ORKEditorInfo("Type Header Texts", "The header texts displayed above the choices.",
            endFoldout = true, endFolds = 2)]
        [ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox, endCheckGroup = true)]
        public HeaderTexts typeHeaderTexts = new HeaderTexts();

        [ORKEditorHelp("Teleport Box", "Select the GUI box used to display the teleports." +
                                       "\nIf 'Same' box display is selected, this box will also " +
                                       "display the area types.")]
        public int guiBoxID2 = 0;

        [ORKEditorHelp("Start Focused",
             "The teleport box will be focused when opening the menu screen (if displayed).\n" +
             "If disabled, the type box will be focused (if displayed).")]
        public bool startFocused = false;

        [ORKEditorHelp("Show Portraits", "Display the portrait of a selected teleport (if available).")]
        public bool showTeleportPortraits = false;
        [ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed" +
                                        " for teleports.")]
        [ORKEditorInfo(ORKDataType.PortraitType)]
        [ORKEditorLayout("showTeleportPortraits", true, endCheckGroup = true)]
        public int teleportPortraitTypeID = 0;
        [ORKEditorHelp("Show Unavailable", "Show teleports that are currently unavailable due" +
                                           " to their conditions.\nUnavailable teleports are not usable," +
                                           " their choice buttons inactive.")]
        [ORKEditorInfo(separator = true)]
        public bool showUnavailableTeleports = false;

        [ORKEditorInfo(separator = true)]
        public ContentSorter contentSorter = new ContentSorter();

        [ORKEditorInfo(separator = true)]
        public AddBackButton backButton = new AddBackButton();

        [ORKEditorHelp("Show Title", "Display a title in the name box of the used teleport GUI box.")]
        [ORKEditorInfo(separator = true, labelText = "Title Settings")]
        public bool useTitle = false;

        /// <summary>
        /// Language-indexed by `ORK.Game.Language`. `GetTitle` replaces %n with the current type's
        /// name, or with an empty string.
        /// </summary>
        [ORKEditorHelp("Title", "The title of the teleport box.")]
        [ORKEditorInfo(expandWidth = true, label = new string[] { "%n = type name (only if 'Merged' isn't selected)" })]
        [ORKEditorArray(ORKDataType.Language)]
        [ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
        public string[] title;

        [ORKEditorInfo("Teleport Content Layout", "Define the layout for teleport buttons.",
            endFoldout = true)]
        public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.Info);

        [ORKEditorInfo("Header Texts", "The header texts displayed above the choices.",
            endFoldout = true, endFolds = 2)]
        public HeaderTexts headerTexts = new HeaderTexts();

        [ORKEditorHelp("Use Confirmation Dialogue", "Use a confirmation dialogue before using a teleport.")]
        [ORKEditorInfo("Confirmation Dialogue", "Optionally show a confirmation dialogue " +
                                                "before using a teleport.")]
        public bool useConfirmation = false;

        /// <summary>
        /// Shown by `ChoiceSelected` before a teleport is used. Its answer comes back through
        /// `QuestionClosed`.
        /// </summary>
        [ORKEditorInfo(endFoldout = true)]
        [ORKEditorLayout("useConfirmation", true, endCheckGroup = true, autoInit = true)]
        public ContentQuestionChoice confirmation;

        /// <summary>
        /// `box` lists area types and `box2` lists teleports. A null field means that box is not
        /// shown. In Same mode a single box instance is moved between the two fields when switching
        /// lists.
        /// </summary>
        private GUIBox box, box2;
        
        /// <summary>
        /// `typeChoice` holds the button contents and `typeAction` the matching area type ID at the
        /// same index. In `typeAction`, -2 is the 'All' entry and -1 is handled as a back/cancel
        /// entry.
        /// </summary>
        private ChoiceContent[] typeChoice;
        private int[] typeAction;
        /// <summary>
        /// Area type IDs produced by `CreateTypeList`. The value -2 stands for the 'All' choice.
        /// </summary>
        private List<int> areaTypes;
        /// <summary>
        /// The selected area type when no type box drives the selection (None and Merged displays,
        /// and the change keys there). -1 means no type is selected.
        /// </summary>
        private int tmpTypeID = -1;
        private ChoiceContent[] teleportChoice;
        /// <summary>
        /// `current` indexes the type list (or the tab), `current2` the teleport list.
        /// `currentParentType` is the area type whose sub-types are listed, with -1 for the top
        /// level.
        /// </summary>
        private int current = 0, current2 = 0, currentParentType = -1;
        /// <summary>
        /// Remembers the last type index per parent type, so that drilling down or climbing back up
        /// restores the cursor.
        /// </summary>
        private Dictionary<int, int> lastTypeSelection = new Dictionary<int, int>();
        /// <summary>
        /// Filled in place by `GetTeleports` and reused on each rebuild. `ChoiceSelected` and
        /// `ShowDescription` index it with the teleport box's selection, and treat a null entry as
        /// the back button.
        /// </summary>
        private List<Teleport> teleports = new List<Teleport>();

        #endregion


        #region Get-Methods

        /// <summary>
        /// Passed to `typeSorter.Sort` so that area type IDs are sorted as area types.
        /// </summary>
        public override ORKDataType TypeDataType
        {
            get
            {
                return ORKDataType.AreaTypes;
            }
        }

        #region IChoice

        /// <summary>
        /// Neither box shows separate OK or cancel buttons. Confirmation and cancel come from list
        /// selection or input. The active checks below are answered with true regardless.
        /// </summary>
        public bool ShowOKButton(GUIBox origin)
        {
            return false;
        }

        public bool ShowCancelButton(GUIBox origin)
        {
            return false;
        }

        public bool IsOKButtonActive(GUIBox origin)
        {
            return true;
        }

        public bool IsCancelButtonActive(GUIBox origin)
        {
            return true;
        }

        #endregion

        /// <summary>
        /// Input is only processed while at least one of the two boxes is open.
        /// </summary>
        public override bool Controlable
        {
            get
            {
                return this.IsOpened;
            }
        }

        /// <summary>
        /// Picks one of three ways to close. It closes all menus, or clears the screen's return
        /// chain and closes it, or closes it normally so the previous screen can return. It does
        /// nothing unless `closeAfter` is set.
        /// </summary>
        public void CloseAfterUse()
        {
            if (this.closeAfter)
            {
                if (this.closeAfterNoReturn)
                {
                    if (this.closeAfterAll)
                    {
                        ORK.Menu.CloseAllMenus(true);
                    }
                    else
                    {
                        this.screen.Clear();
                        this.screen.Close();
                    }
                }
                else
                {
                    this.screen.Close();
                }
            }
        }

        public override bool IsOpened
        {
            get
            {
                return (this.box != null && this.box.IsOpened)
                       || (this.box2 != null && this.box2.IsOpened);
            }
        }

        /// <summary>
        /// A box that is still fading out stays non-null until `Closed` or `Close(true)` clears the
        /// field. During that time `IsClosed` stays false.
        /// </summary>
        public override bool IsClosed
        {
            get
            {
                return this.box == null && this.box2 == null;
            }
        }

        /// <summary>
        /// The next key is checked before the previous key, so if both are pressed in the same tick
        /// only the forward step happens. Returning true tells the caller the input was consumed.
        /// </summary>
        public bool Tick(GUIBox origin)
        {
            if (this.useTypeKeys)
            {
                if (ORK.InputKeys.Get(this.nextTypeKey).GetButton())
                {
                    this.ChangeTypeKey(1, origin);
                    return true;
                }
                else if (ORK.InputKeys.Get(this.prevTypeKey).GetButton())
                {
                    this.ChangeTypeKey(-1, origin);
                    return true;
                }
            }

            return false;
        }

        public bool UnfocusedTick(GUIBox origin)
        {
            return false;
        }

        public bool NotControlableTick(GUIBox origin)
        {
            return false;
        }

        /// <summary>
        /// Plays the configured audio first, then steps the type selection by `change` (plus or
        /// minus one), wrapping at both ends.
        /// </summary>
        private void ChangeTypeKey(int change, GUIBox origin)
        {
            origin.Audio.Play(this.typeKeysAudioType);

            // With a type box the wrapped index only moves the type box's selection. The teleports
            // are rebuilt here only when the keys were pressed in the teleport box.
            if (MenuTypeDisplay.GUIBox == this.typeDisplay)
            {
                // Wraparound example with 4 type choices: at index 3, +1 gives 4, which wraps to
                // 0. At index 0, -1 gives -1, which wraps to 3.
                int current = this.current + change;

                if (current < 0)
                {
                    current = this.typeChoice.Length - 1;
                }
                else if (current >= this.typeChoice.Length)
                {
                    current = 0;
                }

                if (this.box != null)
                {
                    this.box.Content.Selection = current;
                }

                if (this.box2 == origin)
                {
                    this.ShowTeleports(false);
                }
            }
            else if (this.box2 == origin)
            {
                // Rebuilds the type list first, so the wraparound below uses the current count of
                // types instead of a stale one.
                this.CreateTypeList();

                // Tabs store the type position in `current`, and `ShowTeleports` later passes it
                // to `SetTabs`. Example: 3 tabs, current 0, change -1 gives 2.
                if (MenuTypeDisplay.Tabs == this.typeDisplay)
                {
                    this.current += change;

                    if (this.current < 0)
                    {
                        this.current = this.areaTypes.Count - 1;
                    }
                    else if (this.current >= this.areaTypes.Count)
                    {
                        this.current = 0;
                    }
                }
                else
                {
                    // None and Merged keep a type ID instead of an index. If `tmpTypeID` is not
                    // found, the search leaves `sel` at 0, so stepping starts from the first
                    // entry.
                    int sel = 0;

                    for (int i = 0; i < this.areaTypes.Count; i++)
                    {
                        if (this.areaTypes[i] == this.tmpTypeID)
                        {
                            sel = i;
                            break;
                        }
                    }

                    sel += change;

                    if (sel < 0)
                    {
                        sel = this.areaTypes.Count - 1;
                    }
                    else if (sel >= this.areaTypes.Count)
                    {
                        sel = 0;
                    }

                    // An empty list leaves sel at -1 after the wraparound, so this guard yields -1
                    // (no type) instead of indexing outside the list.
                    this.tmpTypeID = (sel >= 0 && sel < this.areaTypes.Count ? this.areaTypes[sel] : -1);
                }

                // Rebuilds the teleport list and box contents for the new type.
                this.ShowTeleports(false);
            }
        }

        /// <summary>
        /// Rebuilds `areaTypes` in four steps: collect candidate IDs, filter them to the current
        /// navigation level, sort them and optionally add the 'All' marker, then make sure
        /// `tmpTypeID` still points at a listed type.
        /// </summary>
        private void CreateTypeList()
        {
            bool subItems = false;

            if (this.allTypes)
            {
                // With empty types shown, every area type index from 0 to `AreaTypes.Count` minus
                // 1 is listed, whether or not it has teleports.
                if (this.showEmptyTypes)
                {
                    this.areaTypes = new List<int>();
                    for (int i = 0; i < ORK.AreaTypes.Count; i++)
                    {
                        this.areaTypes.Add(i);
                    }
                }
                else
                {
                    // The teleport registry returns only types that have teleports. -2 is passed
                    // instead of the parent type when neither a type box nor sub-type merging is
                    // in use.
                    this.areaTypes = ORK.Teleports.GetAreaTypes(
                        (MenuTypeDisplay.GUIBox == this.typeDisplay || this.mergeSubTypes ? 
                                this.currentParentType : -2),
                        this.showUnavailableTeleports);
                }
            }
            else
            {
                // Explicit list: either used as is, or reduced to the IDs for which the registry
                // reports teleports. The reduced list keeps the array order.
                if (this.showEmptyTypes)
                {
                    this.areaTypes = new List<int>(this.availableTypeID);
                }
                else
                {
                    this.areaTypes = new List<int>();

                    for (int i = 0; i < this.availableTypeID.Length; i++)
                    {
                        if (ORK.Teleports.HasAreaType(
                            (MenuTypeDisplay.GUIBox == this.typeDisplay || this.mergeSubTypes),
                            this.availableTypeID[i], this.showUnavailableTeleports))
                        {
                            this.areaTypes.Add(this.availableTypeID[i]);
                        }
                    }
                }

                // Marks the list as explicit, which changes the filters below to sub-type removal.
                subItems = true;

                // If the remembered parent is no longer listed, navigation falls back to the top
                // level (-1). The configured start parent is exempt, because it is a valid level
                // even when it is not listed itself.
                if (this.currentParentType >= 0)
                {
                    bool currentParentAvail = false;

                    for (int j = 0; j < this.areaTypes.Count; j++)
                    {
                        if (this.currentParentType == this.areaTypes[j])
                        {
                            currentParentAvail = true;
                        }
                    }

                    if (!currentParentAvail &&
                        !(setStartParentType && 
                          this.currentParentType == this.startParentTypeID))
                    {
                        this.currentParentType = -1;
                    }
                }
            }

            // At the top level with a type box, only entries that belong at the top stay. IDs
            // below 1, such as 0 and the 'All' marker -2, are skipped by this filter and always
            // kept.
            if (this.currentParentType == -1)
            {
                if (MenuTypeDisplay.GUIBox == this.typeDisplay)
                {
                    for (int i = 0; i < this.areaTypes.Count; i++)
                    {
                        if (this.areaTypes[i] < 1) continue;
                        
                        AreaType atype = ORK.AreaTypes.Get(this.areaTypes[i]);

                        // Explicit list: a type is removed when it is a sub-type of any listed ID,
                        // so only the highest listed types remain. Example: with 5 listed as a
                        // sub-type of 2 and the list [2, 5], 5 is removed.
                        if (subItems)
                        {
                            for (int j = 0; j < this.availableTypeID.Length; j++)
                            {
                                if (this.availableTypeID[j] >= 0 &&
                                    atype.IsSubTypeOf(this.availableTypeID[j]))
                                {
                                    this.areaTypes.RemoveAt(i--);
                                    break;
                                }
                            }
                        }
                        else if (atype.ParentType != this.currentParentType &&
                                 (this.areaTypes[i] != this.currentParentType ||
                                  !ORK.Teleports.HasAreaType(false, 
                                                             this.currentParentType, 
                                                             this.showUnavailableTeleports)))
                        {
                            this.areaTypes.RemoveAt(i--);
                        }
                    }
                }
            }
            else if ((this.mergeSubTypes ? !subItems : MenuTypeDisplay.GUIBox == this.typeDisplay))
            {
                for (int i = 0; i < this.areaTypes.Count; i++)
                {
                    AreaType atype = ORK.AreaTypes.Get(this.areaTypes[i]);

                    // `RemoveAt(i--)` steps the index back, so the entry that moves into slot i is
                    // still checked on the next pass.
                    if (!(atype.ID == this.currentParentType &&
                         ORK.Teleports.HasAreaType(false, this.currentParentType, this.showUnavailableTeleports)) &&
                         atype.ParentType != this.currentParentType)
                    {
                        this.areaTypes.RemoveAt(i--);
                    }
                }
            }

            this.typeSorter.Sort(ref this.areaTypes, this.TypeDataType);
            
            // The 'All' marker is only offered at the start level. Example: with no start parent,
            // it appears while `currentParentType` is -1 and disappears after drilling into a
            // type.
            if (this.allTypes && this.addAllTypeChoice && this.currentParentType == 
                                (this.setStartParentType ? this.startParentTypeID : -1))
            {
                if (this.allTypeChoiceFirst)
                {
                    this.areaTypes.Insert(0, -2);
                }
                else
                {
                    this.areaTypes.Add(-2);
                }
            }

            // Keeps `tmpTypeID` if it is still listed. Otherwise it falls back to the first entry,
            // or to -1 when the list is empty.
            bool avail = false;

            if (this.tmpTypeID != -1)
            {
                for (int i = 0; i < this.areaTypes.Count; i++)
                {
                    if (this.areaTypes[i] == this.tmpTypeID)
                    {
                        avail = true;
                        break;
                    }
                }
            }

            if (!avail)
            {
                this.tmpTypeID = (this.areaTypes.Count > 0 ? this.areaTypes[0] : -1);
            }
        }

        /// <summary>
        /// Both arrays are cleared first, so without a combatant they stay null and the description
        /// and title code treat the type list as empty.
        /// </summary>
        private void CreateTypeChoices()
        {
            this.typeChoice = null;
            this.typeAction = null;

            if (this.screen.Combatant != null)
            {
                this.CreateTypeList();
                List<ChoiceContent> choices = new List<ChoiceContent>();
                List<int> actions = new List<int>();

                for (int i = 0; i < this.areaTypes.Count; i++)
                {
                    ChoiceContent choiceContent = null;

                    // The 'All' entry uses the configured button. It is greyed out (with empty
                    // types shown and inactive) only when the registry has no teleports for -2.
                    if (this.areaTypes[i] == -2)
                    {
                        choiceContent = this.typeContentLayout.GetChoiceContent(this.allTypeButton);

                        if (this.showEmptyTypes && !this.activeEmptyTypes)
                        {
                            choiceContent.Active = ORK.Teleports.HasAreaType(
                                (MenuTypeDisplay.GUIBox == this.typeDisplay || this.mergeSubTypes),
                                -2, this.showUnavailableTeleports);
                        }
                    }
                    else
                    {
                        AreaType atype = ORK.AreaTypes.Get(this.areaTypes[i]);
                        choiceContent = this.typeContentLayout.GetChoiceContent(atype);

                        // When empty types are listed, a type without teleports gets an inactive
                        // button unless `activeEmptyTypes` keeps it usable.
                        if (this.showEmptyTypes && !this.activeEmptyTypes)
                        {
                            choiceContent.Active = ORK.Teleports.HasAreaType(
                                (MenuTypeDisplay.GUIBox == this.typeDisplay || this.mergeSubTypes),
                                this.areaTypes[i], this.showUnavailableTeleports);
                        }

                        // Tooltips are attached only to real area types, not to the 'All' entry.
                        if (this.enableTypeTooltip)
                        {
                            choiceContent.isTooltip = true;
                            choiceContent.Data = new TooltipHUDWrapper(atype, this.screen.Combatant);
                        }
                    }

                    choices.Add(choiceContent);
                    actions.Add(this.areaTypes[i]);
                }

                // A type back button is added only when the types have their own box. `AddButton`
                // also receives `actions`, so the two lists stay aligned at the same index.
                if (MenuTypeDisplay.GUIBox == this.typeDisplay)
                {
                    this.typeBackButton.AddButton(this.typeContentLayout, choices, actions);
                }

                this.typeChoice = choices.ToArray();
                this.typeAction = actions.ToArray();
            }
        }

        /// <summary>
        /// Builds the teleport list for the current type selection. How the type is chosen depends
        /// on `typeDisplay`. Buttons are then built for each non-null teleport, after sorting.
        /// </summary>
        private void CreateTeleportChoices()
        {
            this.teleports.Clear();
            this.teleportChoice = null;

            if (this.screen.Combatant != null)
            {
                // Tabs are built from `typeChoice`, so the type choices must be rebuilt before
                // `typeAction` is read below.
                if (MenuTypeDisplay.Tabs == this.typeDisplay)
                {
                    this.CreateTypeChoices();
                }

                // Index-based selection: an action of 0 or more fetches that type's teleports, -2
                // fetches with -1 to cover every type, and -1 (the back entry) fetches nothing.
                if ((MenuTypeDisplay.GUIBox == this.typeDisplay ||
                    MenuTypeDisplay.Tabs == this.typeDisplay) &&
                    this.current >= 0 && this.current < this.typeAction.Length)
                {
                    if (this.typeAction[this.current] >= 0)
                    {
                        ORK.Teleports.GetTeleports(this.mergeSubTypes, this.typeAction[this.current], this.showUnavailableTeleports,
                            ref this.teleports);
                    }
                    else if (this.typeAction[this.current] == -2)
                    {
                        ORK.Teleports.GetTeleports(this.mergeSubTypes, -1, this.showUnavailableTeleports,
                            ref this.teleports);
                    }
                }
                else if (MenuTypeDisplay.Merged == this.typeDisplay)
                {
                    if (this.allTypes)
                    {
                        ORK.Teleports.GetTeleports(this.mergeSubTypes, -1, this.showUnavailableTeleports,
                            ref this.teleports);
                    }
                    else if (this.areaTypes != null)
                    {
                        for (int i = 0; i < this.areaTypes.Count; i++)
                        {
                            ORK.Teleports.GetTeleports(this.mergeSubTypes, this.areaTypes[i], this.showUnavailableTeleports,
                                ref this.teleports);
                        }
                    }
                }
                else
                {
                    // None display: the type comes from `tmpTypeID`. With -1 the list stays empty
                    // apart from the back button.
                    if (this.tmpTypeID != -1)
                    {
                        ORK.Teleports.GetTeleports(this.mergeSubTypes, this.tmpTypeID, this.showUnavailableTeleports,
                            ref this.teleports);
                    }
                }

                List<ChoiceContent> choices = new List<ChoiceContent>();

                if (this.teleports.Count > 0)
                {
                    this.contentSorter.Sort(ref this.teleports);

                    for (int i = 0; i < this.teleports.Count; i++)
                    {
                        if (this.teleports[i] != null)
                        {
                            ChoiceContent co = this.contentLayout.GetChoiceContent(this.teleports[i], this.screen.Combatant);

                            // Unavailable teleports are only listed when
                            // `showUnavailableTeleports` is set. Their buttons are then marked
                            // inactive instead of being hidden.
                            if (this.showUnavailableTeleports)
                            {
                                co.Active = this.teleports[i].Available();
                            }

                            if (this.showTeleportPortraits)
                            {
                                co.portrait = this.teleports[i].GetPortrait(this.teleportPortraitTypeID);
                            }

                            choices.Add(co);
                        }
                    }
                }

                // Passes `teleports` as well as `choices` to the back button, so the back entry
                // has an entry in `teleports` as well as a button.
                this.backButton.AddButton(this.contentLayout, choices, this.teleports);
                this.teleportChoice = choices.ToArray();
            }
        }

        /// <summary>
        /// Sends the name, description and source object of the focused box's current entry to the
        /// screen. The 'All' and back entries pass a null object. An index out of range clears the
        /// description.
        /// </summary>
        private void ShowDescription(GUIBox origin)
        {
            if (this.box == origin)
            {
                if (this.typeChoice != null && this.current >= 0 && this.current < this.typeChoice.Length)
                {
                    screen.ShowDescription(this.typeChoice[this.current].description, 
                                           this.typeChoice[this.current].Content.text, 
                                           this.typeAction[this.current] >= 0 ?
                                                ORK.AreaTypes.Get(this.typeAction[this.current]) : null);
                }
                else
                {
                    screen.ShowDescription("", "", null);
                }
            }
            else if (this.box2 == origin)
            {
                if (this.teleportChoice != null && this.current2 >= 0 && this.current2 < this.teleportChoice.Length)
                {
                    screen.ShowDescription(this.teleportChoice[this.current2].description, 
                                           this.teleportChoice[this.current2].Content.text,
                                           this.teleports[this.current2]);
                }
                else
                {
                    screen.ShowDescription("", "", null);
                }
            }
        }

        /// <summary>
        /// The type box is checked before the teleport box. Only the focused box with a valid
        /// selection shows a description, and the return value reports whether one was shown.
        /// </summary>
        public override bool ShowFirstDescription()
        {
            if (this.box != null && this.box.Focused &&
                this.typeChoice != null && 
                this.current >= 0 && this.current < this.typeChoice.Length)
            {
                this.ShowDescription(this.box);
                return true;
            }
            else if (this.box2 != null && this.box2.Focused &&
                     this.teleportChoice != null && 
                     this.current2 >= 0 && this.current2 < this.teleportChoice.Length)
            {
                this.ShowDescription(this.box2);
                return true;
            }

            return false;
        }

        /// <summary>
        /// With `startFocused`, the teleport box wins when it exists. Otherwise the type box is
        /// preferred, with the teleport box as the fallback.
        /// </summary>
        public override bool FocusFirst()
        {
            if (this.startFocused && this.box2 != null)
            {
                this.box2.SetFocus();
                return true;
            }
            else if (this.box != null)
            {
                this.box.SetFocus();
                return true;
            }
            else if (this.box2 != null)
            {
                this.box2.SetFocus();
                return true;
            }

            return false;
        }

        public override bool IsFocused()
        {
            return this.box != null && this.box.Focused || this.box2 != null && this.box2.Focused;
        }

        #endregion


        #region Inherited Methods
        
        /// <summary>
        /// Clears the refresh flag first. An open type box is fully rebuilt. Otherwise only
        /// `areaTypes` and `tmpTypeID` are recomputed, for the box-less display modes. The teleport
        /// box is rebuilt only while it is active.
        /// </summary>
        public override void Refresh()
        {
            this.markRefresh = false;

            if (GUIBox.IsActive(this.box))
            {
                this.ShowTypes();
            }
            else
            {
                this.CreateTypeList();
            }

            if (GUIBox.IsActive(this.box2))
            {
                this.ShowTeleports(false);
            }
        }

        /// <summary>
        /// Stores the screen before anything that reads `this.screen`. It then resets the
        /// navigation level to the start parent, or to -1, before opening the boxes through
        /// `Show()`.
        /// </summary>
        public override void Show(Menu.MenuScreen s)
        {
            this.screen = s;
            this.CreateTypeList();
            this.currentParentType = this.setStartParentType ? this.startParentTypeID : -1;

            if (MenuTypeDisplay.GUIBox == this.typeDisplay &&
                MenuBoxDisplay.Same == this.display)
            {
                this.guiBoxID = this.guiBoxID2;
            }

            // Combatant changes only mark the part for refresh through `CombatantChanged`.
            // `ChangeCombatant` and `Close` remove this handler again.
            screen.Combatant.Changed += this.CombatantChanged;

            this.Show();
        }

        /// <summary>
        /// Unhooks both events from the previous combatant and hooks `Changed` on the new one, then
        /// schedules a rebuild for the new combatant's data.
        /// </summary>
        public override void ChangeCombatant(Combatant old)
        {
            old.Changed -= this.CombatantChanged;
            old.UI.ReuseTimeChanged -= this.MarkRefresh;

            screen.Combatant.Changed += this.CombatantChanged;
            this.MarkRefresh();
        }

        /// <summary>
        /// With an immediate close, each box is finished and its field cleared at once. Otherwise
        /// the boxes fade out with Exit behaviour, and `Closed` clears the fields without opening a
        /// follow-up box.
        /// </summary>
        public override void Close(bool closeImmediately)
        {
            if (this.screen != null && this.screen.Combatant != null)
            {
                screen.Combatant.Changed -= this.CombatantChanged;
                screen.Combatant.UI.ReuseTimeChanged -= this.MarkRefresh;
            }

            if (GUIBox.IsActive(this.box))
            {
                if (closeImmediately)
                {
                    this.box.SetOutDone();
                    this.box = null;
                }
                else
                {
                    this.box.InitOut(GUIBoxClosingBehaviour.Exit);
                }
            }

            if (GUIBox.IsActive(this.box2))
            {
                if (closeImmediately)
                {
                    this.box2.SetOutDone();
                    this.box2 = null;
                }
                else
                {
                    this.box2.InitOut(GUIBoxClosingBehaviour.Exit);
                }
            }
        }

        public void CombatantChanged(Combatant c)
        {
            this.MarkRefresh();
        }

        /// <summary>
        /// Puts both cursors back to the first entry. The parent level and `lastTypeSelection` are
        /// left as they are.
        /// </summary>
        public override void ResetSelection()
        {
            this.current = 0;
            this.current2 = 0;
        }

        #endregion

        #region IChoiceSimple

        /// <summary>
        /// Unless the screen remembers selections, both cursors restart at 0. With a type box, the
        /// type box is shown and focused, and a `SelectionChanged` call then fills the description
        /// and, in Multi mode, the teleport box. Other displays open only the teleport box,
        /// focused.
        /// </summary>
        public void Show()
        {
            if (!this.screen.RememberSelection)
            {
                this.current = 0;
                this.current2 = 0;
            }

            if (MenuTypeDisplay.GUIBox == this.typeDisplay)
            {
                this.ShowTypes();

                if (this.startFocused && this.box2 != null)
                {
                    this.box2.SetFocus();
                }
                else if (this.box != null)
                {
                    this.box.SetFocus();
                }

                this.SelectionChanged(this.current, this.box);
            }
            else
            {
                this.ShowTeleports(true);
            }
        }

        /// <summary>
        /// Refreshes the description for the box that gained focus, but only when that box is
        /// active and its cursor points at an existing entry.
        /// </summary>
        public void FocusGained(GUIBox origin)
        {
            if (this.box == origin && GUIBox.IsActive(this.box) &&
                this.typeChoice != null && this.current >= 0 && this.current < this.typeChoice.Length)
            {
                this.ShowDescription(origin);
            }
            else if (this.box2 == origin && GUIBox.IsActive(this.box2) &&
                     this.teleportChoice != null && this.current2 >= 0 && 
                     this.current2 < this.teleportChoice.Length)
            {
                this.ShowDescription(origin);
            }
        }

        /// <summary>
        /// Leaving the teleport box clears the tooltip preview. In Sequence mode with a type box it
        /// also fades the teleport box out, so teleports are only visible while that box is in use.
        /// </summary>
        public void FocusLost(GUIBox origin)
        {
            if (this.box2 == origin)
            {
                ORK.GUI.Tooltip.Preview = null;

                if (GUIBox.IsActive(this.box2)
                    && MenuTypeDisplay.GUIBox == this.typeDisplay &&
                    MenuBoxDisplay.Sequence == this.display)
                {
                    this.box2.InitOut();
                }
            }
        }

        public void OutOfBoxClick(GUIBox origin)
        {
        }

        /// <summary>
        /// Rebuilds the type choices, then either reuses the open type box or creates a new one if
        /// it is missing or already closing.
        /// </summary>
        private void ShowTypes()
        {
            this.CreateTypeChoices();

            if (this.box == null || this.box.IsClosing || this.box.IsClosed)
            {
                this.box = ORK.GUIBoxes.Create(this.guiBoxID);
                this.box.inPause = this.screen.pauseGame;
                this.box.InitIn();
            }
            
            // Clamps the cursor to the new list. Example: with 5 type choices and a remembered
            // current of 7, current becomes 4.
            ValueHelper.Limit(ref this.current, 0, this.typeChoice.Length - 1);

            // The dialogue content is created once per box and then updated in place. The header
            // texts are reapplied in both cases.
            if (this.box.Content == null)
            {
                this.box.Content = new DialogueContent("", (this.useTypeTitle
                                                        ? this.typeTitle[ORK.Game.Language] : ""), 
                                                        this.typeChoice, this, this.current);
                ((DialogueContent) this.box.Content).Header = this.typeHeaderTexts.GetContent();
            }
            else
            {
                ((DialogueContent)this.box.Content).Update("", (this.useTypeTitle
                                                        ? this.typeTitle[ORK.Game.Language] : ""),
                                                        this.typeChoice, this.current, null, false);
                ((DialogueContent)this.box.Content).Header = this.typeHeaderTexts.GetContent();
            }

            // Only a focused type box pushes its selection onward. This keeps the description and
            // the Multi/Sequence teleport box in sync after a rebuild.
            if (this.box.Focused)
            {
                this.SelectionChanged(this.current, this.box);
            }
        }

        /// <summary>
        /// Rebuilds the teleport choices, then opens a new teleport box if needed. `openFocused`
        /// only affects a box created here, not one that is already open.
        /// </summary>
        private void ShowTeleports(bool openFocused)
        {
            this.CreateTeleportChoices();

            if (this.box2 == null || this.box2.IsClosing || this.box2.IsClosed)
            {
                this.box2 = ORK.GUIBoxes.Create(this.guiBoxID2);
                this.box2.inPause = this.screen.pauseGame;
                this.box2.openFocused = openFocused;
                this.box2.InitIn();
            }

            // Without a combatant `teleportChoice` is null and the cursor resets to 0. Otherwise
            // it is clamped to the last button, as in `ShowTypes`.
            if (this.teleportChoice == null)
            {
                this.current2 = 0;
            }
            else
            {
                ValueHelper.Limit(ref current2, 0, this.teleportChoice.Length - 1);
            }
            
            if (this.box2.Content == null)
            {
                this.box2.Content = new DialogueContent("", GetTitle(), this.teleportChoice,
                    this, this.current2);
                ((DialogueContent)this.box2.Content).Header = this.headerTexts.GetContent();
            }
            else
            {
                ((DialogueContent)this.box2.Content).Update("", GetTitle(), this.teleportChoice,
                    this.current2, null, false);
                ((DialogueContent)this.box2.Content).Header = this.headerTexts.GetContent();
            }

            // In Tabs mode the types are shown as tabs on the teleport box, with `current` as the
            // active tab.
            if (MenuTypeDisplay.Tabs == this.typeDisplay)
            {
                this.box2.Content.SetTabs(this.typeChoice, this.current);
            }

            if (this.box2.Focused)
            {
                this.SelectionChanged(this.current2, this.box2);
            }
        }

        /// <summary>
        /// Builds the teleport box title from the language-indexed `title`. %n becomes the selected
        /// type's button text. Example: "Teleports: %n" with a selected type named Forest gives
        /// "Teleports: Forest".
        /// </summary>
        private string GetTitle()
        {
            if (this.useTitle)
            {
                if ((MenuTypeDisplay.GUIBox == this.typeDisplay ||
                    MenuTypeDisplay.Tabs == this.typeDisplay) &&
                    this.typeChoice != null && this.current >= 0 && this.current < this.typeChoice.Length &&
                    this.typeAction[this.current] != -1)
                {
                    return this.title[ORK.Game.Language].Replace("%n", this.typeChoice[this.current].Content.text);
                }
                else
                {
                    // Without a type list index, only the None display still names a type, taken
                    // from `tmpTypeID`: -2 uses the 'All' button name and 0 or more uses the area
                    // type name. Every other case strips %n.
                    if (this.typeDisplay == MenuTypeDisplay.None)
                    {
                        if (this.tmpTypeID == -2 && this.addAllTypeChoice)
                        {
                            return this.title[ORK.Game.Language].Replace("%n",
                                this.allTypeButton.button[ORK.Game.Language].GetName());
                        }
                        else if (this.tmpTypeID >= 0)
                        {
                            return this.title[ORK.Game.Language].Replace("%n",
                                ORK.AreaTypes.GetName(this.tmpTypeID));
                        }
                    }
                    
                    return this.title[ORK.Game.Language].Replace("%n", "");
                }
            }

            return "";
        }
        
        /// <summary>
        /// Called when a box finishes fading out. With Exit behaviour the field is just cleared.
        /// Otherwise, in One mode, closing one box opens the other, which is how `ChoiceSelected`
        /// and `Cancel` switch lists.
        /// </summary>
        public void Closed(GUIBox origin)
        {
            if (GUIBoxClosingBehaviour.Exit == origin.closingBehaviour)
            {
                if (this.box == origin)
                {
                    this.box = null;
                }
                else if (this.box2 == origin)
                {
                    this.box2 = null;
                }
            }
            else
            {
                if (this.box == origin)
                {
                    this.box = null;

                    // One mode: the type box was closed by a type selection, so the teleport box
                    // opens, already focused.
                    if (MenuBoxDisplay.One == this.display)
                    {
                        this.ShowTeleports(true);
                    }
                }
                else if (this.box2 == origin)
                {
                    this.box2 = null;

                    // One mode with a type box: the teleport box was closed by a cancel, so the
                    // type list is shown again.
                    if (MenuTypeDisplay.GUIBox == this.typeDisplay &&
                        MenuBoxDisplay.One == this.display)
                    {
                        this.ShowTypes();
                    }
                }
            }
        }

        /// <summary>
        /// Any result of a combatant choice only schedules a rebuild.
        /// </summary>
        public override void CombatantChoiceClosed(bool canceled)
        {
            this.MarkRefresh();
        }

        #endregion

        #region IChoice

        /// <summary>
        /// Handles confirmation in either box. In the type box it goes back, drills into sub-types
        /// or opens the teleport list. In the teleport box it goes back or uses the teleport, with
        /// an optional confirmation.
        /// </summary>
        public void ChoiceSelected(int index, GUIBox origin)
        {
            if (this.box == origin && 
                this.typeChoice != null && index >= 0 && index < this.typeChoice.Length)
            {
                // Calls `SelectionChanged` first when the index moved, so the description and
                // `lastTypeSelection` are updated before the action runs.
                if (this.current != index)
                {
                    this.SelectionChanged(index, origin);
                }

                this.current = index;

                if (this.typeAction[this.current] == -1)
                {
                    this.Cancel(this.box);
                }
                else
                {
                    // Drilling down is skipped when merging sub-types and for the 'All' entry,
                    // which have no type to descend into.
                    AreaType selectedType = (!this.mergeSubTypes && this.typeAction[this.current] != -2 ?
                        ORK.AreaTypes.Get(this.typeAction[this.current]) : null);

                    // A type with sub-types that is not already the current level becomes the new
                    // parent. Example: choosing type 4 with children sets `currentParentType` to
                    // 4, and the cursor restores `lastTypeSelection[4]` or starts at 0.
                    if (selectedType != null &&
                        selectedType.ID != this.currentParentType && selectedType.HasSubTypes())
                    {
                        this.currentParentType = selectedType.ID;

                        if (this.lastTypeSelection.ContainsKey(this.currentParentType))
                        {
                            this.current = this.lastTypeSelection[this.currentParentType];
                        }
                        else
                        {
                            this.current = 0;
                        }

                        this.ShowTypes();
                    }
                    else
                    {
                        // Same mode reuses the type box for teleports by moving it into `box2`.
                        // The new content is created or updated in `ShowTeleports`.
                        if (MenuBoxDisplay.Same == this.display)
                        {
                            this.box2 = this.box;
                            this.box = null;
                            this.ShowTeleports(true);
                        }
                        else if (MenuBoxDisplay.One == this.display)
                        {
                            // One mode only fades the type box out. `Closed` then opens the
                            // teleport box.
                            this.box.InitOut();
                        }
                        else if (MenuBoxDisplay.Multi == this.display)
                        {
                            this.box2.SetFocus();
                        }
                        else if (MenuBoxDisplay.Sequence == this.display)
                        {
                            this.ShowTeleports(true);
                        }
                    }
                }
            }
            else if (this.box2 == origin && 
                     this.teleportChoice != null && index >= 0 && index < this.teleportChoice.Length)
            {
                // Stores the cursor before any action, because `QuestionClosed` later uses
                // `current2` to find the confirmed teleport.
                this.current2 = index;

                if (this.teleports[this.current2] == null)
                {
                    this.Cancel(this.box2);
                }
                else if (this.teleports[this.current2].Available())
                {
                    if (this.useConfirmation)
                    {
                        this.confirmation.Show(this.teleports[this.current2], this.QuestionClosed, 
                            this.screen.Combatant);
                    }
                    else
                    {
                        this.teleports[this.current2].Use();

                        if (this.closeAfter)
                        {
                            this.CloseAfterUse();
                        }
                        else
                        {
                            this.MarkRefresh();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tracks the cursor of the box that reported the change and updates the description.
        /// </summary>
        public void SelectionChanged(int index, GUIBox origin)
        {
            if (this.box == origin)
            {
                this.current = index;
                this.ShowDescription(origin);

                // Records the type cursor under the current level, with -1 as the key at the top,
                // so `Cancel` and drilling down can restore it later.
                if (this.lastTypeSelection.ContainsKey(this.currentParentType))
                {
                    this.lastTypeSelection[this.currentParentType] = this.current;
                }
                else
                {
                    this.lastTypeSelection.Add(this.currentParentType, this.current);
                }

                // Multi refreshes the teleport list on every type cursor move. Sequence does so
                // only while its teleport box is already open.
                if (MenuBoxDisplay.Multi == this.display)
                {
                    this.ShowTeleports(false);
                }
                else if (MenuBoxDisplay.Sequence == this.display && GUIBox.IsActive(this.box2))
                {
                    this.ShowTeleports(false);
                }
            }
            else if (this.box2 == origin)
            {
                this.current2 = index;
                this.ShowDescription(origin);
            }
        }

        #endregion

        #region ITabChoice

        /// <summary>
        /// Switching tabs changes the type index and rebuilds the teleport list for that tab.
        /// </summary>
        public void TabChanged(int index, GUIBox box)
        {
            if (this.box2 == box)
            {
                this.current = index;
                this.ShowTeleports(false);
            }
        }

        #endregion
        
        /// <summary>
        /// Cancel from input plays the cancel sound. The private `Cancel` is also reached from back
        /// buttons, which play no extra sound.
        /// </summary>
        public void Canceled(GUIBox origin)
        {
            origin.Audio.PlayCancel();
            this.Cancel(origin);
        }
        
        /// <summary>
        /// Type box: at the start level the screen closes. Otherwise navigation climbs one level to
        /// the parent's own parent and restores the cursor remembered for that level.
        /// </summary>
        private void Cancel(GUIBox origin)
        {
            if (this.box == origin)
            {
                if (this.currentParentType == (this.setStartParentType ? this.startParentTypeID : -1))
                {
                    this.screen.Close();
                }
                else
                {
                    this.currentParentType = ORK.AreaTypes.Get(this.currentParentType).ParentType;

                    if (this.lastTypeSelection.ContainsKey(this.currentParentType))
                    {
                        this.current = this.lastTypeSelection[this.currentParentType];
                    }
                    else
                    {
                        this.current = 0;
                    }

                    this.ShowTypes();
                }
            }
            else if (this.box2 == origin)
            {
                // Teleport box with a type box: undoes the mode-specific step taken by
                // `ChoiceSelected`. Same moves the box back to `box`, One closes it so `Closed`
                // reopens types, Multi refocuses types, and Sequence hides teleports and refocuses
                // types.
                if (MenuTypeDisplay.GUIBox == this.typeDisplay)
                {
                    if (this.display == MenuBoxDisplay.Same)
                    {
                        this.box = this.box2;
                        this.box2 = null;
                        this.ShowTypes();
                    }
                    else if (this.display == MenuBoxDisplay.One)
                    {
                        this.box2.InitOut();
                    }
                    else if (this.display == MenuBoxDisplay.Multi)
                    {
                        this.box.SetFocus();
                    }
                    else if (this.display == MenuBoxDisplay.Sequence)
                    {
                        this.box2.InitOut();
                        this.box.SetFocus();
                    }
                }
                else
                {
                    this.screen.Close();
                }
            }
        }

        #region Custom

        /// <summary>
        /// Answer from the confirmation dialogue. The teleport box is refocused in either case. On
        /// acceptance, the teleport chosen earlier at `current2` is used, followed by the same
        /// close-or-refresh step as a direct use.
        /// </summary>
        public void QuestionClosed(bool accepted)
        {
            if (this.box2 != null)
            {
                this.box2.SetFocus();
            }

            if (accepted)
            {
                this.teleports[this.current2].Use();

                if (this.closeAfter)
                {
                    this.CloseAfterUse();
                }
                else
                {
                    this.MarkRefresh();
                }
            }
        }

        #endregion
    }
}
