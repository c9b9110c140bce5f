/*
 * Holds the editor's own preferences, which the constructor loads from a project asset. They cover
 * data popups that show each entry's type before its name, how many recently opened event files
 * are kept, the node editor grid and lines, the help display, the language picker layout, and text
 * area size and colour. Each public field has attributes giving its label, help text and foldout
 * grouping, and some give a lower limit or a condition on another field. Every field starts with
 * its initializer value; the popup flags all start false.
 */
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The settings of the editor: popups, help, language selection, text areas and node editor.
	/// </summary>
	public class EditorSettings : BaseSettings
	{
		/// <summary>
		/// The Popup Settings foldout opened here wraps every popupTyped flag and closes at
		/// popupTypedWeapon, whose ORKEditorInfo sets endFoldout. A flag added after
		/// popupTypedWeapon falls outside this group unless the endFoldout moves to it.
		/// </summary>
		[ORKEditorHelp("AI Behaviour Typed", "The AI behaviour popups show the type of each AI behaviour in front of its name.", "")]
		[ORKEditorInfo("Popup Settings", "Define which data popups show the type of each entry in front of its name.", "")]
		public bool popupTypedAIBehaviour = false;

		[ORKEditorHelp("AI Ruleset Typed", "The AI ruleset popups show the type of each AI ruleset in front of its name.", "")]
		public bool popupTypedAIRuleset = false;

		[ORKEditorHelp("Ability Typed", "The ability popups show the type of each ability in front of its name.", "")]
		public bool popupTypedAbility = false;

		[ORKEditorHelp("Area Typed", "The area popups show the type of each area in front of its name.", "")]
		public bool popupTypedArea = false;

		[ORKEditorHelp("Armor Typed", "The armor popups show the type of each armor in front of its name.", "")]
		public bool popupTypedArmor = false;

		[ORKEditorHelp("Combatant Typed", "The combatant popups show the type of each combatant in front of its name.", "")]
		public bool popupTypedCombatant = false;

		[ORKEditorHelp("Crafting Recipe Typed", "The crafting recipe popups show the type of each crafting recipe in front of its name.", "")]
		public bool popupTypedCraftingRecipe = false;

		[ORKEditorHelp("Currency Typed", "The currency popups show the type of each currency in front of its name.", "")]
		public bool popupTypedCurrency = false;

		[ORKEditorHelp("Formula Typed", "The formula popups show the type of each formula in front of its name.", "")]
		public bool popupTypedFormula = false;

		[ORKEditorHelp("GUI Box Typed", "The GUI box popups show the type of each GUI box in front of its name.", "")]
		public bool popupTypedGUIBox = false;

		[ORKEditorHelp("Item Typed", "The item popups show the type of each item in front of its name.", "")]
		public bool popupTypedItem = false;

		[ORKEditorHelp("Log Typed", "The log popups show the type of each log in front of its name.", "")]
		public bool popupTypedLog = false;

		[ORKEditorHelp("Log Text Typed", "The log text popups show the type of each log text in front of its name.", "")]
		public bool popupTypedLogText = false;

		[ORKEditorHelp("Quest Typed", "The quest popups show the type of each quest in front of its name.", "")]
		public bool popupTypedQuest = false;

		[ORKEditorHelp("Quest Task Typed", "The quest task popups show the type of each quest task in front of its name.", "")]
		public bool popupTypedQuestTask = false;

		[ORKEditorHelp("Research Tree Typed", "The research tree popups show the type of each research tree in front of its name.", "")]
		public bool popupTypedResearchTree = false;

		[ORKEditorHelp("Scene Object Typed", "The scene object popups show the type of each scene object in front of its name.", "")]
		public bool popupTypedSceneObject = false;

		[ORKEditorHelp("Status Effect Typed", "The status effect popups show the type of each status effect in front of its name.", "")]
		public bool popupTypedStatusEffect = false;

		[ORKEditorHelp("Status Value Typed", "The status value popups show the type of each status value in front of its name.", "")]
		public bool popupTypedStatusValue = false;

		[ORKEditorHelp("Teleport Typed", "The teleport popups show the type of each teleport in front of its name.", "")]
		public bool popupTypedTeleport = false;

		[ORKEditorHelp("Weapon Typed", "The weapon popups show the type of each weapon in front of its name.", "")]
		[ORKEditorInfo(endFoldout=true)]
		public bool popupTypedWeapon = false;
		// events
		[ORKEditorHelp("Last Opened Events", "The number of recently opened event files that are remembered.", "")]
		[ORKEditorInfo("Event Editor Settings", "Settings for the event editor.", "")]
		[ORKEditorLimit(0, false)]
		public int lastOpenedEvents = 10;

		/// <summary>
		/// Both node editor flags sit inside the Event Editor Settings foldout, which opens on
		/// lastOpenedEvents and closes at nodesFlexibleLines.
		/// </summary>
		[ORKEditorHelp("Show Grid", "The node editor shows a grid.", "")]
		public bool showNodesGrid = true;

		[ORKEditorHelp("Snap To Grid", "Dragged nodes snap to the grid.", "")]
		public bool nodesDragGrid = false;

		[ORKEditorHelp("Flexible Lines", "Node connections are drawn as curved lines.", "")]
		[ORKEditorInfo(endFoldout=true)]
		public bool nodesFlexibleLines = true;

		// help
		[ORKEditorHelp("Editor Help", "Select how the help texts of the editor are shown.", "")]
		[ORKEditorInfo("Help Settings", "Settings for the editor help.", "", endFoldout=true, callbackAfter="button:resetDrag")]
		public EditorHelpTypes editorHelpType;

		// languages
		[ORKEditorHelp("Language Selection", "Select how the language to edit is selected.", "")]
		[ORKEditorInfo("Language Settings", "Settings for editing texts in multiple languages.", "")]
		public EditorLanguageSelectionType languageSelection;

		/// <summary>
		/// This field closes the Language Settings foldout opened on languageSelection, and its
		/// limit attribute puts the lower bound at 1, not 0.
		/// </summary>
		[ORKEditorHelp("Buttons Per Row", "The number of language buttons per row.", "")]
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLimit(1, false)]
		public int languageButtonCount = 5;

		// text areas
		[ORKEditorHelp("Text Area Height", "The height of text areas.", "")]
		[ORKEditorInfo("Text Area Settings", "Settings for text areas.", "")]
		[ORKEditorLimit(20.0f, false)]
		public float textAreaHeight = 80;

		/// <summary>
		/// Shares the 20 lower limit of textAreaHeight, with a default of 60 against 80 for the
		/// full text area.
		/// </summary>
		[ORKEditorHelp("Preview Height", "The height of text area previews.", "")]
		[ORKEditorLimit(20.0f, false)]
		public float textAreaPreviewHeight = 60;

		[ORKEditorHelp("Double Paste", "Pasting in text areas isn't blocked on older editor versions.", "")]
		public bool textAreaDoublePaste = false;

		[ORKEditorHelp("Set Text Color", "Text areas use their own text color.", "")]
		public bool setTextAreaColor = false;

		/// <summary>
		/// ORKEditorLayout ties this colour to setTextAreaColor being true and ends that check
		/// group; the same field also closes the Text Area Settings foldout, so later text area
		/// fields must move both markers.
		/// </summary>
		[ORKEditorHelp("Text Color", "The text color of text areas.", "")]
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorLayout("setTextAreaColor", true, endCheckGroup=true)]
		public Color textAreaColor = Color.black;

		/// <summary>
		/// Creates the editor settings with the project's data.
		/// </summary>
		/// <param name="project">The project.</param>
		public EditorSettings(ORKProjectAsset project)
		{
			// Field initializers run before this body, so LoadProject is called on an object that
			// already holds the defaults above. Unlike DifficultiesSettings and
			// EquipmentPartsSettings, no SetRealIDs call follows, since this class keeps plain
			// fields rather than indexed entries.
			this.LoadProject(project);
		}

		/// <summary>
		/// The file name of the editor settings.
		/// </summary>
		public override string FILENAME
		{
			// This name separates the editor settings data from other settings, which use names
			// such as "difficulties" and "equipmentParts"; renaming it changes which stored data
			// LoadProject reads.
			get { return "editorSettings"; }
		}
	}
}
