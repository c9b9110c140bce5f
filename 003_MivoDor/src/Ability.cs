/*
 * Defines one ability's editor data and turns it into display text. The data covers its type,
 * where it can be used, level-up rules, text overrides, portraits, custom events and a list of
 * per-level settings. The level-aware name, short name and content calls replace each '%' in the
 * base text with FormatLevel's output. FormatLevel uses either the ability's own format or the
 * global ability level format. GetDescription fills bonus and variable codes from the first entry
 * of level only, and it shares one lazily built level 1 AbilityShortcut with GetInfo. Type queries
 * look up the ability type by abilityType through ORK.AbilityTypes on every call.
 */
using UnityEngine;
using System;

namespace MivoDor
{
	/// <summary>
	/// Ability class.
	/// </summary>
	public class Ability : BaseLanguageData, IContent, IContentSimple
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Ability"/> class.
		/// </summary>
		public Ability()
		{
			// Both constructors set the same defaults, so a change to one needs the same change in
			// the other, or abilities built with and without a name will start differently.
			this.abilityType = 0;
			this.ownDamageType = false;
			this.damageTypeID = 0;
			this.hidden = false;
			this.useableIn = UseableIn.Both;
			this.allowLvlChange = false;
			this.allowDeadUser = false;
			this.selectionKeepOpen = false;
			this.ownSelection = false;
			this.useScreenCombatant = false;
			this.selectionID = 0;
			this.lvlType = LevelUpType.None;
			this.expID = 0;
			this.ownNumberFormat = false;
			// This is a .NET custom numeric format: with "0" a level of 3 prints as "3", and "00"
			// would print "03". FormatLevel reads it only while ownNumberFormat is true.
			this.levelFormat = "0";
			this.ownBattleInfoText = false;
			this.ownNotifications = false;
			this.ownConsoleAddAction = false;
			this.ownConsoleAction = false;
			this.ownConsoleCast = false;
			this.ownConsoleCastCancel = false;
			this.ownConsoleLearning = false;
			this.ownConsoleGroupLearning = false;
			this.ownConsoleForgetting = false;
			this.ownConsoleGroupForgetting = false;
			this.ownConsoleLevelUp = false;
			// Empty arrays rather than null, so GetCustomEvent's loop runs zero times and returns
			// null when no events were added.
			this.portrait = new TypeImagePortrait[0];
			this.customEvent = new KeyEventSetting[0];
			// Starts with exactly one level, so GetLevel and GetDescription find an entry at index
			// 0 on a freshly created ability.
			this.level = new AbilityLevel[]{new AbilityLevel()};
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Ability"/> class.
		/// </summary>
		/// <param name="name">Name.</param>
		public Ability(string name): base(name)
		{
			this.abilityType = 0;
			this.ownDamageType = false;
			this.damageTypeID = 0;
			this.hidden = false;
			this.useableIn = UseableIn.Both;
			this.allowLvlChange = false;
			this.allowDeadUser = false;
			this.selectionKeepOpen = false;
			this.ownSelection = false;
			this.useScreenCombatant = false;
			this.selectionID = 0;
			this.lvlType = LevelUpType.None;
			this.expID = 0;
			this.ownNumberFormat = false;
			this.levelFormat = "0";
			this.ownBattleInfoText = false;
			this.ownNotifications = false;
			this.ownConsoleAddAction = false;
			this.ownConsoleAction = false;
			this.ownConsoleCast = false;
			this.ownConsoleCastCancel = false;
			this.ownConsoleLearning = false;
			this.ownConsoleGroupLearning = false;
			this.ownConsoleForgetting = false;
			this.ownConsoleGroupForgetting = false;
			this.ownConsoleLevelUp = false;
			this.portrait = new TypeImagePortrait[0];
			this.customEvent = new KeyEventSetting[0];
			this.level = new AbilityLevel[]{new AbilityLevel()};
		}

		#endregion

		[ORKEditorHelpAttribute("Ability Type", "Select the type of the ability.", "")]
		public int abilityType;

		[ORKEditorHelpAttribute("Own Damage Type", "An ability can use it's own damage type and override the ability type's damage type.", "")]
		public bool ownDamageType;
		/// <summary>
		/// The editor shows this only while ownDamageType is true, and the layout attribute closes
		/// that check group here.
		/// </summary>
		[ORKEditorHelpAttribute("Damage Type", "Select the damage type of this ability.\nThe damage type defines the animation types that are used for damage, critical damage and evasion.\nOverride's the ability type's damage type.", ""), 
		ORKEditorLayout("ownDamageType", true, endCheckGroup = true)]
		public int damageTypeID;
		[ORKEditorHelpAttribute("Hidden", "This ability is hidden from the player.\nIt wont be displayed in 'Ability' and 'Ability Tree' menu screen parts and battle menus.", "")]
		public bool hidden;
		[ORKEditorHelpAttribute("Useable In", "Select where this ability can be used:\n" +
			"- Field: Useable in the field (i.e. not in battles).\n" +
			"- Battle: Useable in battles (i.e. not in the field).\n" +
			"- Both: Useable in battles and in the field.\n" +
			"- None: The ability is passive and can't be used. Passive abilities can give bonuses to status values, attack/defence attributes and chances and grant auto status effects and status effect immunities.", ""), 
		ORKEditorInfo(separator = true, isEnumToolbar = true, toolbarWidth = 75)]
		public UseableIn useableIn;
		/// <summary>
		/// Through the else branch of the useableIn check, this and allowDeadUser are shown only
		/// when useableIn is not None, and the layout gives this field a default of false.
		/// </summary>
		[ORKEditorHelpAttribute("Allow Level Change", "The use level of this ability can be changed by using the level change keys.\nIf disabled, the level can't be changed, resulting in the ability always using it's highest learned level.", ""), 
		ORKEditorLayout("useableIn", UseableIn.None, elseCheckGroup = true, setDefault = true, defaultValue = false)]
		public bool allowLvlChange;
		[ORKEditorHelpAttribute("Dead User Calculation", "Action calculation is allowed if the user is dead.\nE.g. if the user fired a projectile (with a 'Damage Dealer' component), the projectile can still do damage if the user died before it can hit something.", ""), 
		ORKEditorLayout(endCheckGroup = true)]
		public bool allowDeadUser;

		[ORKEditorHelpAttribute("Keep Open", "Keep the target selection open until closing it via canceling the selection.\n" +
			"This allows using multiple items without having to open the target selection again.\n" +
			"If disabled, the target selection is closed after one use.", ""), 
		ORKEditorInfo(separator = true, labelText = "Menu Target Selection")]
		public bool selectionKeepOpen;
		[ORKEditorHelpAttribute("Own Com. Selection", "Define a combatant selection that will be used.\nIf disabled, the default combatant selection (menu user) will be used.", "")]
		public bool ownSelection;
		[ORKEditorHelpAttribute("Use Screen Combatant", "Automatically use this ability on the current menu user.", ""), 
		ORKEditorLayout("ownSelection", true)]
		public bool useScreenCombatant;
		/// <summary>
		/// Shown only when ownSelection is true and useScreenCombatant is false; endGroups = 2
		/// closes both nested check groups at once.
		/// </summary>
		[ORKEditorHelpAttribute("Combatant Selection", "Select the combatant selection that will be used.", ""), 
		ORKEditorInfo(ORKDataType.CombatantSelections), 
		ORKEditorLayout("useScreenCombatant", false, endCheckGroup = true, endGroups = 2)]
		public int selectionID;

		[ORKEditorHelpAttribute("Level Up Type", "Select how this ability will level up:\n" +
			"- None: No level up.\n" +
			"- Auto: Automatically level up when the combatant receives experience points. When the ability is used as a group ability, the battle group leader is used for auto level up.\n" +
			"- Spend: Level up when the player spends experience points on it.\n" +
			"- Uses: Automatically level up when used (only for active abilities).", ""), 
		ORKEditorInfo(separator = true, labelText = "Level Up Settings", isEnumToolbar = true, toolbarWidth = 75)]
		public LevelUpType lvlType;
		/// <summary>
		/// FormatLevelPoints uses this status value's formatting for the Auto and Spend level-up
		/// types; the editor lists only Experience-type status values here.
		/// </summary>
		[ORKEditorHelpAttribute("Experience", "Select the EXPERIENCE type status value used to level up this ability.", ""), 
		ORKEditorInfo(ORKDataType.StatusValue, "type", StatusValueType.Experience, true)]
		public int expID;

		[ORKEditorHelpAttribute("Own Number Format", "This ability overrides the default number formats defined in the text display settings.", ""), 
		ORKEditorInfo(separator = true)]
		public bool ownNumberFormat;
		[ORKEditorHelpAttribute("Level Format", "The format used to display the level of this ability.", ""), 
		ORKEditorInfo(expandWidth = true, endFoldout = true), 
		ORKEditorLayout("ownNumberFormat", true, endCheckGroup = true)]
		public string levelFormat;

		[ORKEditorHelpAttribute("Own Battle Info", "Override the info text defined in 'Battle System > Battle Texts'.\nThis overrides the attack, ability and counter info texts (depending on where the ability is used).", ""), 
		ORKEditorInfo("Battle Info Text", "This ability can optionally override the info text defind in 'Battle System > Battle Texts'.\nThis overrides the attack, ability and counter info texts (depending on where the ability is used).", "")]
		public bool ownBattleInfoText;
		/// <summary>
		/// Neither constructor assigns this object; the layout's autoInit is what lets the editor
		/// create it when the own flag is turned on.
		/// </summary>
		[ORKEditorInfo(endFoldout = true, label = new string[]{
			"%u = user name, % = ability name", "Ability Content:", 
			"%n = name, %sn = short name, %d = description, %i = icon", 
			"%tn = type name, %tsn = type short name, %td = type description, %ti = type icon"}), 
		ORKEditorLayout("ownBattleInfoText", true, endCheckGroup = true, autoInit = true)]
		public BattleInfo battleInfoText;
		[ORKEditorHelpAttribute("Own Notifications", "This ability overrides the default ability notifications.", ""), 
		ORKEditorInfo("Notification Settings", "Abilities can override the default ability notifications.", "")]
		public bool ownNotifications;
		/// <summary>
		/// The four notification fields share one check group opened by ownNotifications and closed
		/// on groupAbilityForgotten, and the constructors leave all four unassigned.
		/// </summary>
		[ORKEditorInfo("Ability Learned", "This notification will be displayed when a member of the player's group learned an ability.", "", 
			endFoldout = true, label = new string[]{
			"%n = ability name, %d = ability description, %i = ability icon, % = ability level", 
			"%un = user name, %ud = user description, %ui = user icon"}), 
		ORKEditorLayout("ownNotifications", true, autoInit = true)]
		public AbilityNotification abilityLearned;
		[ORKEditorInfo("Ability Forgotten", "This notification will be displayed when a member of the player's group forgot an ability.", "", 
			endFoldout = true, label = new string[]{
			"%n = ability name, %d = ability description, %i = ability icon, % = ability level", 
			"%un = user name, %ud = user description, %ui = user icon"}), 
		ORKEditorLayout(autoInit = true)]
		public AbilityNotification abilityForgotten;
		[ORKEditorInfo("Group Ability Learned", "This notification will be displayed when the player's group learned an ability.\nThe user text codes use the leader of the group.", "", 
			endFoldout = true, label = new string[]{
			"%n = ability name, %d = ability description, %i = ability icon, % = ability level", 
			"%un = user name, %ud = user description, %ui = user icon"}), 
		ORKEditorLayout(autoInit = true)]
		public AbilityNotification groupAbilityLearned;
		[ORKEditorInfo("Group Ability Forgotten", "This notification will be displayed when the player's group forgot an ability.\nThe user text codes use the leader of the group.", "", 
			endFoldout = true, endFolds = 2, label = new string[]{
			"%n = ability name, %d = ability description, %i = ability icon, % = ability level", 
			"%un = user name, %ud = user description, %ui = user icon"}), 
		ORKEditorLayout(endCheckGroup = true, autoInit = true)]
		public AbilityNotification groupAbilityForgotten;
		/// <summary>
		/// Each console text below follows the same pattern: a bool own flag, then a text object
		/// that the editor shows only while that flag is true.
		/// </summary>
		[ORKEditorHelpAttribute("Own Add Action Text", "This ability overrides the default console add action text.", ""), 
		ORKEditorInfo("Console Texts", "An ability can override the default console texts.", "")]
		public bool ownConsoleAddAction;
		[ORKEditorInfo("Add Action Text", "The text displayed for adding this ability action.", "", endFoldout = true), 
		ORKEditorLayout("ownConsoleAddAction", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextActionPreview consoleAddAction;
		[ORKEditorHelpAttribute("Own Perform Action Text", "This ability overrides the default console perform action text.", ""), 
		ORKEditorInfo(separator = true)]
		public bool ownConsoleAction;
		[ORKEditorInfo("Perform Action Text", "The text displayed for using this ability.", "", endFoldout = true), 
		ORKEditorLayout("ownConsoleAction", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextActionPreview consoleAction;
		[ORKEditorHelpAttribute("Own Cast Text", "This ability overrides the default console cast text.", ""), 
		ORKEditorInfo(separator = true)]
		public bool ownConsoleCast;
		[ORKEditorInfo("Cast Ability Text", "The text displayed for casting this ability.", "", endFoldout = true), 
		ORKEditorLayout("ownConsoleCast", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextActionPreview consoleCast;
		[ORKEditorHelpAttribute("Own Cancel Cast Text", "This ability overrides the default console cancel cast text.", ""), 
		ORKEditorInfo(separator = true)]
		public bool ownConsoleCastCancel;
		[ORKEditorInfo("Cancel Cast Text", "The text displayed for canceling casting this ability.", "", endFoldout = true), 
		ORKEditorLayout("ownConsoleCastCancel", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextActionPreview consoleCastCancel;
		[ORKEditorHelpAttribute("Own Learning Text", "This ability overrides the default console learning text.", ""), 
		ORKEditorInfo(separator = true)]
		public bool ownConsoleLearning;
		[ORKEditorInfo("Learning Text", "The text displayed for learning this ability.", "", endFoldout = true), 
		ORKEditorLayout("ownConsoleLearning", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning consoleLearning;
		[ORKEditorHelpAttribute("Own Group Learning Text", "This ability overrides the default console group learning text.", ""), 
		ORKEditorInfo(separator = true)]
		public bool ownConsoleGroupLearning;
		[ORKEditorInfo("Group Learning Text", "The text displayed for learning this ability to a group.", "", endFoldout = true), 
		ORKEditorLayout("ownConsoleGroupLearning", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextGroupLearning consoleGroupLearning;
		[ORKEditorHelpAttribute("Own Forgetting Text", "This ability overrides the default console forgetting text.", ""), 
		ORKEditorInfo(separator = true)]
		public bool ownConsoleForgetting;
		[ORKEditorInfo("Forgetting Text", "The text displayed for forgetting this ability.", "", endFoldout = true), 
		ORKEditorLayout("ownConsoleForgetting", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLearning consoleForgetting;
		[ORKEditorHelpAttribute("Own Group Forgetting Text", "This ability overrides the default console group forgetting text.", ""), 
		ORKEditorInfo(separator = true)]
		public bool ownConsoleGroupForgetting;
		[ORKEditorInfo("Group Forgetting Text", "The text displayed for forgetting this ability of a group.", "", endFoldout = true), 
		ORKEditorLayout("ownConsoleGroupForgetting", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextGroupLearning consoleGroupForgetting;
		[ORKEditorHelpAttribute("Own Level Up Text", "This ability overrides the default console level up text.", ""), 
		ORKEditorInfo(separator = true)]
		public bool ownConsoleLevelUp;
		[ORKEditorInfo("Level Up Text", "The text displayed for leveling up this ability.", "", endFoldout = true, endFolds = 2), 
		ORKEditorLayout("ownConsoleLevelUp", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextLevelUp consoleLevelUp;

		[ORKEditorInfo("Portraits", "The ability can display a portrait in menus when it's selected.", "", endFoldout = true),
		ORKEditorArray(false, "Add Portrait", "Adds a portrait.", "", "Remove", "Removes this portrait.", "", foldout = true, isMove = true, isCopy = true, foldoutText = new string[]{"Portrait", "Define the portrait that will be used.", ""})]
		public TypeImagePortrait[] portrait;

		[ORKEditorInfo("Custom Events", "Custom events can be used on an instance of this ability in other events using a 'Custom Selected Data Event' node.\n" +
			"The ability is available as (local) selected data via the key 'action'.", "", endFoldout = true),
		ORKEditorArray(false, "Add Custom Event", "Adds a custom event.", "", "Remove", "Removes the game event.", "", isCopy = true, isMove = true, foldout = true, foldoutText = new string[]{"Custom Event", "Define the game events that will be performed when using a 'Custom Selected Data Event' node with a matching key on an instance of this ability." +
			"\nThe ability is available as (local) selected data via the key 'action'.", ""})]
		public KeyEventSetting[] customEvent;

		/// <summary>
		/// Hidden from the editor's generated fields. Entries are read by direct index through
		/// GetLevel, which clamps only the upper end.
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public AbilityLevel[] level;

		/// <summary>
		/// The base class fills the fields first. A bool key "usePortrait" in the data then
		/// triggers a rebuild of the portrait array from that key and "portrait".
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// load from old version
			if(data.Contains<bool>("usePortrait"))
			{
				// Runs after base.SetData, so the rebuilt array replaces whatever portrait held
				// after the base call.
				this.portrait = TypeImagePortrait.UpgradeData(data, "usePortrait", "portrait");
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is useable in the specified useIn.
		/// </summary>
		/// <param name="useIn">Use in.</param>
		public bool IsUseable(UseableIn useIn)
		{
			// True on an exact match, or when neither side is None and either side is Both.
			// Examples: ability Both asked for Field gives true, ability Field asked for Both
			// gives true, ability Field asked for Battle gives false, and ability None matches
			// only a None query.
			return (this.useableIn == useIn || 
				(UseableIn.None != this.useableIn && UseableIn.None != useIn && 
				(UseableIn.Both == useIn || UseableIn.Both == this.useableIn)));
		}

		/// <summary>
		/// The item type this ability uses.
		/// </summary>
		public int ItemTypeID
		{
			get
			{
				// Looks the ability type up on every read; nothing is cached here.
				return ORK.AbilityTypes.Get(this.abilityType).itemTypeID;
			}
		}

		/// <summary>
		/// The ability's type.
		/// </summary>
		public int TypeID
		{
			get
			{
				return this.abilityType;
			}
		}

		/// <summary>
		/// Returns the custom event setting associated with the given event key.
		/// </summary>
		/// <param name="eventKey">Event key.</param>
		public KeyEventSetting GetCustomEvent(string eventKey)
		{
			// A linear scan with a case-sensitive string comparison that returns the first match,
			// so with duplicate keys the later entries are never returned. Returns null when
			// nothing matches.
			for(int a = 0; a < this.customEvent.Length; a++)
			{
				if(this.customEvent[a].eventKey == eventKey)
				{
					return this.customEvent[a];
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the level.
		/// </summary>
		/// <returns>The level.</returns>
		/// <param name="lvl">The level.</param>
		public AbilityLevel GetLevel(int lvl)
		{
			// Only the top is clamped: with 3 entries, lvl 5 reads level[2] and lvl 1 reads
			// level[1].
			return this.level[Mathf.Min(lvl, this.level.Length - 1)];
		}

		/// <summary>
		/// Gets the name based on the given level.
		/// </summary>
		public string GetName(int lvl)
		{
			// Every '%' in the name is replaced: a name "Fire %" at lvl 2 with format "0" gives
			// "Fire 2".
			return this.GetName().Replace("%", this.FormatLevel(lvl));
		}

		/// <summary>
		/// Gets the short name based on the given level.
		/// </summary>
		public string GetShortName(int lvl)
		{
			return this.GetShortName().Replace("%", this.FormatLevel(lvl));
		}

		/// <summary>
		/// Gets the content based on the given level.
		/// </summary>
		public GUIContent GetContent(int lvl)
		{
			GUIContent content = this.GetContent();
			
			// Only the text gets the level; the other GUIContent fields stay as GetContent
			// returned them.
			content.text = content.text.Replace("%", this.FormatLevel(lvl));

			return content;
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		/// <returns>The description.</returns>
		public override string GetDescription()
		{
			string desc = base.GetDescription();

			// Every lookup below reads level[0], so this guard keeps an empty level array from
			// throwing; with no levels the base description is returned unchanged.
			if(this.level.Length > 0)
			{
				// replace bonus texts
				if(desc.Contains("%bonus"))
				{
					// The preview is built without a combatant and receives only the first level's
					// passive bonuses. If passive is null it stays as created before it replaces
					// the bonus codes in desc.
					StatusPreviewInformation si = new StatusPreviewInformation(null);

					if(this.level[0].passive != null)
					{
						this.level[0].passive.GetBonus(ref si);
					}

					desc = si.GetBonusTexts(desc);
				}

				// variable text
				if(this.level[0].variableSettings.useVariableDescription && desc.Contains(TextCode.Variable))
				{
					// Created once and kept, so later calls here and in GetInfo reuse the same
					// level 1 shortcut and its variables.
					if(this.dummyShortcut == null)
					{
						this.dummyShortcut = new AbilityShortcut(this.realID, 1, AbilityState.None);
					}
					TextHelper.ReplaceVariables(ref desc, this.dummyShortcut.Variables);
				}
			}

			return desc;
		}

		/// <summary>
		/// Gets the icon text code.
		/// </summary>
		/// <returns>The text code.</returns>
		public override string GetIconTextCode()
		{
			// The code is the AbilityIcon prefix, the ability's realID and a closing '#'; realID 4
			// gives the prefix followed by "4#".
			return TextCode.AbilityIcon + this.realID + "#";
		}

		/// <summary>
		/// Gets the type content.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			// Returns the ability type itself, so type names, descriptions and icons come from
			// that object.
			return ORK.AbilityTypes.Get(this.abilityType);
		}

		#region Creation

		/// <summary>
		/// Lazily built by GetDescription or GetInfo, whichever runs first, with this ability's
		/// realID, level 1 and AbilityState.None.
		/// </summary>
		private AbilityShortcut dummyShortcut;

		#endregion

		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <returns>The info.</returns>
		/// <param name="c">The combatant.</param>
		public string GetInfo(Combatant c)
		{
			// Shares the lazily built shortcut with GetDescription, so the info text always
			// reflects level 1, whatever level the combatant actually has.
			if(this.dummyShortcut == null)
			{
				this.dummyShortcut = new AbilityShortcut(this.realID, 1, AbilityState.None);
			}

			return this.dummyShortcut.GetInfo(c);
		}

		/// <summary>
		/// Formats the ability level value.
		/// </summary>
		/// <param name="value">Value.</param>
		public string FormatLevel(int value)
		{
			// The ability's levelFormat applies only when ownNumberFormat is set; otherwise the
			// global ability level format from the text display settings is used.
			return value.ToString(this.ownNumberFormat ? this.levelFormat : 
				ORK.TextDisplaySettings.numberFormatting.abilityLevelFormat);
		}

		/// <summary>
		/// Format the given level up points.
		/// </summary>
		/// <returns>The formatted value.</returns>
		/// <param name="value">Value.</param>
		public string FormatLevelPoints(int value)
		{
			// Auto and Spend levels use experience points, so they are formatted like the expID
			// status value. None and Uses print a plain integer, for example 120 becomes "120".
			if(LevelUpType.Auto == this.lvlType || LevelUpType.Spend == this.lvlType)
			{
				return ORK.StatusValues.Get(this.expID).FormatValue(value);
			}
			else
			{
				return value.ToString();
			}
		}
	}
}
