/*
 * Provides lazy, cached access to the project's settings objects. Each private field starts out
 * null and is read through a property with a getter only. On the first read, the getter asks
 * ORKCore.Data.Get for that field's type, stores the result, and returns the stored reference on
 * every later read. Nothing in the class clears or reassigns a filled field, so each property
 * gives back one object for as long as the DataCache instance lives. No getter reads another, so
 * the properties can be read in any order, and a type is fetched from the core only when its own
 * property is first read. A null result is not kept, so the next read asks the core again.
 */
namespace MivoDor
{
	/// <summary>
	/// Holds the settings of the loaded project, one member per settings class, each taken from the
	/// core's data the first time it is read.
	/// </summary>
	public class DataCache
	{
		/// <summary>
		/// Stays null until EditorSettings is first read. That getter is the only code in this
		/// class that writes the field, and each field in this list has exactly one such writer.
		/// </summary>
		private EditorSettings editorSettings;

		/// <summary>
		/// Filled by the Backups property. Its name drops the Settings suffix that the type
		/// carries.
		/// </summary>
		private BackupSettings backups;

		private PluginsSettings plugins;

		private LanguagesSettings languages;

		/// <summary>
		/// Each DataCache instance has its own copy of this field. Two instances therefore fetch
		/// ColorsSettings from the core separately, once each.
		/// </summary>
		private ColorsSettings colors;

		private InputKeysSettings inputKeys;

		private ControlMapsSettings controlMaps;

		private FormulaTypesSettings formulaTypes;

		private FormulasSettings formulas;

		private RequirementsSettings requirements;

		private AnimationTypesSettings animationTypes;

		private AnimationsSettings animations;

		/// <summary>
		/// Holds the DamageTypesSettings handed back by the core. This class never runs that type's
		/// constructor, which takes a project and sets real IDs, and never builds one itself.
		/// </summary>
		private DamageTypesSettings damageTypes;

		private SoundTypesSettings soundTypes;

		private PortraitTypesSettings portraitTypes;

		private VariableConditionTemplatesSettings variableConditionTemplates;

		private StatusRequirementTemplatesSettings statusRequirementTemplates;

		private ConsoleTypesSettings consoleTypes;

		private DifficultiesSettings difficulties;

		private GameSettings gameSettings;

		private ConsoleSettings consoleSettings;

		private GameControlsSettings gameControls;

		/// <summary>
		/// The type here is SceneConnectionSettings, in the singular, while the property that fills
		/// this field is called SceneConnections.
		/// </summary>
		private SceneConnectionSettings sceneConnections;

		private AreaTypesSettings areaTypes;

		private AreasSettings areas;

		private TeleportsSettings teleports;

		private CameraPositionsSettings cameraPositions;

		private MusicClipsSettings musicClips;

		private GlobalEventsSettings globalEvents;

		private AttackAttributesSettings attackAttributes;

		private DefenceAttributesSettings defenceAttributes;

		private StatusTypesSettings statusTypes;

		private StatusValuesSettings statusValues;

		private StatusEffectTypesSettings statusEffectTypes;

		private StatusEffectsSettings statusEffects;

		private StatusBonusesSettings statusBonuses;

		private AbilityTypesSettings abilityTypes;

		private AbilitiesSettings abilities;

		private AbilityTreesSettings abilityTrees;

		private StatusDevelopmentsSettings statusDevelopments;

		private AbilityDevelopmentsSettings abilityDevelopments;

		private InventorySettings inventorySettings;

		private ItemTypesSettings itemTypes;

		private CurrenciesSettings currencies;

		private ItemsSettings items;

		private EquipmentPartsSettings equipmentParts;

		private WeaponsSettings weapons;

		private ArmorsSettings armors;

		private CraftingTypesSettings craftingTypes;

		private CraftingRecipesSettings craftingRecipes;

		private FactionsSettings factions;

		private FactionBenefitsSettings factionBenefits;

		private FactionSympathySettings factionSympathy;

		private ClassesSettings classes;

		private BattleAIsSettings battleAIs;

		private ActionCombosSettings actionCombos;

		/// <summary>
		/// Names such as aITypes, gUILayers and hUDs are the property name with only its first
		/// letter lowered, and are used as they stand.
		/// </summary>
		private AITypesSettings aITypes;

		private AIBehavioursSettings aIBehaviours;

		private AIRulesetsSettings aIRulesets;

		private BattleGridCellTypesSettings battleGridCellTypes;

		private BattleRangeTemplatesSettings battleRangeTemplates;

		private FormationsSettings formations;

		private BattleGridFormationsSettings battleGridFormations;

		private CombatantTypesSettings combatantTypes;

		private CombatantsSettings combatants;

		private CombatantGroupsSettings combatantGroups;

		private MoveAIsSettings moveAIs;

		private LootSettings loot;

		private ResearchTypesSettings researchTypes;

		private ResearchTreesSettings researchTrees;

		/// <summary>
		/// Backs the TargetSettings property, whose type is BattleTargetSettings even though the
		/// property name leaves out Battle.
		/// </summary>
		private BattleTargetSettings targetSettings;

		private BattleCameraSettings battleCamera;

		private BattleSettings battleSettings;

		private BattleSystemSettings battleSystem;

		private BattleSpotsSettings battleSpots;

		private BattleMenusSettings battleMenus;

		private BattleTextsSettings battleTexts;

		private BattleEndSettings battleEnd;

		private GUILayersSettings gUILayers;

		private GUILayoutsSettings gUILayouts;

		private GUIBoxesSettings gUIBoxes;

		private MainMenuSettings mainMenu;

		private SaveGameMenuSettings saveGameMenu;

		private LogTypesSettings logTypes;

		private LogsSettings logs;

		private LogTextsSettings logTexts;

