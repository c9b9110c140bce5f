/*
 * Collects the project's text display options into one settings object that is loaded from a
 * project asset. StatusEffectBonusDisplay joins a list of status effect IDs into a single text.
 * NumberFormatSettings holds .NET custom numeric format strings that its Format methods pass to
 * ToString. Other code reads these formats through ORK.TextDisplaySettings.numberFormatting, for
 * example for custom loot quantities and for the values in quest task notifications.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Text display settings: number formats, use costs, bonuses, target information, combatant
	/// name lists and combatant choices.
	/// </summary>
	public class TextDisplaySettings : BaseSettings
	{
		/// <summary>
		/// Read by other code through ORK.TextDisplaySettings.numberFormatting, e.g. for item
		/// quantities and notification values.
		/// </summary>
		[ORKEditorInfo ("Number Formatting", "The formats used to display numbers.", "", endFoldout=true)]
		public NumberFormatSettings numberFormatting = new NumberFormatSettings ();

		[ORKEditorInfo ("Use Cost Display", "How the use costs of abilities and items are displayed.", "", endFoldout=true)]
		public UseCostDisplay useCostDisplay = new UseCostDisplay ();

		[ORKEditorInfo ("Bonus Display", "How the bonuses of a status preview are displayed.", "", endFoldout=true)]
		public BonusDisplay bonusDisplay = new BonusDisplay ();

		[ORKEditorInfo ("Target Information", "How target information is displayed.", "", endFoldout=true)]
		public UI.TargetInformationDisplay targetInfoDisplay = new UI.TargetInformationDisplay ();

		[ORKEditorInfo ("Combatant Name List", "How a list of combatant names is displayed.", "", endFoldout=true)]
		public CombatantNameList combatantNameList = new CombatantNameList ();

		[ORKEditorInfo ("Combatant Choice", "How combatants are displayed as choices.", "", endFoldout=true)]
		public Menu.CombatantChoiceLayout combatantChoice = new Menu.CombatantChoiceLayout ();

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.TextDisplaySettings"/> class.
		/// </summary>
		/// <param name="project">Project.</param>
		public TextDisplaySettings (ORKProjectAsset project)
		{
			this.LoadProject (project);
		}

		/// <summary>
		/// Gets the filename.
		/// </summary>
		public override string FILENAME
		{
			get
			{
				return "textDisplaySettings";
			}
		}
	}


	public class StatusEffectBonusDisplay : BaseData
	{
		[ORKEditorHelp ("Info Text", "The text displayed above the status effects.", "")]
		[ORKEditorInfo ("Info Text", "The text displayed above the status effects.", "",
			endFoldout=true, isTextArea=true)]
		[ORKEditorArray (ORKDataType.Language)]
		public string[] infoText = ArrayHelper.CreateArray<string> (ORK.Languages.Count, "");

		[ORKEditorHelp ("Line Separation", "Each status effect will be in its own line." +
		                "\nIf disabled, a separation text will be used.", "")]
		[ORKEditorInfo (separator=true)]
		public bool lineSeparation = true;
		/// <summary>
		/// Ignored while lineSeparation is on; a line break is used instead.
		/// </summary>
		[ORKEditorHelp ("Separation", "The text used to separate status effects.", "")]
		[ORKEditorLayout ("lineSeparation", false, endCheckGroup=true)]
		public string separation = " ";

		[ORKEditorHelp ("Status Effect", "The text used to display a status effect.", "")]
		[ORKEditorInfo ("Status Effect Change Text", "The text used to display status effect.", "",
			endFoldout=true, isTextArea=true,
			label=new string[]{"%n = name, %sn = short name, %d = description, %i = icon"})]
		[ORKEditorArray (ORKDataType.Language)]
		public string[] statusEffectText = ArrayHelper.CreateArray<string> (ORK.Languages.Count, "%n");

		public StatusEffectBonusDisplay () : base ()
		{
		}
		
		/// <summary>
		/// Builds one text from the given status effect IDs in list order and skips hidden effects.
		/// For example, with the template "%n", lineSeparation off and separation ", ", the IDs for
		/// Poison, a hidden effect and Slow give "Poison, Slow". With info text "Effects: " the
		/// result becomes "Effects: Poison, Slow". An empty list, or one with only hidden effects,
		/// returns an empty string without the info text.
		/// </summary>
		public string GetText (List<int> effects)
		{
			var texts = new StringBuilder ();
			
			for (int i = 0; i < effects.Count; i++)
			{
				// Each ID is looked up in ORK.StatusEffects, and the setting's hidden flag decides
				// whether it is listed.
				var setting = ORK.StatusEffects.Get (effects [i]);
				if (!setting.hidden)
				{
					// A separator is added only when something is already in the builder, so there
					// is none before the first entry or after the last.
					if (texts.Length > 0)
					{
						texts.Append (this.lineSeparation ? "\n" : this.separation);
					}
					texts.Append (this.statusEffectText [ORK.Game.Language]
						.Replace ("%n", setting.GetName ())
						.Replace ("%sn", setting.GetShortName ())
						.Replace ("%d", setting.GetDescription ())
						.Replace ("%i", setting.GetIconTextCode ()));
				}
			}
			// Checked after the loop so the info text never appears on its own, and skipped when
			// the current language's info text is empty.
			if (texts.Length > 0 && this.infoText [ORK.Game.Language] != "")
			{
				texts.Insert (0, this.infoText [ORK.Game.Language]);
			}
			
			return texts.ToString ();
		}
	}
	
	
	/// <summary>
	/// Each field is a .NET custom numeric format string for ToString. The format "0" rounds to a
	/// whole number, so 12.7 shows as "13", and "0.0" keeps one decimal, so 2.46 shows as "2.5".
	/// </summary>
	public class NumberFormatSettings : BaseData
	{
		[ORKEditorHelp ("Status Value Format", "The format used to display the values of status values." +
		                "\nEach status value can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (
			expandWidth=true,
			labelText="Status Text Formats")]
		public string statusValueFormat = "0";
		[ORKEditorHelp ("Status Value Percent Format", "The format used to display the percent values of status values." +
		                "\nEach status value can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string statusValuePercentFormat = "0";
		[ORKEditorHelp ("Attack Attribute Format", "The format used to display the values of attack attributes." +
		                "\nEach attack attribute can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true, separator=true)]
		public string attackAttributeFormat = "0";
		[ORKEditorHelp ("Defence Attribute Format", "The format used to display the values of defence attributes." +
		                "\nEach defence attribute can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string defenceAttributeFormat = "0";

		[ORKEditorHelp ("Level Format", "The format used to display the base level of combatants." +
		                "\nCombatants can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (
			expandWidth=true, separator=true,
			labelText="Level Text Formats")]
		public string baseLevelFormat = "0";
		[ORKEditorHelp ("Class Level Format", "The format used to display the class level of combatants." +
		                "\nCombatants can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string classLevelFormat = "0";
		[ORKEditorHelp ("Ability Level Format", "The format used to display the level of abilities." +
		                "\nAbilities can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string abilityLevelFormat = "0";
		[ORKEditorHelp ("Weapon Level Format", "The format used to display the level of weapons." +
		                "\nWeapons can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string weaponLevelFormat = "0";
		[ORKEditorHelp ("Armor Level Format", "The format used to display the level of armors." +
		                "\nArmors can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string armorLevelFormat = "0";

		[ORKEditorHelp ("Currency Quantity Format", "The format used to display the quantity of currencies." +
		                "\nCurrencies can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (
			expandWidth=true, separator=true,
			labelText="Quantity Text Formats")]
		public string currencyQuantityFormat = "0";
		/// <summary>
		/// Used by CustomLootShortcut.FormatQuantity for custom loot quantities.
		/// </summary>
		[ORKEditorHelp ("Item Quantity Format", "The format used to display the quantity of items." +
		                "\nItems can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string itemQuantityFormat = "0";
		[ORKEditorHelp ("Weapon Quantity Format", "The format used to display the quantity of weapons." +
		                "\nWeapons can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string weaponQuantityFormat = "0";
		[ORKEditorHelp ("Armor Quantity Format", "The format used to display the quantity of armors." +
		                "\nArmors can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string armorQuantityFormat = "0";
		[ORKEditorHelp ("AI Behaviour Quantity Format", "The format used to display the quantity of AI behaviours." +
		                "\nAI behaviours can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string aiBehaviourQuantityFormat = "0";
		[ORKEditorHelp ("AI Ruleset Quantity Format", "The format used to display the quantity of AI rulesets." +
		                "\nAI rulesets can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string aiRulesetQuantityFormat = "0";
		[ORKEditorHelp ("Crafting Recipe Quantity Format", "The format used to display the quantity of crafting recipes." +
		                "\nCrafting recipes can optionally override this setting with a custom format.", "")]
		[ORKEditorInfo (expandWidth=true)]
		public string craftingRecipeQuantityFormat = "0";

		[ORKEditorHelp ("Faction Sympathy Format", "The format used to display the sympathy value of factions.", "")]
		[ORKEditorInfo (
			expandWidth=true, separator=true,
			labelText="Other Text Formats")]
		public string factionSympathyFormat = "0";

		/// <summary>
		/// Used by FormatInt, which the quest task notification falls back to when the requirement
		/// is not a shortcut.
		/// </summary>
		[ORKEditorHelp ("Int Number Format", "The general format used to display whole number values (integers).", "")]
		public string intNumberFormat = "0";
		/// <summary>
		/// The only default here with a decimal place; FormatFloat uses it.
		/// </summary>
		[ORKEditorHelp ("Float Number Format", "The general format used to display decimal number values (float).", "")]
		public string floatNumberFormat = "0.0";
		/// <summary>
		/// Used by FormatVariable; with "0" a variable value of 3.7 shows as "4".
		/// </summary>
		[ORKEditorHelp ("Float Variable Format", "The general format used to display float variable values (via text codes).", "")]
		public string floatVariableFormat = "0";

		public NumberFormatSettings () : base ()
		{

		}

		/// <summary>
		/// Sets every format back to the same value as its field initializer. A new format field
		/// also needs its default added here, or Reset will leave it unchanged.
		/// </summary>
		public void Reset ()
		{
			this.statusValueFormat = "0";
			this.statusValuePercentFormat = "0";

			this.attackAttributeFormat = "0";
			this.defenceAttributeFormat = "0";

			this.baseLevelFormat = "0";
			this.classLevelFormat = "0";
			this.abilityLevelFormat = "0";
			this.weaponLevelFormat = "0";
			this.armorLevelFormat = "0";

			this.currencyQuantityFormat = "0";
			this.itemQuantityFormat = "0";
			this.weaponQuantityFormat = "0";
			this.armorQuantityFormat = "0";
			this.aiBehaviourQuantityFormat = "0";
			this.aiRulesetQuantityFormat = "0";
			this.craftingRecipeQuantityFormat = "0";

			this.factionSympathyFormat = "0";

			this.intNumberFormat = "0";
			this.floatNumberFormat = "0.0";
			this.floatVariableFormat = "0";
		}

		/// <summary>
		/// Sympathy is a float, but the default "0" shows it as a whole number, e.g. 45.6 gives
		/// "46".
		/// </summary>
		public string FormatSympathy (float value)
		{
			return value.ToString (this.factionSympathyFormat);
		}

		/// <summary>
		/// Each Format method here is a direct ToString call with one stored format and no
		/// fallback, so an invalid format string reaches ToString as it is.
		/// </summary>
		public string FormatInt (int value)
		{
			return value.ToString (this.intNumberFormat);
		}

		public string FormatFloat (float value)
		{
			return value.ToString (this.floatNumberFormat);
		}

		public string FormatVariable (float value)
		{
			return value.ToString (this.floatVariableFormat);
		}
	}
}
