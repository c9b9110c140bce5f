/*
 * Defines how a combatant's status values and percent points grow with level. The statusValue
 * entries are indexed by status ID and hold curve, formula, percent or fixed-start developments;
 * percent points come from a per-level curve or from a start value plus repeated formula results.
 * GetValueAtLevel computes a value at a level (ID -1 for percent points), first taking a value the
 * combatant has already recorded in its base or class development. IncreaseStatus turns the
 * difference between two levels into increases, applies them, builds level-up text and writes the
 * results back to that record. MaxLevelChanged keeps the curve arrays sized to the level range,
 * and GetUpgrade picks the upgrade shown in menus.
 */
using System.Text;
using UnityEngine;
using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// Describes the way combatants gain status values when leveling up.
	/// </summary>
	public class StatusDevelopment : BaseIndexData
	{
		/// <summary>
		/// Creates a new instance of StatusDevelopment.
		/// </summary>
		public StatusDevelopment()
		{
			this.name = "";
			this.minLevel = 1;
			this.maxLevel = 10;
			this.usePercentCurve = false;
			this.percentStartValue = 1;
			this.percentFormulaID = 0;
			this.percentInitialValueFormula = 0.0f;
			this.upgrade = new StatusValueLeaf[0];
		}
		
		/// <summary>
		/// Creates a new instance of StatusDevelopment.
		/// </summary>
		/// <param name="name">Name of the StatusDevelopment.</param>
		public StatusDevelopment(string name) : this()
		{
			this.name = name;
			
			// One slot per registered status value, so the array index is the status ID;
			// consumable values get no entry and stay null, which GetValueAtLevel checks before
			// use.
			this.statusValue = new LearnStatusValue[ORK.StatusValues.Count];
			for(int i = 0; i < this.statusValue.Length; ++i)
			{
				StatusValueSetting st = ORK.StatusValues.Get(i);
				if(!st.IsConsumable())
				{
					this.statusValue[i] = new LearnStatusValue();
				}
			}
		}
		
		
		/// <summary>
		/// Used only with usePercentCurve: one entry per level from minLevel to maxLevel, read at
		/// index level minus minLevel.
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public int[] percentLevelValue;

		[ORKEditorInfo("Value Development", 
		               "Set the 'Normal' and 'Experience' type status value developments", "", endFoldout = true)]
		public LearnStatusValue[] statusValue;

		[ORKEditorHelp("Name", "The name of the status development.", "")]
		[ORKEditorInfo("Development Settings", 
		               "Set the name and base settings of the development.", "", 
		               expandWidth = true, callbackAfter = "edit:minmaxlevel", endFoldout = true)]
		public string name;

		/// <summary>
		/// The editor limits keep minLevel at least 1 and not above maxLevel, and maxLevel not
		/// below minLevel.
		/// </summary>
		[ORKEditorHelp("Minimum Level", "The minimum level the development can have.", "")]
		[ORKEditorInfo(hide = true)]
		[ORKEditorLimit("maxLevel", true, minInt = 1)]
		public int minLevel;
		[ORKEditorHelp("Maximum Level", "The maximum level the development can reach.", "")]
		[ORKEditorInfo(hide = true)]
		[ORKEditorLimit("minLevel", false, minInt = 1)]
		public int maxLevel;

		[ORKEditorHelp("Use Curve", 
		               "Use a curve to define the percent points for each level." +
		               "\nIf disabled, uses a formula to calculate the percent points for each level.", "")]
		[ORKEditorInfo("Percent Points", 
		               "The percent points are used by 'Percent' type status value developments." +
		               "\nThey are the base for the value distribution, e.g. if there are 100 percent points," +
		               " a status value using 20% will receive 20 points." +
		               "\nYou can also distribute more than 100% of the percent points to your status values.", "",
		               callbackAfter = "edit:percentcurve")]
		public bool usePercentCurve;
		
		[ORKEditorHelp("Start Value", 
		               "The initial percent points available at the lowest level when a combatant is initialized.", "")]
		[ORKEditorLayout("usePercentCurve", false)]
		public int percentStartValue;
		
		[ORKEditorHelp("Formula", 
		               "Select the formula used to calculate a percent points at each level up." +
		               "\nThe formula is calculated after the level has been increased, but before the status values change.", "")]
		public int percentFormulaID;

		[ORKEditorHelp("Initial Value (Formula)", 
		               "The initial value passed to the formula." +
		               "\nThe formula will use the initial value as it's base and start the calculation with that value.", "")]
		[ORKEditorInfo(endFoldout = true)]
		[ORKEditorLayout(endCheckGroup = true)]
		public float percentInitialValueFormula;
		
		[ORKEditorInfo("Upgrade Settings", 
		               "'Normal' type status values can upgraded (i.e. changing their base value)." +
		               "\nWhen multiple upgrade settings for a status value are available, " +
		               "the first useable (due to costs and requirements) will be displayed in menus. " +
		               "If no useable is found, the first available (due to requirements) will be displayed.", "", endFoldout = true)]
		public StatusValueLeaf[] upgrade;

		/// <summary>
		/// Called on max level change.
		/// </summary>
		public void MaxLevelChanged()
		{
			if(this.usePercentCurve && this.percentLevelValue != null)
			{
				// Length difference between the curve and the needed size of maxLevel - minLevel +
				// 1. With levels 1 to 10 (10 entries), a curve of 8 gives -2, so two entries are
				// appended; a curve of 12 gives 2, so two are removed from the end.
				int lvl = this.percentLevelValue.Length - (1 + (this.maxLevel - this.minLevel));
				if(lvl < 0)
				{
					lvl *= -1;
					// New levels repeat the last existing value, so an extended curve stays flat
					// until edited.
					int def = this.percentLevelValue[this.percentLevelValue.Length - 1];
					for(int i = 0; i < lvl; ++i)
					{
						ArrayHelper.Add(ref this.percentLevelValue, def);
					}
				}
				else
				{
					for(int i = lvl; i > 0; --i)
					{
						ArrayHelper.RemoveAt(ref this.percentLevelValue, this.percentLevelValue.Length - 1);
					}
				}
			}
			
			// The same resizing is applied to every status value that uses a curve.
			for(int s = 0; s < this.statusValue.Length; ++s)
			{
				if(this.statusValue[s] != null)
				{
					if(StatDevType.Curve == this.statusValue[s].type && this.statusValue[s].levelValue != null)
					{
						int lvl = this.statusValue[s].levelValue.Length - (1 + (this.maxLevel - this.minLevel));
						if(lvl < 0)
						{
							lvl *= -1;
							int def = this.statusValue[s].levelValue[this.statusValue[s].levelValue.Length - 1];
							for(int i = 0; i < lvl; ++i)
							{
								this.statusValue[s].Add(def);
							}
						}
						else
						{
							for(int i = lvl; i > 0; --i)
							{
								this.statusValue[s].Remove(this.statusValue[s].levelValue.Length - 1);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Adjusts the given level with the minimum and maximum level.
		/// </summary>
		/// <param name="level">Level to check and adjust.</param>
		public void AdjustLevel(ref int level)
		{
			// Clamps into minLevel..maxLevel; values already in range are left as they are.
			if(level < this.minLevel)
			{
				level = this.minLevel;
			}
			else if(level > this.maxLevel)
			{
				level = this.maxLevel;
			}
		}
		
		/// <summary>
		/// Determines the value at a given level.
		/// </summary>
		/// <returns>The value at level.</returns>
		/// <param name="user">The user the value belongs to.</param>
		/// <param name="statusID">ID of the status value (-1 for the percent points).</param>
		/// <param name="lvl">The level to check.</param>
		/// <param name="isBaseLevel">If set to <c>true</c>, the current max combatant's base level will be used.</param>
		public int GetValueAtLevel(Combatant user, int statusID, int lvl, bool isBaseLevel)
		{
			int value = 0;
			if(statusID == -1)
			{
				if(this.usePercentCurve)
				{
					// Levels outside the curve's range leave the result at 0.
					int index = lvl - this.minLevel;
					if(index >= 0 && index < this.percentLevelValue.Length)
					{
						if(index < percentLevelValue.Length)
						{
							value = this.percentLevelValue[index];
						}
						else
						{
							value = this.percentLevelValue[this.percentLevelValue.Length - 1];
						}
					}
				}
				else
				{
					// Because && binds tighter than ||, this reads the base record for a base
					// level and the current class's record otherwise; a found value is kept and
					// the formula is skipped.
					if(isBaseLevel && user.Status.GetBaseDevelopmentAtLevel(ref value, lvl, statusID) ||
					   !isBaseLevel && user.Status.GetClassDevelopmentAtLevel(ref value, user.Class.ID, lvl, statusID))
					{
					}
					else
					{
						value = this.percentStartValue;
						// The formula is evaluated once per level above minLevel and each result
						// is truncated to int. Example: start 5, minLevel 1, lvl 4 and a formula
						// yielding 2.7 gives 5 + 2 + 2 + 2 = 11.
						for(int i = lvl - this.minLevel; i > 0; --i)
						{
							value += (int)ORK.Formulas.Get(this.percentFormulaID).Calculate(
								new FormulaCall(this.percentInitialValueFormula, user, user));
						}
					}
				}
			}
			else if(statusID >= 0 && statusID < this.statusValue.Length && this.statusValue[statusID] != null)
			{
				if(StatDevType.Curve == this.statusValue[statusID].type)
				{
					int index = lvl - this.minLevel;
					if(index >= 0 && index < this.statusValue[statusID].levelValue.Length)
					{
						if(index < statusValue[statusID].levelValue.Length)
						{
							value =  this.statusValue[statusID].levelValue[index];
						}
						else
						{
							value = this.statusValue[statusID].levelValue[this.statusValue[statusID].levelValue.Length - 1];
						}
					}
				}
				else if(StatDevType.Formula == this.statusValue[statusID].type)
				{
					if(isBaseLevel && user.Status.GetBaseDevelopmentAtLevel(ref value, lvl, statusID) ||
					   !isBaseLevel && user.Status.GetClassDevelopmentAtLevel(ref value, user.Class.ID, lvl, statusID))
					{
					}
					else
					{
						value = this.statusValue[statusID].startValue;
						for(int i = lvl - this.minLevel; i > 0; --i)
						{
							value += (int)ORK.Formulas.Get(this.statusValue[statusID].formulaID).Calculate(
								new FormulaCall(this.statusValue[statusID].initialValueFormula, user, user));
						}
					}
				}
				else if(StatDevType.Percent == this.statusValue[statusID].type)
				{
					if(isBaseLevel && user.Status.GetBaseDevelopmentAtLevel(ref value, lvl, statusID) ||
					   !isBaseLevel && user.Status.GetClassDevelopmentAtLevel(ref value, user.Class.ID, lvl, statusID))
					{
					}
					else
					{
						// Percent-type values get a share of the total percent points at this
						// level, computed through the recursive call with ID -1.
						value = this.statusValue[statusID].GetPercentValue(GetValueAtLevel(user, -1, lvl, isBaseLevel));
					}
				}
				else
				{
					// Any other development type keeps its start value at every level.
					value = this.statusValue[statusID].startValue;
				}
			}
			return value;
		}
		
		/// <summary>
		/// Increases the status of a combatant based on the level and returns the changes as a string.
		/// </summary>
		/// <returns>All status value changes as a string.</returns>
		/// <param name="user">The combatant to change the status of.</param>
		/// <param name="lvl">The level to set the status to.</param>
		/// <param name="isBaseLevelUp">If <c>true</c>, the current max combatant's base level status values will be used.</param>
		public string IncreaseStatus(Combatant user, int lvl, bool isBaseLevelUp)
		{
			StringBuilder text = new StringBuilder();
			// The difference between the two sums is the percent points gained by this level-up;
			// with 120 and 100, 20 points are split among the Percent-type values.
			int percentSum = this.GetValueAtLevel(user, -1, lvl, isBaseLevelUp);
			int percentLastSum = this.GetValueAtLevel(user, -1, lvl - 1, isBaseLevelUp);
			
			int[] statIncrease = new int[ORK.StatusValues.Count];
			for(int i = 0; i < statIncrease.Length; ++i)
			{
				StatusValue s = user.Status[i];
				if(s.IsNormal())
				{
					if(StatDevType.Curve == this.statusValue[i].type)
					{
						// Curve gains are the absolute difference between the two levels' values,
						// so a falling curve still adds.
						statIncrease[i] = Mathf.Abs(this.GetValueAtLevel(user, i, lvl, isBaseLevelUp)
							- this.GetValueAtLevel(user, i, lvl - 1, isBaseLevelUp));
					}
					else if(StatDevType.Formula == this.statusValue[i].type)
					{
						// One formula evaluation is the gain for this single level, unlike
						// GetValueAtLevel, which sums it over all levels.
						statIncrease[i] = (int)ORK.Formulas.Get(this.statusValue[i].formulaID).Calculate(
							new FormulaCall(this.statusValue[i].initialValueFormula, user, user));
					}
					else if(StatDevType.Percent == this.statusValue[i].type)
					{
						statIncrease[i] = this.statusValue[i].GetPercentValue(percentSum - percentLastSum);
					}
				}
				// experience values
				else if(((s.IsBaseLevel() && isBaseLevelUp) || (s.IsClassLevel() && !isBaseLevelUp)) && s.Setting.expFromMinimum)
				{
					// Experience values tied to this kind of level-up that count from the minimum
					// are lowered by the new level's threshold right away, and their statIncrease
					// entry stays 0.
					s.AddValueAccess(-this.GetValueAtLevel(user, i, lvl, isBaseLevelUp),
					                 false, false, false, true, false, false, null);
				}
				else if(s.IsNoneLevel() && s.Setting.expEarnOnLevelUp)
				{
					if(StatDevType.Curve == this.statusValue[i].type)
					{
						// Gains are measured from the setting's minValue when expFromMinimum is
						// set, otherwise from the previous level's value.
						statIncrease[i] = Mathf.Abs(this.GetValueAtLevel(user, i, lvl, isBaseLevelUp) -
							(s.Setting.expFromMinimum ? s.Setting.minValue : 
							this.GetValueAtLevel(user, i, lvl - 1, isBaseLevelUp)));
					}
					else if(StatDevType.Formula == this.statusValue[i].type)
					{
						statIncrease[i] = (int)ORK.Formulas.Get(this.statusValue[i].formulaID).Calculate(
							new FormulaCall(this.statusValue[i].initialValueFormula, user, user));
					}
					else if(StatDevType.Percent == this.statusValue[i].type)
					{
						statIncrease[i] = this.statusValue[i].GetPercentValue(percentSum - percentLastSum);
					}
				}
			}
			// Second pass: nonzero increases raise both base and current value, and each gets a
			// level-up text line.
			for(int i = 0; i < statIncrease.Length; ++i)
			{
				StatusValue s = user.Status[i];
				if(statIncrease[i] != 0)
				{
					int statusPreChange = s.GetValue();
					// Values captured before the change feed the before/after numbers of the text;
					// for non-normal values the current value stands in for the base.
					int basePreChange = s.IsNormal() ? s.GetBaseValue() : statusPreChange;
					s.AddBaseValueAccess(statIncrease[i]);
					s.AddValueAccess(statIncrease[i], 
					                 false, true, false, false, true, true, null);
					
					string c = ORK.BattleEnd.levelUp.GetStatusValueText(
						user, i, statIncrease[i], statusPreChange, s.GetValue(), 
						basePreChange, s.IsNormal() ? s.GetBaseValue() : s.GetValue());
					// An empty text means nothing is shown for that value, so no blank line is
					// added.
					if(c != "")
						text.Append(c).Append("\n");
				}
				else if(((s.IsBaseLevel() && isBaseLevelUp) || (s.IsClassLevel() && !isBaseLevelUp)) && !s.Setting.expFromMinimum)
				{
					// Experience values not counting from the minimum store their level threshold
					// in the array without changing the value, so the stored array mixes increases
					// and thresholds.
					statIncrease[i] = this.GetValueAtLevel(user, i, lvl, isBaseLevelUp);
					s.UpdateDisplayMinMax();
				}
			}
			if(isBaseLevelUp)
			{
				// The percent sum and array are stored for this level in the combatant's base or
				// current class development, the same record GetValueAtLevel reads first.
				user.Status.SetBaseDevelopmentAtLevel(lvl, percentSum, statIncrease);
			}
			else
			{
				user.Status.SetClassDevelopmentAtLevel(user.Class.ID, lvl, percentSum, statIncrease);
			}
			return text.ToString();
		}

		/// <summary>
		/// Gets the first upgrade for the given status value ID (first useable, or first available).
		/// </summary>
		/// <returns>The first valid upgrade.</returns>
		/// <param name="statusID">Status ID.</param>
		/// <param name="combatant">The combatant to use.</param>
		/// <param name="hideMaxed">Hide max upgrade setting.</param>
		public StatusValueLeafShortcut GetUpgrade(int statusID, Combatant combatant, bool hideMaxed)
		{
			// With hideMaxed, a value whose base already reached its maximum skips the search and
			// gets the no-upgrade shortcut.
			if(!hideMaxed || combatant.Status[statusID].GetBaseValue() < combatant.Status[statusID].GetMaxValue())
			{
				// Priority order: first learnable upgrade, then first meeting the requirements
				// (shown as failing on costs), then first failing them.
				for(int i = 0; i < this.upgrade.Length; ++i)
				{
					if(this.upgrade[i].statusID == statusID && this.upgrade[i].CanLearn(combatant))
					{
						return this.upgrade[i].GetShortcut(combatant, 
						                                   UpgradeDisplayType.Upgradeable) as StatusValueLeafShortcut;
					}
				}
				for(int i = 0; i < this.upgrade.Length; ++i)
				{
					if(this.upgrade[i].statusID == statusID && this.upgrade[i].CheckRequirements(combatant))
					{
						return this.upgrade[i].GetShortcut(combatant, 
						                                   UpgradeDisplayType.CostsFail) as StatusValueLeafShortcut;
					}
				}
				// Passes two and three together match every upgrade for this status ID, so the
				// final fallback is reached only when none exists or the value is maxed.
				for(int i = 0; i < this.upgrade.Length; ++i)
				{
					if(this.upgrade[i].statusID == statusID && !this.upgrade[i].CheckRequirements(combatant))
					{
						return this.upgrade[i].GetShortcut(combatant, 
						                                   UpgradeDisplayType.RequirementsFail) as StatusValueLeafShortcut;
					}
				}
			}
			return new StatusValueLeafShortcut(null, combatant.Status[statusID], UpgradeDisplayType.NoUpgrade);
		}
	}
}