		private SceneObjectTypesSettings sceneObjectTypes;

		private SceneObjectsSettings sceneObjects;

		private QuestSettings questSettings;

		private QuestTypesSettings questTypes;

		private QuestsSettings quests;

		private QuestTasksSettings questTasks;

		private TextDisplaySettings textDisplaySettings;

		private CursorSettings cursorSettings;

		private MenuSettings menuSettings;

		/// <summary>
		/// Backs TextCodes. The type name TextCodeSettings is singular, while the field and
		/// property names are plural.
		/// </summary>
		private TextCodeSettings textCodes;

		private CombatantSelectionsSettings combatantSelections;

		private QuantitySelectionsSettings quantitySelections;

		private ShortcutSettings shortcutSettings;

		private MenuScreensSettings menuScreens;

		private HUDsSettings hUDs;

		private ShopLayoutsSettings shopLayouts;

		/// <summary>
		/// The last cached field. Each settings type in this class has one field here and one
		/// getter of the same shape further down.
		/// </summary>
		private ShopsSettings shops;

		/// <summary>
		/// The EditorSettings.
		/// </summary>
		public EditorSettings EditorSettings
		{
			// The null check makes the lookup lazy: nothing is fetched for EditorSettings until a
			// caller first reads it.
			get
			{
				if(this.editorSettings == null)
				{
					// Get is called with the field's own type as its argument, and its result is
					// stored without a cast.
					this.editorSettings = ORKCore.Data.Get<EditorSettings>();
				}
				// Returns the field rather than the call result, so the first read and every later
				// read go through the same stored reference.
				return this.editorSettings;
			}
		}

		/// <summary>
		/// The BackupSettings.
		/// </summary>
		public BackupSettings Backups
		{
			get
			{
				// Example: if the core returns an object, reading Backups twice calls Get once.
				// The second read finds a filled field and goes straight to the return.
				if(this.backups == null)
				{
					this.backups = ORKCore.Data.Get<BackupSettings>();
				}
				return this.backups;
			}
		}

		/// <summary>
		/// The PluginsSettings.
		/// </summary>
		public PluginsSettings Plugins
		{
			get
			{
				// If Get hands back null, the field stays null and this check passes again on the
				// next read. Plugins then asks the core on each read until it gets an object.
				if(this.plugins == null)
				{
					this.plugins = ORKCore.Data.Get<PluginsSettings>();
				}
				return this.plugins;
			}
		}

		/// <summary>
		/// The LanguagesSettings.
		/// </summary>
		public LanguagesSettings Languages
		{
			get
			{
				if(this.languages == null)
				{
					// Once set, languages is never cleared here, so the LanguagesSettings fetched
					// on the first read is kept for the life of this DataCache.
					this.languages = ORKCore.Data.Get<LanguagesSettings>();
				}
				return this.languages;
			}
		}

		/// <summary>
		/// The ColorsSettings.
		/// </summary>
		public ColorsSettings Colors
		{
			get
			{
				if(this.colors == null)
				{
					this.colors = ORKCore.Data.Get<ColorsSettings>();
				}
				return this.colors;
			}
		}

		/// <summary>
		/// The InputKeysSettings.
		/// </summary>
		public InputKeysSettings InputKeys
		{
			get
			{
				if(this.inputKeys == null)
				{
					// After a successful first read, InputKeys no longer touches ORKCore.Data. A
					// different object held by the core later is not seen through this property.
					this.inputKeys = ORKCore.Data.Get<InputKeysSettings>();
				}
				return this.inputKeys;
			}
		}

		/// <summary>
		/// The ControlMapsSettings.
		/// </summary>
		public ControlMapsSettings ControlMaps
		{
			get
			{
				// Reading ControlMaps neither reads nor fills InputKeys or any other field. Each
				// cache entry is filled by its own getter alone.
				if(this.controlMaps == null)
				{
					this.controlMaps = ORKCore.Data.Get<ControlMapsSettings>();
				}
				return this.controlMaps;
			}
		}

		/// <summary>
		/// The FormulaTypesSettings.
		/// </summary>
		public FormulaTypesSettings FormulaTypes
		{
			get
			{
				if(this.formulaTypes == null)
				{
					// FormulaTypes and Formulas are cached apart. Reading one leaves the other's
					// field null until that property is read too.
					this.formulaTypes = ORKCore.Data.Get<FormulaTypesSettings>();
				}
				return this.formulaTypes;
			}
		}

		/// <summary>
		/// The FormulasSettings.
		/// </summary>
		public FormulasSettings Formulas
		{
			get
			{
				if(this.formulas == null)
				{
					this.formulas = ORKCore.Data.Get<FormulasSettings>();
				}
				return this.formulas;
			}
		}

		/// <summary>
		/// The RequirementsSettings.
		/// </summary>
		public RequirementsSettings Requirements
		{
			get
			{
				if(this.requirements == null)
				{
					// Requirements has no setter, so callers cannot put their own
					// RequirementsSettings into the cache. This Get call is the only way the field
					// is filled.
					this.requirements = ORKCore.Data.Get<RequirementsSettings>();
				}
				return this.requirements;
			}
		}

		/// <summary>
		/// The AnimationTypesSettings.
		/// </summary>
		public AnimationTypesSettings AnimationTypes
		{
			get
			{
				if(this.animationTypes == null)
				{
					// Filling animationTypes does not depend on Animations below. Either one can
					// be read first with the same result.
					this.animationTypes = ORKCore.Data.Get<AnimationTypesSettings>();
				}
				return this.animationTypes;
			}
		}

		/// <summary>
		/// The AnimationsSettings.
		/// </summary>
		public AnimationsSettings Animations
		{
			get
			{
				if(this.animations == null)
				{
					this.animations = ORKCore.Data.Get<AnimationsSettings>();
				}
				return this.animations;
			}
		}

