using UnityEngine;
using System;
using MivoDor;
using MivoDor.Formulas;

namespace MivoDor.Formulas.Steps
{
	///************************************************************************************************************************/
	///<summary>
	///Checks a combatant's current grid move range (only available in grid battles).
	///If the check is valid, 'Success' will be executed, otherwise 'Failed'.
	///</summary>
	[ORKNodeInfo("Check", "Combatant")]
	[ORKEditorHelp("Check Grid Move Range", "Checks a combatant's current grid move range (only available in grid battles)."+
	               "\nIf the check is valid, 'Success' will be executed, otherwise 'Failed'.", "")]
	public class CheckMoveRangeStep : BaseFormulaCheckStep
	{
		/// <summary>
		/// Specify the origin for the calculation.
		/// </summary>
		public FormulaStatusOrigin origin = new Formulas.FormulaStatusOrigin();
		/// <summary>
		/// Use the maximum move range of the combatant.
		/// </summary>
		[ORKEditorHelp("Use Maximum", "Use the maximum move range of the combatant.", "")]
		public bool useMax = false;
		/// <summary>
		/// Use the average move range of the combatant's group.
		/// </summary>
		[ORKEditorHelp("Use Average", "Use the average move range of the combatant's group.", "")]
		public bool useAverage = false;
		/// <summary>
		/// Only the battle members are used.
		/// If disabled, the whole group will be used.
		/// </summary>
		[ORKEditorLayout("useAverage", true, endCheckGroup=true),
		 ORKEditorHelp("Only Battle", "Only the battle members are used.\nIf disabled, the whole group will be used.", "")]
		public bool onlyBattle = true;
		[ORKEditorInfo(separator=true)]
		/// <summary>
		/// Check an operator and a value.
		/// </summary>
		public FormulaValueCheck check = new FormulaValueCheck();

		/// <summary>
		///Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			// Runs after the base has loaded its data. The names passed here must match the keys
			// the stored data uses for this value check.
			this.check.UpgradeFormulaFloat(data, "check", "turn", "turn2");
		}

		/// <summary>
		///Calculate the next value to be added to the formula.
		/// </summary>
		/// <returns>The calculation.</returns>
		/// <param name="call">Call. The FormulaCall object.</param>
		public override int Calculate(FormulaCall call)
		{
			Boolean valid = false;
			
			// Without an active grid, or when no combatant is found, valid stays false and the
			// Failed branch runs.
			if(ORK.Battle.Grid != null)
			{
				Combatant combatant = this.origin.GetCombatant(call);
				if(combatant != null)
				{
					// Nesting is the reverse of the level step (maximum first, then average), but
					// it covers the same four sources.
					if(this.useMax)
					{
						if(this.useAverage)
						{
							// onlyBattle matters only in the two average branches.
							valid = this.check.Check(
								this.onlyBattle ? 
								combatant.Group.AverageBattleGridMoveRangeMax : 
								combatant.Group.AverageGridMoveRangeMax, 
								call);
						}
						else
						{
							valid = this.check.Check(combatant.Battle.GridMoveRangeMax, call);
						}
					}
					else
					{
						if(this.useAverage)
						{
							valid = this.check.Check(
								this.onlyBattle ? 
								combatant.Group.AverageBattleGridMoveRange : 
								combatant.Group.AverageGridMoveRange, 
								call);
						}
						else
						{
							valid = this.check.Check(combatant.Battle.GridMoveRange, call);
						}
					}
				}
			}
			
			if(valid)
			{
				return this.next;
			}
			// Any unmet precondition leads here, not just a failed comparison.
			return this.nextFail;
		}
		
		/// <summary>
		///Displays the details of this node.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// The detail text shows neither the maximum nor the average setting.
			return this.origin.GetInfoText()+": "+this.check.GetInfoText();
		}
	}
}
