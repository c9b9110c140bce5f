/*
 * Lets a player equip AI behaviours on the slots of the menu screen's combatant through up to
 * three stages: a slot list, an optional AI type list and a behaviour list. CreateSlotChoices,
 * CreateTypeChoices and CreateBehaviourChoices each build a choice array and a matching action
 * array. ShowSlots, ShowTypes and ShowBehaviours put those arrays into GUI boxes, and the boxes
 * report back through the IChoice callbacks, where ChoiceSelected, Cancel and Closed move focus or
 * open and close boxes according to displayType, displayBehaviour and typeDisplay. The stages are
 * linked by shared selection state (currentSlot, currentType, currentBehaviour, currentParentType,
 * tmpTypeID), and negative action values mark the 'All' type, back and unequip entries.
 * Show(MenuScreen) must run first, because it sets the screen and subscribes to the combatant
 * change events that later mark a refresh.
 */
namespace MivoDor.Menu.Parts
{
    using MivoDor;
    using MivoDor.UI;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// One object serves as the callback target for all three GUI boxes it creates, so each
    /// callback tells the boxes apart by comparing its origin argument against slotBox, typeBox and
    /// behaviourBox. In the Same modes one GUIBox object is moved between those fields, so the
    /// stage a callback belongs to depends on which field holds the box at that moment.
    /// </summary>
    [ORKEditorHelp("AI Behaviour", "Displays the AI behaviours of a combatant.\n" +
        "The AI behaviour slots of a combatant are displayed, AI behaviours can be equipped on each slot.", "")]
    public class AIBehaviourMenuPart : BaseMenuPart, IChoice, IChoiceSimple, IChoiceDrop, ITabChoice, IDragOrigin
    {
        /// <summary>
        /// When true, CreateTypeList takes its types from all AI types (with showEmptyTypes) or
        /// from the combatant's inventory, and availableTypeID is not used for listing. When false,
        /// only the entries of availableTypeID are listed, and the same array is then used to drop
        /// sub-types of other listed types at the top level.
        /// </summary>
        [ORKEditorHelp("All AI Types", "All AI types will be available.\n" +
            "If disabled, you have to select the AI types that will be available.", "")]
        [ORKEditorInfo("Available AI Types", "Define what AI types will be displayed in this menu screen.", "")]
        public bool allTypes = true;

        /// <summary>
        /// Passed to every inventory lookup by type, so a type's behaviour list also takes in its
        /// sub-types. It also blocks the drill-down in ChoiceSelected, because the type is then not
        /// looked up at all and the list never descends into sub-types.
        /// </summary>
        [ORKEditorHelp("Merge Sub-Types", "Display all AI behaviours from sub-types of a selected type.\n" +
            "Only the root parent types (or lowest available types) will be displayed.", "")]
        public bool mergeSubTypes = false;

        /// <summary>
        /// Content of the 'All' entry, which sits in aiTypes and typeAction as the value -2.
        /// SetData replaces this object from upgrade data only when addAllTypeChoice is set.
        /// </summary>
        [ORKEditorInfo("'All' Type Button", "Define the name, description and icon of the 'All' type button.", "", endFoldout = true)]
        [ORKEditorLayout(endCheckGroup = true, autoInit = true)]
        public ContentButton allTypeButton = null;

        /// <summary>
        /// Listed types when allTypes is off; with showEmptyTypes they are copied as they are,
        /// otherwise only entries the inventory holds behaviours for are kept. Negative entries are
        /// skipped when testing for sub-types.
        /// </summary>
        [ORKEditorHelp("AI Type", "Select the AI type that will be available.", "")]
        [ORKEditorArray(false, "Add AI Type", "Adds an AI type that will be available.", "", "Remove",
            "Removes this AI type.", "", noRemoveCount = 1, isHorizontal = true)]
        [ORKEditorLayout(elseCheckGroup = true, endCheckGroup = true, autoInit = true, autoSize = 1)]
        public int[] availableTypeID;

        [ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position is over a type menu item.", "")]
        public bool enableTypeTooltip = false;

        /// <summary>
        /// Applied to aiTypes in CreateTypeList before the 'All' entry is inserted, so sorting
        /// never moves the 'All' choice.
        /// </summary>
        public TypeSorter typeSorter = new TypeSorter();

        /// <summary>
        /// When set, startParentTypeID rather than -1 counts as the top level of the type list,
        /// both for Cancel and for adding the 'All' choice.
        /// </summary>
        [ORKEditorHelp("Set Start Parent Type", "Set an AI type to be used as start partent type.\n" +
            "Only sub types of the selected parent type will be displayed.", "")]
        [ORKEditorInfo(separator = true)]
        public bool setStartParentType = false;

        /// <summary>
        /// Copied into currentParentType by Show(MenuScreen). CreateTypeList keeps this value as
        /// current parent even when it is missing from the listed types, where any other missing
        /// parent is reset to -1.
        /// </summary>
        [ORKEditorHelp("Start Parent Type", "Select the AI type that will be used as start parent type.\n" +
            "Only sub types of the selected parent type will be displayed.", "")]
        [ORKEditorLayout("setStartParentType", true, endCheckGroup = true)]
        public int startParentTypeID = 0;

        /// <summary>
        /// Adds -2 to aiTypes only together with allTypes and only while the type list is at its
        /// top level.
        /// </summary>
        [ORKEditorHelp("Add 'All' Type", "Add an 'All' type choice for all displayed AI types, showing all available AI behaviours.", "")]
        [ORKEditorInfo(separator = true)]
        [ORKEditorLayout("allTypes", true, setDefault = true, defaultValue = false)]
        public bool addAllTypeChoice = false;

        [ORKEditorHelp("'All' Type First", "The 'All' type choice will be the first choice in the list.", "")]
        [ORKEditorLayout("addAllTypeChoice", true)]
        public bool allTypeChoiceFirst = true;

        /// <summary>
        /// Read by Tick each frame; a press of either key calls ChangeTypeKey with +1 or -1.
        /// </summary>
        [ORKEditorHelp("Use Change Keys", "The AI type can be changed by input keys.", "")]
        [ORKEditorInfo("Type Change Keys", "The AI type can be changed by input keys.", "")]
        [ORKEditorLayout("typeDisplay", MenuTypeDisplay.Merged, elseCheckGroup = true, setDefault = true, defaultValue = false)]
        public bool useTypeKeys = false;

        /// <summary>
        /// Index into ORK.InputKeys; checked before prevTypeKey, so next wins when both report a
        /// press in the same tick.
        /// </summary>
        [ORKEditorHelp("Next Type", "Select the key used to select the next AI type.", "")]
        [ORKEditorInfo(ORKDataType.InputKey)]
        [ORKEditorLayout("useTypeKeys", true)]
        public int nextTypeKey = 0;

        [ORKEditorHelp("Previous Type", "Select the key used to select the previous AI type.", "")]
        [ORKEditorInfo(ORKDataType.InputKey)]
        public int prevTypeKey = 0;

        /// <summary>
        /// Played on the box that had focus when the key was pressed, before the type is changed.
        /// </summary>
        [ORKEditorHelp("Play Audio", "Select which audio clip of the GUI box will be played when changing the type.", "")]
        [ORKEditorInfo(endFoldout = true, endFolds = 2)]
        [ORKEditorLayout(endCheckGroup = true, endGroups = 2)]
        public GUIBoxAudioType typeKeysAudioType = GUIBoxAudioType.Cursor;

        /// <summary>
        /// Controls how the slot box hands over to the next stage. With Same, Show(MenuScreen)
        /// copies typeBoxID into slotBoxID and the one GUIBox object is moved between slotBox and
        /// typeBox or behaviourBox instead of a second box being opened; with Multi, the next stage
        /// is already open and only receives focus.
        /// </summary>
        [ORKEditorHelp("Display Slot>Type", "Select the box display mode (AI behaviour slot to AI type/behavoiur):\n" +
            "- Same: Slots and types/behaviours use the same GUI box.\n" +
            "- One: Only one box will be displayed at a time. Slots and types/behaviours use different GUI boxes.\n" +
            "- Multi: Multiple boxes are displayed at the same time. Slots and types/behaviours use different GUI boxes.\n" +
            "- Sequence: Same as 'Multi', but the types/behaviours will only be displayed when a slot was selected.", "")]
        [ORKEditorInfo("Slot Box Settings", "Define the content and layout of the AI behaviour slot box.", "", 
            isEnumToolbar = true, toolbarWidth = 75f)]
        public MenuBoxDisplay displayType = MenuBoxDisplay.Multi;

        /// <summary>
        /// Replaced at runtime by typeBoxID when displayType is Same, so the field keeps that value
        /// for later shows.
        /// </summary>
        [ORKEditorHelp("Slot Box", "Select the GUI box used to display the AI behaviour slots.", "")]
        [ORKEditorInfo(ORKDataType.GUIBox)]
        [ORKEditorLayout("displayType", MenuBoxDisplay.Same, elseCheckGroup = true, endCheckGroup = true)]
        public int slotBoxID = 0;

        /// <summary>
        /// Not read anywhere in this class; slot choices get no portrait here.
        /// </summary>
        [ORKEditorHelp("Show Portraits", "Display the portrait of a selected AI behaviour (if available).", "")]
        public bool showSlotPortraits = false;

        /// <summary>
        /// Adds its back entry to the slot choices in CreateSlotChoices; selecting an entry whose
        /// action is -1 cancels the slot box, which closes the whole screen.
        /// </summary>
        [ORKEditorInfo(separator = true)]
        public AddBackButton slotBackButton = new AddBackButton();

        /// <summary>
        /// When off, the slot box gets an empty title instead of slotTitle for the current
        /// language.
        /// </summary>
        [ORKEditorHelp("Show Title", "Display a title in the name box of the used slot GUI box.", "")]
        [ORKEditorInfo(separator = true, labelText = "Title Settings")]
        public bool useSlotTitle = false;

        [ORKEditorHelp("Title", "The title of the box.", "")]
        [ORKEditorInfo(expandWidth = true)]
        [ORKEditorArray(ORKDataType.Language)]
        [ORKEditorLayout("useSlotTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
        public string[] slotTitle;

        /// <summary>
        /// Builds every slot choice and its title part; equipped slots use the behaviour, empty
        /// ones use emptySlotButton.
        /// </summary>
        [ORKEditorInfo("Content Layout", "Define the layout of the slot buttons.", "", endFoldout = true)]
        public TitleContentLayout slotContentLayout = new TitleContentLayout(ContentLayoutType.Both, ContentLayoutType.Both, ContentLayoutInfoType.None);

        [ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "", endFoldout = true)]
        public TitleHeaderTexts slotHeaderTexts = new TitleHeaderTexts();


        /// <summary>
        /// Added to the zero-based slot index before it replaces '%' in the slot name. With 1, the
        /// first slot (index 0) is shown as 'Slot 1' under the default text, the second as 'Slot
        /// 2'.
        /// </summary>
        [ORKEditorHelp("Slot Index Display", "Offset added to the index of the slot when displayed in the name ('%').\n" +
            "The first slot has the index 0, i.e. if you want to start your slot index numbers at 1, set this setting to 1.", "")]
        [ORKEditorInfo("Slot Title", "The name and icon displayed for the AI behaviour slots, can be displayed in the title part of the choice.", "")]
        public int slotIndexDisplay = 0;

        /// <summary>
        /// One entry per language, each created with the text 'Slot %'; CreateSlotChoices reads the
        /// entry for ORK.Game.Language for both name and icon.
        /// </summary>
        [ORKEditorInfo(endFoldout = true, label = new string[] { "% = slot index" })]
        [ORKEditorArray(ORKDataType.Language, foldout = true, languageFoldout = true)]
        public TextImageContent[] slotContent = ArrayHelper.CreateArray<TextImageContent>(ORK.Languages.Count, new Type[] { typeof(string) }, new object[] { "Slot %" });

        /// <summary>
        /// Shown for every slot with nothing equipped; such choices get no drag data, so they
        /// cannot be dragged or clicked to unequip.
        /// </summary>
        [ORKEditorInfo("Empty Button", "The empty button is displayed when an AI behaviour slot has nothing equipped.", "", endFoldout = true)]
        public ContentButton emptySlotButton = new ContentButton("Empty");

        /// <summary>
        /// Any of dragging, clicking or tooltips makes CreateSlotChoices attach a drag wrapper
        /// carrying the slot index, which ChoiceDropped uses to unequip the behaviour from its
        /// source slot.
        /// </summary>
        [ORKEditorHelp("Enable Dragging", "AI behaviour slots can be dragged.\n" +
            "Dragging an AI behaviour from an AI behaviour slot will unequip it.", "")]
        [ORKEditorInfo("Drag and Drop", "AI behaviour slots can be unequipped by dragging or double clicking.", "")]
        public bool enableDragSlot = false;

        /// <summary>
        /// When off, the slot choice's clickCount is set to 0 instead of clickCountSlot.
        /// </summary>
        [ORKEditorHelp("Enable Clicking", "AI behaviour slots can be clicked.\n" +
            "Clicking on an AI behaviour slot the defined amount of times and clicking somewhere else (e.g. AI behaviour list) will unequip it.", "")]
        public bool enableClickSlot = false;

        [ORKEditorHelp("Click Count", "Define the number of clicks needed.", "")]
        [ORKEditorInfo(indent = true)]
        [ORKEditorLimit(1, false)]
        [ORKEditorLayout("enableClickSlot", true, endCheckGroup = true)]
        public int clickCountSlot = 2;

        [ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position is over a menu item.", "")]
        [ORKEditorInfo(endFoldout = true, endFolds = 2)]
        public bool enableTooltipSlot = false;


        /// <summary>
        /// Chooses the stage flow. GUIBox puts a type box between slots and behaviours; Tabs
        /// rebuilds the type choices inside CreateBehaviourChoices and shows them as tabs of the
        /// behaviour box; Merged lists the behaviours of all displayed types together; None shows
        /// one type at a time through tmpTypeID, which only the type keys change.
        /// </summary>
        [ORKEditorHelp("Type Display", "Select how the AI types will be displayed:\n" +
            "- None: The types wont be displayed, they can be changed using the type change keys.\n" +
            "- GUI Box: The types are displayed in their own GUI box.\n" +
            "- Merged: The types are merged together, i.e. no type separation.\n" +
            "- Tabs: The types are displayed as tabs in the AI behaviour box.", "")]
        [ORKEditorInfo("Type Box Settings", "Define the content and layout of the AI type box.", "")]
        public MenuTypeDisplay typeDisplay = MenuTypeDisplay.GUIBox;
        

        /// <summary>
        /// Changes how aiTypes is built: every AI type index, or every availableTypeID entry, is
        /// listed without asking the inventory. With activeEmptyTypes off, CreateTypeChoices then
        /// marks types without behaviours as inactive.
        /// </summary>
        [ORKEditorHelp("Show Empty Types", "Empty AI types (without any AI behaviours available) will be displayed (with inactive buttons).\n" +
            "If disabled, only the AI types with available AI behaviours will be displayed.", "")]
        public bool showEmptyTypes = false;

        /// <summary>
        /// When on, CreateTypeChoices leaves the Active state of empty type choices untouched.
        /// </summary>
        [ORKEditorHelp("Active Buttons", "Empty type buttons will be displayed using active buttons (i.e. can be used).", "")]
        [ORKEditorInfo(indent = true)]
        [ORKEditorLayout("showEmptyTypes", true, endCheckGroup = true)]
        public bool activeEmptyTypes = false;

        /// <summary>
        /// With Same, Show(MenuScreen) copies behaviourBoxID into typeBoxID, and the type box
        /// object is handed to behaviourBox when a type is chosen. Multi rebuilds behaviours on
        /// every type selection change, Sequence only while the behaviour box is open.
        /// </summary>
        [ORKEditorHelp("Display Type>Behaviour", "Select the box display mode (AI type to AI behaviour):\n" +
            "- Same: Types and behaviours use the same GUI box.\n" +
            "- One: Only one box will be displayed at a time. Types and behaviours use different GUI boxes.\n" +
            "- Multi: Multiple boxes are displayed at the same time. Types and behaviours use different GUI boxes.\n" +
            "- Sequence: Same as 'Multi', but the behaviours will only be displayed when a type was selected.", "")]
        [ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
        [ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox, setDefault = true, defaultValue = MenuBoxDisplay.Multi)]
        public MenuBoxDisplay displayBehaviour = MenuBoxDisplay.Multi;

        /// <summary>
        /// Replaced at runtime by behaviourBoxID when typeDisplay is GUIBox and displayBehaviour is
        /// Same.
        /// </summary>
        [ORKEditorHelp("Type Box", "Select the GUI box used to display the AI types.", "")]
        [ORKEditorInfo(ORKDataType.GUIBox)]
        [ORKEditorLayout("displayBehaviour", MenuBoxDisplay.Same, elseCheckGroup = true, endCheckGroup = true)]
        public int typeBoxID = 0;

        /// <summary>
        /// Added to the type choices only in GUIBox display; its -1 action makes ChoiceSelected
        /// cancel the type box.
        /// </summary>
        [ORKEditorInfo(separator = true)]
        public AddBackButton typeBackButton = new AddBackButton();

        [ORKEditorHelp("Show Title", "Display a title in the name box of the used type GUI box.", "")]
        [ORKEditorInfo(separator = true, labelText = "Title Settings")]
        [ORKEditorLayout(setDefault = true, defaultValue = false)]
        public bool useTypeTitle = false;

        [ORKEditorHelp("Title", "The title of the box.", "")]
        [ORKEditorInfo(expandWidth = true)]
        [ORKEditorArray(ORKDataType.Language)]
        [ORKEditorLayout("useTypeTitle", true, endCheckGroup = true, endGroups = 2, autoInit = true, autoLangSize = true)]
        public string[] typeTitle;

        /// <summary>
        /// Type choices, including 'All', use newTypeContentLayout when the inventory reports new
        /// content for that type or for the listed types.
        /// </summary>
        [ORKEditorHelp("Mark New Types", "Use a different content layout for types that have new content.", "")]
        [ORKEditorInfo(separator = true)]
        public bool useNewTypeContentLayout = false;

        [ORKEditorInfo("Content Layout", "Define the layout of the AI type buttons.", "", endFoldout = true)]
        public ContentLayout typeContentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None);

        [ORKEditorInfo("New Type Content Layout", "Define the layout of the AI type buttons with new content.", "", endFoldout = true)]
        [ORKEditorLayout("useNewTypeContentLayout", true, endCheckGroup = true, endGroups = 2)]
        public ContentLayout newTypeContentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None);

        [ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "", endFoldout = true, endFolds = 2)]
        [ORKEditorLayout("typeDisplay", MenuTypeDisplay.GUIBox, endCheckGroup = true)]
        public UI.HeaderTexts typeHeaderTexts = new UI.HeaderTexts();