		/// <summary>
		/// The DamageTypesSettings.
		/// </summary>
		public DamageTypesSettings DamageTypes
		{
			get
			{
				// Trace for DamageTypes: on the first read the field is null, so
				// Get<DamageTypesSettings>() runs and its result is stored. On a second read the
				// field is set, so the method returns without calling Get.
				if(this.damageTypes == null)
				{
					// The getter does nothing to the returned object beyond storing it. Any entry
					// loading or ID setup has happened before the object reaches this line.
					this.damageTypes = ORKCore.Data.Get<DamageTypesSettings>();
				}
				return this.damageTypes;
			}
		}

		/// <summary>
		/// The SoundTypesSettings.
		/// </summary>
		public SoundTypesSettings SoundTypes
		{
			get
			{
				if(this.soundTypes == null)
				{
					this.soundTypes = ORKCore.Data.Get<SoundTypesSettings>();
				}
				return this.soundTypes;
			}
		}

		/// <summary>
		/// The PortraitTypesSettings.
		/// </summary>
		public PortraitTypesSettings PortraitTypes
		{
			get
			{
				// PortraitTypes takes the same check, fetch, store and return path as every other
				// getter here, with no extra work on the result.
				if(this.portraitTypes == null)
				{
					this.portraitTypes = ORKCore.Data.Get<PortraitTypesSettings>();
				}
				return this.portraitTypes;
			}
		}

		/// <summary>
		/// The VariableConditionTemplatesSettings.
		/// </summary>
		public VariableConditionTemplatesSettings VariableConditionTemplates
		{
			get
			{
				if(this.variableConditionTemplates == null)
				{
					this.variableConditionTemplates = ORKCore.Data.Get<VariableConditionTemplatesSettings>();
				}
				return this.variableConditionTemplates;
			}
		}

		/// <summary>
		/// The StatusRequirementTemplatesSettings.
		/// </summary>
		public StatusRequirementTemplatesSettings StatusRequirementTemplates
		{
			get
			{
				if(this.statusRequirementTemplates == null)
				{
					// The type argument decides which settings object the core is asked for. Keep
					// it equal to the field's type when editing this line.
					this.statusRequirementTemplates = ORKCore.Data.Get<StatusRequirementTemplatesSettings>();
				}
				return this.statusRequirementTemplates;
			}
		}

		/// <summary>
		/// The ConsoleTypesSettings.
		/// </summary>
		public ConsoleTypesSettings ConsoleTypes
		{
			get
			{
				if(this.consoleTypes == null)
				{
					this.consoleTypes = ORKCore.Data.Get<ConsoleTypesSettings>();
				}
				return this.consoleTypes;
			}
		}

		/// <summary>
		/// The DifficultiesSettings.
		/// </summary>
		public DifficultiesSettings Difficulties
		{
			get
			{
				if(this.difficulties == null)
				{
					this.difficulties = ORKCore.Data.Get<DifficultiesSettings>();
				}
				return this.difficulties;
			}
		}

		/// <summary>
		/// The GameSettings.
		/// </summary>
		public GameSettings GameSettings
		{
			get
			{
				// The property GameSettings shares its name with its type. In Get<GameSettings>()
				// the name is a type argument, so C# takes it as the type and not as this
				// property.
				if(this.gameSettings == null)
				{
					this.gameSettings = ORKCore.Data.Get<GameSettings>();
				}
				return this.gameSettings;
			}
		}

		/// <summary>
		/// The ConsoleSettings.
		/// </summary>
		public ConsoleSettings ConsoleSettings
		{
			get
			{
				// ConsoleSettings is fetched with a different type argument from ConsoleTypes
				// above and kept in its own field. Filling one never fills the other.
				if(this.consoleSettings == null)
				{
					this.consoleSettings = ORKCore.Data.Get<ConsoleSettings>();
				}
				return this.consoleSettings;
			}
		}

		/// <summary>
		/// The GameControlsSettings.
		/// </summary>
		public GameControlsSettings GameControls
		{
			get
			{
				if(this.gameControls == null)
				{
					this.gameControls = ORKCore.Data.Get<GameControlsSettings>();
				}
				return this.gameControls;
			}
		}

		/// <summary>
		/// The SceneConnectionSettings.
		/// </summary>
		public SceneConnectionSettings SceneConnections
		{
			get
			{
				if(this.sceneConnections == null)
				{
					// The object stored in sceneConnections is returned under the plural property
					// name SceneConnections.
					this.sceneConnections = ORKCore.Data.Get<SceneConnectionSettings>();
				}
				return this.sceneConnections;
			}
		}

		/// <summary>
		/// The AreaTypesSettings.
		/// </summary>
		public AreaTypesSettings AreaTypes
		{
			get
			{
				if(this.areaTypes == null)
				{
					this.areaTypes = ORKCore.Data.Get<AreaTypesSettings>();
				}
				return this.areaTypes;
			}
		}

		/// <summary>
		/// The AreasSettings.
		/// </summary>
		public AreasSettings Areas
		{
			get
			{
				if(this.areas == null)
				{
					// Areas does not require AreaTypes to be read first. Neither getter calls the
					// other.
					this.areas = ORKCore.Data.Get<AreasSettings>();
				}
				return this.areas;
			}
		}

		/// <summary>
		/// The TeleportsSettings.
		/// </summary>
		public TeleportsSettings Teleports
		{
			get
			{
				if(this.teleports == null)
				{
					this.teleports = ORKCore.Data.Get<TeleportsSettings>();
				}
				return this.teleports;
			}
		}

		/// <summary>
		/// The CameraPositionsSettings.
		/// </summary>
		public CameraPositionsSettings CameraPositions
		{
			get
			{
				if(this.cameraPositions == null)
				{
					this.cameraPositions = ORKCore.Data.Get<CameraPositionsSettings>();
				}
				return this.cameraPositions;
			}
		}

