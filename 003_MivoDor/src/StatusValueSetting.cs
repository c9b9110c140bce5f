/*
 * Holds the editor-configured definition of one status value, together with runtime helpers that
 * read it. Both constructors set the same defaults. SetData loads saved data through the base
 * class, then translates deprecated keys into the current fields. The type field decides which
 * settings groups apply. At runtime, GetExperience scales earned experience by the nearest level
 * difference factor. ShowFlyingText and ShowBlockFlyingText use the first flying text group that
 * matches the combatant. UseChangeEvents starts this value's game events plus any matching events
 * in the combatant's own settings.
 */
using System;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Status value setting.
	/// </summary>
	public class StatusValueSetting : BaseLanguageData, IContent, IContentSimple
	{
		/// <summary>
		/// The defaults describe a normal status value ranging from 0 to int.MaxValue that starts
		/// at 100 percent of its maximum. It has no experience behaviour, empty event and flying
		/// text arrays, and no own number format. The barrier, expLevelFactor, preview text and
		/// console text fields are left unassigned here.
		/// </summary>
		public StatusValueSetting()
		{
			statusTypeID = 0;
			hidden = false;
			
			type = StatusValueType.Normal;
			
			useOtherMinMax = false;
			otherMinID = 0;
			otherMaxID = 0;
			minValue = 0;
			maxValue = int.MaxValue;

			combined = false;
			combinedFormulaID = 0;
			initialValueCombined = 0;

			maxStatusID = 0;
			
			deathOn = StatusValueDeathType.None;
			
			startValue = 100;
			startSetIn = ValueSetter.Percent;

			noRegeneration = false;
			
			animateDamage = true;
			
			expType = ExperienceType.None;

			expNoneMaxType = NoneExperienceMaxType.NextLevel;
			expEarnOnLevelUp = false;
			expNoneClassDev = false;
			
			expFromMinimum = false;
			
			initExpToLevel = true;

			useLevelDifference = false;
			lvlDiffClass = false;  

			ownNumberFormat = false;
			valueFormat = "0";
			percentFormat = "0";
			
			changeEvent = new StatusValueChangeEvent[0];

			countToValue = false;
			countInterpolate = EaseType.Linear;
			countTime = 0.5f;
			countDelay = 0.0f;
			countSmoothBars = false;
			
			realValueCount = false;
			
			bar = new ValueBar();
			
			flyingText = new FlyingTextGroup<StatusValueFlyingTextSettings>[0];
			
			previewOwnNoChangeValueText = false;
			previewUseNoChangeValueText = false;

			previewOwnNoChangeChangeText = false;
			previewUseNoChangeChangeText = false;
			
			consoleIgnoreZeroDamage = false;
			
			ownConsoleIncrease = false;
			
			ownConsoleDecrease = false;
			
			ownConsoleSet = false;
		}
		
		/// <summary>
		/// Sets the same defaults as the parameterless constructor once the base class has taken
		/// the name. A default changed in one constructor has to be changed in the other to keep
		/// new instances consistent.
		/// </summary>
		public StatusValueSetting(string name) : base(name)
		{
			statusTypeID = 0;
			hidden = false;

			type = StatusValueType.Normal;
			
			useOtherMinMax = false;
			otherMinID = 0;
			otherMaxID = 0;
			minValue = 0;
			maxValue = int.MaxValue;
	
			combined = false;
			combinedFormulaID = 0;
			initialValueCombined = 0;
		
			maxStatusID = 0;
			
			deathOn = StatusValueDeathType.None;
			
			startValue = 100;
			startSetIn = ValueSetter.Percent;
		
			noRegeneration = false;
			
			animateDamage = true;
			
			expType = ExperienceType.None;

			expNoneMaxType = NoneExperienceMaxType.NextLevel;
			expEarnOnLevelUp = false;
			expNoneClassDev = false;
			
			expFromMinimum = false;
			
			initExpToLevel = true;

			useLevelDifference = false;
			lvlDiffClass = false;

			ownNumberFormat = false;
			valueFormat = "0";
			percentFormat = "0";
			
			changeEvent = new StatusValueChangeEvent[0];

			countToValue = false;
			countInterpolate = EaseType.Linear;
			countTime = 0.5f;
			countDelay = 0.0f;
			countSmoothBars = false;
			
			realValueCount = false;
			
			bar = new ValueBar();
			
			flyingText = new FlyingTextGroup<StatusValueFlyingTextSettings>[0];
			
			previewOwnNoChangeValueText = false;
			previewUseNoChangeValueText = false;
			
			previewOwnNoChangeChangeText = false;
			previewUseNoChangeChangeText = false;
			
			consoleIgnoreZeroDamage = false;
			
			ownConsoleIncrease = false;
			
			ownConsoleDecrease = false;
			
			ownConsoleSet = false;
		}
		
		/// <summary>
		/// The base data is read first. The deprecated section only overrides fields when an old
		/// key is present, so data saved without those keys keeps whatever the base call loaded.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			#region deprecated
			// The old killChar flag maps to OnMinimum only when it is true; a stored false leaves
			// deathOn as it was.
			if (data.Contains<bool>("killChar"))
			{
				bool kill = false;
				data.Get("killChar", ref kill);
				if (kill == true)
				{
					this.deathOn = StatusValueDeathType.OnMinimum;
				}
			}

			if (data.Contains<bool>("levelUp"))
			{
				bool lvlup = false;
				data.Get("levelUp", ref lvlup);
				if (lvlup == true)
				{
					this.expType = ExperienceType.Level;
				}
			}

			// This is checked after levelUp, so when both old flags are true the class level wins
			// and expType ends as ClassLevel.
			if (data.Contains<bool>("levelUpClass"))
			{
				bool lvlupclass = false;
				data.Get("levelUpClass", ref lvlupclass);
				if (lvlupclass == true)
				{
					this.expType = ExperienceType.ClassLevel;
				}
			}
			
			// Either old key means flying text was stored in the flat layout. The array is
			// replaced by a single group whose settings read their values from the same data
			// object, dropping whatever groups the array held before.
			if(data.Contains<bool>("useAddFlyingText") || data.Contains<bool>("useAddNotification"))
			{
				this.flyingText = new FlyingTextGroup<StatusValueFlyingTextSettings>[1];
				this.flyingText[0] = new FlyingTextGroup<StatusValueFlyingTextSettings>();
				this.flyingText[0].settings.SetData(data);
				
				// Older data named these flags with a Notification suffix. They are read after the
				// settings' own SetData, so their values take precedence in the single group's
				// FlyingText fields.
				if(data.Contains<bool>("useAddNotification"))
				{
					data.Get("useAddNotification", ref this.flyingText[0].settings.useAddFlyingText);
					data.Get("useCritAddNotification", ref this.flyingText[0].settings.useCritAddFlyingText);
					data.Get("useSubNotification", ref this.flyingText[0].settings.useSubFlyingText);
					data.Get("useCritSubNotification", ref this.flyingText[0].settings.useCritSubFlyingText);
					data.Get("ownBlockNotification", ref this.flyingText[0].settings.ownBlockFlyingText);
					data.Get("useBlockNotification", ref this.flyingText[0].settings.useBlockFlyingText);
				}
			}
			#endregion
		}
		
		#region IContent
		#region variables
		#region status
		[ORKEditorHelp("Status Type", "Select the status type of this status value.\nOnly the 'Type' has influence on this status value's functionality, the 'Status Type' is only used for displaying information (e.g. to display a list of status values in a HUD).", "")]
		public int statusTypeID;

		[ORKEditorHelp("Hidden", "This status value is hidden from the player.\nIt wont be displayed in any listing (e.g. in HUDs), only if printed directly using text codes or when specifically selected.", "")]
		public bool hidden;
		#endregion status
		
		#region type
		/// <summary>
		/// IsNormal, IsConsumable and IsExperience all read this field, and the editor layouts show
		/// the normal, consumable and experience groups only for the matching type.
		/// </summary>
		[ORKEditorHelp("Type", "The type of the status value.\n- Normal: Used for standard status values like strength or maximum HP. Can optionally use a formula.\n- Consumable: Used for status values that are consumed by attacks or skills, e.g. Health Points (HP). Can decide if a combatant dies.\n- Experience: Used for experience status values. Can decide when a characters level rises.", "")]
		[ORKEditorInfo(separator = true,
		               isEnumToolbar = true,
		               callbackAfter = "edit:minmaxvalue")]
		public StatusValueType type;
		
		
		[ORKEditorHelp("Use Other Status Values", "Use other 'Normal' type status values as this status value's minimum and maximum value.\nThe current value of the selected status values will be used - this allows creating flexible minimum/maximum values, e.g. for MaxHP upgrades.", "")]
		[ORKEditorInfo(hide = true)]
		[ORKEditorLayout("type", StatusValueType.Normal, endCheckGroup = true, setDefault = true, defaultValue = false)]
		public bool useOtherMinMax;

		[ORKEditorHelp("Min Status Value", "Select the 'Normal' type status value that will be used as this status value's minimum value.", "")]
		[ORKEditorLayout("useOtherMinMax", true)]
		public int otherMinID;

		[ORKEditorHelp("Max Status Value", "Select the 'Normal' type status value that will be used as this status value's maximum value.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public int otherMaxID;
		
		/// <summary>
		/// With the constructor defaults the range is 0 to int.MaxValue, so a fresh value is
		/// effectively bounded only from below.
		/// </summary>
		[ORKEditorHelp("Minimum Value", "The lowest value this status value can have.", "")]
		[ORKEditorInfo(hide = true)]
		public int minValue;

		[ORKEditorHelp("Maximum Value", "The highest value this status value can have.", "")]
		[ORKEditorInfo(hide = true)]
		public int maxValue;

		[ORKEditorHelp("Combined Value", "Use a formula to calculate the final value of the status value.\nIf disabled, only the value of the status value itself is used.", "")]
		[ORKEditorInfo(separator = true,
		               labelText = "Normal Settings")]
		[ORKEditorLayout("type", StatusValueType.Normal, setDefault = true, defaultValue = false)]
		public bool combined;
		
		[ORKEditorHelp("Formula", "Select the formula to calculate the final value of the status value.\nIt's recommended to only use 'Normal' type status values in the formula, because changes to other values wont cause a recalculation of the combined value. The formula will be calculated after applying all bonuses to the status values.\nThe combined value itself can still have a status development or bonuses, and you can use items to change the base value of the status value.\nUse the status value in the calculation to incorporate it into the result.", "")]
		[ORKEditorLayout("combined", true)]
		public int combinedFormulaID;
		
		[ORKEditorHelp("Initial Value", "The initial value passed to the formula.\nThe formula will use the initial value as it's base and start the calculation with that value.", "")]
		[ORKEditorLayout(endCheckGroup = true, endGroups = 2)]
		public float initialValueCombined;
		
		/// <summary>
		/// For consumable values this ties the upper bound to another status value's current value,
		/// not to the fixed maxValue.
		/// </summary>
		[ORKEditorHelp("Max Status Value", "Defines a consumables status values maximum status value.\nA consumable status value can't become higher then it's maximum status value current value.", "")]
		[ORKEditorLayout("type", StatusValueType.Consumable)]
		public int maxStatusID;
		
		[ORKEditorHelp("Death On", "Select if and when a combatant dies from this status value:\n- None: The combatant doesn't die related to this status value.\n- On Minimum: The combatant dies when the status value reaches its minimum.\n- On Maximum: The combatant dies when the status value reaches its maximum.", "")]
		[ORKEditorLayout(setDefault = true, defaultValue = StatusValueDeathType.None)]
		public StatusValueDeathType deathOn;
		
		/// <summary>
		/// With the defaults of 100 and Percent, a new value starts at its full maximum. Switching
		/// startSetIn to Value would make it start at exactly 100.
		/// </summary>
		[ORKEditorHelp("Start Value", "The start value used to initialize the status value.", "")]
		public int startValue;

		[ORKEditorHelp("Set In", "Either set the value in Percent of the maximum status value or the given Value.\nE.g. a start value of 50 set in Percent will initialize the status value with 50 % of it's maximum status value.", "")]
		[ORKEditorInfo(isEnumToolbar = true,
		               toolbarWidth = 75)]
		public ValueSetter startSetIn;

		[ORKEditorHelp("No Regeneration", "This status value wont be reset to it's maximum upon regeneration (e.g. level up, 'Regenerate' event step).", "")]
		public bool noRegeneration;
		
		[ORKEditorHelp("Animate Damage", "Decreasing this status value by user/target changes of abilities or items will play a damage animation.\nPlease note that 'Use Costs' of abilities never play damage animations.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool animateDamage;
		
		[ORKEditorHelp("Experience Type", "Select the experience type:\n- None: Doesn't automatically level up.\n- Level: Automatically increases the combatant's level.\n- Class Level: Automatically increases the combatant's class level.", "")]
		[ORKEditorInfo(callbackAfter = "check:exptype",
		               separator = true,
		               labelText = "Experience Settings")]
		[ORKEditorLayout("type", StatusValueType.Experience)]
		public ExperienceType expType;

		[ORKEditorHelp("Max Value Type", "Select how the maximum value is defined:\n- Next Level: The value of the next level (defined in the status development).\n- Current Level: The value of the current level (defined in the status development).\n- Max Value: The maximum value of this status value.", "")]
		[ORKEditorLayout("expType", ExperienceType.None)]
		public NoneExperienceMaxType expNoneMaxType;
		
		[ORKEditorHelp("Earn on Level Up", "This 'Experience' status value will increase on level up like a 'Normal' type status value.\nE.g.: use this for experience points that are received on level up and can be spent for upgrading/learing abilities.\nThe amount earned on level up is defined by the combatant's status development. The combatant will receive the difference between the current level and the previous level.", "")]
		[ORKEditorLayout(setDefault = true, defaultValue = false)]
		public bool expEarnOnLevelUp;
		
		[ORKEditorHelp("Class Development", "This 'None' experience is bound to the class level, i.e. the maximum value will increase based on the class status development.\nIf disabled, the maximum value will increase based on the combatant's status development.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public bool expNoneClassDev;

		[ORKEditorHelp("From Minimum", "When leveling up, this status value will restart from the minimum value.\nIf disabled, the status value will continue to grow, using the previous level's maximum value as minimum.", "")]
		public bool expFromMinimum;
		
		[ORKEditorHelp("Init to Level", "This experience status value will be initialized to the value according to the combatant's level and status development.\nIf disabled, the minimum value will be used.\nThis only happens when a combatant is created or initialized to a level.", "")]
		public bool initExpToLevel;

		/// <summary>
		/// Only GetExperience reads this. It has no effect unless expLevelFactor also holds at
		/// least one entry.
		/// </summary>
		[ORKEditorHelp("Use Level Differences", "Define level difference factors to change the received experience based on the level difference between defeated combatant and the combatant receiving the experience.", "")]
		[ORKEditorInfo(separator = true,
		               labelText = "Receiving Level Difference Factors")]
		public bool useLevelDifference;
		
		[ORKEditorHelp("Use Class Level", "Use the class level difference.\nIf disabled, the base level difference is used.", "")]
		[ORKEditorLayout("useLevelDifference", true)]
		public bool lvlDiffClass;
		
		/// <summary>
		/// Entry order matters only for ties in GetExperience, where the earlier factor wins.
		/// </summary>
		[ORKEditorArray(false, "Add Level Factor", "Adds a level difference factor.\nLevel difference factors are used to change the received experience based on the level difference between defeated combatant and the combatant receiving the experience.", "", "Remove", "Removes this level difference factor.", "",
		                isMove = true,
		                isCopy = true,
		                noRemoveCount = 1,
		                foldout = true,
		                foldoutText = new string[]{"Level Difference Factor",
				"Level difference factors are used to change the received experience based on the level difference between defeated combatant and the combatant receiving the experience.\nThe nearest level difference is used - e.g. if the receiving combatant is 10 levels below the defeated combatant and the lowest defined level difference is -5, it's factor will be used.",
				""})]
		[ORKEditorLayout(endCheckGroup = true, endGroups = 2, autoInit = true, autoSize = 1)]
		public LevelDifferenceFactor[] expLevelFactor;
		#endregion type
		
		#region barrier
		[ORKEditorInfo("Barrier Settings",
		               "A 'Consumable' type status value can use other 'Consumable' type status values as barriers.\nA barrier status value will consume damage directed at this status value until it reaches its defined minimum value. How much of the damage will be consumed can be defined in percent.",
		               "",
		               endFoldout = true)]
		[ORKEditorLayout("type", StatusValueType.Consumable, endCheckGroup = true, autoInit = true)]
		public BarrierStatusValue[] barrier;
		#endregion barrier
		
		#region value format
		/// <summary>
		/// GetValueFormat, FormatValue and FormatPercent read this flag. While it is false,
		/// valueFormat and percentFormat are ignored in favour of the global text display settings.
		/// </summary>
		[ORKEditorHelp("Own Number Format", "This status value overrides the default number format defined in the text display settings.", "")]
		[ORKEditorInfo(separator = true)]
		public bool ownNumberFormat;
		
		/// <summary>
		/// This is a .NET numeric format string passed to int.ToString; the default "0" prints
		/// whole numbers with no group separators.
		/// </summary>
		[ORKEditorHelp("Status Value Format", "The format used to display the values of this status value.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("ownNumberFormat", true)]
		public string valueFormat;
		
		/// <summary>
		/// This is passed to float.ToString, where the default "0" drops all decimals, so 33.3
		/// displays as 33.
		/// </summary>
		[ORKEditorHelp("Percent Format", "The format used to display the percent values of this status value.", "")]
		[ORKEditorInfo(expandWidth = true,
		               endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public string percentFormat;
		#endregion value format
		
		#region game events
		/// <summary>
		/// UseChangeEvents starts these in array order, unless the target combatant's event
		/// settings replace them.
		/// </summary>
		[ORKEditorInfo("Change Game Events",
		               "Status values can use game events when receiving value changes.\nThe combatant who caused the change (if available) will be used as event object, the combatant who's status value was changed will be used as starting object.\nThe change value is available as a local float game variable via the variable key 'change', the old value as 'oldValue' and the new value as 'newValue'.",
		               "",
		               endFoldout = true)]
		[ORKEditorArray(false, "Add Game Event", "Adds a game event to this status value.", "", "Remove", "Removes the game event.", "",
		                isCopy = true,
		                isMove = true,
		                foldout = true,
		                foldoutText = new string[]{"Game Event", "Define the game event and when it will be used.", ""})]
		public StatusValueChangeEvent[] changeEvent;
		#endregion game events

		#region counting
		/// <summary>
		/// The counting settings affect only the displayed value, unless realValueCount is also
		/// enabled.
		/// </summary>
		[ORKEditorInfo("Display Settings", "Set some general display options for this status value.\nYou can set up the status value's default value bar (for menu and HUD displays), and if the displayed values are the actual value, or count to the actual value upon changes.", "")]
		[ORKEditorHelp("Count to Value", "The displayed value of this status value will be counted to the real value over time.", "")]
		public bool countToValue;
		
		[ORKEditorHelp("Interpolation", "The interpolation used for counting.", "")]
		[ORKEditorLayout("countToValue", true)]
		public EaseType countInterpolate;
		
		[ORKEditorHelp("Time (s)", "The time in seconds used for counting.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float countTime;
		
		[ORKEditorHelp("Delay (s)", "The time in seconds used before counting starts after a change.\nCan be used to delay visual status value changes.", "")]
		[ORKEditorLimit(0.0f, false)]
		public float countDelay;
		
		[ORKEditorHelp("Smooth Value Bars", "Updates to value bars will look smoother.\nPlease note that this will cause more frequent HUD updates when counting to a new value, which can drastically impact performance. Use the 'Combatant' HUD's 'Min. Update Timeout' setting to limit HUD updates for a HUD.", "")]
		public bool countSmoothBars;

		/// <summary>
		/// When enabled, the counted display value also becomes the actual value, so the real
		/// change is spread over countTime after countDelay.
		/// </summary>
		[ORKEditorHelp("Real Value Count", "The counted display value will be used as real value of the status value.\nI.e. the actual value of the status value will be counted over time.", "")]
		[ORKEditorLayout(endCheckGroup = true, setDefault = true, defaultValue = false)]
		public bool realValueCount;
		#endregion counting
		
		#region value bar
		[ORKEditorInfo("Default Value Bar", "A status value can be represented by a bar in HUDs and menus.\nThe default appearance of the bar is defined here, HUDs and menus can override this settings.", "",
		               endFoldout = true,
		               endFolds = 2)]
		public ValueBar bar;
		#endregion value bar
		
		#region flying text
		/// <summary>
		/// Order matters here. Both show methods use the first group whose CheckCombatant accepts
		/// the combatant's group, so a broad group placed early hides any later ones.
		/// </summary>
		[ORKEditorInfo("Flying Text Settings", "Optionally display flying texts when this status value is changed.\nYou can add different flying texts for player, ally and enemy groups.", "",
		               endFoldout = true)]
		[ORKEditorArray(false, "Add Flying Text", "Add flying text settings.", "", "Remove", "Remove this flying text settings.", "",
		                isCopy = true,
		                isMove = true,
		                foldout = true,
		                foldoutText = new string[]{"Flying Text", "Define the flying texts that will be displayed and for which group they're used.", ""})]
		public FlyingTextGroup<StatusValueFlyingTextSettings>[] flyingText;
		#endregion flying text

		#region preview texts
		/// <summary>
		/// The No Change Value and No Change Change settings each have two levels: the Own flag
		/// overrides the global preview setting, and the Use flag decides whether the text replaces
		/// the value.
		/// </summary>
		[ORKEditorInfo(new string[]{"Preview Settings",
				"Settings for displaying previews for this status value.",
				"",
				"No Change Value Text",
				"Optionally use a text to replace the current value of this status value when displaying a preview that doesn't change this status value.\nThis will replace the '%' text code in 'Status Value' HUD elements.",
				""})]
		[ORKEditorHelp("Own No Change Value Text", "This status value overrides the default 'No Change Value Text' defined in the preview settings in 'Menus > Menu Settings'.", "")]
		public bool previewOwnNoChangeValueText;
		
		[ORKEditorHelp("No Change Value Text", "Use a text to replace the current value of this status value when displaying a preview that doesn't change this status value.\nThis will replace the '%' text code in 'Status Value' HUD elements.", "")]
		[ORKEditorLayout("previewOwnNoChangeValueText", true)]
		public bool previewUseNoChangeValueText;
		
		[ORKEditorHelp("No Change Value Text", "This text replaces the current value of this status value when displaying a preview that doesn't change this status value.\nThis will replace the '%' text code in 'Status Value' HUD elements.", "")]
		[ORKEditorInfo(endFoldout = true,
		               isTextArea = true,
		               label = new string[]{"% = current value"})]
		[ORKEditorArray(ORKDataType.Language)]
		[ORKEditorLayout("previewUseNoChangeValueText", true, endCheckGroup = true, endGroups = 2, autoInit = true, autoLangSize = true)]
		public string[] previewNoChangeValueText;
		
		[ORKEditorInfo("No Change Change Text",
		               "Optionally use a text to replace the change value of this status value when displaying a preview that doesn't change this status value.\nThis will replace the '%c' text code in 'Status Value' HUD elements.",
		               "")]
		[ORKEditorHelp("Own No Change Change Text", "This status value overrides the default 'No Change Change Text' defined in the preview settings in 'Menus > Menu Settings'.", "")]
		public bool previewOwnNoChangeChangeText;

		[ORKEditorHelp("No Change Change Text", "Use a text to replace the change value of this status value when displaying a preview that doesn't change this status value.\nThis will replace the '%c' text code in 'Status Value' HUD elements.", "")]
		[ORKEditorLayout("previewOwnNoChangeChangeText", true)]
		public bool previewUseNoChangeChangeText;
		
		[ORKEditorHelp("No Change Change Text", "This text replaces the change value of this status value when displaying a preview that doesn't change this status value.\nThis will replace the '%c' text code in 'Status Value' HUD elements.", "")]
		[ORKEditorInfo(endFoldout = true,
		               endFolds = 2,
		               isTextArea = true,
		               label = new string[]{"% = change value"})]
		[ORKEditorArray(ORKDataType.Language)]
		[ORKEditorLayout("previewUseNoChangeChangeText", true, endCheckGroup = true, endGroups = 2, autoInit = true, autoLangSize = true)]
		public string[] previewNoChangeChangeText;
		#endregion preview texts

		#region console texts
		/// <summary>
		/// This applies only to console texts; flying texts are configured separately.
		/// </summary>
		[ORKEditorInfo("Console Texts", "A status effect can override the default console texts.", "")]
		[ORKEditorHelp("Ignore 0 Damage", "A damage of 0 (i.e. no real damage) will be ignored, console texts wont be displayed.", "")]
		public bool consoleIgnoreZeroDamage;
		
		/// <summary>
		/// Each Own flag enables the matching ConsoleTextStatusValue field below; while a flag is
		/// false, that field is not used in place of the default text.
		/// </summary>
		[ORKEditorInfo(separator = true)]
		[ORKEditorHelp("Own Increase Text", "This status value overrides the default console increase value text.", "")]
		public bool ownConsoleIncrease;

		[ORKEditorInfo(separator = true)]
		[ORKEditorHelp("Own Decrease Text", "This status value overrides the default console decrease value text.", "")]
		public bool ownConsoleDecrease;
		
		[ORKEditorInfo(separator = true)]
		[ORKEditorHelp("Own Set Text", "This status value overrides the default console set value text.", "")]
		public bool ownConsoleSet;

		[ORKEditorInfo("Increase Value Text", "The text displayed for increasing this status value.", "",
		               endFoldout = true)]
		[ORKEditorLayout("ownConsoleIncrease", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextStatusValue consoleIncrease;
		
		[ORKEditorInfo("Decrease Value Text", "The text displayed for decreasing this status value.", "",
		               endFoldout = true)]
		[ORKEditorLayout("ownConsoleDecrease", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextStatusValue consoleDecrease;
		
		[ORKEditorInfo("Set Value Text", "The text displayed for setting this status.", "",
		               endFoldout = true,
		               endFolds = 2)]
		[ORKEditorLayout("ownConsoleSet", true, endCheckGroup = true, autoInit = true)]
		public ConsoleTextStatusValue consoleSet;
		#endregion console texts
		#endregion variables
		
		#region functions
		/// <summary>
		/// These three checks are mutually exclusive because each compares the single type field.
		/// </summary>
		public bool IsNormal()
		{
			return this.type == StatusValueType.Normal;
		}
		
		public bool IsConsumable()
		{
			return StatusValueType.Consumable == this.type;
		}

		public bool IsExperience()
		{
			return StatusValueType.Experience == this.type;
		}

		/// <summary>
		/// Builds the icon text code by appending realID and a closing '#' to the status value icon
		/// prefix; for example, realID 3 yields the prefix followed by "3#".
		/// </summary>
		public override string GetIconTextCode()
		{
			return TextCode.StatusValueIcon + this.realID + "#";
		}

		/// <summary>
		/// Exposes statusTypeID for the IContent interfaces. The status type only groups values for
		/// display and does not change how this value behaves.
		/// </summary>
		public int TypeID
		{
			get
			{
				return this.statusTypeID;
			}
		}

		/// <summary>
		/// Resolves statusTypeID through the global status type list, so the result depends on that
		/// list holding the ID.
		/// </summary>
		public IContentSimple GetTypeContent()
		{
			return ORK.StatusTypes.Get(this.statusTypeID);
		}

		/// <summary>
		/// Returns an empty string for every combatant, so status values supply no extra info text.
		/// </summary>
		public string GetInfo(Combatant c)
		{
			return "";
		}
		#endregion functions
		#endregion IContent
		
		#region functions
		/// <summary>
		/// Returns the same format string that FormatValue applies, so callers can format values
		/// consistently on their own.
		/// </summary>
		public string GetValueFormat()
		{
			return this.ownNumberFormat ? this.valueFormat : ORK.TextDisplaySettings.numberFormatting.statusValueFormat;
		}

		public string FormatValue(int value)
		{
			return value.ToString(this.ownNumberFormat ? this.valueFormat : ORK.TextDisplaySettings.numberFormatting.statusValueFormat);
		}
		
		public string FormatPercent(float value)
		{
			return value.ToString(this.ownNumberFormat ? this.percentFormat : ORK.TextDisplaySettings.numberFormatting.statusValuePercentFormat);
		}

		/// <summary>
		/// Scales an experience amount by the level difference factor nearest to the level
		/// difference between the combatants. The class or base difference is used depending on
		/// lvlDiffClass.
		/// </summary>
		public int GetExperience(int exp, int baseDifference, int classDifference)
		{
			// If level differences are disabled or no factors exist, the amount is returned
			// unchanged.
			if (this.useLevelDifference && this.expLevelFactor != null && this.expLevelFactor.Length > 0)
			{
				int levelDifference = this.lvlDiffClass ? classDifference : baseDifference; 
				// The search starts from the first factor's distance and keeps the index with the
				// smallest absolute distance, with ties keeping the earlier factor. With factors
				// -5, 0, 5 and a difference of 3, the distances are 8, 3 and 2, so index 2 is
				// used. A difference of -10 gives distances 5, 10 and 15, so index 0 is used.
				int length = Mathf.Abs(levelDifference - this.expLevelFactor[0].levelDifference);
				int foundIndex = 0;
				int newlength;
				for (int i = 0; i < this.expLevelFactor.Length; i++)
				{
					newlength = Mathf.Abs(levelDifference - this.expLevelFactor[i].levelDifference);
					if (newlength < length)
					{
						length = newlength;
						foundIndex = i;
					}
				}
				
				// The chosen factor computes the final amount from exp.
				return this.expLevelFactor[foundIndex].GetExperience(exp);
			}
			return exp;
		}
		
		/// <summary>
		/// Shows the change text for this status value using the first flying text group that
		/// matches the combatant's group.
		/// </summary>
		public void ShowFlyingText(Combatant combatant, int add, bool isCritical, StatusValueChangeSource source)
		{
			// Nothing is shown for a null combatant, or for one whose setting blocks status value
			// notifications.
			if (combatant != null && combatant.Setting.blockNotificationsStatusValue == false)
			{
				int group = FlyingTextGroup<StatusValueFlyingTextSettings>.GetGroup(combatant);
				if (this.flyingText.Length > 0)
				{
					for (int i = 0; i < this.flyingText.Length; i++)
					{
						// Only the first matching group shows text; the break stops later groups
						// from adding a second text.
						if (this.flyingText[i].CheckCombatant(group))
						{
							this.flyingText[i].settings.ShowFlyingText(combatant, this, add, isCritical, source);
							break;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Shows block text through a matching group if one handles it, and otherwise through the
		/// battle system's general block text.
		/// </summary>
		public void ShowBlockFlyingText(Combatant combatant, GameObject flyingTextTargetObject)
		{
			if (combatant != null && combatant.Setting.blockFlyingTextsBlocking == false)
			{
				// Records whether any matching group actually handled the block text.
				bool use = false;
				if (this.flyingText.Length > 0)
				{
					int group = FlyingTextGroup<StatusValueFlyingTextSettings>.GetGroup(combatant);
					for (int i = 0; i < this.flyingText.Length; i++)
					{
						// A group counts as handling the block only when its settings'
						// ShowBlockFlyingText returns true; otherwise the search moves on to later
						// groups.
						if (this.flyingText[i].CheckCombatant(group) && this.flyingText[i].settings.ShowBlockFlyingText(combatant, flyingTextTargetObject, this))
						{
							use = true;
							break;
						}
					}
				}
				// If no group handled it, including when the array is empty, the battle system's
				// block flying text is shown with an empty text argument.
				if (use == false)
				{
					ORK.Access.Battle.ShowBlockFlyingText("", combatant, flyingTextTargetObject, this);
				}
			}
		}

		/// <summary>
		/// Starts the game events for a change, passing the change amount, the old and new values,
		/// the source and the target.
		/// </summary>
		public void UseChangeEvents(int value, int oldValue, int newValue, StatusValueChangeSource source, Combatant target)
		{
			// The combatant's settings can replace this status value's own events; the
			// combatant-level events below still run either way.
			if (target.Setting.eventSettings.replaceSVChangeEvents == false)
			{
				for (int i = 0; i < this.changeEvent.Length; i++)
				{
					this.changeEvent[i].StartGameEvent(value, oldValue, newValue, source, target);
				}
			}
			// Combatant-level events are filtered by realID so only entries for this status value
			// fire, and they start after the status value's own events.
			for (int i = 0; i < target.Setting.eventSettings.svChangeEvent.Length; i++)
			{
				if (target.Setting.eventSettings.svChangeEvent[i].statusID == this.realID)
				{
					target.Setting.eventSettings.svChangeEvent[i].StartGameEvent(value, oldValue, newValue, source, target);
				}
			}
		}
		#endregion functions
	}
}
