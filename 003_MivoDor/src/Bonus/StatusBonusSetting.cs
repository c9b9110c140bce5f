using System;

namespace MivoDor.Bonus
{
	/// <summary>
	/// StatusBonus setting.
	/// </summary>
	public class StatusBonusSetting : BaseData
	{
		/// <summary>
		/// The hit chance bonus.
		/// </summary>
		[ORKEditorInfo("Chance/Other Bonuses", 
			"Bonuses can be given to a combatant's chances " +
			"(e.g. hit, counter, block, etc.), movement speed and item limit.")]

		[ORKEditorHelp("Hit Bonus", "Bonus added to the combatant's hit chance.", "")]
		public float hitBonus;
		/// <summary>
		/// The counter chance bonus.
		/// </summary>
		[ORKEditorHelp("Counter Bonus", "Bonus added to the combatant's counter attack chance.", "")]
		public float counterBonus;
		/// <summary>
		/// The critical hit chance bonus.
		/// </summary>
		[ORKEditorHelp("Critical Bonus", "Bonus added to the combatant's critical hit chance.", "")]
		public float criticalBonus;
		/// <summary>
		/// The block chance bonus.
		/// </summary>
		[ORKEditorHelp("Block Bonus", "Bonus added to the combatant's block chance.", "")]
		public float blockBonus;
		/// <summary>
		/// The escape chance bonus.
		/// </summary>
		[ORKEditorHelp("Escape Bonus", "Bonus added to the combatant's escape chance.", "")]
		public float escapeBonus;

		/// <summary>
		/// The walk speed bonus.
		/// </summary>
		[ORKEditorHelp("Walk Speed Bonus", "Bonus added to the walk speed of the combatant.", "")]
		public float walkBonus;
		/// <summary>
		/// The run speed bonus.
		/// </summary>
		[ORKEditorHelp("Run Speed Bonus", "Bonus added to the run speed of the combatant.", "")]
		public float runBonus;
		/// <summary>
		/// The sprint speed bonus.
		/// </summary>
		[ORKEditorHelp("Sprint Speed Bonus", "Bonus added to the sprint speed of the combatant.", "")]
		public float sprintBonus;

		/// <summary>
		/// The item steal chance bonus.
		/// </summary>
		[ORKEditorHelp("Item Steal Bonus", "Bonus added to the combatant's item steal chance.", "")]
		public float itemStealBonus;
		/// <summary>
		/// The money steal chance bonus.
		/// </summary>
		[ORKEditorHelp("Money Steal Bonus", "Bonus added to the combatant's money steal chance.", "")]
		public float moneyStealBonus;

		/// <summary>
		/// The item limit bonus.
		/// </summary>
		[ORKEditorHelp("Item Limit Bonus", "Bonus added to the combatant's item limit.", "")]
		public float itemLimitBonus;

		/// <summary>
		/// The random battle chance bonus.
		/// </summary>
		[ORKEditorHelp("Random Battle Bonus", 
			"Bonus added to the random battle factor.\n" +
			"Only the bonus of player battle group combatants is used.\n" +
			"A negative bonus to reduces the chances for random battles occurring.", "")]
		public float randomBattleBonus;

		/// <summary>
		/// The experience factor bonus.
		/// </summary>
		[ORKEditorHelp("Experience Factor Bonus", 
			"Bonus added to the combatant's experience factor.\n" +
			"The experience factor is used to multiply the experience a combatant " +
			"gains through battle.\n" +
			"E.g. an experience factor of 1 means default experience gain, " +
			"while a factor of 2 will double the experience gain.", "")]
		public float expFactorBonus;

		/// <summary>
		/// The grid move range bonus.
		/// </summary>
		[ORKEditorInfo(endFoldout=true)]
		[ORKEditorHelp("Grid Move Range Bonus", 
			"Bonus added to the combatant's grid move range.\n" +
			"The grid move range defines how far a combatant can move when using the move " +
			"command in grid battles.", "")]
		public float gridMoveRangeBonus;

		/// <summary>
		/// The status bonus array.
		/// </summary>
		[ORKEditorInfo("Status Value Bonuses",
			"Add a bonus to selected status values.\n" +
			"Only 'Normal' type status values can receive a bonus.",
			endFoldout=true)]
		public StatusValueBonus[] statusBonus;

		/// <summary>
		/// The status change modifier
		/// </summary>
		[ORKEditorInfo("Status Change Modifiers",
			"Add a bonus to selected status value changes.\n" +
			"The default change modifier is 100 (i.e. 100 %) - adding a bonus to the " +
			"modifier can influence the changes done to the status value by abilities and items.\n" +
			"E.g. reducing use costs of abilities or damage received from all attacks.",
			endFoldout=true)]
		public StatusChangeModifier[] statusChangeModifier;

