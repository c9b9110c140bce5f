/*
 * Decides a combatant's starting level or class level from one of several rules. It can keep the
 * given start level, or base the level on the active player group's average plus a random offset.
 * It can also pick a random value in a range, read a float game variable, or evaluate a formula
 * that uses the group leader as both user and target. GetLevel and GetClassLevel run the same
 * steps and differ only in which group averages the Player rule reads. Fields that belong to other
 * rules are ignored, and both results are clamped to at least 1.
 */
using UnityEngine;
using System;
using MivoDor.Formulas;

namespace MivoDor
{
	/// <summary>
	/// Combatant level init settings.
	/// </summary>
	public class LevelInitSettings : BaseData
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public LevelInitSettings()
		{
			this.type = CombatantLevelInitType.Default;
			this.onlyBattle = false;
			// The offsets are used only by the Player rule. The defaults allow a level up to 5
			// below or 5 above the group average.
			this.minOffset = -5;
			this.maxOffset = 5;
			// The random bounds are used only by the Random rule.
			this.minRandom = 1;
			this.maxRandom = 99;
			this.key = "";
			this.formulaID = 0;
			this.formulaInitialValue = 0;
		}
		
		[ORKEditorHelp("Set Level", "Select which level this combatant will have:" +
		               "\n- Default: The level will be set according to it's start level in the combatant settings." +
		               "\n- Player: The level will be set to match the average level of the player's group." +
		               "\n- Random: The level will be set randomly between a minimum and maximum." +
		               "\n- Variable: The level will be set using the value of a game variable (float)." +
		               "\n- Formula: The level will be set using the result of a formula calculation.", "")]
		public CombatantLevelInitType type;
		[ORKEditorHelp("Only Battle", "Only members of the players battle group will " +
		              				"be used to get the average level.", ""),
			ORKEditorLayout("type", CombatantLevelInitType.Player)]
		public bool onlyBattle;
		[ORKEditorHelp("Minimum Offset", "Minimum offset added to the average level of the players group.", "")]
		public int minOffset;
		[ORKEditorHelp("Maximum Offset", "Maximum offset added to the average level of the players group.", ""),
			ORKEditorLayout(endCheckGroup=true)]
		public int maxOffset;
		[ORKEditorHelp("Minimum Random", "Minimum random level (included).", ""),
			ORKEditorLayout("type", CombatantLevelInitType.Random), ORKEditorLimit(1, false)]
		public int minRandom;
		[ORKEditorHelp("Maximum Random", "Maximum random level (included).", ""),
			ORKEditorLayout(endCheckGroup=true)]
		public int maxRandom;
		[ORKEditorHelp("Variable Key", "The key (name) of the game variable (float) used.", ""),
			ORKEditorInfo(expandWidth=true, isVariableField=true),
			ORKEditorLayout("type", CombatantLevelInitType.Variable, endCheckGroup=true)]
		public string key;
		[ORKEditorHelp("Formula", "Select the formula that will be used.\n" +
					"Uses the player as both user and target of the formula.", ""),
			ORKEditorLayout("type", CombatantLevelInitType.Formula)]
		public int formulaID;
		[ORKEditorHelp("Initial Value", "The initial value used when calling the formula.", ""),
			ORKEditorLayout(endCheckGroup=true)]
		public float formulaInitialValue;
		
		
		#region Functions
		
		/// <summary>
		/// Gets the level.
		/// </summary>
		/// <returns>The level.</returns>
		/// <param name="startLevel">Start level.</param>
		public int GetLevel(int startLevel)
		{
			// With the Default type, the start level passes through unchanged except for the final
			// clamp.
			int Level = startLevel;
			if(CombatantLevelInitType.Player == this.type)
			{
				if(this.onlyBattle)
				{
					Level = ORK.Game.ActiveGroup.AverageBattleLevel;
				}
				else
				{
					Level = ORK.Game.ActiveGroup.AverageLevel;
				}
				// Example: an average of 10 with offsets -5 and 5 passes 5 and 16 as the bounds.
				Level = UnityWrapper.Range(Level + this.minOffset, Level + this.maxOffset + 1);
			}
			else if(CombatantLevelInitType.Random == this.type)
			{
				// When the bounds are equal, the random call is skipped and that value is used
				// directly.
				if(this.minRandom == this.maxRandom)
				{
					Level = this.minRandom;
				}
				else
				{
					Level = UnityWrapper.Range(this.minRandom, this.maxRandom + 1);
				}
			}
			else if(CombatantLevelInitType.Variable == this.type)
			{
				// The cast truncates the float toward zero, so 4.9 becomes 4 and -0.5 becomes 0
				// before the clamp.
				Level = (int)ORK.Game.Variables.GetFloat(this.key);
			}
			else if(CombatantLevelInitType.Formula == this.type)
			{
				// The active group's leader is both user and target of the formula. The result is
				// truncated by the cast in the same way as the variable value.
				Level = (int)ORK.Formulas.Get(this.formulaID).
					Calculate(new FormulaCall
						(this.formulaInitialValue, ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader));
			}
			// Keeps every rule from returning a level below 1. For example, an average of 3 with
			// an offset of -5 gives -2, which is returned as 1.
			return Mathf.Max(1, Level);
		}
		
		/// <summary>
		/// Gets the class level.
		/// </summary>
		/// <returns>The class level.</returns>
		/// <param name="startLevel">Start level.</param>
		public int GetClassLevel(int startLevel)
		{
			// Uses the same rules as GetLevel, except that the Player rule reads the group's
			// average class levels.
			int Level = startLevel;
			if(CombatantLevelInitType.Player == this.type)
			{
				if(this.onlyBattle)
				{
					Level = ORK.Game.ActiveGroup.AverageBattleClassLevel;
				}
				else
				{
					Level = ORK.Game.ActiveGroup.AverageClassLevel;
				}
				// Offsets and bounds work as in GetLevel, but they apply around the class-level
				// average.
				Level = UnityWrapper.Range(Level + this.minOffset, Level + this.maxOffset + 1);
			}
			else if(CombatantLevelInitType.Random == this.type)
			{
				if(this.minRandom == this.maxRandom)
				{
					Level = this.minRandom;
				}
				else
				{
					Level = UnityWrapper.Range(this.minRandom, this.maxRandom + 1);
				}
			}
			else if(CombatantLevelInitType.Variable == this.type)
			{
				// The variable value is truncated toward zero, as in GetLevel.
				Level = (int)ORK.Game.Variables.GetFloat(this.key);
			}
			else if(CombatantLevelInitType.Formula == this.type)
			{
				Level = (int)ORK.Formulas.Get(this.formulaID).
					Calculate(new FormulaCall
					(this.formulaInitialValue, ORK.Game.ActiveGroup.Leader, ORK.Game.ActiveGroup.Leader));
			}
			// Class levels are also clamped to at least 1.
			return Mathf.Max(1, Level);
		}
		
		#endregion
	}
}