		/// <summary>
		/// The MusicClipsSettings.
		/// </summary>
		public MusicClipsSettings MusicClips
		{
			get
			{
				if(this.musicClips == null)
				{
					// Example with a null result: two reads of MusicClips that both get null from
					// the core make two Get calls, and both reads return null.
					this.musicClips = ORKCore.Data.Get<MusicClipsSettings>();
				}
				return this.musicClips;
			}
		}

		/// <summary>
		/// The GlobalEventsSettings.
		/// </summary>
		public GlobalEventsSettings GlobalEvents
		{
			get
			{
				if(this.globalEvents == null)
				{
					this.globalEvents = ORKCore.Data.Get<GlobalEventsSettings>();
				}
				return this.globalEvents;
			}
		}

		/// <summary>
		/// The AttackAttributesSettings.
		/// </summary>
		public AttackAttributesSettings AttackAttributes
		{
			get
			{
				if(this.attackAttributes == null)
				{
					// AttackAttributes and DefenceAttributes below each keep their own field, so
					// the core is asked for each type separately.
					this.attackAttributes = ORKCore.Data.Get<AttackAttributesSettings>();
				}
				return this.attackAttributes;
			}
		}

		/// <summary>
		/// The DefenceAttributesSettings.
		/// </summary>
		public DefenceAttributesSettings DefenceAttributes
		{
			get
			{
				if(this.defenceAttributes == null)
				{
					this.defenceAttributes = ORKCore.Data.Get<DefenceAttributesSettings>();
				}
				return this.defenceAttributes;
			}
		}

		/// <summary>
		/// The StatusTypesSettings.
		/// </summary>
		public StatusTypesSettings StatusTypes
		{
			get
			{
				if(this.statusTypes == null)
				{
					this.statusTypes = ORKCore.Data.Get<StatusTypesSettings>();
				}
				return this.statusTypes;
			}
		}

		/// <summary>
		/// The StatusValuesSettings.
		/// </summary>
		public StatusValuesSettings StatusValues
		{
			get
			{
				if(this.statusValues == null)
				{
					// A read after the first costs only one null comparison and one field read;
					// ORKCore.Data is not consulted.
					this.statusValues = ORKCore.Data.Get<StatusValuesSettings>();
				}
				return this.statusValues;
			}
		}

		/// <summary>
		/// The StatusEffectTypesSettings.
		/// </summary>
		public StatusEffectTypesSettings StatusEffectTypes
		{
			get
			{
				if(this.statusEffectTypes == null)
				{
					this.statusEffectTypes = ORKCore.Data.Get<StatusEffectTypesSettings>();
				}
				return this.statusEffectTypes;
			}
		}

		/// <summary>
		/// The StatusEffectsSettings.
		/// </summary>
		public StatusEffectsSettings StatusEffects
		{
			get
			{
				if(this.statusEffects == null)
				{
					this.statusEffects = ORKCore.Data.Get<StatusEffectsSettings>();
				}
				return this.statusEffects;
			}
		}

		/// <summary>
		/// The StatusBonusesSettings.
		/// </summary>
		public StatusBonusesSettings StatusBonuses
		{
			get
			{
				if(this.statusBonuses == null)
				{
					// Callers that read StatusBonuses more than once receive one shared reference,
					// so a change one caller makes to that object is visible to the others on this
					// instance.
					this.statusBonuses = ORKCore.Data.Get<StatusBonusesSettings>();
				}
				return this.statusBonuses;
			}
		}

		/// <summary>
		/// The AbilityTypesSettings.
		/// </summary>
		public AbilityTypesSettings AbilityTypes
		{
			get
			{
				if(this.abilityTypes == null)
				{
					this.abilityTypes = ORKCore.Data.Get<AbilityTypesSettings>();
				}
				return this.abilityTypes;
			}
		}

		/// <summary>
		/// The AbilitiesSettings.
		/// </summary>
		public AbilitiesSettings Abilities
		{
			get
			{
				if(this.abilities == null)
				{
					// Abilities is fetched alone. AbilityTypes and AbilityTrees around it stay
					// null until they are read themselves.
					this.abilities = ORKCore.Data.Get<AbilitiesSettings>();
				}
				return this.abilities;
			}
		}

		/// <summary>
		/// The AbilityTreesSettings.
		/// </summary>
		public AbilityTreesSettings AbilityTrees
		{
			get
			{
				if(this.abilityTrees == null)
				{
					this.abilityTrees = ORKCore.Data.Get<AbilityTreesSettings>();
				}
				return this.abilityTrees;
			}
		}

		/// <summary>
		/// The StatusDevelopmentsSettings.
		/// </summary>
		public StatusDevelopmentsSettings StatusDevelopments
		{
			get
			{
				if(this.statusDevelopments == null)
				{
					this.statusDevelopments = ORKCore.Data.Get<StatusDevelopmentsSettings>();
				}
				return this.statusDevelopments;
			}
		}

		/// <summary>
		/// The AbilityDevelopmentsSettings.
		/// </summary>
		public AbilityDevelopmentsSettings AbilityDevelopments
		{
			get
			{
				if(this.abilityDevelopments == null)
				{
					// AbilityDevelopments and StatusDevelopments above are fetched by different
					// type arguments into different fields.
					this.abilityDevelopments = ORKCore.Data.Get<AbilityDevelopmentsSettings>();
				}
				return this.abilityDevelopments;
			}
		}

		/// <summary>
		/// The InventorySettings.
		/// </summary>
		public InventorySettings InventorySettings
		{
			get
			{
				if(this.inventorySettings == null)
				{
					// The property InventorySettings also carries its type's name. The field is
					// reached through this, so the getter has no name clash.
					this.inventorySettings = ORKCore.Data.Get<InventorySettings>();
				}
				return this.inventorySettings;
			}
		}