		/// <summary>
		/// The attack attributes bonus array
		/// </summary>
		[ORKEditorInfo("Attack Attributes Bonuses",
			"Bonuses can be added to attack attributes.",
			endFoldout=true)]
		public AtkAttrBonus[] atkAttrBonus;
		/// <summary>
		/// The defence attributes bonus array
		/// </summary>
		[ORKEditorInfo("Defence Attributes Bonuses",
			"Bonuses can be added to defence attributes.",
			endFoldout=true)]
		public DefAttrBonus[] defAttrBonus;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Bonus.StatusBonusSetting"/> class.
		/// </summary>
		public StatusBonusSetting()
		{
			// New settings start with every bonus at 0, so applying an untouched setting leaves
			// all running totals unchanged.
			this.hitBonus = 0;
			this.counterBonus = 0;
			this.criticalBonus = 0;
			this.blockBonus = 0;
			this.escapeBonus = 0;
			
			this.walkBonus = 0;
			this.runBonus = 0;
			this.sprintBonus = 0;
			
			this.itemStealBonus = 0;
			this.moneyStealBonus = 0;

			this.itemLimitBonus = 0;

			this.randomBattleBonus = 0;

			this.expFactorBonus = 0;
			
			this.gridMoveRangeBonus = 0;

			// Arrays start empty rather than null because the Get methods read Length without a
			// null check; an empty array makes their loops add nothing.
			this.statusBonus = new StatusValueBonus[0];
			this.statusChangeModifier = new StatusChangeModifier[0];
			this.atkAttrBonus = new AtkAttrBonus[0];
			this.defAttrBonus = new DefAttrBonus[0];
		}

		/// <summary>
		/// Adds the chance bonus.
		/// </summary>
		public void GetChanceBonus(ref float[] chance)
		{
			// Adds into the caller's totals without resetting them, so calling it twice adds every
			// bonus twice. The array must hold an entry for every ChanceType index used here, or
			// an IndexOutOfRangeException is thrown. Speeds, item limit, random battle, experience
			// factor and grid move range share this array with the real chances.
			chance[(int)ChanceType.Hit] += this.hitBonus;
			chance[(int)ChanceType.Counter] += this.counterBonus;
			chance[(int)ChanceType.Critical] += this.criticalBonus;
			chance[(int)ChanceType.Block] += this.blockBonus;
			chance[(int)ChanceType.Escape] += this.escapeBonus;
			chance[(int)ChanceType.Walk] += this.walkBonus;
			chance[(int)ChanceType.Run] += this.runBonus;
			chance[(int)ChanceType.Sprint] += this.sprintBonus;
			chance[(int)ChanceType.ItemSteal] += this.itemStealBonus;
			chance[(int)ChanceType.MoneySteal] += this.moneyStealBonus;
			chance[(int)ChanceType.ItemLimit] += this.itemLimitBonus;
			chance[(int)ChanceType.RandomBattle] += this.randomBattleBonus;
			chance[(int)ChanceType.ExpFactor] += this.expFactorBonus;
			chance[(int)ChanceType.GridMoveRange] += this.gridMoveRangeBonus;
		}

		/// <summary>
		/// Adds the status bonus.
		/// </summary>
		public void GetStatusBonus(ref StatusPreviewInformation info)
		{
			// Each statusID is used directly as an index into the info arrays, so it must be
			// within their range. The flat bonus is always added, whichever percent mode is
			// chosen.
			for(int i = 0; i < this.statusBonus.Length; ++i)
			{
				// bonuses
				info.statusValue[this.statusBonus[i].statusID] += this.statusBonus[i].bonus;

				// percent bonus
				if(this.statusBonus[i].percentMultiply)
				{
					// Multiply mode compounds the factors, so this slot needs a neutral start of
					// 1. E.g. two 50 bonuses give 1 * 1.5 * 1.5 = 2.25, a 125 % increase. Two -50
					// bonuses give 0.5 * 0.5 = 0.25, a 75 % decrease. A bonus of -100 makes the
					// factor 0.
					info.statusValuePercentMultiply[this.statusBonus[i].statusID] *= 
						(1 + this.statusBonus[i].bonusPercent / 100);
				}
				else
				{
					// Add mode sums plain percents, so two 50 bonuses give 100.
					info.statusValuePercentAdd[this.statusBonus[i].statusID] += 
						this.statusBonus[i].bonusPercent;
				}
			}
		}

		/// <summary>
		/// Gets the consumable change modifiers.
		/// </summary>
		/// <param name="positiveChange">Positive change.</param>
		/// <param name="negativeChange">Negative change.</param>
		public void GetConsumableChangeModifiers(ref float[] positiveChange, 
			ref float[] negativeChange)
		{
			// An entry with changeType None matches no branch and is skipped. Totals are only
			// summed here, and this method applies no limit to them. Each statusID must be a valid
			// index into both arrays.
			for(int i = 0; i < this.statusChangeModifier.Length; ++i)
			{
				if(ChangeBlock.Negative == this.statusChangeModifier[i].changeType)
				{
					negativeChange[this.statusChangeModifier[i].statusID] += 
						this.statusChangeModifier[i].bonusPercent;
				}
				else if(ChangeBlock.Positive == this.statusChangeModifier[i].changeType)
				{
					positiveChange[this.statusChangeModifier[i].statusID] += 
						this.statusChangeModifier[i].bonusPercent;
				}
				else if(ChangeBlock.All == this.statusChangeModifier[i].changeType)
				{
					// percent bonuses
					positiveChange[this.statusChangeModifier[i].statusID] += 
						this.statusChangeModifier[i].bonusPercent;

					// All adds the same percent to the negative total as well as the positive one.
					// E.g. a bonus of -50 lowers both totals by 50.
					negativeChange[this.statusChangeModifier[i].statusID] += 
						this.statusChangeModifier[i].bonusPercent;
				}
			}
		}

