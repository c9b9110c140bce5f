namespace MivoDor
{
	/// <summary>
	/// A class of combatants: its class level development, abilities, attribute start values,
	/// bonuses and control maps.
	/// </summary>
	public class Class : BaseLanguageData, IContent, IContentSimple
	{
		/// <summary>
		/// The class uses own class levels.
		/// </summary>
		[ORKEditorHelp("Use Class Level", "The class uses own class levels with a status development.", "")]
		[ORKEditorInfo("Class Level Settings", "Define the class level of this class.", "")]
		public bool useClassLevel = false;

		/// <summary>
		/// The status development of the class level.
		/// </summary>
		[ORKEditorHelp("Status Development", "Select the status development used for the class level.", "")]
		[ORKEditorInfo(dataType = ORKDataType.StatusDevelopments)]
		[ORKEditorLayout("useClassLevel", true, endCheckGroup = true)]
		public int statusDevelopmentID = 0;

		/// <summary>
		/// Use an own class level up bonus.
		/// </summary>
		[ORKEditorHelp("Own Level Up", "Use an own class level up bonus instead of the default one.", "")]
		public bool ownLvlUp = false;

		/// <summary>
		/// The class level up bonus.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("ownLvlUp", true, endCheckGroup = true, autoInit = true)]
		public LevelUpBonus lvlUp;

		/// <summary>
		/// The abilities learned by the class.
		/// </summary>
		[ORKEditorInfo("Ability Development", "Define the abilities learned by this class.", "", endFoldout = true)]
		public LearnAbilitySetting abilityDevelopment = new LearnAbilitySetting();

		/// <summary>
		/// The class has a class ability, available to combatants of the class.
		/// </summary>
		[ORKEditorHelp("Use Class Ability", "Combatants of this class can use a class ability.", "")]
		[ORKEditorInfo("Class Ability", "Define the class ability of this class.", "")]
		public bool useClassAbility = false;

		/// <summary>
		/// The class ability.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout("useClassAbility", true, endCheckGroup = true, autoInit = true)]
		public AbilitySelection classAbility;

		/// <summary>
		/// The start values of attack attributes.
		/// </summary>
		[ORKEditorInfo("Attribute Settings", "Define the start values of attack and defence attributes.", "")]
		public AtkAttrStartValue[] atkAttrStart = new AtkAttrStartValue[0];

		/// <summary>
		/// The start values of defence attributes.
		/// </summary>
		[ORKEditorInfo(endFoldout = true)]
		public DefAttrStartValue[] defAttrStart = new DefAttrStartValue[0];

		/// <summary>
		/// The equipment parts that are available.
		/// </summary>
		[ORKEditorInfo("Available Equipment", "Define the equipment parts, weapons and armors that are available.", "", endFoldout = true)]
		public AvailableEquipment availableEquipment = new AvailableEquipment();

		/// <summary>
		/// The status bonuses of the class.
		/// </summary>
		[ORKEditorInfo("Bonus Settings", "Define the status bonuses of this class.", "", endFoldout = true)]
		public BonusSettings bonus = new BonusSettings();

		/// <summary>
		/// The status effects always applied to members of the class.
		/// </summary>
		[ORKEditorInfo("Auto Status Effects", "Define status effects that are applied automatically.", "", endFoldout = true)]
		public AutoEffects autoEffects = new AutoEffects();

		/// <summary>
		/// Places new shortcuts automatically in shortcut slots.
		/// </summary>
		[ORKEditorInfo("Auto Shortcut Slots", "Place new shortcuts automatically in shortcut slots.", "", endFoldout = true)]
		public AutoShortcutSlots[] autoShortcutSlots = new AutoShortcutSlots[0];

		/// <summary>
		/// The control maps used while a member of the class is the player.
		/// </summary>
		[ORKEditorHelp("Control Map", "Select a control map used while a combatant of this class is the player.", "")]
		[ORKEditorInfo("Control Maps", "Define the control maps of this class.", "", dataType = ORKDataType.ControlMaps, endFoldout = true)]
		public int[] controlMapID = new int[0];

		/// <summary>
		/// Creates a class.
		/// </summary>
		public Class()
		{
		}

		/// <summary>
		/// Creates a class with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public Class(string name) : base(name)
		{
		}

		/// <summary>
		/// The type ID, classes have no types.
		/// </summary>
		public int TypeID
		{
			get { return -1; }
		}

		/// <summary>
		/// The status development of the class level, <c>null</c> without class levels.
		/// </summary>
		public StatusDevelopment Development
		{
			get
			{
				return this.useClassLevel && this.statusDevelopmentID >= 0 &&
					this.statusDevelopmentID < ORK.StatusDevelopments.Count ?
					ORK.StatusDevelopments.Get(this.statusDevelopmentID) : null;
			}
		}

		/// <summary>
		/// Gets the type content, classes have no types.
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return null;
		}

		/// <summary>
		/// Gets the information text (empty for classes).
		/// </summary>
		/// <param name="c">The combatant the information is shown to.</param>
		public string GetInfo(Combatant c)
		{
			return "";
		}
	}
}