		/// <summary>
		/// The ItemTypesSettings.
		/// </summary>
		public ItemTypesSettings ItemTypes
		{
			get
			{
				if(this.itemTypes == null)
				{
					this.itemTypes = ORKCore.Data.Get<ItemTypesSettings>();
				}
				return this.itemTypes;
			}
		}

		/// <summary>
		/// The CurrenciesSettings.
		/// </summary>
		public CurrenciesSettings Currencies
		{
			get
			{
				if(this.currencies == null)
				{
					this.currencies = ORKCore.Data.Get<CurrenciesSettings>();
				}
				return this.currencies;
			}
		}

		/// <summary>
		/// The ItemsSettings.
		/// </summary>
		public ItemsSettings Items
		{
			get
			{
				if(this.items == null)
				{
					// The Items getter stores the result before returning it, so a later read sees
					// this object even if the core would hand out another.
					this.items = ORKCore.Data.Get<ItemsSettings>();
				}
				return this.items;
			}
		}

		/// <summary>
		/// The EquipmentPartsSettings.
		/// </summary>
		public EquipmentPartsSettings EquipmentParts
		{
			get
			{
				if(this.equipmentParts == null)
				{
					this.equipmentParts = ORKCore.Data.Get<EquipmentPartsSettings>();
				}
				return this.equipmentParts;
			}
		}

		/// <summary>
		/// The WeaponsSettings.
		/// </summary>
		public WeaponsSettings Weapons
		{
			get
			{
				if(this.weapons == null)
				{
					// Weapons, Armors and EquipmentParts are three independent cache entries, each
					// filled on its own first read.
					this.weapons = ORKCore.Data.Get<WeaponsSettings>();
				}
				return this.weapons;
			}
		}

		/// <summary>
		/// The ArmorsSettings.
		/// </summary>
		public ArmorsSettings Armors
		{
			get
			{
				if(this.armors == null)
				{
					this.armors = ORKCore.Data.Get<ArmorsSettings>();
				}
				return this.armors;
			}
		}

		/// <summary>
		/// The CraftingTypesSettings.
		/// </summary>
		public CraftingTypesSettings CraftingTypes
		{
			get
			{
				if(this.craftingTypes == null)
				{
					this.craftingTypes = ORKCore.Data.Get<CraftingTypesSettings>();
				}
				return this.craftingTypes;
			}
		}

		/// <summary>
		/// The CraftingRecipesSettings.
		/// </summary>
		public CraftingRecipesSettings CraftingRecipes
		{
			get
			{
				if(this.craftingRecipes == null)
				{
					// CraftingRecipes does not read CraftingTypes. Code needing both must read
					// both properties.
					this.craftingRecipes = ORKCore.Data.Get<CraftingRecipesSettings>();
				}
				return this.craftingRecipes;
			}
		}

		/// <summary>
		/// The FactionsSettings.
		/// </summary>
		public FactionsSettings Factions
		{
			get
			{
				if(this.factions == null)
				{
					// Factions, FactionBenefits and FactionSympathy each call Get once they are
					// first read, in whatever order callers use.
					this.factions = ORKCore.Data.Get<FactionsSettings>();
				}
				return this.factions;
			}
		}

		/// <summary>
		/// The FactionBenefitsSettings.
		/// </summary>
		public FactionBenefitsSettings FactionBenefits
		{
			get
			{
				if(this.factionBenefits == null)
				{
					this.factionBenefits = ORKCore.Data.Get<FactionBenefitsSettings>();
				}
				return this.factionBenefits;
			}
		}

		/// <summary>
		/// The FactionSympathySettings.
		/// </summary>
		public FactionSympathySettings FactionSympathy
		{
			get
			{
				if(this.factionSympathy == null)
				{
					this.factionSympathy = ORKCore.Data.Get<FactionSympathySettings>();
				}
				return this.factionSympathy;
			}
		}

		/// <summary>
		/// The ClassesSettings.
		/// </summary>
		public ClassesSettings Classes
		{
			get
			{
				if(this.classes == null)
				{
					// As with every entry here, a null from the core for ClassesSettings is not
					// stored as a final answer. The next read of Classes tries again.
					this.classes = ORKCore.Data.Get<ClassesSettings>();
				}
				return this.classes;
			}
		}

		/// <summary>
		/// The BattleAIsSettings.
		/// </summary>
		public BattleAIsSettings BattleAIs
		{
			get
			{
				if(this.battleAIs == null)
				{
					// BattleAIs has no link to AITypes, AIBehaviours or AIRulesets in this class;
					// each has its own field and getter.
					this.battleAIs = ORKCore.Data.Get<BattleAIsSettings>();
				}
				return this.battleAIs;
			}
		}

		/// <summary>
		/// The ActionCombosSettings.
		/// </summary>
		public ActionCombosSettings ActionCombos
		{
			get
			{
				if(this.actionCombos == null)
				{
					this.actionCombos = ORKCore.Data.Get<ActionCombosSettings>();
				}
				return this.actionCombos;
			}
		}

		/// <summary>
		/// The AITypesSettings.
		/// </summary>
		public AITypesSettings AITypes
		{
			get
			{
				if(this.aITypes == null)
				{
					// The property name AITypes is kept with its capitals, and the field aITypes
					// lowers only the first letter.
					this.aITypes = ORKCore.Data.Get<AITypesSettings>();
				}
				return this.aITypes;
			}
		}

		/// <summary>
		/// The AIBehavioursSettings.
		/// </summary>
		public AIBehavioursSettings AIBehaviours
		{
			get
			{
				if(this.aIBehaviours == null)
				{
					this.aIBehaviours = ORKCore.Data.Get<AIBehavioursSettings>();
				}
				return this.aIBehaviours;
			}
		}

