/*
 * Event step that looks up an item box by ID in the current scene and rewrites its space limit,
 * then continues to the next step. It applies an operator and value to the limit and then rounds
 * the result. The work is done on a local copy that is written back once, after rounding. A
 * missing box leaves everything unchanged.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Change Item Box Limit", "Changes the space limit of an item box.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Game/Item Box")]
	public class ChangeItemBoxLimitStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Box ID")]
		public EventString boxID = new EventString();

		[ORKEditorHelp("Operator", "Defines how the space limit will be changed:\n" +
		               "- Add: Adds the value to the current space limit.\n" +
		               "- Sub: Subtracts the value from the current space limit.\n" +
		               "- Multiply: Multiplies the current space limit with the value.\n" +
		               "- Divide: Divides the current space limit by the value.\n" +
		               "- Modulo: Uses the modulo operator, current space limit % the value.\n" +
		               "- Power Of: The current space limit to the power of the value.\n" +
		               "- Log: The current space limit is used in a logarithmic calculation " +
		               "with the value as base.\n" +
		               "- Set: Sets the current space limit to the value.", "")]
		[ORKEditorInfo(separator = true, labelText = "Space Limit Change")]
		public FormulaOperator op = FormulaOperator.Set;
		/// <summary>
		/// The operand for the operator, read from the event each time the step runs.
		/// </summary>
		public EventFloat value = new EventFloat();

		[ORKEditorHelp("Result Rounding", "Rounds the result of the space limit change.\n" +
		               "- None: No rounding.\n" +
		               "- Ceil: The value will be rounded up (e.g. 14.2 will become 15).\n" +
		               "- Floor: The value will be rounded down (e.g. 14.8 will become 14).\n" +
		               "- Round: The value will be rounded to the nearest integer " +
		               "(e.g. 14.2 will become 14, 14.8 will become 15).", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f)]
		public Rounding rounding = Rounding.None;


		public ChangeItemBoxLimitStep()
		{
		}


		public override void Execute(BaseEvent baseEvent)
		{
			var itemBox = ORK.Game.Scene.GetItemBox(this.boxID.GetValue(baseEvent));

			if (itemBox != null)
			{
				var limit = itemBox.SpaceLimit;
				// The operator updates the copy in place. For example, a limit of 10 with Add and
				// value 5 becomes 15, and Set with value 5 becomes 5.
				ValueHelper.UseOperator(ref limit, this.value.GetValue(baseEvent), this.op);
				// Rounding is applied only to the final result before it is assigned back to the
				// box, so no partly changed limit is ever stored.
				itemBox.SpaceLimit = ValueHelper.GetRounded(limit, this.rounding);
			}

			// finish
			baseEvent.StepFinished(next);
		}

		public override string GetNodeDetails()
		{
			// The node summary leaves out the rounding mode.
			return this.boxID.GetInfoText() + " " + this.op + " " +
				this.value.GetInfoText();
		}

	}
}
