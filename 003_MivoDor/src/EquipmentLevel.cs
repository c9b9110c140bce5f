namespace MivoDor
{
	/// <summary>
	/// An equipment level.<br />
	/// Is an extra instance of an equipment, independent from static bonuses and abilities.<br />
	/// Can add additional information, control some possible equipment settings, e.g. the availability of abilities per level.
	/// </summary>
	public class EquipmentLevel : BaseData
	{
		/// The level points needed to reach this level.
		[ORKEditorHelpAttribute("Level Points", "Points needed to reach this level.", "")]
		[ORKEditorInfoAttribute("Level Settings", "Settings for this equipment level.", "")]
		public int lvlPoints;

		/// The game event that will be performed when an instance of this equipment is created.
		[ORKEditorHelpAttribute("Init Game Event", "Select a game event that will be started when creating an instance of this equipment.\nThe game event will be performed after the equipment has been initialized, i.e. after setting equipment variables, durability, etc.\nThe player combatant will be used as 'Starting Object'.\nThe equipment is available as (local) selected data with the key 'action'.", "")]
		[ORKEditorInfoAttribute(separator = true, labelText = "Game Event Settings")]
		public AssetSource<ORKGameEvent> initGameEvent = new AssetSource<ORKGameEvent>();

		/// The game event that will be performed when an instance of this equipment is equipped.
		[ORKEditorHelpAttribute("Equip Game Event", "Select a game event that will be started when equipping this equipment.\nThe combatant the equipment is equipped on will be used as 'Starting Object'.\nThe equipment is available as (local) selected data with the key 'action'.", "")]
		public AssetSource<ORKGameEvent> equipGameEvent = new AssetSource<ORKGameEvent>();

		/// The game event that will be performed when an instance of this equipment is unequipped.
		[ORKEditorHelpAttribute("Unequip Game Event", "Select a game event that will be started when unequipping this equipment.\nThe combatant the equipment is equipped on will be used as 'Starting Object'.\nThe equipment is available as (local) selected data with the key 'action'.", "")]
		public AssetSource<ORKGameEvent> unequipGameEvent = new AssetSource<ORKGameEvent>();

		/// If true, this level overrides the equipment's entry description.
		[ORKEditorHelpAttribute("Own Description", "This level overrides the equipment's description.\nIf disabled, the level will use the equipment's description defined in the content information.", "")]
		[ORKEditorInfoAttribute("Override Description", "An equipment's level can override the description defined in the equipment's content information.", "")]
		public bool ownDescription = false;

		/// The level's own description, one per language.
		[ORKEditorHelpAttribute("Description", "Define the description.", "")]
		[ORKEditorInfoAttribute(endFoldout = true, isTextArea = true, callbackBefore = "textcodes:description")]
		[ORKEditorArrayAttribute(foldout = true, languageFoldout = true, dataType = ORKDataType.Language)]
		[ORKEditorLayoutAttribute("ownDescription", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] description;

		/// If true, this level overrides the equipment's prefab settings.
		[ORKEditorHelpAttribute("Own Prefab Settings", "This equipment level overrides the equipment's prefab settings.", "")]
		[ORKEditorInfoAttribute("Override Prefabs", "An equipment's level can override the prefab and viewer prefab of the equipment.", "")]
		public bool ownPrefab = false;

		/// The level's own prefab settings.
		[ORKEditorInfoAttribute(endFoldout = true, separator = true)]
		[ORKEditorLayoutAttribute("ownPrefab", true, endCheckGroup = true, autoInit = true)]
		public EquipmentPrefabSettings prefabSettings;

		/// If true, this level overrides the equipment's price settings.
		[ORKEditorHelpAttribute("Own Price", "This equipment level overrides the equipment's price settings.", "")]
		[ORKEditorInfoAttribute("Override Price", "An equipment's level can override the price settings of the equipment.", "")]
		public bool ownPrice = false;

		/// The level's own price settings.
		[ORKEditorInfoAttribute(endFoldout = true)]
		[ORKEditorLayoutAttribute("ownPrice", true, endCheckGroup = true, autoInit = true)]
		public PriceSettings price;

		/// If true, this level overrides the equipment's requirement settings.
		[ORKEditorHelpAttribute("Own Requirements", "This equipment level overrides the equipment's requirements.", "")]
		[ORKEditorInfoAttribute("Override Equip Requirements", "An equipment's level can override the equip requirements of the equipment.", "")]
		public bool ownEquipRequirements = false;

		/// The level's own equip requirements.
		[ORKEditorInfoAttribute(endFoldout = true, endFolds = 2)]
		[ORKEditorLayoutAttribute("ownEquipRequirements", true, endCheckGroup = true, autoInit = true)]
		public EquipRequirements equipRequirements;

		/// If true, the equipment uses durability settings.
		[ORKEditorHelpAttribute("Use Durability", "This equipment uses durability, i.e. it can wear off.\nWhen the equipment's durability reaches 0, it can stop giving bonuses, unequip or be destroyed.", "")]
		[ORKEditorInfoAttribute("Durability Settings", "An equipment can optionaly use durability (i.e. it can wear off).\nWhen using durability, the durability can be changed using the event system.\nWhen an equipment's durability reaches 0, it can stop giving bonuses, unequip or be destroyed.", "")]
		public bool useDurability = false;

		/// If true, an instance of the equipment will be automatically initialized when being created, e.g. added to the inventory.
		[ORKEditorHelpAttribute("Auto Init", "Automatically initialize the durability when an instance of the equipment is created in-game, e.g. when adding the equipment to an inventory or item box.\nAuto initialization will use the player combatant in formulas.\nEquipment is otherwise only initialized when being equipped on a combatant (which happens each time it's equipped).\nInitialization will set the maximum durability, depending on the state (e.g. not being initialize dbefore), the durability will also be set.", "")]
		[ORKEditorLayoutAttribute("useDurability", true)]
		public bool autoInitDurability = false;

		/// The state when it's durability reaches 0% (or it's worn off).
		[ORKEditorHelpAttribute("Outworn Action", "Select what happens if the durability reaches 0:\n- No Bonuses: The equipment's bonuses and abilities can't be used, and the equipment can't level up.\n- Unequip: The equipment will automatically be unequipped. It can't be equipped any longer.\n- Destroy: The equipment will be destroyed (i.e. lost).\n- None: The equipment can be used as if it wasn't outworn.\n'Unequip' will also block all bonuses from an equipment, i.e. bonuses will not be displayed in status value previews when an equipment is outworn.", "")]
		public EquipmentDurabilityType durabilityType = EquipmentDurabilityType.NoBonuses;

		/// The maximum durability.
		[ORKEditorInfoAttribute(endFoldout = true, separator = true, labelText = "Maximum Durability", label = new string[] { "The maximum durability this equipment can have (also the durability start value)." })]
		[ORKEditorLayoutAttribute(endCheckGroup = true, autoInit = true)]
		public FloatValue maxDurability;

		/// The type how the random status values bonuses are added.
		[ORKEditorHelpAttribute("Add Bonus Range", "Select:\n- All: All bonuses will be added (using chance check).\n- Random: Randomly selects one of the defined bonuses. If the chance misses, no bonus is added.\n- First: Only adds a number of defined bonuses that are added due to chance checks (checked in order they're set up).", "")]
		[ORKEditorInfoAttribute("Random Status Value Bonuses", "An equipment level can give random status value bonuses to an equipment.The bonuses are added to the equipment when it's first created (e.g. added to the inventory) and  when it's level changes.", "")]
		public AddRandomBonus svBonusType = AddRandomBonus.All;

		/// The random status value bonus count. Used with 'Random' and 'First'.
		[ORKEditorHelpAttribute("Add Count", "Define how many of the bonuses will be added.\nFor 'Random' it randomly selects the defined number of bonuses, if the chance misses, the bonus isn't added (a bonus isn't checked multiple times).\nFor 'First' it adds the defined number of bonuses that are added due to chance checks.", "")]
		[ORKEditorLimitAttribute(1, false)]
		[ORKEditorLayoutAttribute("svBonusType", AddRandomBonus.All, elseCheckGroup = true, endCheckGroup = true)]
		public int svBonusCount = 1;

		/// If true, the random status value bonuses of previous levels will be added to the equipment.
		[ORKEditorHelpAttribute("Add Previous Levels", "Add the random bonus of previous equipment levels when creating a new equipment in-game at this level.\nIf disabled, only the random bonus of this level will be added to new equipment that's created at this level.", "")]
		public bool svBonusAddPrevious = true;

		/// The random status value bonuses.
		[ORKEditorInfoAttribute(endFoldout = true)]
		public RandomStatusValueBonus[] randomSVBonus = new RandomStatusValueBonus[0];
		
		/// The type how the random attack attribute bonuses are added.
		[ORKEditorHelpAttribute("Add Bonus Range", "Select:\n- All: All bonuses will be added (using chance check).\n- Random: Randomly selects one of the defined bonuses. If the chance misses, no bonus is added.\n- First: Only adds a number of defined bonuses that are added due to chance checks (checked in order they're set up).", "")]
		[ORKEditorInfoAttribute("Random Attack Attribute Bonuses", "An equipment level can give random attack attribute bonuses to an equipment.The bonuses are added to the equipment when it's first created (e.g. added to the inventory) and  when it's level changes.", "")]
		public AddRandomBonus atkAttrBonusType = AddRandomBonus.All;

		/// The random attack attribute bonus count. Used with 'Random' and 'First'.
		[ORKEditorHelpAttribute("Add Count", "Define how many of the bonuses will be added.\nFor 'Random' it randomly selects the defined number of bonuses, if the chance misses, the bonus isn't added (a bonus isn't checked multiple times).\nFor 'First' it adds the defined number of bonuses that are added due to chance checks.", "")]
		[ORKEditorLimitAttribute(1, false)]
		[ORKEditorLayoutAttribute("atkAttrBonusType", AddRandomBonus.All, elseCheckGroup = true, endCheckGroup = true)]
		public int atkAttrBonusCount = 1;
		
		/// If true, the random attack attribute bonuses of previous levels will be added to the equipment.
		[ORKEditorHelpAttribute("Add Previous Levels", "Add the random bonus of previous equipment levels when creating a new equipment in-game at this level.\nIf disabled, only the random bonus of this level will be added to new equipment that's created at this level.", "")]
		public bool atkAttrBonusAddPrevious = true;
		
		/// The random attack attribute bonus.
		[ORKEditorInfoAttribute(endFoldout = true)]
		public RandomAttackAttributeBonus[] randomAtkAttrBonus = new RandomAttackAttributeBonus[0];
		
		/// The type how the random defence attribute bonuses are added.
		[ORKEditorHelpAttribute("Add Bonus Range", "Select:\n- All: All bonuses will be added (using chance check).\n- Random: Randomly selects one of the defined bonuses. If the chance misses, no bonus is added.\n- First: Only adds a number of defined bonuses that are added due to chance checks (checked in order they're set up).", "")]
		[ORKEditorInfoAttribute("Random Defence Attribute Bonuses", "An equipment level can give random defence attribute bonuses to an equipment.The bonuses are added to the equipment when it's first created (e.g. added to the inventory) and  when it's level changes.", "")]
		public AddRandomBonus defAttrBonusType = AddRandomBonus.All;

		/// The random defence attribute bonus count. Used with 'Random' and 'First'.
		[ORKEditorHelpAttribute("Add Count", "Define how many of the bonuses will be added.\nFor 'Random' it randomly selects the defined number of bonuses, if the chance misses, the bonus isn't added (a bonus isn't checked multiple times).\nFor 'First' it adds the defined number of bonuses that are added due to chance checks.", "")]
		[ORKEditorLimitAttribute(1, false)]
		[ORKEditorLayoutAttribute("defAttrBonusType", AddRandomBonus.All, elseCheckGroup = true, endCheckGroup = true)]
		public int defAttrBonusCount = 1;
		
		/// If true, the random defence attribute bonuses of previous levels will be added to the equipment.
		[ORKEditorHelpAttribute("Add Previous Levels", "Add the random bonus of previous equipment levels when creating a new equipment in-game at this level.\nIf disabled, only the random bonus of this level will be added to new equipment that's created at this level.", "")]
		public bool defAttrBonusAddPrevious = true;
		
		/// The random defence attribute bonus.
		[ORKEditorInfoAttribute(endFoldout = true)]
		public RandomDefenceAttributeBonus[] randomDefAttrBonus = new RandomDefenceAttributeBonus[0];

		/// The equipment part array, this equipment will add.
		[ORKEditorHelpAttribute("Equipment Part", "Select the equipment part that will be added.", "")]
		[ORKEditorArrayAttribute(false, "Add Equipment Part", "Adds an additional equipment part to the combatant.", "", "Remove", "Removes the equipment part.", "", isHorizontal = true)]
		public int[] addEquipmentPart = new int[0];

		/// The equipment part array, this equipment will block.
		[ORKEditorHelpAttribute("Blocked Part", "Select the equipment part that will be blocked.", "")]
		[ORKEditorArrayAttribute(false, "Add Blocked Part", "Adds a blocked equipment part to the combatant.", "", "Remove", "Removes the blocked equipment part.", "", isHorizontal = true)]
		public int[] blockedEquipmentPart = new int[0];

		/// Set attack attribute settings.
		[ORKEditorInfoAttribute("Attribute Settings", "Change a combatant's defence attributes or the attack attributes of status value changes (abilities/items that allow effect attributes).", "", labelText = "Set Attack Attributes")]
		public AttackAttributeSelection[] setAtkAttribute = new AttackAttributeSelection[0];

		/// <summary>
		/// Each selection replaces the combatant's defence attribute settings while this level is
		/// equipped; older saves stored it under 'setDefenceAttribute' and are converted in
		/// SetData.
		/// </summary>
		[ORKEditorInfoAttribute(separator = true, labelText = "Set Defence Attributes", endFoldout = true)]
		public DefenceAttributeSelection[] setDefAttribute = new DefenceAttributeSelection[0];

		/// <summary>
		/// Static bonuses of this level, kept apart from the random bonuses above, which are rolled
		/// once per equipment instance.
		/// </summary>
		public BonusSettings bonus = new BonusSettings();

		/// If true, the conditions of the status effect changes will be checked using the equipment variables of this equipment. Object variables will still count.
		[ORKEditorHelpAttribute("Use Equipment Variables", "Variable conditions of the status effect changes will use equipment variables instead of global variables.\nUsing object variables of the combatant will still use the object variables, regardless of this setting.", "")]
		[ORKEditorInfoAttribute("Status Effect Settings", "An equipment can grant auto status effects and status effect immunity to a combatant who wears it.", "")]
		public bool effectUseEquipVariables = false;

		/// The equipment's auto status effects.
		[ORKEditorInfoAttribute(separator = true, endFoldout = true)]
		public AutoEffects autoEffects = new AutoEffects();

		/// The equipment abilities that allows this equipment's wearer to use custom abilities, while equipped.
		[ORKEditorInfoAttribute("Equipment Abilities", "An equipment can allow its wearer to use abilities while equipped.\nYou can add multiple abilities to every equipment. Those abilities can be bound to certain requirements.\nThe equipment is available as selected data with the key 'equipment' in battle events and formulas used by the ability.", "", endFoldout = true)]
		public EquipmentAbility[] equipmentAbility = new EquipmentAbility[0];

		/// The battle sounds the combatant overrides, while equipped.
		[ORKEditorInfoAttribute("Battle Sounds", "An equipped equipment can override a combatant's audio clips.\nThe added sound types will be overridden.", "", endFoldout = true)]
		[ORKEditorArrayAttribute(false, "Add Sound", "Adds a sound to the list.", "", "Remove", "Removes this sound.", "", isCopy = true, isMove = true, foldout = true, foldoutText = new string[] { "Sound", "The sound is played if the selected sound type is played on the combatant.", "" })]
		public Animations.Sound[] battleSound = new Animations.Sound[0];

		/// If true, the variable changes of previous levels will be used by the levelup equipment changes settings.
		[ORKEditorHelpAttribute("Use Previous Levels", "Use the variable changes of previous equipment levels when creating a new equipment in-game at this level.\nIf disabled, only the variable changes of this level will be used for an equipment that's created at this level.", "")]
		[ORKEditorInfoAttribute("Equipment Variables", "Equipment variables are attached to the individual equipments.\nThey can be used in events and formulas by using the 'Selected' variable origin if they are set as selected data of the event.", "")]
		public bool variableUsePrevious = true;

		/// The variable changes of the equipment level.
		[ORKEditorInfoAttribute(endFoldout = true)]
		public ShortcutVariableChanges variableSettings = new ShortcutVariableChanges();

		/// <summary>
		/// Loads the level settings, then converts keys from older data layouts into the current
		/// fields.
		/// </summary>
		public override void SetData(DataObject data)
		{
			// The base load must run first, since the upgrade steps below only fill in or override
			// what it could not read.
			base.SetData(data);

			// upgrade save
			if (data.Contains<bool>("variableSave"))
			{
				// Older data stored variable changes directly on the level; reading the same data
				// object into variableSettings moves them over.
				variableSettings.SetData(data);
			}
			// Older defence attribute settings are converted to the current selection format,
			// replacing what the base load set.
			if (data.ContainsArray<DataObject>("setDefenceAttribute"))
			{
				setDefAttribute = DefenceAttributeSelection.UpgradeData(data, "setDefenceAttribute");
			}
			// upgrade own viewer -> own prefab
			if (data.Contains<bool>("ownViewerPrefab"))
			{
				// Get leaves the reference unchanged when the key can't be read, so the default
				// must be false to avoid enabling the override by accident.
				bool ownViewer = false;
				data.Get("ownViewerPrefab", ref ownViewer);
				if (ownViewer)
				{
					ownPrefab = true;
				}
			}
			// Old data had no prefab settings object, so a level that now overrides prefabs would
			// otherwise hold null; the old prefab fields are read from the same data object.
			if (ownPrefab && prefabSettings == null)
			{
				prefabSettings = new EquipmentPrefabSettings();
				prefabSettings.prefab.SetData(data);
			}

			// upgrade game event system
			initGameEvent.Upgrade(data, "initGameEvent");
			equipGameEvent.Upgrade(data, "equipGameEvent");
			// Converts old game event references to asset sources; it runs after the base load so
			// an existing asset reference isn't replaced by an unset one.
			unequipGameEvent.Upgrade(data, "unequipGameEvent");
		}

		/// <summary>
		/// Gets a copy of this equipment level.
		/// </summary>
		/// <returns>The copy of this equipment level.</returns>
		public EquipmentLevel GetCopy()
		{
			// The copy is made by a data round trip, so it owns none of this level's arrays or
			// settings objects, and the upgrade steps in SetData run on it as well.
			EquipmentLevel copy = new EquipmentLevel();
			copy.SetData(this.GetData());
			return copy;
		}

		/// <summary>
		/// Adds random bonuses to the specified status value array.
		/// </summary>
		/// <param name="sv">The status value array to add the bonus to.</param>
		public void GetRandomStatusValueBonus(ref int[] sv)
		{
			// 'All' rolls every bonus on its own chance, so any number of them, including none,
			// can be added.
			if(svBonusType == AddRandomBonus.All)
			{
				for(int i = 0; i < randomSVBonus.Length; ++i)
				{
					randomSVBonus[i].GetBonus(ref sv);
				}
			}
			else if(AddRandomBonus.Random == svBonusType)
			{
				// Without this check an empty list would reach Range(0, 0) and then an index out
				// of range.
				if(randomSVBonus.Length > 0)
				{
					// A count of 1 takes one index straight away, without building the index list
					// below.
					if(svBonusCount == 1)
					{
						// one random
						randomSVBonus[UnityWrapper.Range(0, randomSVBonus.Length)].GetBonus(ref sv);
					}
					else
					{
						// random list
						System.Collections.Generic.List<int> randomBonus = new System.Collections.Generic.List<int>();
						// A list of the remaining indices lets each bonus be drawn at most once.
						for(int i = 0; i < randomSVBonus.Length; ++i)
						{
							randomBonus.Add(i);
						}
						// A count larger than the number of bonuses stops once the list is empty.
						// A failed chance check still uses up a draw. With 5 bonuses and a count
						// of 3, three different bonuses are tried and 0 to 3 are added.
						for(int i = 0; i < svBonusCount && randomBonus.Count > 0; ++i)
						{
							// Range with int arguments excludes the maximum, so this always gives
							// a valid list position.
							int index = randomBonus[UnityWrapper.Range(0, randomBonus.Count)];

							// Remove takes the value out, not the position; the values are unique
							// indices, so the one just drawn is removed.
							randomBonus.Remove(index);
							randomSVBonus[index].GetBonus(ref sv);
						}
					}
				}
			}
			else if(AddRandomBonus.First == svBonusType)
			{
				// Only bonuses that pass their chance check count. Bonuses are tried in order
				// until the count is met, so later ones are reached only when earlier ones miss.
				int count = 0;
				for(int i = 0; i < randomSVBonus.Length; ++i)
				{
					if(randomSVBonus[i].GetBonus(ref sv))
					{
						++count;
						if(count >= svBonusCount)
						{
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds random bonuses to the specified attack attribute array.
		/// </summary>
		/// <param name="attr">The attack attribute array to add the bonus to.</param>
		public void GetRandomAttackAttributeBonus(ref AttributeChange[] attr)
		{
			// The same selection rules as the status value bonuses apply to attack attributes:
			// 'All' rolls each one on its own chance.
			if(atkAttrBonusType == AddRandomBonus.All)
			{
				for(int i = 0; i < randomAtkAttrBonus.Length; ++i)
				{
					randomAtkAttrBonus[i].GetBonus(ref attr);
				}
			}
			else if(AddRandomBonus.Random == atkAttrBonusType)
			{
				// Guards against drawing from an empty list, which would index out of range.
				if(randomAtkAttrBonus.Length > 0)
				{
					if(atkAttrBonusCount == 1)
					{
						// one random
						randomAtkAttrBonus[UnityWrapper.Range(0, randomAtkAttrBonus.Length)].GetBonus(ref attr);
					}
					else
					{
						// random list
						System.Collections.Generic.List<int> randomBonus = new System.Collections.Generic.List<int>();
						// Indices are drawn without repeats; a missed chance still uses up one of
						// the count.
						for(int i = 0; i < randomAtkAttrBonus.Length; ++i)
						{
							randomBonus.Add(i);
						}
						for(int i = 0; i < atkAttrBonusCount && randomBonus.Count > 0; ++i)
						{
							int index = randomBonus[UnityWrapper.Range(0, randomBonus.Count)];

							randomBonus.Remove(index);
							randomAtkAttrBonus[index].GetBonus(ref attr);
						}
					}
				}
			}
			else if(AddRandomBonus.First == atkAttrBonusType)
			{
				// Goes in order and stops once atkAttrBonusCount bonuses have passed their chance
				// check.
				int count = 0;
				for(int i = 0; i < randomAtkAttrBonus.Length; ++i)
				{
					if(randomAtkAttrBonus[i].GetBonus(ref attr))
					{
						++count;
						if(count >= atkAttrBonusCount)
						{
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds random bonuses to the specified defence attribute array.
		/// </summary>
		/// <param name="attr">The defence attribute array to add the bonus to.</param>
		public void GetRandomDefenceAttributeBonus(ref AttributeChange[] attr)
		{
			// The same selection rules apply to defence attributes: 'All' rolls each bonus on its
			// own chance.
			if(defAttrBonusType == AddRandomBonus.All)
			{
				for(int i = 0; i < randomDefAttrBonus.Length; ++i)
				{
					randomDefAttrBonus[i].GetBonus(ref attr);
				}
			}
			else if(AddRandomBonus.Random == defAttrBonusType)
			{
				// Guards against drawing from an empty list, which would index out of range.
				if(randomDefAttrBonus.Length > 0)
				{
					if(defAttrBonusCount == 1)
					{
						// one random
						randomDefAttrBonus[UnityWrapper.Range(0, randomDefAttrBonus.Length)].GetBonus(ref attr);
					}
					else
					{
						// random list
						System.Collections.Generic.List<int> randomBonus = new System.Collections.Generic.List<int>();
						// Indices are drawn without repeats; a missed chance still uses up one of
						// the count.
						for(int i = 0; i < randomDefAttrBonus.Length; ++i)
						{
							randomBonus.Add(i);
						}
						for(int i = 0; i < defAttrBonusCount && randomBonus.Count > 0; ++i)
						{
							int index = randomBonus[UnityWrapper.Range(0, randomBonus.Count)];

							randomBonus.Remove(index);
							randomDefAttrBonus[index].GetBonus(ref attr);
						}
					}
				}
			}
			else if(AddRandomBonus.First == defAttrBonusType)
			{
				// Goes in order and stops once defAttrBonusCount bonuses have passed their chance
				// check.
				int count = 0;
				for(int i = 0; i < randomDefAttrBonus.Length; ++i)
				{
					if(randomDefAttrBonus[i].GetBonus(ref attr))
					{
						++count;
						if(count >= defAttrBonusCount)
						{
							break;
						}
					}
				}
			}
		}
	}
}