		/// <summary>
		/// The AIRulesetsSettings.
		/// </summary>
		public AIRulesetsSettings AIRulesets
		{
			get
			{
				if(this.aIRulesets == null)
				{
					this.aIRulesets = ORKCore.Data.Get<AIRulesetsSettings>();
				}
				return this.aIRulesets;
			}
		}

		/// <summary>
		/// The BattleGridCellTypesSettings.
		/// </summary>
		public BattleGridCellTypesSettings BattleGridCellTypes
		{
			get
			{
				if(this.battleGridCellTypes == null)
				{
					this.battleGridCellTypes = ORKCore.Data.Get<BattleGridCellTypesSettings>();
				}
				return this.battleGridCellTypes;
			}
		}

		/// <summary>
		/// The BattleRangeTemplatesSettings.
		/// </summary>
		public BattleRangeTemplatesSettings BattleRangeTemplates
		{
			get
			{
				if(this.battleRangeTemplates == null)
				{
					// BattleRangeTemplates follows the usual pattern: a null field triggers one
					// fetch, and a filled field is returned as is.
					this.battleRangeTemplates = ORKCore.Data.Get<BattleRangeTemplatesSettings>();
				}
				return this.battleRangeTemplates;
			}
		}

		/// <summary>
		/// The FormationsSettings.
		/// </summary>
		public FormationsSettings Formations
		{
			get
			{
				if(this.formations == null)
				{
					this.formations = ORKCore.Data.Get<FormationsSettings>();
				}
				return this.formations;
			}
		}

		/// <summary>
		/// The BattleGridFormationsSettings.
		/// </summary>
		public BattleGridFormationsSettings BattleGridFormations
		{
			get
			{
				if(this.battleGridFormations == null)
				{
					// Formations and BattleGridFormations use different type arguments, so they
					// are separate objects in separate fields.
					this.battleGridFormations = ORKCore.Data.Get<BattleGridFormationsSettings>();
				}
				return this.battleGridFormations;
			}
		}

		/// <summary>
		/// The CombatantTypesSettings.
		/// </summary>
		public CombatantTypesSettings CombatantTypes
		{
			get
			{
				if(this.combatantTypes == null)
				{
					this.combatantTypes = ORKCore.Data.Get<CombatantTypesSettings>();
				}
				return this.combatantTypes;
			}
		}

		/// <summary>
		/// The CombatantsSettings.
		/// </summary>
		public CombatantsSettings Combatants
		{
			get
			{
				if(this.combatants == null)
				{
					// Combatants, CombatantTypes and CombatantGroups are fetched separately.
					// Reading one never fills another.
					this.combatants = ORKCore.Data.Get<CombatantsSettings>();
				}
				return this.combatants;
			}
		}

		/// <summary>
		/// The CombatantGroupsSettings.
		/// </summary>
		public CombatantGroupsSettings CombatantGroups
		{
			get
			{
				if(this.combatantGroups == null)
				{
					this.combatantGroups = ORKCore.Data.Get<CombatantGroupsSettings>();
				}
				return this.combatantGroups;
			}
		}

		/// <summary>
		/// The MoveAIsSettings.
		/// </summary>
		public MoveAIsSettings MoveAIs
		{
			get
			{
				if(this.moveAIs == null)
				{
					// MoveAIs is filled here on the first read. Afterwards the field keeps its
					// value, since no other code in the class writes it.
					this.moveAIs = ORKCore.Data.Get<MoveAIsSettings>();
				}
				return this.moveAIs;
			}
		}

		/// <summary>
		/// The LootSettings.
		/// </summary>
		public LootSettings Loot
		{
			get
			{
				if(this.loot == null)
				{
					// Loot hands back the cached LootSettings on every read after the first
					// successful fetch.
					this.loot = ORKCore.Data.Get<LootSettings>();
				}
				return this.loot;
			}
		}

		/// <summary>
		/// The ResearchTypesSettings.
		/// </summary>
		public ResearchTypesSettings ResearchTypes
		{
			get
			{
				if(this.researchTypes == null)
				{
					this.researchTypes = ORKCore.Data.Get<ResearchTypesSettings>();
				}
				return this.researchTypes;
			}
		}

		/// <summary>
		/// The ResearchTreesSettings.
		/// </summary>
		public ResearchTreesSettings ResearchTrees
		{
			get
			{
				if(this.researchTrees == null)
				{
					// ResearchTrees and ResearchTypes are independent entries, and reading either
					// one leaves the other untouched.
					this.researchTrees = ORKCore.Data.Get<ResearchTreesSettings>();
				}
				return this.researchTrees;
			}
		}

		/// <summary>
		/// The BattleTargetSettings.
		/// </summary>
		public BattleTargetSettings TargetSettings
		{
			get
			{
				if(this.targetSettings == null)
				{
					// Asks the core for BattleTargetSettings and returns it as TargetSettings. The
					// property name and type name differ here.
					this.targetSettings = ORKCore.Data.Get<BattleTargetSettings>();
				}
				return this.targetSettings;
			}
		}

		/// <summary>
		/// The BattleCameraSettings.
		/// </summary>
		public BattleCameraSettings BattleCamera
		{
			get
			{
				if(this.battleCamera == null)
				{
					this.battleCamera = ORKCore.Data.Get<BattleCameraSettings>();
				}
				return this.battleCamera;
			}
		}

		/// <summary>
		/// The BattleSettings.
		/// </summary>
		public BattleSettings BattleSettings
		{
			get
			{
				if(this.battleSettings == null)
				{
					// BattleSettings is another property named after its type, resolved the same
					// way as GameSettings.
					this.battleSettings = ORKCore.Data.Get<BattleSettings>();
				}
				return this.battleSettings;
			}
		}

