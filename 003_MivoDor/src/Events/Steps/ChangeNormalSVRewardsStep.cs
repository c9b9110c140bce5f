/*
 * Changes the 'Normal' status value rewards of the current battle's gains for one status value. It
 * applies the amount resolved from the event with the selected operator through
 * ORK.Access.Battle.ChangeNormalStatusValue, then continues at the next step. Unlike the
 * experience step, it has no per-combatant option.
 */
namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Change Normal SV Rewards", "Changes 'Normal' status value rewards of the battle's gains.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Gains")]
	public class ChangeNormalSVRewardsStep : BaseEventStep
	{

        public int statusID;

        [ORKEditorInfo(separator = true, labelText = "Change")]
        public EventFloat change = new EventFloat();

        [ORKEditorHelp("Operator", "Defines how the experience rewards will be changed:\n" +
            "- Add: Adds the value to the current value.\n" +
            "- Sub: Subtracts the value from the current value.\n" +
            "- Multiply: Multiplies the current value with the value.\n" +
            "- Divide: Divides the current value by the value.\n" +
            "- Modulo: Uses the modulo operator, current value % the value.\n" +
            "- Power Of: The current value to the power of the value.\n" +
            "- Log: The current value is used in a logarithmic calculation with the value as base.\n" +
            "- Set: Sets the current value to the value.", "")]
        [ORKEditorInfo(separator = true)]
        public FormulaOperator floatOperator = FormulaOperator.Add;

		public override void Execute(BaseEvent baseEvent)
		{
            // The amount is resolved from the event at execution time and passed straight through,
            // with no combatant argument.
            ORK.Access.Battle.ChangeNormalStatusValue(this.statusID, this.change.GetValue(baseEvent), 
                this.floatOperator);

            baseEvent.StepFinished(this.next);
		}

        public override string GetNodeDetails()
        {
            // Same label format as the experience step: the status name, a colon, the operator's
            // enum name, then the change's info text.
            return ORK.StatusValues.GetName(this.statusID) + ": " + 
                this.floatOperator + " " + this.change.GetInfoText();
        }

	}
}
