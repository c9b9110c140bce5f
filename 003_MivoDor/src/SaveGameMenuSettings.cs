/*
 * Holds the save game setup: where saves are stored (player prefs, files under the data or
 * persistent data path, or static functions named by strings), how many normal and auto save slots
 * exist, per-language slot texts, flags choosing what a save holds, how scene data is saved and
 * removed, and the save and load menus. The constructor hands the project asset to LoadProject
 * after all field initializers have run. The Is* properties each test saveGameType against one
 * storage kind. GetSavePath builds the folder for file storage. The text getters pick the entry
 * for ORK.Game.Language and fill in a one-based slot number where the text has %.
 */
using System.IO;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Save game menu settings: where and how save games are stored, what they hold, the slot
	/// texts and the save and load menus.
	/// </summary>
	public class SaveGameMenuSettings : BaseSettings
	{
		// storage
		[ORKEditorHelp("Save Game Type", "Select where save games are stored:\n" +
			"- Player Prefs: In the player preferences.\n- File Persistent Data Path: As files in the persistent data path.\n" +
			"- Custom: By custom functions.\n- File Data Path: As files in the data path.", "")]
		[ORKEditorInfo("Storage", "Where and how save games are stored.", "")]
		public SaveGameType saveGameType = SaveGameType.PlayerPrefs;

		/// <summary>
		/// GetSavePath joins this folder onto Application.dataPath for FileDataPath and onto
		/// Application.persistentDataPath for any other type.
		/// </summary>
		[ORKEditorHelp("Save Folder", "The folder save game files are stored in.", "")]
		[ORKEditorInfo(expandWidth = true)]
		public string saveFolder = "savegames";

		/// <summary>
		/// The Custom check group starts here and is closed by endCheckGroup on existsFunctionName,
		/// so the editor shows all four function names only for Custom storage.
		/// </summary>
		[ORKEditorHelp("Class Name", "The name of the class holding the custom functions.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("saveGameType", SaveGameType.Custom)]
		public string className = "";

		/// <summary>
		/// The help text gives the expected parameters: the slot index and the save data as a
		/// string.
		/// </summary>
		[ORKEditorHelp("Save Function", "The name of the static function saving a game (int index, string data).", "")]
		public string saveFunctionName = "Save";

		[ORKEditorHelp("Load Function", "The name of the static function loading a game (int index), returning the data.", "")]
		public string loadFunctionName = "Load";

		[ORKEditorHelp("Delete Function", "The name of the static function deleting a game (int index).", "")]
		public string deleteFunctionName = "Delete";

		[ORKEditorHelp("Exists Function", "The name of the static function checking if a game exists (int index).", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public string existsFunctionName = "Exists";

		[ORKEditorHelp("Encrypt Data", "The save data is encrypted.", "")]
		public bool encryptData = false;

		/// <summary>
		/// The editor keeps this at 1 or more; GetSaveName numbers these slots from 1.
		/// </summary>
		[ORKEditorHelp("Save Slots", "The number of save game slots.", "")]
		[ORKEditorLimit(1, false)]
		public int saveSlots = 5;

		/// <summary>
		/// Unlike saveSlots, the editor allows 0 here.
		/// </summary>
		[ORKEditorHelp("Auto Save Slots", "The number of auto save slots.", "")]
		[ORKEditorLimit(0, false)]
		[ORKEditorInfo(endFoldout = true)]
		public int autoSaveSlots = 1;

		// texts
		[ORKEditorHelp("File Info", "The text of a slot holding a save game.\n" +
			"%n = leader name, %l = level, %c = class, %cl = class level, %a = area, %t = game time, " +
			"%s = save count, % = slot name", "")]
		[ORKEditorInfo("Slot Texts", "The texts of the save game slots.", "", isTextArea = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] fileInfo = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%: %n (%t)");

		/// <summary>
		/// Each text array gets one entry per language, filled with the default, when the settings
		/// object is created, and is read by ORK.Game.Language.
		/// </summary>
		[ORKEditorHelp("Empty Info", "The text of an empty slot.\n% = slot name", "")]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] emptyInfo = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "%: Empty");

		/// <summary>
		/// GetSaveName replaces % with the index plus one, so index 0 gives "Slot 1".
		/// </summary>
		[ORKEditorHelp("Save Name", "The name of a slot.\n% = slot number", "")]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] saveName = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "Slot %");

		/// <summary>
		/// Filled the same way as saveName by GetAutoName, so index 1 gives "Auto Save 2".
		/// </summary>
		[ORKEditorHelp("Auto Name", "The name of an auto save slot.\n% = slot number", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorArray(ORKDataType.Language)]
		public string[] autoName = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "Auto Save %");

		// save data
		[ORKEditorHelp("Save Time", "The game time is saved.", "")]
		[ORKEditorInfo("Save Data", "What save games hold.", "")]
		public bool saveTime = true;

		[ORKEditorHelp("Save Statistics", "The game statistics are saved.", "")]
		public bool saveStatistics = true;

		[ORKEditorHelp("Save Groups", "The player group and its members are saved.", "")]
		public bool saveGroups = true;

		/// <summary>
		/// Only shown while saveGroups is on.
		/// </summary>
		[ORKEditorHelp("Save Group Position", "The scene and position of the player group are saved.", "")]
		[ORKEditorLayout("saveGroups", true)]
		public bool saveGroupPosition = true;

		/// <summary>
		/// endGroups = 2 closes both open checks, the one on saveGroups and the one on
		/// saveGroupPosition, so the next fields are shown again whatever those flags are.
		/// </summary>
		[ORKEditorHelp("Save Camera Position", "The position of the camera is saved.", "")]
		[ORKEditorLayout("saveGroupPosition", true, endCheckGroup = true, endGroups = 2)]
		public bool saveCameraPosition = false;

		/// <summary>
		/// The help text makes this and saveSpawnID the start point for a loaded game that has no
		/// saved position.
		/// </summary>
		[ORKEditorHelp("Save Scene Name", "The scene a loaded game starts in when no position was saved.", "")]
		public string saveSceneName = "";

		[ORKEditorHelp("Save Spawn ID", "The spawn point a loaded game starts at when no position was saved.", "")]
		public int saveSpawnID = 0;

		[ORKEditorHelp("Save Money", "The money of the inventory is saved.", "")]
		public bool saveMoney = true;

		[ORKEditorHelp("Save Items", "The items of the inventory are saved.", "")]
		public bool saveItems = true;

		[ORKEditorHelp("Save Weapons", "The weapons of the inventory are saved.", "")]
		public bool saveWeapons = true;

		[ORKEditorHelp("Save Armors", "The armors of the inventory are saved.", "")]
		public bool saveArmors = true;

		[ORKEditorHelp("Save Crafting Recipes", "The crafting recipes are saved.", "")]
		public bool saveRecipes = true;

		[ORKEditorHelp("Save AI Behaviours", "The AI behaviours of the inventory are saved.", "")]
		public bool aiBehaviours = true;

		[ORKEditorHelp("Save AI Rulesets", "The AI rulesets of the inventory are saved.", "")]
		public bool aiRulesets = true;

		[ORKEditorHelp("Save Quests", "The quests are saved.", "")]
		public bool saveQuests = true;

		[ORKEditorHelp("Save Logs", "The logs are saved.", "")]
		public bool saveLogs = true;

		[ORKEditorHelp("Save Bestiary", "The bestiary is saved.", "")]
		public bool saveBestiary = true;

		[ORKEditorHelp("Save Factions", "The faction sympathies are saved.", "")]
		public bool saveFactions = true;

		[ORKEditorHelp("Save Block States", "The control block states are saved.", "")]
		public bool saveBlockStates = false;

		[ORKEditorHelp("Save HUD Toggle States", "The toggle states of HUDs are saved.", "")]
		public bool saveHUDToggleStates = true;

		[ORKEditorHelp("Store Option Language", "The language is stored in the options.", "")]
		public bool storeOptionLanguage = true;

		[ORKEditorHelp("Game Variables", "Select which game variables are saved.", "")]
		public Selector gameVariableSelector = Selector.All;

		/// <summary>
		/// Holds the game variables that gameVariableSelector works on; the editor runs the
		/// gamevariables check before drawing it.
		/// </summary>
		[ORKEditorHelp("Game Variable List", "The game variables the selector uses.", "")]
		[ORKEditorInfo(callbackBefore = "check:gamevariables")]
		public string[] gameVariableList;

		[ORKEditorHelp("Object Variables", "Select how object variables are saved.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public SaveOption objectVariableOption = SaveOption.Save;

		// scene data
		[ORKEditorHelp("Item Collectors", "Select how collected items are saved.", "")]
		[ORKEditorInfo("Scene Data", "What is saved of the scenes.", "")]
		public SaveOption itemSaveOption = SaveOption.Save;

		[ORKEditorHelp("Battles", "Select how finished battles are saved.", "")]
		public SaveOption battlesSaveOption = SaveOption.Save;

		[ORKEditorHelp("Dropped Items", "Select how dropped items are saved.", "")]
		public SaveOption dropSaveOption = SaveOption.Save;

		[ORKEditorHelp("Item Boxes", "Select how item boxes are saved.", "")]
		public SaveOption boxSaveOption = SaveOption.Save;

		[ORKEditorHelp("Shops", "Select how shop stocks are saved.", "")]
		public SaveOption shopsSaveOption = SaveOption.Save;

		/// <summary>
		/// Unlike the other scene data options, spawned combatants are not saved by default.
		/// </summary>
		[ORKEditorHelp("Spawned Combatants", "Select how spawned combatants are saved.", "")]
		public CombatantSaveOption saveSpawnedCombatants = CombatantSaveOption.DoNotSave;

		[ORKEditorHelp("Save Scene Position", "The positions of scene data are saved.", "")]
		public bool saveScenePosition = true;

		[ORKEditorHelp("Auto Remove Items", "Collected item data is removed after a number of scene changes.", "")]
		public bool itemAutoRemove = false;

		/// <summary>
		/// A count of scene changes, used only while itemAutoRemove is on; each of the three Remove
		/// After fields below works the same way for its own flag.
		/// </summary>
		[ORKEditorHelp("Remove After", "The number of scene changes.", "")]
		[ORKEditorLayout("itemAutoRemove", true, endCheckGroup = true)]
		public int itemAutoRemoveAfter = 1;

		[ORKEditorHelp("Auto Remove Battles", "Finished battle data is removed after a number of scene changes.", "")]
		public bool battleAutoRemove = false;

		[ORKEditorHelp("Remove After", "The number of scene changes.", "")]
		[ORKEditorLayout("battleAutoRemove", true, endCheckGroup = true)]
		public int battleAutoRemoveAfter = 1;

		[ORKEditorHelp("Auto Remove Drops", "Dropped item data is removed after a number of scene changes.", "")]
		public bool dropAutoRemove = false;

		[ORKEditorHelp("Remove After", "The number of scene changes.", "")]
		[ORKEditorLayout("dropAutoRemove", true, endCheckGroup = true)]
		public int dropAutoRemoveAfter = 1;

		[ORKEditorHelp("Auto Remove Combatants", "Spawned combatant data is removed after a number of scene changes.", "")]
		public bool combatantAutoRemove = false;

		[ORKEditorHelp("Remove After", "The number of scene changes.", "")]
		[ORKEditorLayout("combatantAutoRemove", true, endCheckGroup = true)]
		public int combatantAutoRemoveAfter = 1;

		/// <summary>
		/// BlockAutoRemoveSceneData checks scene names against this list.
		/// </summary>
		[ORKEditorHelp("Block Auto Remove Scenes", "The names of scenes whose data is never removed automatically.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public string[] blockAutoRemoveScenes = new string[0];

		// menus
		[ORKEditorInfo("Save Menu", "The menu saving the game.", "", endFoldout = true)]
		public SaveMenuChoice saveMenu = new SaveMenuChoice(false);

		/// <summary>
		/// Built with true, where saveMenu is built with false.
		/// </summary>
		[ORKEditorInfo("Load Menu", "The menu loading a save game.", "", endFoldout = true)]
		public SaveMenuChoice loadMenu = new SaveMenuChoice(true);

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.SaveGameMenuSettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public SaveGameMenuSettings(ORKProjectAsset project)
		{
			// Field initializers, including the language-sized text arrays, have already run when
			// this call is made.
			this.LoadProject(project);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				// The name the stored settings are found under.
				return "saveGameMenu";
			}
		}

		/// <summary>
		/// Gets whether save games are stored in the player preferences.
		/// </summary>
		public bool IsPlayerPrefs
		{
			get
			{
				// Each of the four Is* properties compares saveGameType with a single SaveGameType
				// value.
				return SaveGameType.PlayerPrefs == this.saveGameType;
			}
		}

		/// <summary>
		/// Gets whether save games are stored as files in the persistent data path.
		/// </summary>
		public bool IsFilePersistentDataPath
		{
			get
			{
				return SaveGameType.FilePersistentDataPath == this.saveGameType;
			}
		}

		/// <summary>
		/// Gets whether save games are stored as files in the data path.
		/// </summary>
		public bool IsFileDataPath
		{
			get
			{
				return SaveGameType.FileDataPath == this.saveGameType;
			}
		}

		/// <summary>
		/// Gets whether save games are stored by custom functions.
		/// </summary>
		public bool IsCustom
		{
			get
			{
				return SaveGameType.Custom == this.saveGameType;
			}
		}

		/// <summary>
		/// Gets the path save game files are stored in, ending with a separator.
		/// </summary>
		/// <returns>The path.</returns>
		public string GetSavePath()
		{
			// Only FileDataPath uses Application.dataPath; any other type, PlayerPrefs and Custom
			// included, falls back to the persistent data path.
			string root = this.IsFileDataPath ? Application.dataPath : Application.persistentDataPath;
			// The trailing separator lets callers append a file name directly; with a persistent
			// data path "/p", the default folder and '/' as separator, the result is
			// "/p/savegames/".
			return Path.Combine(root, this.saveFolder) + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// Gets the text of a slot holding a save game.
		/// </summary>
		/// <returns>The text.</returns>
		public GUIContent GetFileInfo()
		{
			// The text is returned as it is, with %n, %t and the other placeholders still in it.
			return new GUIContent(this.fileInfo[ORK.Game.Language]);
		}

		/// <summary>
		/// Gets the text of an empty slot.
		/// </summary>
		/// <returns>The text.</returns>
		public GUIContent GetEmptyInfo()
		{
			return new GUIContent(this.emptyInfo[ORK.Game.Language]);
		}

		/// <summary>
		/// Gets the name of a slot.
		/// </summary>
		/// <returns>The name.</returns>
		/// <param name="index">The slot index.</param>
		public string GetSaveName(int index)
		{
			// Replace changes every %, so the text "Slot %" with index 2 gives "Slot 3".
			return this.saveName[ORK.Game.Language].Replace("%", (index + 1).ToString());
		}

		/// <summary>
		/// Gets the name of an auto save slot.
		/// </summary>
		/// <returns>The name.</returns>
		/// <param name="index">The auto save slot index.</param>
		public string GetAutoName(int index)
		{
			// Auto save slots are numbered on their own, starting again at 1 for index 0.
			return this.autoName[ORK.Game.Language].Replace("%", (index + 1).ToString());
		}

		/// <summary>
		/// Whether the data of a scene is never removed automatically.
		/// </summary>
		/// <returns><c>true</c> if removing is blocked.</returns>
		/// <param name="sceneName">The scene name.</param>
		public bool BlockAutoRemoveSceneData(string sceneName)
		{
			// Array.IndexOf uses default string equality, so the scene name must match an entry
			// exactly and case-sensitively; an empty list returns false for every scene.
			return System.Array.IndexOf(this.blockAutoRemoveScenes, sceneName) >= 0;
		}
	}
}