		/// <summary>
		/// The BattleSystemSettings.
		/// </summary>
		public BattleSystemSettings BattleSystem
		{
			get
			{
				if(this.battleSystem == null)
				{
					// BattleSystem is fetched on its own. The battle-related entries around it are
					// not loaded by this read.
					this.battleSystem = ORKCore.Data.Get<BattleSystemSettings>();
				}
				return this.battleSystem;
			}
		}

		/// <summary>
		/// The BattleSpotsSettings.
		/// </summary>
		public BattleSpotsSettings BattleSpots
		{
			get
			{
				if(this.battleSpots == null)
				{
					this.battleSpots = ORKCore.Data.Get<BattleSpotsSettings>();
				}
				return this.battleSpots;
			}
		}

		/// <summary>
		/// The BattleMenusSettings.
		/// </summary>
		public BattleMenusSettings BattleMenus
		{
			get
			{
				if(this.battleMenus == null)
				{
					// If BattleMenusSettings is never read, Get is never called for it, so unused
					// settings cost nothing in this class.
					this.battleMenus = ORKCore.Data.Get<BattleMenusSettings>();
				}
				return this.battleMenus;
			}
		}

		/// <summary>
		/// The BattleTextsSettings.
		/// </summary>
		public BattleTextsSettings BattleTexts
		{
			get
			{
				if(this.battleTexts == null)
				{
					this.battleTexts = ORKCore.Data.Get<BattleTextsSettings>();
				}
				return this.battleTexts;
			}
		}

		/// <summary>
		/// The BattleEndSettings.
		/// </summary>
		public BattleEndSettings BattleEnd
		{
			get
			{
				if(this.battleEnd == null)
				{
					// BattleEnd's field is set once and then returned unchanged on every later
					// read.
					this.battleEnd = ORKCore.Data.Get<BattleEndSettings>();
				}
				return this.battleEnd;
			}
		}

		/// <summary>
		/// The GUILayersSettings.
		/// </summary>
		public GUILayersSettings GUILayers
		{
			get
			{
				if(this.gUILayers == null)
				{
					// gUILayers keeps the property name GUILayers with only the first letter
					// lowered.
					this.gUILayers = ORKCore.Data.Get<GUILayersSettings>();
				}
				return this.gUILayers;
			}
		}

		/// <summary>
		/// The GUILayoutsSettings.
		/// </summary>
		public GUILayoutsSettings GUILayouts
		{
			get
			{
				if(this.gUILayouts == null)
				{
					this.gUILayouts = ORKCore.Data.Get<GUILayoutsSettings>();
				}
				return this.gUILayouts;
			}
		}

		/// <summary>
		/// The GUIBoxesSettings.
		/// </summary>
		public GUIBoxesSettings GUIBoxes
		{
			get
			{
				if(this.gUIBoxes == null)
				{
					// GUIBoxes, GUILayers and GUILayouts are three separate fetches, each
					// happening on its own first read.
					this.gUIBoxes = ORKCore.Data.Get<GUIBoxesSettings>();
				}
				return this.gUIBoxes;
			}
		}

		/// <summary>
		/// The MainMenuSettings.
		/// </summary>
		public MainMenuSettings MainMenu
		{
			get
			{
				if(this.mainMenu == null)
				{
					// MainMenu and SaveGameMenu below each cache their own settings type, with no
					// shared state between them.
					this.mainMenu = ORKCore.Data.Get<MainMenuSettings>();
				}
				return this.mainMenu;
			}
		}

		/// <summary>
		/// The SaveGameMenuSettings.
		/// </summary>
		public SaveGameMenuSettings SaveGameMenu
		{
			get
			{
				if(this.saveGameMenu == null)
				{
					this.saveGameMenu = ORKCore.Data.Get<SaveGameMenuSettings>();
				}
				return this.saveGameMenu;
			}
		}

		/// <summary>
		/// The LogTypesSettings.
		/// </summary>
		public LogTypesSettings LogTypes
		{
			get
			{
				if(this.logTypes == null)
				{
					// LogTypes, Logs and LogTexts are cached apart, so reading Logs leaves
					// logTypes null until LogTypes is read.
					this.logTypes = ORKCore.Data.Get<LogTypesSettings>();
				}
				return this.logTypes;
			}
		}

		/// <summary>
		/// The LogsSettings.
		/// </summary>
		public LogsSettings Logs
		{
			get
			{
				if(this.logs == null)
				{
					this.logs = ORKCore.Data.Get<LogsSettings>();
				}
				return this.logs;
			}
		}

		/// <summary>
		/// The LogTextsSettings.
		/// </summary>
		public LogTextsSettings LogTexts
		{
			get
			{
				if(this.logTexts == null)
				{
					// LogTexts stores whatever the core returns for LogTextsSettings and hands
					// that same reference back from then on.
					this.logTexts = ORKCore.Data.Get<LogTextsSettings>();
				}
				return this.logTexts;
			}
		}

		/// <summary>
		/// The SceneObjectTypesSettings.
		/// </summary>
		public SceneObjectTypesSettings SceneObjectTypes
		{
			get
			{
				if(this.sceneObjectTypes == null)
				{
					this.sceneObjectTypes = ORKCore.Data.Get<SceneObjectTypesSettings>();
				}
				return this.sceneObjectTypes;
			}
		}

		/// <summary>
		/// The SceneObjectsSettings.
		/// </summary>
		public SceneObjectsSettings SceneObjects
		{
			get
			{
				if(this.sceneObjects == null)
				{
					// SceneObjects does not require SceneObjectTypes to have been read first.
					this.sceneObjects = ORKCore.Data.Get<SceneObjectsSettings>();
				}
				return this.sceneObjects;
			}
		}