		/// <summary>
		/// Adds the attack attribute bonus.
		/// </summary>
		public void GetAttackAttributeBonus(ref AttributeChange[] bonus)
		{
			// attributeID indexes the caller's array. The inner loop runs over this entry's bonus
			// length, so the target's bonus array must be at least that long. Values are added
			// element by element.
			for(int i = 0; i < this.atkAttrBonus.Length; ++i)
			{
				for(int j = 0; j < this.atkAttrBonus[i].bonus.Length; ++j)
				{
					bonus[this.atkAttrBonus[i].attributeID].bonus[j] += this.atkAttrBonus[i].bonus[j];
				}
			}
		}

		/// <summary>
		/// Adds the defence attribute bonus.
		/// </summary>
		public void GetDefenceAttributeBonus(ref AttributeChange[] bonus)
		{
			// Same rules as the attack attributes: attributeID must be in range, and the target's
			// bonus array must be at least as long as this entry's.
			for(int i = 0; i < this.defAttrBonus.Length; ++i)
			{
				for(int j = 0; j < this.defAttrBonus[i].bonus.Length; ++j)
				{
					bonus[this.defAttrBonus[i].attributeID].bonus[j] += this.defAttrBonus[i].bonus[j];
				}
			}
		}
	}

	/// <summary>
	/// Specific status value bonus.
	/// </summary>
	public class StatusValueBonus : BaseData
	{
		/// <summary>
		/// The status ID.
		/// </summary>
		[ORKEditorHelp("Status Value", 
			"Select the status value that will receive the bonus.\n" +
			"Only 'Normal' type status values are allowed.", "")]
		public int statusID = 0;

		/// <summary>
		/// The bonus.
		/// </summary>
		[ORKEditorHelp("Status Bonus",
			"The value added to the status value." +
			"Use positive numbers to increase the status value and negative " +
			"numbers to decrease.\n" +
			"E.g. 10 will increase the status value by 10 points.", "")]
		public int bonus = 0;

		/// <summary>
		/// The percent bonus.
		/// </summary>
		[ORKEditorHelp("Percent Bonus",
			"The percent value added to the status value." +
			"Use positive numbers to increase the status value and negative " +
			"numbers to decrease.\n" +
			"E.g. 10 will increase the status value by 10 %.", "")]
		public float bonusPercent = 0;

		/// <summary>
		/// The percent multiply.
		/// </summary>
		[ORKEditorHelp("Multiply", 
			"The percent bonus is multiplied with other percent bonuses instead of added.\n" +
			"E.g. 50% * 50% = 125% increase instead of 50% + 50% = 100% increase.\n" +
			"-50% * -50% = 75% decrease instead of -50% + -50% = 100% decrease.", "")]
		[ORKEditorInfo(indent=true)]
		[ORKEditorLayout("bonusPercent", 0.0f, elseCheckGroup=true, endCheckGroup=true)]
		public bool percentMultiply = false;
	}

	/// <summary>
	/// Status change modifier.
	/// </summary>
	public class StatusChangeModifier : BaseData
	{
		/// <summary>
		/// The status ID.
		/// </summary>
		[ORKEditorHelp("Status Value", 
			"Select the status value that will receive a change modifier.\n" +
			"The default change modifier is 100 (i.e. 100 %), adding a bonus to the " +
			"modifier can increase or decrease the changes made to the status value.", "")]
		[ORKEditorInfo(ORKDataType.StatusValue)]
		public int statusID = 0;

		/// <summary>
		/// The percent bonus.
		/// </summary>
		[ORKEditorHelp("Percent Bonus",
			"The percent value added to the change modifier." +
			"Use positive numbers to increase the status value change and negative " +
			"numbers to decrease.\n" +
			"E.g. a total bonus of -50 will decrease the change made to the status value " +
			"by 50 %.\n" +
			"The total bonus (i.e. all bonuses summed up) will be limited between 0 and 100.", "")]
		public float bonusPercent = 0;

		/// <summary>
		/// The type of the change.
		/// </summary>
		[ORKEditorHelp("Change Type", 
			"Select for what changes the percentage bonus will be given:\n" +
			"- None: Not used.\n" +
			"- Negative: Negative changes (i.e. reducing the status value).\n" +
			"- Positive: Positive changes (i.e. increasing the status value).\n" +
			"- All: Both negative and positive changes.", "")]
		public ChangeBlock changeType = ChangeBlock.None;
	}
}
