/*
 * Adjusts the experience rewards of the current battle's gains through
 * ORK.Access.Battle.ChangeExperience, either once for the whole battle or once for each selected
 * combatant, and then continues the event at the next step. The change amount is resolved from the
 * event when the step runs and is combined with the chosen operator. GetNodeDetails builds the
 * editor label from the same settings.
 */
using System.Collections.Generic;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Change Experience Rewards", "Changes experience rewards of the battle's gains.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Gains")]
	public class ChangeExperienceRewardsStep : BaseEventStep
	{

        /// <summary>
        /// ID of the status value whose experience rewards are changed; GetNodeDetails also
        /// resolves it to a display name.
        /// </summary>
        [ORKEditorHelp("Experience Status Value", "Select the experience status value that will be used.", "")]
        public int statusID;
        
        [ORKEditorHelp("For Combatant", "Only change the experience rewards for a defined combatant.\n" +
            "If disabled, all experience rewards will be changed (also those for specific combatants).", "")]
        [ORKEditorInfo(separator = true)]
        public bool forCombatant = false;
        [ORKEditorInfo(labelText = "Combatant"), ORKEditorLayout("forCombatant", true, 
            endCheckGroup = true, autoInit = true)]
        public EventObjectSetting usedObject = new EventObjectSetting();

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
            // Evaluated once, before the branch, so every selected combatant receives the same
            // amount.
            float value = this.change.GetValue(baseEvent);

            if (this.forCombatant)
            {
                // Null entries in the returned list are skipped. An empty list changes nothing,
                // but the event still continues.
                List<Combatant> combatants = this.usedObject.GetCombatant(baseEvent);
                for (int i = 0; i < combatants.Count; ++i)
                {
                    if (combatants[i] != null)
                    {
                        ORK.Access.Battle.ChangeExperience(this.statusID, value, this.floatOperator, combatants[i]);
                    }
                }
            }
            else
            {
                // Passes null instead of a combatant; the forCombatant help text describes this
                // case as changing all experience rewards.
                ORK.Access.Battle.ChangeExperience(this.statusID, value, this.floatOperator, null);
            }

            baseEvent.StepFinished(this.next);
		}

        public override string GetNodeDetails()
        {
            // For example, with floatOperator set to Multiply the label reads '<status name>:
            // Multiply <change info>', using the enum name as written.
            return ORK.StatusValues.GetName(this.statusID) + ": " + this.floatOperator + " " + this.change.GetInfoText();
        }

	}
}