		/// <summary>
		/// The QuestSettings.
		/// </summary>
		public QuestSettings QuestSettings
		{
			get
			{
				if(this.questSettings == null)
				{
					// QuestSettings, like GameSettings, is a property with the same name as its
					// type, used as the type argument here.
					this.questSettings = ORKCore.Data.Get<QuestSettings>();
				}
				return this.questSettings;
			}
		}

		/// <summary>
		/// The QuestTypesSettings.
		/// </summary>
		public QuestTypesSettings QuestTypes
		{
			get
			{
				if(this.questTypes == null)
				{
					this.questTypes = ORKCore.Data.Get<QuestTypesSettings>();
				}
				return this.questTypes;
			}
		}

		/// <summary>
		/// The QuestsSettings.
		/// </summary>
		public QuestsSettings Quests
		{
			get
			{
				if(this.quests == null)
				{
					// Quests, QuestTypes and QuestTasks each keep their own field and fetch their
					// own type.
					this.quests = ORKCore.Data.Get<QuestsSettings>();
				}
				return this.quests;
			}
		}

		/// <summary>
		/// The QuestTasksSettings.
		/// </summary>
		public QuestTasksSettings QuestTasks
		{
			get
			{
				if(this.questTasks == null)
				{
					this.questTasks = ORKCore.Data.Get<QuestTasksSettings>();
				}
				return this.questTasks;
			}
		}

		/// <summary>
		/// The TextDisplaySettings.
		/// </summary>
		public TextDisplaySettings TextDisplaySettings
		{
			get
			{
				if(this.textDisplaySettings == null)
				{
					// TextDisplaySettings is fetched only when this property is first read, not
					// when the DataCache is created.
					this.textDisplaySettings = ORKCore.Data.Get<TextDisplaySettings>();
				}
				return this.textDisplaySettings;
			}
		}

		/// <summary>
		/// The CursorSettings.
		/// </summary>
		public CursorSettings CursorSettings
		{
			get
			{
				if(this.cursorSettings == null)
				{
					// CursorSettings stays cached after its first non-null fetch; the field is
					// never set back to null.
					this.cursorSettings = ORKCore.Data.Get<CursorSettings>();
				}
				return this.cursorSettings;
			}
		}

		/// <summary>
		/// The MenuSettings.
		/// </summary>
		public MenuSettings MenuSettings
		{
			get
			{
				if(this.menuSettings == null)
				{
					this.menuSettings = ORKCore.Data.Get<MenuSettings>();
				}
				return this.menuSettings;
			}
		}

		/// <summary>
		/// The TextCodeSettings.
		/// </summary>
		public TextCodeSettings TextCodes
		{
			get
			{
				if(this.textCodes == null)
				{
					// Asks for TextCodeSettings and exposes it as TextCodes.
					this.textCodes = ORKCore.Data.Get<TextCodeSettings>();
				}
				return this.textCodes;
			}
		}

		/// <summary>
		/// The CombatantSelectionsSettings.
		/// </summary>
		public CombatantSelectionsSettings CombatantSelections
		{
			get
			{
				if(this.combatantSelections == null)
				{
					this.combatantSelections = ORKCore.Data.Get<CombatantSelectionsSettings>();
				}
				return this.combatantSelections;
			}
		}

		/// <summary>
		/// The QuantitySelectionsSettings.
		/// </summary>
		public QuantitySelectionsSettings QuantitySelections
		{
			get
			{
				if(this.quantitySelections == null)
				{
					// QuantitySelections and CombatantSelections above each call Get with their
					// own type argument.
					this.quantitySelections = ORKCore.Data.Get<QuantitySelectionsSettings>();
				}
				return this.quantitySelections;
			}
		}

		/// <summary>
		/// The ShortcutSettings.
		/// </summary>
		public ShortcutSettings ShortcutSettings
		{
			get
			{
				if(this.shortcutSettings == null)
				{
					this.shortcutSettings = ORKCore.Data.Get<ShortcutSettings>();
				}
				return this.shortcutSettings;
			}
		}

		/// <summary>
		/// The MenuScreensSettings.
		/// </summary>
		public MenuScreensSettings MenuScreens
		{
			get
			{
				if(this.menuScreens == null)
				{
					// MenuScreens is filled independently of MenuSettings; reading one does not
					// fetch the other.
					this.menuScreens = ORKCore.Data.Get<MenuScreensSettings>();
				}
				return this.menuScreens;
			}
		}

		/// <summary>
		/// The HUDsSettings.
		/// </summary>
		public HUDsSettings HUDs
		{
			get
			{
				if(this.hUDs == null)
				{
					// hUDs keeps the property name HUDs with its first letter lowered, and is
					// filled on the first read as usual.
					this.hUDs = ORKCore.Data.Get<HUDsSettings>();
				}
				return this.hUDs;
			}
		}

		/// <summary>
		/// The ShopLayoutsSettings.
		/// </summary>
		public ShopLayoutsSettings ShopLayouts
		{
			get
			{
				if(this.shopLayouts == null)
				{
					// ShopLayouts and Shops below are separate entries, so reading Shops does not
					// load the layouts.
					this.shopLayouts = ORKCore.Data.Get<ShopLayoutsSettings>();
				}
				return this.shopLayouts;
			}
		}

		/// <summary>
		/// The ShopsSettings.
		/// </summary>
		public ShopsSettings Shops
		{
			get
			{
				if(this.shops == null)
				{
					// The last lazy fetch in the class. Once shops is non-null, later reads of
					// Shops skip this line.
					this.shops = ORKCore.Data.Get<ShopsSettings>();
				}
				// Returns the cached ShopsSettings, or null if the core has not yet supplied one.
				return this.shops;
			}
		}
	}
}