        /// <summary>
        /// Also used for the type and slot boxes when the Same modes chain their IDs in
        /// Show(MenuScreen).
        /// </summary>
        [ORKEditorHelp("AI Behaviour Box", "Select the GUI box used to display the AI behaviours.\n" +
            "If 'Same' box display is selected, this box will also display the AI types.", "")]
        public int behaviourBoxID = 0;

        [ORKEditorHelp("Show Portraits", "Display the portrait of a selected AI behaviour (if available).", "")]
        public bool showBehaviourPortraits = false;

        /// <summary>
        /// Passed to each behaviour's GetPortrait when showBehaviourPortraits is on.
        /// </summary>
        [ORKEditorHelp("Portrait Type", "Select the portrait type that will be displayed for AI behaviours.", "")]
        [ORKEditorInfo(ORKDataType.PortraitType)]
        [ORKEditorLayout("showBehaviourPortraits", true, endCheckGroup = true)]
        public int behaviourPortraitTypeID = 0;

        /// <summary>
        /// Not used directly; the screen's GetCurrentSorting picks the sorting from it before the
        /// behaviours are sorted.
        /// </summary>
        [ORKEditorInfo(separator = true)]
        public AdvancedContentSorter contentSorter = new AdvancedContentSorter();

        [ORKEditorInfo(separator = true)]
        public AddBackButton behaviourBackButton = new AddBackButton();

        /// <summary>
        /// Its entry carries action -2 and is active only while the current slot holds a behaviour,
        /// as checked by GetUnequipButton.
        /// </summary>
        [ORKEditorInfo(separator = true)]
        public AddUnequipButton unequipButton = new AddUnequipButton();

        /// <summary>
        /// Decides the order when back and unequip sit on the same end. Both first: on gives
        /// [Unequip, Back, …] and off gives [Back, Unequip, …]; both last: on gives […, Unequip,
        /// Back] and off gives […, Back, Unequip].
        /// </summary>
        [ORKEditorHelp("Unequip First", "If both 'Back' and 'Unequip' are displayed first or last in the list, " +
            "the 'Unequip' button will be added before the 'Back' button.\n" +
            "If disabled, the 'Back' button will be before the 'Unequip' button.", "")]
        public bool unequipBeforeBack = false;

        [ORKEditorHelp("Show Title", "Display a title in the name box of the used AI behaviour GUI box.", "")]
        [ORKEditorInfo(separator = true, labelText = "Title Settings")]
        public bool useTitle = false;

        /// <summary>
        /// GetTitle replaces '%n' with the type name in GUIBox and Tabs display, with the 'All'
        /// button name or the tmpTypeID type name in None display, and with an empty string
        /// otherwise.
        /// </summary>
        [ORKEditorHelp("Title", "The title of the AI behaviour box.", "")]
        [ORKEditorInfo(expandWidth = true, label = new string[] { "%n = type name (only if 'Merged' isn't selected)" })]
        [ORKEditorArray(ORKDataType.Language)]
        [ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
        public string[] title;

        /// <summary>
        /// A behaviour uses newContentLayout only when this is on and the behaviour reports
        /// IsNewContent.
        /// </summary>
        [ORKEditorHelp("Mark New Behaviours", "Use a different content layout for new AI behaviours.", "")]
        [ORKEditorInfo(separator = true)]
        public bool useNewContentLayout = false;

        [ORKEditorInfo("Content Layout", "Define the layout of the AI behaviour buttons.", "", endFoldout = true)]
        public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.Info);

        [ORKEditorInfo("New Content Layout", "Define the layout of the new AI behaviour buttons.", "", endFoldout = true)]
        [ORKEditorLayout("useNewContentLayout", true, endCheckGroup = true)]
        public ContentLayout newContentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.Info);
        
