/*
 * Event step that appends the configured AI ruleset slot settings to the AI of every combatant
 * that the object setting resolves, then moves the event on to the next step. Null combatants are
 * skipped, and with an empty slot array only the step completion happens.
 */
using MivoDor;
using MivoDor.Events;
using MivoDor.AI;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Add AI Ruleset Slot", "Adds AI ruleset slots to a combatant.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/AI Ruleset")]
	public class AddAIRulesetSlot : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Combatant Settings")]
		public EventObjectSetting usedObject = new EventObjectSetting();
		[ORKEditorArray(false, "Add AI Ruleset Slot", "Adds a slot to equip an AI ruleset to this combatant.", "",
			"Remove", "Removes this AI ruleset slot.", "",
			isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] { "AI Ruleset Slot",
			"Define the AI ruleset that will be used.",
			""})]
		public AIRulesetSlotSetting[] aiRulesetSlot = new AIRulesetSlotSetting[0];


		public AddAIRulesetSlot()
		{
		}


		public override void Execute(BaseEvent baseEvent)
		{
			// Avoids resolving combatants when there is nothing to add.
			if (this.aiRulesetSlot.Length > 0)
			{
				var combatants = this.usedObject.GetCombatant(baseEvent);

				for (var n = 0; n < combatants.Count; n++)
				{
					if (combatants[n] != null)
					{
						combatants[n].AI.AddAIRulesetSlots(this.aiRulesetSlot);
					}
				}
			}

			// finish
			baseEvent.StepFinished(next);
		}

		public override string GetNodeDetails()
		{
			// The node summary shows only the combatant selection, not how many slots are added.
			return this.usedObject.GetInfoText();
		}

	}
}
