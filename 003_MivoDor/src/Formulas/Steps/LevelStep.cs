using UnityEngine;
using MivoDor;
using MivoDor.Formulas;

namespace MivoDor.Formulas.Steps
{
	///************************************************************************************************************************/
	///<summary>
	///A combatant's current or maximum level (or class level) is used.	
	///</summary>
	[ORKNodeInfo("Combatant")]
	[ORKEditorHelp("Level", "A combatant's current or maximum level (or class level) is used.", "")]
	public class LevelStep : BaseFormulaStep
	{
		/// <summary>
		/// The operator decides how this formula step is calculated 
		/// to the current value of the formula.
		/// </summary>
		[ORKEditorHelp("Operator", "The operator decides how this formula step is calculated to the current value"+
		               " of the formula:"+
		               "\n- Add: Adds this step's result to the current value of the formula."+
		               "\n- Sub: Subtracts this step's result from the current value of the formula."+
		               "\n- Multiply: Multiplies the current value of the formula with this step's value."+
		               "\n- Divide: Divides the current value of the formula by this step's value."+
		               "\n- Modulo: Uses the modulo operator, current value of the formula % this step's value."+
		               "\n- Power Of: The current formula value to the power of this step's value."+
		               "\n- Log: The current formula value is used in a logarithmic calculation with this step's value as base."+
		               "\n- Set: Sets the current formula value to this step's result."
		               , "")]
		public FormulaOperator formulaOperator = FormulaOperator.Set;
		[ORKEditorInfo(separator=true)]
		/// <summary>
		///Specify the origin for the calculation.
		/// </summary>
		public FormulaStatusOrigin origin = new Formulas.FormulaStatusOrigin();
		/// <summary>
		/// The class level of the combatant is used.
		/// If disabled, the base level is used.
		/// </summary>
		[ORKEditorHelp("Class Level", "The class level of the combatant is used.\nIf disabled, the base level is used.", "")]
		[ORKEditorInfo(separator=true)]
		public bool useClass = false;
		/// <summary>
		/// The maximum level is used.
		/// If disabled, the current level is used.
		/// </summary>
		[ORKEditorHelp("Use Maximum", "The maximum level is used.\nIf disabled, the current level is used.", "")]
		public bool useMax = false;
		/// <summary>
		/// Use the average level of the combatant's group.
		/// </summary>
		[ORKEditorHelp("Use Average", "Use the average level of the combatant's group.", "")]
		public bool useAverage = false;
		/// <summary>
		/// Only the battle members are used.
		/// If disabled, the whole group will be used.
		/// </summary>
		[ORKEditorLayout("useAverage", true, endCheckGroup=true),
		 ORKEditorHelp("Only Battle", "Only the battle members are used.\nIf disabled, the whole group will be used.", "")]
		public bool onlyBattle = true;
		
		/// <summary>
		///Calculate the next value to be added to the formula.
		/// </summary>
		/// <returns>The calculation.</returns>
		/// <param name="call">Call. The FormulaCall object.</param>
		public override int Calculate(FormulaCall call)
		{
			// If no combatant is found, call.result is left untouched and the formula still
			// continues with the next step instead of failing.
			Combatant combatant = this.origin.GetCombatant(call);
			if(combatant != null)
			{
				// A float, so group averages and whole levels both go to the operator without a
				// cast.
				float level = 0;
				
				// status to use
				if(this.useClass)
				{
					// Class level and base level have separate group averages. Each branch must
					// read the matching property, or the result would mix the two level systems.
					if(this.useAverage)
					{
						// onlyBattle is only read when averaging, matching the editor, which shows
						// it only while useAverage is on.
						if(this.onlyBattle)
						{
							// useMax is decided last, so every average or single-combatant source
							// has both a current and a maximum variant.
							level = (this.useMax)
								? combatant.Group.AverageBattleMaxClassLevel
								: combatant.Group.AverageBattleClassLevel;
						}
						else
						{
							level = (this.useMax)
								? combatant.Group.AverageMaxClassLevel
								: combatant.Group.AverageClassLevel;
						}
					}
					else
					{
						level = (this.useMax)
							? combatant.Class.MaxLevel
							: combatant.Class.Level;
					}
				}
				else
				{
					if(this.useAverage)
					{
						if(this.onlyBattle)
						{
							level = (this.useMax)
								? combatant.Group.AverageBattleMaxLevel
								: combatant.Group.AverageBattleLevel;
						}
						else
						{
							level = (this.useMax)
								? combatant.Group.AverageMaxLevel
								: combatant.Group.AverageLevel;
						}
					}
					else
					{
						level = (this.useMax)
							? combatant.Status.MaxLevel
							: combatant.Status.Level;
					}
				}
				
				// operator
				ValueHelper.UseOperator(ref call.result, level, this.formulaOperator);
			}
			return this.next;
		}
		
		/// <summary>
		///Displays the details of this node.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// The detail text leaves out onlyBattle. For example, Set with Average, Maximum and
			// Class Level on reads "Set" + origin text + " Avg. Max Class Level".
			return this.formulaOperator+" "+
				this.origin.GetInfoText()+
				(this.useAverage ? " Avg. " : " ")+
				(this.useMax ? "Max " : "")+
				(this.useClass ? "Class Level" : "Level");
		}
	}
}