        [ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "", endFoldout = true)]
        public UI.HeaderTexts headerTexts = new UI.HeaderTexts();


        /// <summary>
        /// Any of dragging, clicking or tooltips gives a behaviour choice drag data; unlike slot
        /// drags, it is created without a combatant.
        /// </summary>
        [ORKEditorHelp("Enable Dragging", "AI behaviours can be dragged.\n" +
            "Dragging an AI behaviour on a AI behaviour slot will equip it on the slot.", "")]
        [ORKEditorInfo("Drag and Drop", "AI behaviours can be equipped using dragging or double clicking.", "")]
        public bool enableDragBehaviours = false;

        [ORKEditorHelp("Enable Clicking", "Weapons/armors can be clicked.\n" +
            "Clicking on an equipment the defined amount of times and clicking on a equipment part slot will equip it on the part.\n" +
            "Clicking on an equipment the defined amount of times and clicking on a combatant will equip it on the combatant or give it to the combatant.", "")]
        public bool enableClickBehaviours = false;

        /// <summary>
        /// When clicking is off, clickCount is set to 0 instead of this value.
        /// </summary>
        [ORKEditorHelp("Click Count", "Define the number of clicks needed.", "")]
        [ORKEditorInfo(indent = true)]
        [ORKEditorLimit(1, false)]
        [ORKEditorLayout("enableClickBehaviours", true, endCheckGroup = true)]
        public int clickCountBehaviours = 2;

        [ORKEditorHelp("Enable Tooltip", "A tooltip HUD can be displayed when the mouse position is over a menu item.", "")]
        [ORKEditorInfo(endFoldout = true, endFolds = 2)]
        public bool enableTooltipBehaviours = false;

        // GUI boxes
        private GUIBox slotBox;
        /// <summary>
        /// Each box field is null while its stage has no box; Closed and Close(true) reset them,
        /// and the Same modes move one GUIBox object between fields so only one of them holds it.
        /// </summary>
        private GUIBox typeBox;
        /// <summary>
        /// Null before ShowBehaviours first runs; ChoiceSelected and Cancel call SetFocus on it in
        /// Multi modes, which expects the box to have been opened by Show.
        /// </summary>
        private GUIBox behaviourBox;

        // slot choices and actions
        private ChoiceContent[] slotChoice;
        /// <summary>
        /// Runs in step with slotChoice: the slot index for each slot entry and -1 for the back
        /// entry, which ChoiceSelected turns into a cancel.
        /// </summary>
        private int[] slotAction;

        // type choices and actions
        private ChoiceContent[] typeChoice;
        /// <summary>
        /// Runs in step with typeChoice: an AI type ID per type entry, -2 for 'All' and -1 for the
        /// back entry.
        /// </summary>
        private int[] typeAction;

        // displayed AI types
        private List<int> aiTypes;

        // behaviour choices and actions
        private ChoiceContent[] behaviourChoice;
        /// <summary>
        /// Runs in step with behaviourChoice and the behaviours list: a behaviour ID per behaviour,
        /// -1 for back and -2 for unequip, while behaviours holds null at those two kinds of
        /// position.
        /// </summary>
        private int[] behaviourAction;

        // temporary storage of data
        private int tmpTypeID = -1;
        // current AI behaviour slot at index in array
        private int currentSlot = 0;
        // current type at index in array
        private int currentType = 0;
        // current behaviour at index in array
        private int currentBehaviour = 0;
        // current parent type
        private int currentParentType = -1;
        // last selection of the type
        private Dictionary<int, int> lastTypeSelection = new Dictionary<int, int>();
        // currently displayed AI behaviours
        private List<AIBehaviourShortcut> behaviours = new List<AIBehaviourShortcut>();


        /*
         * upgrade data
         */
        public override void SetData(DataObject data)
        {
            // The base settings load first; the checks below convert older saved keys into the
            // current button objects.
            base.SetData(data);
            // The bool 'addBackType' only exists in older data; its presence makes each back
            // button and the unequip button read their flags from the old key pairs.
            if(data.Contains<bool>("addBackType"))
            {
                slotBackButton.DataUpgrade(data, "addBackSlot", "backFirstSlot");
                typeBackButton.DataUpgrade(data, "addBackType", "backFirstType");
                behaviourBackButton.DataUpgrade(data, "addBackBehaviour", "backFirstBehaviour");
                unequipButton.DataUpgrade(data, "addUnequip", "unequipFirst");
            }
            // A fresh ContentButton is created before upgrading, so any settings in the current
            // allTypeButton are replaced, and nothing happens when the 'All' choice is disabled.
            if (this.addAllTypeChoice && data.ContainsArray<DataObject>("allTypeButton"))
            {
                this.allTypeButton = new ContentButton();
                this.allTypeButton.DataUpgrade(data.GetFileArray("allTypeButton"));
            }
            // The existing empty slot button is upgraded in place, keeping its defaults for
            // anything the old data lacks.
            if (data.ContainsArray<DataObject>("emptySlotButton"))
            {
                this.emptySlotButton.DataUpgrade(data.GetFileArray("emptySlotButton"));
            }
        }

        /*
         * @see BaseMenuPart.TypeDataType
         */
        public override ORKDataType TypeDataType { get { return ORKDataType.AIType; } }

        //! @name IChoice Implementations
        //! @{
        /*
        * @see MivoDor::IChoice::ShowOKButton(GUIBox)
        */
        public bool ShowOKButton(GUIBox origin)
        {
            // None of the boxes asks for an OK button; confirming an entry arrives through
            // ChoiceSelected.
            return false;
        }

        /*
        * @see MivoDor::IChoice::ShowCancelButton(GUIBox)
        */
        public bool ShowCancelButton(GUIBox origin)
        {
            // No cancel button is requested either; cancelling comes through Canceled or the back
            // entries with action -1.
            return false;
        }

        /*
        * @see MivoDor::IChoice::IsOKButtonActive(GUIBox)
        */
        public bool IsOKButtonActive(GUIBox origin)
        {
            return true;
        }

        /*
        * @see MivoDor::IChoice::IsCancelButtonActive(GUIBox)
        */
        public bool IsCancelButtonActive(GUIBox origin)
        {
            return true;
        }
        //! @}

        //! @name BaseMenuPart Implementations
        //! @{
        /*
         * @see BaseMenuPart.Controlable
         */
        public override bool Controlable
        {
            // Input control is tied to any of the three boxes being opened, so a part with only a
            // fading box is not controllable.
            get { return this.IsOpened; }
        }

        /*
         * @see BaseMenuPart.IsOpened
         */
        public override bool IsOpened
        {
            get
            {
                // True while at least one box field holds an opened box; a box that is closing but
                // not yet cleared still counts as not opened.
                return (this.slotBox != null && this.slotBox.IsOpened) ||
                    (this.typeBox != null && this.typeBox.IsOpened) ||
                    (this.behaviourBox != null && this.behaviourBox.IsOpened);
            }
        }

        /*
         * @see BaseMenuPart.IsClosed
         */
        public override bool IsClosed
        {
            // Closed only once every box field is null, which happens in Closed for boxes that
            // finished closing or in Close(true); boxes still fading out keep this false.
            get { return this.slotBox == null && this.typeBox == null && this.behaviourBox == null; }
        }

        /*
         * @see IChoice.Tick(GUIBox)
         */
        public bool Tick(GUIBox origin)
        {
            // Returning true reports that the tick consumed a type key press; without useTypeKeys
            // nothing is consumed.
            if (this.useTypeKeys)
            {
                if (ORK.InputKeys.Get(nextTypeKey).GetButton())
                {
                    this.ChangeTypeKey(1, origin);
                    return true;
                }
                else if (ORK.InputKeys.Get(prevTypeKey).GetButton())
                {
                    this.ChangeTypeKey(-1, origin);
                    return true;
                }
            }
            // No key was pressed, so the box handles its own input this tick.
            return false;
        }

        /*
        * @see IChoice.UnfocusedTick(GUIBox)
        */
        public bool UnfocusedTick(GUIBox origin)
        {
            return false;
        }

        /*
        * @see IChoice.NotControlableTick(GUIBox)
        */
        public bool NotControlableTick(GUIBox origin)
        {
            return false;
        }
        //! @}

        /*
         * change the type by key
         */
        private void ChangeTypeKey(int change, GUIBox origin)
        {
            // The sound plays on the box that had focus, whichever stage it belongs to.
            origin.Audio.Play(this.typeKeysAudioType);
            // In GUIBox display the new index wraps around typeChoice, which includes the back
            // entry: from 0 with -1 and four choices it goes to 3, from 3 with +1 it goes to 0.
            if (MenuTypeDisplay.GUIBox == this.typeDisplay)
            {
                int newType = this.currentType + change;
                if (newType < 0)
                {
                    newType = this.typeChoice.Length - 1;
                }
                else if (newType >= this.typeChoice.Length)
                {
                    newType = 0;
                }
                if (this.typeBox != null)
                {
                    // Only the type box selection is set; the behaviours are rebuilt here only
                    // when the key came from the behaviour box.
                    this.typeBox.Content.Selection = newType;
                }
                if (this.behaviourBox == origin)
                {
                    this.ShowBehaviours(false);
                }
            }
            else
            {
                // Without a type box, keys act only while the behaviour box has focus.
                // CreateTypeList runs first so aiTypes and tmpTypeID match the current inventory
                // before stepping.
                if (this.behaviourBox == origin)
                {
                    this.CreateTypeList();
                    if (MenuTypeDisplay.Tabs == this.typeDisplay)
                    {
                        // Tabs step currentType, the tab index, and wrap over aiTypes: with three
                        // types, 2 plus 1 gives 0.
                        this.currentType += change;
                        if(currentType < 0)
                        {
                            currentType = this.aiTypes.Count - 1;
                        } 
                        else if(currentType >= this.aiTypes.Count)
                        {
                            currentType = 0;
                        }
                    }
                    else
                    {
                        // For None and Merged display, the position of tmpTypeID in aiTypes is
                        // found (0 when absent), stepped and wrapped. For example, aiTypes {-2, 4,
                        // 7} with tmpTypeID 7 and +1 gives position 3, which wraps to 0, so
                        // tmpTypeID becomes -2 ('All').
                        int find = 0;
                        for (int i = 0; i < this.aiTypes.Count; i++)
                        {
                            if (this.aiTypes[i] == this.tmpTypeID)
                            {
                                find = i;
                                break;
                            }
                        }
                        find += change;
                        if (find < 0)
                        {
                            find = this.aiTypes.Count - 1;
                        }
                        else if (find >= this.aiTypes.Count)
                        {
                            find = 0;
                        }
                        // With an empty aiTypes the stepped position is 0 or -1, both out of
                        // range, so tmpTypeID becomes -1 and no type is shown.
                        this.tmpTypeID = (find >= 0 && find < this.aiTypes.Count ? this.aiTypes[find] : -1);
                    }
                    // Rebuilds the behaviour list for the new type without forcing focus.
                    this.ShowBehaviours(false);
                }
            }
        }
        
        /*
         * create the slot choices
         */
        private void CreateSlotChoices()
        {
            // Both arrays are reset first, so they stay null when the screen has no combatant.
            this.slotChoice = null;
            this.slotAction = null;
            if (this.screen.Combatant != null)
            {
                List<ChoiceContent> choiceList = new List<ChoiceContent>();
                List<int> actionList = new List<int>();
                // One choice per AI behaviour slot of the combatant, with the slot index as its
                // action, so slotAction[i] equals i for all slot entries.
                for (int i = 0; i < this.screen.Combatant.AI.AIBehaviourSlot.Length; i++)
                {
                    ChoiceContent choice = null;
                    if (this.screen.Combatant.AI.AIBehaviourSlot[i].Equipped)
                    {
                        choice = this.slotContentLayout.GetChoiceContent(this.screen.Combatant.AI.AIBehaviourSlot[i].AIBehaviour,
                            this.screen.Combatant);
                        choice.isDragable = this.enableDragSlot;
                        choice.clickCount = this.enableClickSlot ? this.clickCountSlot : 0;
                        choice.isTooltip = this.enableTooltipSlot;
                        // The drag wrapper is built only when some interaction needs it; its
                        // ShortcutSlot is set to the slot index so ChoiceDropped can unequip the
                        // behaviour from this slot when it is dropped elsewhere.
                        if (choice.isDragable || choice.clickCount > 0 || choice.isTooltip)
                        {
                            choice.Data = this.screen.Combatant.AI.AIBehaviourSlot[i].AIBehaviour.GetDrag(this.screen.Combatant);
                            ((ShortcutHUDWrapper)choice.Data).ShortcutSlot = i;
                        }
                    }
                    else
                    {
                        choice = this.slotContentLayout.GetChoiceContent(this.emptySlotButton);
                    }
                    // The slot name comes from the current language's slotContent with '%'
                    // replaced by the formatted number i + slotIndexDisplay; with the default
                    // 'Slot %' and offset 0, the third slot reads 'Slot 2'.
                    choice.Title = this.slotContentLayout.GetTitleContent(this.slotContent[ORK.Game.Language]
                        .GetName().Replace("%", ORK.TextDisplaySettings.numberFormatting.FormatInt(i + this.slotIndexDisplay)),
                        this.slotContent[ORK.Game.Language].GetIcon());
                    choiceList.Add(choice);
                    actionList.Add(i);
                }
                // The back entry is added after all slots, so the slot entries keep positions
                // equal to their slot indices as long as the button is not placed first.
                this.slotBackButton.AddButton(this.slotContentLayout, choiceList, actionList);
                this.slotChoice = choiceList.ToArray();
                this.slotAction = actionList.ToArray();
            }
        }

        /*
         * create the list of displayed ai types
         */
        private void CreateTypeList()
        {
            // Set only on the availableTypeID path; it switches the top-level filtering from
            // parent-based to ancestor-based.
            bool typeboxOrAllAfterTabs = false;
            if (this.allTypes)
            {
                // Lists every AI type index from 0 up to the type count, without asking the
                // inventory.
                if (this.showEmptyTypes)
                {
                    this.aiTypes = new List<int>();
                    for (int i = 0; i < ORK.AITypes.Count; i++)
                    {
                        this.aiTypes.Add(i);
                    }
                }
                else 
                {
                    // Asks the inventory for types with behaviours, passing the current parent
                    // type in GUIBox display or with mergeSubTypes and -2 otherwise.
                    this.aiTypes = this.screen.Combatant.Inventory.AIBehaviours.GetAITypes(
                        this.typeDisplay == MenuTypeDisplay.GUIBox || this.mergeSubTypes ? this.currentParentType : -2);
                }
            }
            else
            {
                if (this.showEmptyTypes)
                {
                    // Copies the configured IDs as they are, including any negative entries.
                    this.aiTypes = new List<int>(this.availableTypeID);
                }
                else
                {
                    this.aiTypes = new List<int>();
                    for (int i = 0; i < this.availableTypeID.Length; i++)
                    {
                        // Keeps a configured type only if the inventory holds behaviours for it,
                        // counting sub-types in GUIBox display or with mergeSubTypes.
                        if (this.screen.Combatant.Inventory.AIBehaviours.HasAIType(
                            this.typeDisplay == MenuTypeDisplay.GUIBox || this.mergeSubTypes, this.availableTypeID[i], false))
                        {
                            this.aiTypes.Add(this.availableTypeID[i]);
                        }
                    }
                }
                typeboxOrAllAfterTabs = true;
                // A current parent type that is no longer among the listed types is reset to the
                // top level (-1), unless it is the configured start parent type.
                if (this.currentParentType >= 0)
                {
                    bool find = false;
                    for (int i = 0; i < this.aiTypes.Count; i++)
                    {
                        if (this.currentParentType == this.aiTypes[i])
                        {
                            find = true;
                        }
                    }
                    if (!find && (!this.setStartParentType || this.currentParentType != this.startParentTypeID))
                    {
                        this.currentParentType = -1;
                    }
                }
            }
            // At the top level only the GUIBox display filters. On the availableTypeID path a type
            // is dropped when it is a sub-type of any non-negative configured ID: with {3, 5} and
            // type 5 a sub-type of 3, only 3 stays. On the all-types path a non-negative ID never
            // equals -1, so only types whose ParentType is -1 remain.
            if (this.currentParentType == -1)
            {
                if (MenuTypeDisplay.GUIBox == this.typeDisplay)
                {
                    for (int i = 0; i < this.aiTypes.Count; i++)
                    {
                        // Type IDs below 0 are kept as they are and never filtered.
                        if (this.aiTypes[i] < 0)
                        {
                            continue;
                        }
                        AI.AIType type = ORK.AITypes.Get(aiTypes[i]);
                        if (typeboxOrAllAfterTabs)
                        {
                            for (int j = 0; j < this.availableTypeID.Length; j++)
                            {
                                if (this.availableTypeID[j] >= 0 && type.IsSubTypeOf(this.availableTypeID[j]))
                                {
                                    // Decrementing i makes the loop check the element that has
                                    // just moved into this index.
                                    this.aiTypes.RemoveAt(i--);
                                    break;
                                }
                            }
                        }
                        else if (type.ParentType != this.currentParentType &&
                            (this.aiTypes[i] != this.currentParentType ||
                            !this.screen.Combatant.Inventory.AIBehaviours.HasAIType(false, this.currentParentType, false)))
                        {
                            this.aiTypes.RemoveAt(i--);
                        }
                    }
                }
            }
            else if (this.mergeSubTypes ? !typeboxOrAllAfterTabs : MenuTypeDisplay.GUIBox == this.typeDisplay)
            {
                for (int i = 0; i < this.aiTypes.Count; i++)
                {
                    AI.AIType type = ORK.AITypes.Get(this.aiTypes[i]);
                    if ((type.ID != this.currentParentType || 
                        !this.screen.Combatant.Inventory.AIBehaviours.HasAIType(false, this.currentParentType, false)) &&
                        type.ParentType != this.currentParentType)
                    {
                        this.aiTypes.RemoveAt(i--);
                    }
                }
            }
            // Sorting happens before 'All' is added, so the 'All' entry keeps its first or last
            // position.
            this.typeSorter.Sort(ref this.aiTypes, ORKDataType.AIType);
            // 'All' (-2) is added only with allTypes and only at the top level, meaning
            // currentParentType is the start parent type when one is set, or -1 otherwise.
            if (this.allTypes && this.addAllTypeChoice && 
                this.currentParentType == (this.setStartParentType ? this.startParentTypeID : -1))
            {
                if (this.allTypeChoiceFirst)
                {
                    this.aiTypes.Insert(0, -2);
                }
                else
                {
                    this.aiTypes.Add(-2);
                }
            }
            // check tmptypeid
            bool tmpTypeExists = false;
            // A tmpTypeID of -1 always falls back; any other value falls back when it is missing
            // from aiTypes.
            if(this.tmpTypeID != -1)
            {
                for (int i = 0; i < this.aiTypes.Count; i++)
                {
                    if (this.aiTypes[i] == this.tmpTypeID)
                    {
                        tmpTypeExists = true;
                        break;
                    }
                }
            }
            if (!tmpTypeExists)
            {
                // The fallback is the first listed type, which is -2 when 'All' comes first, or -1
                // for an empty list.
                this.tmpTypeID = (this.aiTypes.Count > 0 ? this.aiTypes[0] : -1);
            }
        }
		
		/*
		 * create the type choices
		 */
		private void CreateTypeChoices()
        {
            // Both arrays are reset first and stay null without a combatant.
            this.typeChoice = null;
            this.typeAction = null;
            if (this.screen.Combatant != null)
            {
                // The type list is rebuilt on every call, so tmpTypeID and currentParentType are
                // checked again each time the type choices are shown.
                this.CreateTypeList();
                List<ChoiceContent> choiceList = new List<ChoiceContent>();
                List<int> actionList = new List<int>();
                for (int i = 0; i < this.aiTypes.Count; i++)
                {
                    ChoiceContent choice = null;
                    if (this.aiTypes[i] == -2)
                    {
                        // The 'All' entry uses the new layout when any listed type has new
                        // content.
                        if (this.useNewTypeContentLayout && this.screen.Combatant.Inventory.AIBehaviours.HasNewAITypes(true, this.aiTypes))
                        {
                            choice = this.newTypeContentLayout.GetChoiceContent(this.allTypeButton);
                        }
                        else
                        {
                            choice = this.typeContentLayout.GetChoiceContent(this.allTypeButton);
                        }
                        // With inactive empty types, the 'All' entry is active only while the
                        // combatant's inventory is not empty.
                        if (this.showEmptyTypes && !this.activeEmptyTypes)
                        {
                            choice.Active = !this.screen.Combatant.Inventory.IsEmpty;
                        }
                    }
                    else
                    {
                        AI.AIType type = ORK.AITypes.Get(this.aiTypes[i]);
                        // A type counts as new when the inventory reports new behaviours of it,
                        // counting its sub-types.
                        if (this.useNewTypeContentLayout && this.screen.Combatant.Inventory.AIBehaviours.HasAIType(true, this.aiTypes[i], true))
                        {
                            choice = this.newTypeContentLayout.GetChoiceContent(type);
                        }
                        else
                        {
                            choice = this.typeContentLayout.GetChoiceContent(type);
                        }
                        if(this.showEmptyTypes && !this.activeEmptyTypes)
                        {
                            // Inactive means the inventory holds no behaviours of this type,
                            // counting sub-types under the same condition as CreateTypeList.
                            choice.Active = this.screen.Combatant.Inventory.AIBehaviours.HasAIType(
                                this.typeDisplay == MenuTypeDisplay.GUIBox || this.mergeSubTypes,
                                this.aiTypes[i], false);
                        }
                        // Tooltips are only offered on real types; the 'All' entry never gets
                        // tooltip data.
                        if(this.enableTypeTooltip)
                        {
                            choice.isTooltip = true;
                            choice.Data = new TooltipHUDWrapper(type, screen.Combatant);
                        }
                    }
                    choiceList.Add(choice);
                    // The action is the type ID itself, -2 for 'All', so typeAction lines up with
                    // aiTypes until the back entry is added.
                    actionList.Add(this.aiTypes[i]);
                }
                // The back entry is added only in GUIBox display; in Tabs the same arrays become
                // the tab list and hold only types.
                if (MenuTypeDisplay.GUIBox == this.typeDisplay)
                {
                    this.typeBackButton.AddButton(this.typeContentLayout, choiceList, actionList);
                }
                this.typeChoice = choiceList.ToArray();
                this.typeAction = actionList.ToArray();
            }
        }

        /*
         * create the behaviour choices
         */
        private void CreateBehaviourChoices()
        {
            // The behaviours list is emptied first, so any path below that finds no types leaves
            // only the back and unequip entries.
            this.behaviours.Clear();
            this.behaviourChoice = null;
            this.behaviourAction = null;
            if (this.screen.Combatant != null)
            {
                // Tabs rebuild the type choices here so typeAction and the tab list match the
                // current inventory before currentType is used.
                if (MenuTypeDisplay.Tabs == this.typeDisplay)
                {
                    this.CreateTypeChoices();
                }
                // GUIBox and Tabs read the type from typeAction at currentType: a type ID lists
                // that type's behaviours, -2 lists all of them by passing -1, and -1 (the back
                // entry) lists none.
                if ((MenuTypeDisplay.GUIBox == this.typeDisplay || MenuTypeDisplay.Tabs == this.typeDisplay) &&
                    this.currentType >= 0 && this.currentType < this.typeAction.Length)
                {
                    if (this.typeAction[this.currentType] >= 0)
                    {
                        this.screen.Combatant.Inventory.AIBehaviours.GetByAIType(this.typeAction[this.currentType],
                            this.mergeSubTypes, ref this.behaviours);
                    }
                    else if (this.typeAction[this.currentType] == -2)
                    {
                        this.screen.Combatant.Inventory.AIBehaviours.GetByAIType(-1, this.mergeSubTypes, ref this.behaviours);
                    }
                }
                else if (MenuTypeDisplay.Merged == this.typeDisplay || 
                    (MenuTypeDisplay.None == this.typeDisplay && this.tmpTypeID == -2))
                {
                    if (this.allTypes)
                    {
                        this.screen.Combatant.Inventory.AIBehaviours.GetByAIType(-1, this.mergeSubTypes, ref this.behaviours);
                    }
                    else if (this.aiTypes != null)
                    {
                        for (int i = 0; i < this.aiTypes.Count; i++)
                        {
                            // Each call adds to the same behaviours list, so the result holds the
                            // listed types one after another before sorting.
                            this.screen.Combatant.Inventory.AIBehaviours.GetByAIType(this.aiTypes[i], this.mergeSubTypes, ref this.behaviours);
                        }
                    }
                }
                else if(this.tmpTypeID != -1)
                {
                    this.screen.Combatant.Inventory.AIBehaviours.GetByAIType(this.tmpTypeID, this.mergeSubTypes, ref this.behaviours);
                }
                List<ChoiceContent> choiceList = new List<ChoiceContent>();
                List<int> actionList = new List<int>();
                if (this.behaviours.Count > 0)
                {
                    // Sorting happens before the back and unequip entries are added, so it only
                    // orders real behaviours.
                    this.Screen.GetCurrentSorting(this.contentSorter).Sort(this.screen.Combatant, ref this.behaviours);
                    for (int i = 0; i < this.behaviours.Count; i++)
                    {
                        // Null entries are skipped, and positions of the choices still follow the
                        // behaviours list because the list is not changed here.
                        if (this.behaviours[i] != null)
                        {
                            ChoiceContent choice = this.useNewContentLayout && this.behaviours[i].IsNewContent ?
                                this.newContentLayout.GetChoiceContent(behaviours[i], this.screen.Combatant) :
                                this.contentLayout.GetChoiceContent(behaviours[i], this.screen.Combatant);
                            // A behaviour the combatant cannot equip is shown but inactive.
                            choice.Active = this.behaviours[i].Setting.CanEquip(this.screen.Combatant);
                            if (this.showBehaviourPortraits)
                            {
                                choice.portrait = this.behaviours[i].GetPortrait(this.behaviourPortraitTypeID);
                            }
                            choice.isDragable = this.enableDragBehaviours;
                            choice.clickCount = this.enableClickBehaviours ? this.clickCountBehaviours : 0;
                            choice.isTooltip = this.enableTooltipBehaviours;
                            if (choice.isDragable || choice.clickCount > 0 || choice.isTooltip)
                            {
                                // Behaviour drags are created without a combatant, unlike slot
                                // drags, which carry their combatant and slot.
                                choice.Data = this.behaviours[i].GetDrag(null);
                            }
                            choiceList.Add(choice);
                            // The action is the behaviour ID, which ChoiceSelected passes to the
                            // equip call.
                            actionList.Add(this.behaviours[i].ID);
                        }
                    }
                }
                // Each button is inserted into all three lists at the same position, keeping
                // behaviours, choices and actions in step. A null in behaviours marks a button,
                // and its action tells back (-1) from unequip (-2).
                if (this.unequipBeforeBack)
                {
                    if (this.behaviourBackButton.First)
                    {
                        choiceList.Insert(0, this.behaviourBackButton.GetButton(this.contentLayout));
                        actionList.Insert(0, -1);
                        this.behaviours.Insert(0, null);
                    }
                    if (this.unequipButton.UnequipFirst)
                    {
                        choiceList.Insert(0, this.GetUnequipButton());
                        actionList.Insert(0, -2);
                        this.behaviours.Insert(0, null);
                    }
                    if (this.unequipButton.UnequipLast)
                    {
                        choiceList.Add(GetUnequipButton());
                        actionList.Add(-2);
                        this.behaviours.Add(null);
                    }
                    if (this.behaviourBackButton.Last)
                    {
                        choiceList.Add(this.behaviourBackButton.GetButton(this.contentLayout));
                        actionList.Add(-1);
                        this.behaviours.Add(null);
                    }
                }
                else
                {
                    if (this.unequipButton.UnequipFirst)
                    {
                        choiceList.Insert(0, this.GetUnequipButton());
                        actionList.Insert(0, -2);
                        this.behaviours.Insert(0, null);
                    }
                    if (this.behaviourBackButton.First)
                    {
                        choiceList.Insert(0, this.behaviourBackButton.GetButton(this.contentLayout));
                        actionList.Insert(0, -1);
                        this.behaviours.Insert(0, null);
                    }
                    if (this.behaviourBackButton.Last)
                    {
                        choiceList.Add(this.behaviourBackButton.GetButton(this.contentLayout));
                        actionList.Add(-1);
                        this.behaviours.Add(null);
                    }
                    if (this.unequipButton.UnequipLast)
                    {
                        choiceList.Add(GetUnequipButton());
                        actionList.Add(-2);
                        this.behaviours.Add(null);
                    }
                }
                // Both arrays are set even when empty, so ShowBehaviours can limit
                // currentBehaviour against the array length.
                this.behaviourChoice = choiceList.ToArray();
                this.behaviourAction = actionList.ToArray();
            }
        }

        /*
         * get the unequip button
         */
        private ChoiceContent GetUnequipButton()
        {
            // The unequip entry is greyed out while the current slot is empty or the back entry is
            // selected.
            ChoiceContent choice = this.unequipButton.GetButton(this.contentLayout);
            choice.Active = this.GetSlotBehaviour() != null;
            return choice;
        }

        /*
         * get the currently used ai behaviour in the slot
         */
        private AIBehaviourShortcut GetSlotBehaviour()
        {
            // Returns null when currentSlot is out of range or points at the back entry (action
            // -1); otherwise the slot's equipped behaviour, which may itself be null.
            if (this.currentSlot >= 0 && this.currentSlot < this.slotAction.Length &&
                this.slotAction[this.currentSlot] >= 0 &&
                this.slotAction[this.currentSlot] < this.screen.Combatant.AI.AIBehaviourSlot.Length)
            {
                return this.screen.Combatant.AI.AIBehaviourSlot[this.slotAction[this.currentSlot]].AIBehaviour;
            }
            return null;
        }

        /*
         * show the description based on the box and selection
         */
        private void ShowDescription(GUIBox origin)
        {
            // The description uses the choice text of the selected entry and the object behind it:
            // the slot's behaviour, the AI type, or the behaviour.
            if (this.slotBox == origin)
            {
                if (this.slotChoice != null && this.currentSlot >= 0 && this.currentSlot < this.slotChoice.Length)
                {
                    this.screen.ShowDescription(this.slotChoice[this.currentSlot].description,
                        this.slotChoice[this.currentSlot].Content.text, this.GetSlotBehaviour());
                }
                else
                {
                    // Out-of-range or missing selections clear the description.
                    this.screen.ShowDescription("", "", null);
                }
            }
            else if (this.typeBox == origin)
            {
                if (this.typeChoice != null && this.currentType >= 0 && this.currentType < this.typeChoice.Length)
                {
                    // Only non-negative actions have an AI type, so 'All' and back show their text
                    // with no type object.
                    this.screen.ShowDescription(this.typeChoice[this.currentType].description,
                        this.typeChoice[this.currentType].Content.text,
                        this.typeAction[this.currentType] >= 0 ? ORK.AITypes.Get(this.typeAction[this.currentType]) : null);
                }
                else
                {
                    this.screen.ShowDescription("", "", null);
                }
            }
            else if (this.behaviourBox == origin)
            {
                if (this.behaviourChoice != null && this.currentBehaviour >= 0 && this.currentBehaviour < this.behaviourChoice.Length)
                {
                    // behaviours holds null at back and unequip positions, so those entries show
                    // their text without a behaviour.
                    this.screen.ShowDescription(this.behaviourChoice[this.currentBehaviour].description,
                        this.behaviourChoice[this.currentBehaviour].Content.text,
                        this.behaviours[this.currentBehaviour]);
                }
                else
                {
                    this.screen.ShowDescription("", "", null);
                }
            }
        }

        /*
         * @see BaseMenuPart.ShowFirstDescription()
         */
        public override bool ShowFirstDescription()
        {
            // Checks the boxes in slot, type, behaviour order and describes the first one that is
            // focused with a valid selection; returns false when none qualifies.
            if (this.slotBox != null && this.slotBox.Focused && this.slotChoice != null && this.currentSlot >= 0 &&
                this.currentSlot < this.slotChoice.Length)
            {
                this.ShowDescription(this.slotBox);
                return true;
            }
            else if (this.typeBox != null && this.typeBox.Focused && this.typeChoice != null && this.currentType >= 0 &&
                this.currentType < this.typeChoice.Length)
            {
                this.ShowDescription(this.typeBox);
                return true;
            }
            else if (this.behaviourBox != null && this.behaviourBox.Focused && this.behaviourChoice != null && this.currentBehaviour >= 0 &&
                this.currentBehaviour < this.behaviourChoice.Length)
            {
                this.ShowDescription(this.behaviourBox);
                return true;
            }
            return false;
        }

        /*
         * @see BaseMenuPart.FocusFirst()
         */
        public override bool FocusFirst()
        {
            // Prefers the slot box, then the type box, then the behaviour box; returns false when
            // no box exists.
            if (this.slotBox != null)
            {
                this.slotBox.SetFocus();
                return true;
            }
            else if (this.typeBox != null)
            {
                this.typeBox.SetFocus();
                return true;
            }
            else if (this.behaviourBox != null)
            {
                this.behaviourBox.SetFocus();
                return true;
            }
            return false;
        }

        /*
         * @see BaseMenuPart.IsFocused()
         */
        public override bool IsFocused()
        {
            return (this.slotBox != null && this.slotBox.Focused) ||
                (this.typeBox != null && this.typeBox.Focused) ||
                (this.behaviourBox != null && this.behaviourBox.Focused);
        }

        /*
        * @see BaseMenuPart.Refresh()
        */
        public override void Refresh()
        {
            // Clears the refresh flag set by MarkRefresh before rebuilding, so changes arriving
            // during the rebuild can mark it again.
            this.markRefresh = false;
            if (GUIBox.IsActive(this.slotBox)) 
            {
                this.ShowSlots();
            }
            
            // Without an active type box, CreateTypeList still runs so aiTypes and tmpTypeID
            // follow inventory changes for None, Merged and Tabs display.
            if (GUIBox.IsActive(this.typeBox))
            {
                this.ShowTypes(false);
            }
            else
            {
                this.CreateTypeList();
            }
            // Behaviours are rebuilt last, after the type data they read has been refreshed.
            if (GUIBox.IsActive(this.behaviourBox))
            {
                this.ShowBehaviours(false);
            }
        }
		
		/*
		 * @see BaseMenuPart.Show(MenuScreen)
		 */
		public override void Show(Menu.MenuScreen s)
        {
            // The screen must be set first, because CreateTypeList and every later step read its
            // combatant.
            this.screen = s;
            this.CreateTypeList();
            // Resets the drill-down level to the start parent type, or to the top level (-1).
            this.currentParentType = this.setStartParentType ? this.startParentTypeID : -1;
            // The box IDs chain in this order: typeBoxID takes behaviourBoxID first, then
            // slotBoxID takes typeBoxID. With both modes Same, all three stages end up using
            // behaviourBoxID.
            if (MenuTypeDisplay.GUIBox == this.typeDisplay && this.displayBehaviour == MenuBoxDisplay.Same)
            {
                this.typeBoxID = this.behaviourBoxID;
            }
            if (this.displayType == MenuBoxDisplay.Same)
            {
                this.slotBoxID = this.typeBoxID;
            }
            // Combatant and AI changes go through CombatantChanged and inventory changes straight
            // to MarkRefresh; Close and ChangeCombatant remove these same handlers.
            this.screen.Combatant.Changed += CombatantChanged;
            this.screen.Combatant.AI.Changed += CombatantChanged;
            this.screen.Combatant.Inventory.Changed += MarkRefresh;
            this.Show();
        }

        /*
         * @see BaseMenuPart.ChangeCombatant(Combatant)
         */
        public override void ChangeCombatant(Combatant old)
        {
            // By now the screen already holds the new combatant, so the handlers move from the old
            // combatant to the new one and a refresh is marked.
            old.Changed -= CombatantChanged;
            old.AI.Changed -= CombatantChanged;
            old.Inventory.Changed -= MarkRefresh;
            this.screen.Combatant.Changed += CombatantChanged;
            this.screen.Combatant.AI.Changed += CombatantChanged;
            this.screen.Combatant.Inventory.Changed += MarkRefresh;
            this.MarkRefresh();
        }

        /*
         * @see BaseMenuPart.Close(bool)
         */
        public override void Close(bool closeImmediately)
        {
            // Handlers are removed from the current combatant first, matching the subscriptions
            // made in Show(MenuScreen) or ChangeCombatant.
            if (this.screen != null && this.screen.Combatant != null)
            {
                this.screen.Combatant.Changed -= CombatantChanged;
                this.screen.Combatant.AI.Changed -= CombatantChanged;
                this.screen.Combatant.Inventory.Changed -= MarkRefresh;
            }
            // An immediate close finishes the box at once and clears its field; otherwise the box
            // closes with the Exit behaviour, and Closed clears the field without opening another
            // stage.
            if (GUIBox.IsActive(this.slotBox))
            {
                if (closeImmediately)
                {
                    this.slotBox.SetOutDone();
                    this.slotBox = null;
                }
                else
                {
                    this.slotBox.InitOut(GUIBoxClosingBehaviour.Exit);
                }
            }
            if (GUIBox.IsActive(this.typeBox))
            {
                if (closeImmediately)
                {
                    this.typeBox.SetOutDone();
                    this.typeBox = null;
                }
                else
                {
                    this.typeBox.InitOut(GUIBoxClosingBehaviour.Exit);
                }
            }
            if (GUIBox.IsActive(this.behaviourBox))
            {
                if (closeImmediately)
                {
                    this.behaviourBox.SetOutDone();
                    this.behaviourBox = null;
                }
                else
                {
                    this.behaviourBox.InitOut(GUIBoxClosingBehaviour.Exit);
                }
            }
        }

        /*
         * called when the combatant or its AI behaviours changed
         */
        public void CombatantChanged(Combatant c)
        {
            // Any combatant or AI change only marks a refresh, so several changes lead to one
            // rebuild in Refresh.
            this.MarkRefresh();
        }

        /*
         * @see BaseMenuPart.ResetSelection()
         */
        public override void ResetSelection()
        {
            // The remembered type selection per parent type is dropped together with the three
            // indices.
            this.currentSlot = 0;
            this.currentType = 0;
            this.currentBehaviour = 0;
            this.lastTypeSelection.Clear();
        }

        /*
         * show the box
         */
        public void Show()
        {
            // Without remembered selection, every stage starts at its first entry and the
            // per-parent type memory is cleared.
            if (!this.screen.RememberSelection)
            {
                this.currentSlot = 0;
                this.currentType = 0;
                this.currentBehaviour = 0;
                this.lastTypeSelection.Clear();
            }
            this.ShowSlots();
            // Only Multi opens the later stages together with the slots: the types, plus
            // behaviours when displayBehaviour is also Multi, or the behaviours directly without a
            // type box. Other modes open them from ChoiceSelected.
            if (MenuBoxDisplay.Multi == this.displayType)
            {
                if (MenuTypeDisplay.GUIBox == this.typeDisplay)
                {
                    this.ShowTypes(false);
                    if (MenuBoxDisplay.Multi == this.displayBehaviour)
                    {
                        this.ShowBehaviours(false);
                    }
                }
                else
                {
                    this.ShowBehaviours(false);
                }
            }
            // Focus starts on the slot box, and the explicit SelectionChanged call shows the
            // slot's description.
            this.slotBox.SetFocus();
            this.SelectionChanged(this.currentSlot, this.slotBox);
        }

        /*
         * @see IChoice.FocusGained(GUIBox)
         */
        public void FocusGained(GUIBox origin)
        {
            // The inventory's AI behaviour data is checked for changes before any description is
            // shown.
            if (screen != null && screen.Combatant != null)
            {
                this.screen.Combatant.Inventory.AIBehaviours.CheckDataChanged();
            }
            if (this.slotBox == origin && GUIBox.IsActive(this.slotBox) && this.slotChoice != null 
                && this.currentSlot >= 0 && this.currentSlot < this.slotChoice.Length)
            {
                this.ShowDescription(origin);
                // In Sequence mode, getting back to the slots closes the type and behaviour boxes
                // without any follow-up in Closed.
                if (MenuBoxDisplay.Sequence == this.displayType)
                {
                    if (GUIBox.IsActive(this.typeBox))
                    {
                        this.typeBox.InitOut(GUIBoxClosingBehaviour.None);
                    }
                    if (GUIBox.IsActive(this.behaviourBox))
                    {
                        this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                    }
                }
                if (GUIBox.IsActive(this.behaviourBox))
                {
                    // With the type box shown in the Same box as the behaviours, the shared box
                    // object is moved back into the type role and refilled with types.
                    if (MenuBoxDisplay.Same == this.displayBehaviour && MenuTypeDisplay.GUIBox == this.typeDisplay)
                    {
                        this.typeBox = this.behaviourBox;
                        this.behaviourBox = null;
                        this.ShowTypes(false);

                    }
                    else if (MenuBoxDisplay.Sequence == this.displayBehaviour)
                    {
                        this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                    }
                    else if (MenuBoxDisplay.One == this.displayBehaviour)
                    {
                        // In One mode the behaviour box closes with Root, which Closed answers by
                        // showing the types again and focusing the slot box.
                        this.behaviourBox.InitOut(GUIBoxClosingBehaviour.Root);
                    }
                }
                
            }
            else if (this.typeBox == origin && GUIBox.IsActive(this.typeBox) && this.typeChoice != null 
                && this.currentType >= 0 && this.currentType < this.typeChoice.Length)
            {
                // Returning to the type box in Sequence mode closes the behaviour box.
                this.ShowDescription(origin);
                if (MenuBoxDisplay.Sequence == this.displayBehaviour && GUIBox.IsActive(this.behaviourBox))
                {
                    this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                }
            }
            else if (this.behaviourBox == origin && GUIBox.IsActive(this.behaviourBox) && this.behaviourChoice != null 
                && this.currentBehaviour >= 0 && this.currentBehaviour < this.behaviourChoice.Length)
            {
                // Focusing the behaviour box marks the listed behaviours as viewed and the
                // selected one as seen.
                this.ShowDescription(origin);
                this.UnmarkView();
                this.UnmarkSelection();
            }
        }

        /*
         * @see IChoice.FocusLost(GUIBox)
         */
        public void FocusLost(GUIBox origin)
        {
            // Only the behaviour box reacts to losing focus, and only in GUIBox display with
            // Sequence: it closes so it reappears after the next type choice.
            if (this.behaviourBox == origin)
            {
                if (GUIBox.IsActive(this.behaviourBox) && MenuTypeDisplay.GUIBox == this.typeDisplay &&
                    MenuBoxDisplay.Sequence == this.displayBehaviour)
                {
                    this.behaviourBox.InitOut();
                }
            }
        }
        
        /*
        * @see IChoice.OutOfBoxClick(GUIBox)
        */
        public void OutOfBoxClick(GUIBox origin)
        {
        }

        /*
         * show the slot choices
         */
        private void ShowSlots()
        {
            // The slot choices are rebuilt before the box is opened or updated, so the box always
            // shows the combatant's current slots.
            this.CreateSlotChoices();
            // A new box is created when none exists or the old one is closing or closed, so a
            // fading box is never reused.
            if (this.slotBox == null || this.slotBox.IsClosing || this.slotBox.IsClosed)
            {
                this.slotBox = ORK.GUIBoxes.Create(this.slotBoxID);
                this.slotBox.inPause = this.screen.pauseGame;
                this.slotBox.InitIn();
            }
            // Keeps the selection inside the slot choices: with three entries and currentSlot 5,
            // it becomes 2.
            ValueHelper.Limit(ref this.currentSlot, 0, this.slotChoice.Length - 1);
            // A new box gets fresh dialogue content with this object as its choice handler; an
            // existing one only has its title, choices and selection updated.
            if (this.slotBox.Content == null)
            {
                this.slotBox.Content = new DialogueContent("", this.useSlotTitle ? this.slotTitle[ORK.Game.Language] : "", 
                    this.slotChoice, this, this.currentSlot);
                ((DialogueContent)this.slotBox.Content).Header = this.slotHeaderTexts.GetContent();
            }
            else
            {
                ((DialogueContent)this.slotBox.Content).Update("", this.useSlotTitle ? this.slotTitle[ORK.Game.Language] : "",
                    this.slotChoice, this.currentSlot);
                ((DialogueContent)this.slotBox.Content).Header = this.slotHeaderTexts.GetContent();
            }
            // Showing the slots in Sequence mode closes the later stages, which only reopen once a
            // slot is chosen.
            if (MenuBoxDisplay.Sequence == this.displayType)
            {
                if (GUIBox.IsActive(this.typeBox))
                {
                    this.typeBox.InitOut(GUIBoxClosingBehaviour.None);
                }
                if (GUIBox.IsActive(this.behaviourBox))
                {
                    this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                }
            }
            // The same applies to a Sequence behaviour box after a type box, even when the slot
            // stage itself is not Sequence.
            if (MenuTypeDisplay.GUIBox == this.typeDisplay && MenuBoxDisplay.Sequence == this.displayBehaviour &&
                GUIBox.IsActive(this.behaviourBox))
            {
                this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
            }
            // Selection handling runs only when the slot box already has focus, so a refresh of a
            // box in the background does not move the description.
            if (this.slotBox.Focused)
            {
                this.SelectionChanged(this.currentSlot, this.slotBox);
            }
        }

        /*
         * show the type choices
         */
        private void ShowTypes(bool openFocused)
        {
            // Type choices are rebuilt, which also rebuilds aiTypes and checks tmpTypeID, before
            // the box is opened or updated.
            this.CreateTypeChoices();
           
            if (this.typeBox == null || this.typeBox.IsClosing || this.typeBox.IsClosed)
            {
                this.typeBox = ORK.GUIBoxes.Create(this.typeBoxID);
                this.typeBox.inPause = this.screen.pauseGame;
                // openFocused only applies to a newly created box; an existing one keeps its focus
                // state.
                this.typeBox.openFocused = openFocused;
                this.typeBox.InitIn();
            }
            // Keeps currentType inside the type choices, for example after a drill-down or an
            // inventory change shortened the list.
            ValueHelper.Limit(ref this.currentType, 0, this.typeChoice.Length - 1);
            if(this.typeBox.Content == null)
            {
                this.typeBox.Content = new DialogueContent("", this.useTypeTitle ? typeTitle[ORK.Game.Language] : "", this.typeChoice, this, this.currentType);
                ((DialogueContent)this.typeBox.Content).Header = this.typeHeaderTexts.GetContent();
            }
            else
            {
                ((DialogueContent)this.typeBox.Content).Update("", this.useTypeTitle ? typeTitle[ORK.Game.Language] : "", this.typeChoice, this.currentType);
                ((DialogueContent)this.typeBox.Content).Header = this.typeHeaderTexts.GetContent();
            }
            // Selection handling runs only on a focused type box; that call also rebuilds the
            // behaviours in Multi mode.
            if (this.typeBox.Focused)
            {
                this.SelectionChanged(this.currentType, this.typeBox);
            }
        }
        
        /*
         * show the behaviour choices
         */
        private void ShowBehaviours(bool openFocused)
        {
            // Behaviour choices are rebuilt first, which in Tabs display also rebuilds the type
            // choices used for the tabs.
            this.CreateBehaviourChoices();
            
            if (this.behaviourBox == null || this.behaviourBox.IsClosing || this.behaviourBox.IsClosed)
            {
                this.behaviourBox = ORK.GUIBoxes.Create(this.behaviourBoxID);
                this.behaviourBox.inPause = this.screen.pauseGame;
                this.behaviourBox.openFocused = openFocused;
                this.behaviourBox.InitIn();
            }

            // Without behaviour choices the index goes back to 0 instead of being limited against
            // an array.
            if(this.behaviourChoice == null)
            {
                this.currentBehaviour = 0;
            }
            else
            {
                ValueHelper.Limit(ref this.currentBehaviour, 0, this.behaviourChoice.Length - 1);
            }
            if(this.behaviourBox.Content == null)
            {
                this.behaviourBox.Content = new DialogueContent("", this.GetTitle(), this.behaviourChoice, this, this.currentBehaviour);
                ((DialogueContent)this.behaviourBox.Content).Header = this.headerTexts.GetContent();
            }
            else
            {
                ((DialogueContent)this.behaviourBox.Content).Update("", this.GetTitle(), this.behaviourChoice, this.currentBehaviour);
                ((DialogueContent)this.behaviourBox.Content).Header = this.headerTexts.GetContent();
            }
            // Tabs display shows the type choices as tabs on the behaviour box with currentType
            // selected.
            if (MenuTypeDisplay.Tabs == this.typeDisplay)
            {
                this.behaviourBox.Content.SetTabs(typeChoice, this.currentType);
            }
            
            // When the behaviour box has focus, the newly listed behaviours are marked as viewed
            // before the selection is handled.
            if (this.behaviourBox.Focused)
            {
                this.UnmarkView();
                this.SelectionChanged(this.currentBehaviour, this.behaviourBox);
            }
        }

        /*
         * get the title depending on the selections
         */
        private string GetTitle()
        {
            if (this.useTitle)
            {
                // The type name is used in GUIBox and Tabs display as long as the selected type
                // entry is not the back entry (-1); for 'All' it is the 'All' button text.
                if ((MenuTypeDisplay.GUIBox == this.typeDisplay || MenuTypeDisplay.Tabs == this.typeDisplay) &&
                    this.typeChoice != null && this.currentType >= 0 && this.currentType < this.typeChoice.Length &&
                    this.typeAction[this.currentType] != -1)
                {
                    return this.title[ORK.Game.Language].Replace("%n", this.typeChoice[this.currentType].Content.text);
                }
                else
                {
                    // None display takes the name from tmpTypeID: the 'All' button name for -2
                    // when the 'All' choice is enabled, or the AI type's name for a real type.
                    if(this.typeDisplay == MenuTypeDisplay.None)
                    {
                        if (this.tmpTypeID == -2 && this.addAllTypeChoice)
                        {
                            return this.title[ORK.Game.Language].Replace("%n", this.allTypeButton.button[ORK.Game.Language].GetName());
                        }
                        else if(this.tmpTypeID >= 0)
                        {
                            return this.title[ORK.Game.Language].Replace("%n", ORK.AITypes.GetName(this.tmpTypeID));
                        }
                    }
                    // Any other case, including Merged display, removes '%n' from the title.
                    return this.title[ORK.Game.Language].Replace("%n", "");
                }
            }
            return "";
        }

        /*
         * @see IChoice.Closed(GUIBox)
         */
        public void Closed(GUIBox origin)
        {
            // Boxes closed with Exit only clear their field; that behaviour comes from closing the
            // whole part, so no next stage opens.
            if (GUIBoxClosingBehaviour.Exit == origin.closingBehaviour)
            {
                if (this.slotBox == origin)
                {
                    this.slotBox = null;
                }
                else if (this.typeBox == origin)
                {
                    this.typeBox = null;
                }
                else if (this.behaviourBox == origin)
                {
                    this.behaviourBox = null;
                }
            }
            else
            {
                if (this.slotBox == origin)
                {
                    this.slotBox = null;
                    // A slot box closed with the Default behaviour in One mode opens the next
                    // stage focused: the types in GUIBox display, the behaviours otherwise.
                    if (GUIBoxClosingBehaviour.Default == origin.closingBehaviour)
                    {
                        if (MenuTypeDisplay.GUIBox == this.typeDisplay)
                        {
                            if (MenuBoxDisplay.One == this.displayType)
                            {
                                this.ShowTypes(true);
                            }
                        }
                        else if (MenuBoxDisplay.One == this.displayType)
                        {
                            this.ShowBehaviours(true);
                        }
                    }
                }
                else if (this.typeBox == origin)
                {
                    this.typeBox = null;
                    // In One mode, a type box closed with Default opens the behaviours; one closed
                    // with Cancel reopens the slots when the slot stage is also One.
                    if (GUIBoxClosingBehaviour.Default == origin.closingBehaviour)
                    {
                        if (MenuBoxDisplay.One == this.displayBehaviour)
                        {
                            this.ShowBehaviours(true);
                        }
                    }
                    else if (GUIBoxClosingBehaviour.Cancel == origin.closingBehaviour)
                    {
                        if (MenuBoxDisplay.One == this.displayType)
                        {
                            this.ShowSlots();
                        }
                    }
                }
                else if (this.behaviourBox == origin)
                {
                    this.behaviourBox = null;
                    // Root comes from the slot box regaining focus in One mode; the types are
                    // reshown unfocused and focus goes to the slot box.
                    if (GUIBoxClosingBehaviour.Root == origin.closingBehaviour)
                    {
                        if (MenuTypeDisplay.GUIBox == this.typeDisplay && MenuBoxDisplay.One == this.displayBehaviour)
                        {
                            this.ShowTypes(false);
                            if (this.slotBox != null)
                            {
                                this.slotBox.SetFocus();
                            }
                        }
                    }
                    else if (GUIBoxClosingBehaviour.Cancel == origin.closingBehaviour)
                    {
                        // A cancelled behaviour box reopens the types in GUIBox display with One,
                        // or the slots in One slot mode when no type box is used.
                        if (MenuTypeDisplay.GUIBox == this.typeDisplay)
                        {
                            if (MenuBoxDisplay.One == this.displayBehaviour)
                            {
                                this.ShowTypes(true);
                            }
                        }
                        else if (MenuBoxDisplay.One == this.displayType)
                        {
                            this.ShowSlots();
                        }
                    }
                }
            }
        }

        /*
         * @see IChoice.ChoiceSelected(int, GUIBox)
         */
        public void ChoiceSelected(int index, GUIBox origin)
        {
            // The index must fall within the slot choices; a change of index first runs
            // SelectionChanged so the description follows.
            if (this.slotBox == origin && this.slotChoice != null && index >= 0 && index < this.slotChoice.Length)
            {
                if (this.currentSlot != index)
                {
                    this.SelectionChanged(index, origin);
                }
                this.currentSlot = index;
                // The back entry (-1) cancels the slot box, which closes the screen.
                if (this.slotAction[this.currentSlot] == -1)
                {
                    this.Cancel(this.slotBox);
                }
                else
                {
                    if (MenuTypeDisplay.GUIBox == this.typeDisplay)
                    {
                        //next box
                        if (this.displayType == MenuBoxDisplay.Same)
                        {
                            // Same mode moves the slot box object into the type role and refills
                            // it with types, focused.
                            this.typeBox = this.slotBox;
                            this.slotBox = null;
                            this.ShowTypes(true);
                        }
                        else if (MenuBoxDisplay.One == this.displayType)
                        {
                            // One mode closes the slot box; Closed then opens the type box for the
                            // Default closing behaviour.
                            this.slotBox.InitOut();
                        }
                        else if (MenuBoxDisplay.Multi == this.displayType)
                        {
                            this.typeBox.SetFocus();
                        }
                        else if (MenuBoxDisplay.Sequence == this.displayType)
                        {
                            this.ShowTypes(true);
                        }
                    }
                    else
                    {
                        //next box, behaviours
                        if (this.displayType == MenuBoxDisplay.Same)
                        {
                            // Without a type box, the slot box object is handed to the behaviour
                            // role in Same mode, or the behaviour stage is focused or opened
                            // according to displayType.
                            this.behaviourBox = this.slotBox;
                            this.slotBox = null;
                            this.ShowBehaviours(true);
                        }
                        else if (MenuBoxDisplay.One == this.displayType)
                        {
                            this.slotBox.InitOut();
                        }
                        else if (MenuBoxDisplay.Multi == this.displayType)
                        {
                            this.behaviourBox.SetFocus();
                        }
                        else if (MenuBoxDisplay.Sequence == this.displayType)
                        {
                            this.ShowBehaviours(true);
                        }
                    }
                }
            }
            else if (this.typeBox == origin && this.typeChoice != null && index >= 0 && index < this.typeChoice.Length)
            {
                if (this.currentType != index)
                {
                    this.SelectionChanged(index, origin);
                }
                this.currentType = index;
                // The back entry (-1) cancels the type box, which either climbs one type level or
                // goes back to the slots.
                if (this.typeAction[this.currentType] == -1)
                {
                    this.Cancel(this.typeBox);
                }
                else
                {
                    // With mergeSubTypes or for 'All' no type is looked up, so no drill-down
                    // happens.
                    AI.AIType type = !this.mergeSubTypes && this.typeAction[this.currentType] != -2 ?
                        ORK.AITypes.Get(this.typeAction[this.currentType]) : null;
                    // Choosing a type with sub-types, other than the current parent, descends into
                    // it: the type becomes the parent, and the selection remembered for that
                    // parent, or 0, becomes currentType before the list is rebuilt.
                    if(type != null && type.ID != this.currentParentType && type.HasSubTypes())
                    {
                        this.currentParentType = type.ID;
                        if (this.lastTypeSelection.ContainsKey(this.currentParentType))
                        {
                            this.currentType = this.lastTypeSelection[this.currentParentType];
                        }
                        else
                        {
                            this.currentType = 0;
                        }
                        this.ShowTypes(true);
                    }
                    else
                    {
                        //next box
                        if (this.displayBehaviour == MenuBoxDisplay.Same)
                        {
                            this.behaviourBox = this.typeBox;
                            this.typeBox = null;
                            this.ShowBehaviours(true);
                        }
                        else if (MenuBoxDisplay.One == this.displayBehaviour)
                        {
                            this.typeBox.InitOut();
                        }
                        else if (MenuBoxDisplay.Multi == this.displayBehaviour)
                        {
                            this.behaviourBox.SetFocus();
                        }
                        else if (MenuBoxDisplay.Sequence == this.displayBehaviour)
                        {
                            this.ShowBehaviours(true);
                        }
                    }
                }
            }
            else if (this.behaviourBox == origin && this.behaviourChoice != null && index >= 0 && index < this.behaviourChoice.Length)
            {
                // The slot to equip comes from currentSlot, which still holds the slot chosen in
                // the slot stage.
                this.currentBehaviour = index;
                //equip the ai behaviour on the slot
                bool changed = false;
                // A null behaviour marks a button: -1 cancels the behaviour stage, and -2 unequips
                // the current slot.
                if (this.behaviours[this.currentBehaviour] == null)
                {
                    if (this.behaviourAction[this.currentBehaviour] == -1)
                    {
                        this.Cancel(this.behaviourBox);
                    }
                    else if (this.behaviourAction[this.currentBehaviour] == -2)
                    {
                        // Unequips the slot behind currentSlot, passing whether the combatant is
                        // player-controlled.
                        this.screen.Combatant.AI.UnequipAIBehaviourAccess(
                            this.slotAction[this.currentSlot], this.screen.Combatant.IsPlayerControlled(), true);
                        changed = true;
                    }
                }
                else if (this.behaviourAction[this.currentBehaviour] >= 0)
                {
                    // Equips the chosen behaviour ID on the current slot; back and unequip entries
                    // never reach here because their behaviours entry is null.
                    this.screen.Combatant.AI.EquipAIBehaviourAccess(this.behaviourAction[this.currentBehaviour],
                        this.slotAction[this.currentSlot], this.screen.Combatant.IsPlayerControlled(),
                        this.screen.Combatant.IsPlayerControlled(), true);
                    changed = true;
                }
                // After an equip or unequip the flow returns to the slots: shared boxes are moved
                // back into their earlier roles, separate boxes close according to the modes, and
                // the slot box is rebuilt and focused.
                if (changed)
                {
                    if (MenuTypeDisplay.GUIBox == this.typeDisplay)
                    {
                        // When all three stages share one box, its object is moved straight back
                        // into the slot role.
                        if (MenuBoxDisplay.Same == this.displayType && this.displayBehaviour == MenuBoxDisplay.Same)
                        {
                            this.slotBox = this.behaviourBox;
                            this.behaviourBox = null;
                        }
                        else if (MenuBoxDisplay.Multi == this.displayType)
                        {
                            // With Multi slots, the type box is brought back: the shared box is
                            // refilled with types, One mode reopens the types, and Sequence closes
                            // the behaviour box.
                            if (this.displayBehaviour == MenuBoxDisplay.Same)
                            {
                                this.typeBox = this.behaviourBox;
                                this.behaviourBox = null;
                                this.ShowTypes(true);
                            }
                            else if (MenuBoxDisplay.One == this.displayBehaviour)
                            {
                                this.ShowTypes(true);
                            }
                            else if (MenuBoxDisplay.Sequence == this.displayBehaviour)
                            {
                                this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                            }
                        }
                        else
                        {
                            // For the remaining slot modes, a behaviour box that is not Multi and
                            // the type box are closed without any follow-up in Closed.
                            if (MenuBoxDisplay.Multi != this.displayBehaviour &&
                                GUIBox.IsActive(this.behaviourBox))
                            {
                                this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                            }
                            if (GUIBox.IsActive(this.typeBox))
                            {
                                this.typeBox.InitOut(GUIBoxClosingBehaviour.None);
                            }
                        }
                    }
                    else
                    {
                        // Without a type box, a Same box returns to the slot role, and a separate
                        // behaviour box closes unless the slot mode is Multi.
                        if (this.displayType == MenuBoxDisplay.Same)
                        {
                            this.slotBox = this.behaviourBox;
                            this.behaviourBox = null;
                        }
                        else if (MenuBoxDisplay.Multi != this.displayType && GUIBox.IsActive(this.behaviourBox))
                        {
                            this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                        }
                    }
                    // The rebuilt slot list shows the new equipment, and focus goes back to the
                    // slot box.
                    this.ShowSlots();
                    this.slotBox.SetFocus();
                }
            }
        }

        /*
         * @see IChoice.SelectionChanged(int, GUIBox)
         */
        public void SelectionChanged(int index, GUIBox origin)
        {
            // Each box keeps its own index field up to date and shows the new description.
            if (this.slotBox == origin)
            {
                this.currentSlot = index;
                this.ShowDescription(origin);
            }
            else if (this.typeBox == origin)
            {
                this.currentType = index;
                this.ShowDescription(origin);
                // The type index is remembered per parent type, which ChoiceSelected and Cancel
                // use when moving between type levels.
                if (this.lastTypeSelection.ContainsKey(this.currentParentType)) {
                    this.lastTypeSelection[this.currentParentType] = this.currentType;
                }
                else {
                    this.lastTypeSelection.Add(this.currentParentType, this.currentType);
                }
                // Multi rebuilds the behaviours on every type change; Sequence does so only while
                // the behaviour box is already open.
                if (MenuBoxDisplay.Multi == this.displayBehaviour)
                {
                    this.ShowBehaviours(false);
                }
                else if (MenuBoxDisplay.Sequence == this.displayBehaviour && GUIBox.IsActive(this.behaviourBox))
                {
                    this.ShowBehaviours(false);
                }
                // Focus is set back on the type box after the behaviour box has been rebuilt.
                this.typeBox.SetFocus();
            }
            else if (this.behaviourBox == origin)
            {
                this.currentBehaviour = index;
                this.ShowDescription(origin);
                // The newly selected behaviour is marked as seen only while the behaviour box has
                // focus.
                if (this.behaviourBox.Focused)
                {
                    this.UnmarkSelection();
                }
            }
        }

        /*
         * @see ITabChoice.TabChanged(int, GUIBox)
         */
        public void TabChanged(int index, GUIBox box)
        {
            // Only the behaviour box has tabs; the tab index becomes currentType and the list is
            // rebuilt for that type.
            if (this.behaviourBox == box)
            {
                this.currentType = index;
                this.ShowBehaviours(false);
            }
        }

        /*
         * @see IChoice.Canceled(GUIBox)
         */
        public void Canceled(GUIBox origin)
        {
            // The cancel sound plays on the box that was cancelled before the stage is left.
            origin.Audio.PlayCancel();
            this.Cancel(origin);
        }

        /*
         * Cancel the choice selection or type
         */
        private void Cancel(GUIBox origin)
        {
            // The inventory's AI behaviour data is checked for changes before leaving any stage.
            this.screen.Combatant.Inventory.AIBehaviours.CheckDataChanged();
            if (this.slotBox == origin)
            {
                this.screen.Close();
            }
            else if (this.typeBox == origin)
            {
                // At the top type level, the type stage is left according to displayType: Same
                // moves the box into the slot role, One closes with Cancel (and in Multi behaviour
                // mode also closes the behaviours), Multi focuses the slots, and Sequence closes
                // the type box and focuses the slots.
                if (this.currentParentType == (this.setStartParentType ? this.startParentTypeID : -1))
                {
                    if (this.displayType == MenuBoxDisplay.Same)
                    {
                        this.slotBox = this.typeBox;
                        this.typeBox = null;
                        this.ShowSlots();
                    }
                    else if (MenuBoxDisplay.One == this.displayType)
                    {
                        this.typeBox.InitOut(GUIBoxClosingBehaviour.Cancel);
                        if (MenuBoxDisplay.Multi == this.displayBehaviour)
                        {
                            this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                        }
                    }
                    else if (MenuBoxDisplay.Multi == this.displayType)
                    {
                        this.slotBox.SetFocus();
                    }
                    else if (MenuBoxDisplay.Sequence == this.displayType)
                    {
                        this.typeBox.InitOut(GUIBoxClosingBehaviour.None);
                        this.slotBox.SetFocus();
                    }
                }
                else
                {
                    // Below the top level, the list climbs one level: for a parent with ParentType
                    // 2, currentParentType becomes 2 and currentType takes the selection
                    // remembered for 2, or 0.
                    this.currentParentType = ORK.AITypes.Get(this.currentParentType).ParentType;
                    if (this.lastTypeSelection.ContainsKey(this.currentParentType))
                    {
                        this.currentType = this.lastTypeSelection[this.currentParentType];
                    }
                    else
                    {
                        this.currentType = 0;
                    }
                    this.ShowTypes(true);
                }
            }
            else if (this.behaviourBox == origin)
            {
                // Leaving the behaviour stage goes back to the type box in GUIBox display,
                // according to displayBehaviour.
                if (MenuTypeDisplay.GUIBox == this.typeDisplay)
                {
                    if (this.displayBehaviour == MenuBoxDisplay.Same)
                    {
                        this.typeBox = this.behaviourBox;
                        this.behaviourBox = null;
                        this.ShowTypes(true);
                    }
                    else if (MenuBoxDisplay.One == this.displayBehaviour)
                    {
                        this.behaviourBox.InitOut(GUIBoxClosingBehaviour.Cancel);
                    }
                    else if (MenuBoxDisplay.Multi == this.displayBehaviour)
                    {
                        this.typeBox.SetFocus();
                    }
                    else if (MenuBoxDisplay.Sequence == this.displayBehaviour)
                    {
                        this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                        this.typeBox.SetFocus();
                    }
                }
                else
                {
                    // Without a type box, the behaviour stage goes back to the slots according to
                    // displayType, mirroring the type box case.
                    if (this.displayType == MenuBoxDisplay.Same)
                    {
                        this.slotBox = this.behaviourBox;
                        this.behaviourBox = null;
                        this.ShowSlots();
                    }
                    else if (MenuBoxDisplay.One == this.displayType)
                    {
                        this.behaviourBox.InitOut(GUIBoxClosingBehaviour.Cancel);
                    }
                    else if (MenuBoxDisplay.Multi == this.displayType)
                    {
                        this.slotBox.SetFocus();
                    }
                    else if (MenuBoxDisplay.Sequence == this.displayType)
                    {
                        this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                        this.slotBox.SetFocus();
                    }
                }
            }
        }

        /*
         * @see IDragOrigin.Dropped(DragInfo)
         */
        public void Dropped(DragInfo drag)
        {
            // Any drop that started in one of the boxes marks a refresh, so the lists are rebuilt
            // on the next Refresh.
            this.MarkRefresh();
        }

        /*
         * @see IDragOrigin.DroppedOnCombatant(Combatant, DragInfo)
         */
        public bool DroppedOnCombatant(Combatant c, DragInfo drag)
        {
            ShortcutHUDWrapper wrapper;
            // Dropping on a combatant is handed to the wrapper's UseOn; the result decides whether
            // the drop counts as handled.
            if (drag != null && drag.IsShortcut(out wrapper) && wrapper.UseOn(c, true))
            {
                return true;
            }
            return false;
        }

        /*
         * @see IDragOrigin.DroppedToWorld(Vector3, DragInfo)
         */
        public bool DroppedToWorld(Vector3 position, DragInfo drag)
        {
            // Drops into the world are never handled.
            return false;
        }

        /*
        * @see IChoiceDrop.ChoiceDropped(int, GUIBox, DragInfo, GUIBoxAudioType&)
        */
        public void ChoiceDropped(int index, GUIBox origin, DragInfo drag, ref GUIBoxAudioType playDropAudio)
        {
            ShortcutHUDWrapper wrapper;
            // Only AI behaviour shortcuts are handled; other drag data is ignored.
            if (drag != null && drag.IsShortcut(out wrapper) && wrapper.Shortcut is AIBehaviourShortcut)
            {
                // A drop on a slot entry (not the back entry) equips the behaviour there; a
                // behaviour dragged from a slot is first unequipped from its source slot via
                // ShortcutSlot.
                if (slotBox == origin && index >= 0 && index < this.slotAction.Length &&
                    this.slotAction[index] >= 0 && this.slotAction[index] < this.screen.Combatant.AI.AIBehaviourSlot.Length)
                {
                    //equip the ai behaviour
                    if (wrapper.User != null)
                    {
                        wrapper.User.AI.UnequipAIBehaviourAccess(wrapper.ShortcutSlot, true, true);
                    }
                    // The drag's shortcut ID is equipped on the slot behind the dropped index,
                    // with all access flags set to true.
                    this.screen.Combatant.AI.EquipAIBehaviourAccess(wrapper.Shortcut.ID, this.slotAction[index], true, true, true);
                    // The slot box selection follows the drop target, so currentSlot and the box
                    // agree.
                    this.slotBox.Content.Selection = index;
                    this.currentSlot = index;
                    // Sequence modes close the later boxes, exactly as ShowSlots does, before
                    // focus returns to the slot box.
                    if (MenuBoxDisplay.Sequence == this.displayType)
                    {
                        if (GUIBox.IsActive(this.typeBox))
                        {
                            this.typeBox.InitOut(GUIBoxClosingBehaviour.None);
                        }
                        if (GUIBox.IsActive(this.behaviourBox))
                        {
                            this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                        }
                    }
                    if (MenuTypeDisplay.GUIBox == this.typeDisplay && MenuBoxDisplay.Sequence == this.displayBehaviour &&
                        GUIBox.IsActive(this.behaviourBox))
                    {
                        this.behaviourBox.InitOut(GUIBoxClosingBehaviour.None);
                    }
                    this.slotBox.SetFocus();
                }
                else if (wrapper.User != null && (this.typeBox == origin || this.behaviourBox == origin))
                {
                    //unequip ai behaviour
                    wrapper.User.AI.UnequipAIBehaviourAccess(wrapper.ShortcutSlot, true, true);
                }
            }
        }

        /*
         * unmark seen behvaiours
         */
        private void UnmarkView()
        {
            // Marks every listed behaviour as viewed; for each one that changes, the inventory's
            // AI behaviour data is marked as changed.
            if (MarkNewContent.AIBehaviour.IsUnmarkView)
            {
                for (int i = 0; i < this.behaviours.Count; i++)
                {
                    if (this.behaviours[i] != null && MarkNewContent.AIBehaviour.UnmarkView(this.behaviours[i], -1))
                    {
                        this.screen.Combatant.Inventory.AIBehaviours.MarkDataChanged(false);
                    }
                }
            }
        }

        /*
        * set the seen state from the selected behaviour
        */
        private void UnmarkSelection()
        {
            // Marks only the selected behaviour as seen, after checking that currentBehaviour
            // points at a real behaviour and not a button entry.
            if (this.behaviours != null && this.currentBehaviour >= 0 && this.currentBehaviour < this.behaviours.Count &&
                this.behaviours[this.currentBehaviour] != null &&
                MarkNewContent.AIBehaviour.UnmarkSelection(this.behaviours[this.currentBehaviour], -1))
            {
                this.screen.Combatant.Inventory.AIBehaviours.MarkDataChanged(true);
            }
        }
    }
}
