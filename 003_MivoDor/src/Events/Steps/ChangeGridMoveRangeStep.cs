/*
 * Changes the grid move range of each combatant taken from the user object. For each one it
 * applies the chosen operator and the event value to the current range, rounds the result, raises
 * negatives to zero, and then either caps the result at the combatant's maximum range or raises
 * that maximum to fit. The step then continues with its next step.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Change Grid Move Range step.
	/// </summary>
	[ORKEditorHelp("Change Grid Move Range", "Changes the grid move range of a combatant.\n"
	               + "The grid move range determines how far a combatant can move on the grid.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Grid", "Battle/Combatant", "Combatant/Status")]
	public class ChangeGridMoveRangeStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "User Object")]
		public EventObjectSetting user = new EventObjectSetting();
		
		[ORKEditorHelp("Operator", "Defines how the grid move range will be changed:\n"
		               + "- Add: Adds the value to the current move range.\n"
		               + "- Sub: Subtracts the value from the current move range.\n"
		               + "- Multiply: Multiplies the current move range with the value.\n"
		               + "- Divide: Divides the current move range by the value.\n"
		               + "- Modulo: Uses the modulo operator, current move range % the value.\n"
		               + "- Power Of: The current move range to the power of the value.\n"
		               + "- Log: The current move range is used in a logarithmic calculation with the value as base.\n"
		               + "- Set: Sets the current move range to the value.", "")]
		[ORKEditorInfo(separator = true, labelText = "Move Range Change")]
		public FormulaOperator op = FormulaOperator.Set;
		/// <summary>
		/// The right-hand operand of the operator; with the default Set it becomes the new range
		/// directly.
		/// </summary>
		public EventFloat value = new EventFloat();
		
		[ORKEditorHelp("Result Rounding", "Rounds the result of the move range change.\n"
		               + "- None: No rounding.\n"
		               + "- Ceil: The value will be rounded up (e.g. 14.2 will become 15).\n"
		               + "- Floor: The value will be rounded down (e.g. 14.8 will become 14).\n"
		               + "- Round: The value will be rounded to the nearest integer (e.g. 14.2 will become 14, 14.8 "
		               + "will become 15).", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75)]
		public Rounding rounding = Rounding.None;

		[ORKEditorHelp("Exceed Max Range", "The new value can exceed the maximum grid move range of the combatant.\n"
		               + "The maximum grid move range will be adjusted to the new value.\n"
			           + "If disabled, the grid move range can only reach the current maximum value.", "")]
		public bool exceedMaxRange = false;

		/// <summary>
		/// Creates the default instance of the <see cref="ChangeGridMoveRangeStep"/> class.
		/// </summary>
		public ChangeGridMoveRangeStep()
		{

		}

		/// <summary>
		/// Called when the step will be executed.
		/// </summary>
		/// <param name="baseEvent">The event the step belongs to.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			// Can yield several combatants; each is changed on its own, using its own current
			// range and maximum.
			List<Combatant> list = this.user.GetCombatant(baseEvent);
			for (int i = 0; i < list.Count; i++)
			{
				// Null entries in the list are skipped without stopping the loop.
				if (list[i] != null)
				{
					float result =  list[i].Battle.GridMoveRange;
					// The current range is the left operand, so with range 4, Multiply and value
					// 1.5 the result is 6.
					ValueHelper.UseOperator(ref result, this.value.GetValue(baseEvent), this.op);
					result = ValueHelper.GetRounded(result, this.rounding);
					// Negative results are raised to zero before the maximum is checked, so range
					// 2 with Sub 5 becomes 0, not -3.
					if (result < 0)
					{
						result = 0;
					}
					// When exceeding is allowed, the maximum is raised to a larger result: with
					// max 5 and result 7, both the maximum and the range end up at 7.
					if (this.exceedMaxRange)
					{
						if (list[i].Battle.GridMoveRangeMax < result)
						{
							list[i].Battle.GridMoveRangeMax = result;
						}
					}
					else if (result > list[i].Battle.GridMoveRangeMax)
					{
						// Otherwise the result is capped at the current maximum, so max 5 and
						// result 7 give a range of 5.
						result = list[i].Battle.GridMoveRangeMax;
					}

					// Written after the maximum has been adjusted, so the range never ends above
					// the maximum.
					list[i].Battle.GridMoveRange = result;
				}
			}
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		public override string GetNodeDetails()
		{
			return this.user.GetInfoText() + ": " + this.op + " " + this.value.GetInfoText();
		}
	}
}
