/*
 * Holds the project's menu and GUI configuration as editor-annotated public fields, loaded from
 * the project asset when the class is constructed. Input keys and combatant selections are kept as
 * integer IDs rather than objects. The key properties at the end turn those IDs into InputKey
 * objects through ORK.InputKeys each time they are read, so nothing is cached here. Nested
 * settings objects and arrays are created with default values in their field initializers, so each
 * one exists before the project data is loaded.
 */
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// Menu settings: the GUI system, control keys, focus, default buttons, audio, portraits,
	/// previews, combatant selections and when content is marked as new.
	/// </summary>
	public class MenuSettings : BaseSettings
	{
		/// <summary>
		/// The chosen system also decides whether newUI is laid out in the editor, since newUI's
		/// layout attribute checks guiSystemType against NewUI.
		/// </summary>
		[ORKEditorHelp("GUI System", "Select the GUI system used to display GUI boxes.", "")]
		[ORKEditorInfo("Base Settings", "The base settings of the GUI.", "")]
		public GUISystemType guiSystemType = GUISystemType.ORKGUI;

		/// <summary>
		/// Created by its field initializer even when the ORK GUI is selected, so code that reads
		/// newUI gets an object and not null, whichever system is chosen.
		/// </summary>
		[ORKEditorInfo("New UI Settings", "The settings of the new UI.", "", endFoldout = true)]
		[ORKEditorLayout("guiSystemType", GUISystemType.NewUI, endCheckGroup = true, autoInit = true)]
		public NewUISettings newUI = new NewUISettings();

		[ORKEditorHelp("Use Accept Timeout", "Accepting is blocked for a time after an accept.", "")]
		public bool useAcceptTimeout = false;

		/// <summary>
		/// Only relevant while useAcceptTimeout is true, which the layout attribute states. The
		/// default of 0.2 seconds blocks a second accept that comes within a fifth of a second of
		/// the first.
		/// </summary>
		[ORKEditorHelp("Accept Timeout (s)", "The time in seconds accepting is blocked.", "")]
		[ORKEditorLayout("useAcceptTimeout", true, endCheckGroup = true)]
		public float acceptTimeout = 0.2f;

		// control keys
		[ORKEditorHelp("Accept Key", "The input key used to accept a choice.", "")]
		[ORKEditorInfo(ORKDataType.InputKey, separator = true, labelText = "Control Keys")]
		public int acceptKeyID = 0;

		/// <summary>
		/// Like acceptKeyID, this is an ID in the project's input keys. The matching property below
		/// resolves it, so no key object is stored.
		/// </summary>
		[ORKEditorHelp("Cancel Key", "The input key used to cancel a box.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int cancelKeyID = 0;

		[ORKEditorHelp("Up Key", "The input key used to select the previous choice.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int upKeyID = 0;

		[ORKEditorHelp("Down Key", "The input key used to select the next choice.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int downKeyID = 0;

		[ORKEditorHelp("Left Key", "The input key used to select the previous tab.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int leftKeyID = 0;

		[ORKEditorHelp("Right Key", "The input key used to select the next tab.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int rightKeyID = 0;

		// focus
		[ORKEditorHelp("Focus Left Click", "A left click on a box focuses it.", "")]
		[ORKEditorInfo(separator = true, labelText = "Focus")]
		public bool focusLeftClick = true;

		/// <summary>
		/// The four focus flags are independent, so several can be enabled at once. By default only
		/// a left click focuses a box.
		/// </summary>
		[ORKEditorHelp("Focus Right Click", "A right click on a box focuses it.", "")]
		public bool focusRightClick = false;

		[ORKEditorHelp("Focus Middle Click", "A middle click on a box focuses it.", "")]
		public bool focusMiddleClick = false;

		[ORKEditorHelp("Focus Cursor Over", "The mouse cursor over a box focuses it.", "")]
		public bool focusCursorOver = false;

		[ORKEditorInfo("Tooltip Settings", "The settings of tooltips.", "", endFoldout = true)]
		public TooltipSettings tooltip = new TooltipSettings();

		// HUD
		[ORKEditorHelp("HUD Distance", "The distance of the raycast finding the object under the mouse.", "")]
		[ORKEditorInfo(separator = true, labelText = "HUD Settings")]
		public float hudDistance = 100;

		/// <summary>
		/// Assigning -1 sets every bit of the mask, so the raycast hits all layers until the mask
		/// is narrowed.
		/// </summary>
		[ORKEditorHelp("HUD Layer Mask", "The layers the raycast finding the object under the mouse hits.", "")]
		public LayerMask hudMask = -1;

		[ORKEditorHelp("Status Effect Time (s)", "The time in seconds a combatant HUD shows a status effect change.", "")]
		public float hudSETime = 1;

		/// <summary>
		/// A smaller value checks conditions more often. At the default of 0.5, a HUD rechecks its
		/// conditions twice per second.
		/// </summary>
		[ORKEditorHelp("Check Time (s)", "The time in seconds between checks of combatant HUD conditions.", "")]
		public float hudCheckTime = 0.5f;

		// combatant selections
		[ORKEditorHelp("Item Selection", "The combatant selection used for items.", "")]
		[ORKEditorInfo(ORKDataType.CombatantSelections, separator = true, labelText = "Combatant Selections")]
		public int comItemID = 0;

		/// <summary>
		/// Each combatant selection ID refers to an entry of the CombatantSelections data, as the
		/// editor attribute states. Items, equipment, abilities and menu users each pick their own
		/// selection.
		/// </summary>
		[ORKEditorHelp("Equipment Selection", "The combatant selection used for equipment.", "")]
		[ORKEditorInfo(ORKDataType.CombatantSelections)]
		public int comEquipID = 0;

		[ORKEditorHelp("Ability Selection", "The combatant selection used for abilities.", "")]
		[ORKEditorInfo(ORKDataType.CombatantSelections)]
		public int comAbilityID = 0;

		[ORKEditorHelp("User Selection", "The combatant selection used for menu users.", "")]
		[ORKEditorInfo(ORKDataType.CombatantSelections)]
		public int comUserID = 0;

		[ORKEditorInfo("Default Buttons", "The default buttons of menus.", "", endFoldout = true)]
		public DefaultButtonSettings defaultButtons = new DefaultButtonSettings();

		[ORKEditorInfo("Default Audio", "The default audio clips of GUI boxes.", "", endFoldout = true)]
		public MenuAudioClips audio = new MenuAudioClips();

		[ORKEditorInfo("Default Portrait Position", "The default position of portraits.", "", endFoldout = true)]
		public PortraitPosition portraitPosition = new PortraitPosition();

		[ORKEditorInfo("Preview Settings", "The settings of status previews.", "", endFoldout = true)]
		public PreviewSettings preview = new PreviewSettings();

		[ORKEditorInfo("Prefab View Settings", "The settings of prefab view portraits.", "", endFoldout = true)]
		public PrefabViewSettings prefabView = new PrefabViewSettings();

		/// <summary>
		/// Starts as an empty array rather than null, so loops over the shop backgrounds run zero
		/// times when none have been added.
		/// </summary>
		[ORKEditorArray(false, "Add Shop Background", "Adds a default background image of shops.", "",
			"Remove", "Removes this background image.", "", foldout = true,
			foldoutText = new string[] {"Shop Background", "The default background image of shops.", ""})]
		public BackgroundImage[] defaultShopBG = new BackgroundImage[0];

		/// <summary>
		/// Kept separate from defaultShopBG. According to the help texts, these images show while
		/// any shop is open, while defaultShopBG holds the default shop backgrounds.
		/// </summary>
		[ORKEditorArray(false, "Add General Shop Background", "Adds a background image shown while any shop is open.", "",
			"Remove", "Removes this background image.", "", foldout = true,
			foldoutText = new string[] {"General Shop Background", "A background image shown while any shop is open.", ""})]
		public BackgroundImage[] generalShopBG = new BackgroundImage[0];

		// new content
		[ORKEditorInfo("New Items", "When items are marked as new.", "", endFoldout = true)]
		public MarkNewContent newItem = new MarkNewContent();

		/// <summary>
		/// Each kind of content has its own MarkNewContent instance, so the rules for marking
		/// weapons as new can differ from those for items or armors.
		/// </summary>
		[ORKEditorInfo("New Weapons", "When weapons are marked as new.", "", endFoldout = true)]
		public MarkNewContent newWeapon = new MarkNewContent();

		[ORKEditorInfo("New Armors", "When armors are marked as new.", "", endFoldout = true)]
		public MarkNewContent newArmor = new MarkNewContent();

		[ORKEditorInfo("New AI Behaviours", "When AI behaviours are marked as new.", "", endFoldout = true)]
		public MarkNewContent newAIBehaviour = new MarkNewContent();

		[ORKEditorInfo("New AI Rulesets", "When AI rulesets are marked as new.", "", endFoldout = true)]
		public MarkNewContent newAIRuleset = new MarkNewContent();

		[ORKEditorInfo("New Crafting Recipes", "When crafting recipes are marked as new.", "", endFoldout = true)]
		public MarkNewContent newCraftingRecipe = new MarkNewContent();

		[ORKEditorInfo("New Shop Items", "When shop items are marked as new.", "", endFoldout = true)]
		public MarkNewContent newShop = new MarkNewContent();

		[ORKEditorInfo("New Ability Trees", "When ability trees are marked as new.", "", endFoldout = true)]
		public MarkNewContent newAbilityTree = new MarkNewContent();

		[ORKEditorInfo("New Research Trees", "When research trees are marked as new.", "", endFoldout = true)]
		public MarkNewContent newResearchTree = new MarkNewContent();

		[ORKEditorInfo("New Bestiary Entries", "When bestiary entries are marked as new.", "", endFoldout = true)]
		public MarkNewContent newBestiary = new MarkNewContent();

		[ORKEditorInfo("New Quests", "When quests are marked as new.", "", endFoldout = true)]
		public MarkNewContent newQuests = new MarkNewContent();

		[ORKEditorInfo("New Logs", "When logs are marked as new.", "", endFoldout = true)]
		public MarkNewContent newLogs = new MarkNewContent();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.MenuSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public MenuSettings(ORKProjectAsset project)
		{
			// Unlike MenuScreensSettings and MoveAIsSettings, no real IDs are set after loading,
			// because this class holds single settings and not a list of entries. The field
			// initializers above give the values in place before this call.
			this.LoadProject(project);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				// The name is fixed for every instance and identifies the file that holds this
				// settings data.
				return "menuSettings";
			}
		}

		/// <summary>
		/// Gets the accept key.
		/// </summary>
		public InputKey AcceptKey
		{
			get
			{
				// The lookup runs on every read, so a changed acceptKeyID takes effect at the next
				// read without rebuilding anything.
				return ORK.InputKeys.Get(this.acceptKeyID);
			}
		}

		/// <summary>
		/// Gets the cancel key.
		/// </summary>
		public InputKey CancelKey
		{
			get
			{
				return ORK.InputKeys.Get(this.cancelKeyID);
			}
		}

		/// <summary>
		/// Gets the key selecting the previous choice.
		/// </summary>
		public InputKey UpKey
		{
			get
			{
				return ORK.InputKeys.Get(this.upKeyID);
			}
		}

		/// <summary>
		/// Gets the key selecting the next choice.
		/// </summary>
		public InputKey DownKey
		{
			get
			{
				// Up and down move between the choices of a box, while left and right switch tabs.
				// The two pairs are resolved separately, so they can map to unrelated keys.
				return ORK.InputKeys.Get(this.downKeyID);
			}
		}

		/// <summary>
		/// Gets the key selecting the previous tab.
		/// </summary>
		public InputKey LeftKey
		{
			get
			{
				return ORK.InputKeys.Get(this.leftKeyID);
			}
		}

		/// <summary>
		/// Gets the key selecting the next tab.
		/// </summary>
		public InputKey RightKey
		{
			get
			{
				// Follows the same pattern as the other key properties: nothing is cached, so each
				// read does a new lookup by ID.
				return ORK.InputKeys.Get(this.rightKeyID);
			}
		}
	}
}
