/*
 * Event step that appends the configured AI behaviour slot settings to the AI of every combatant
 * that the object setting resolves, then moves the event on to the next step. Null entries in the
 * combatant list are skipped, and an empty slot array leaves every combatant as it was.
 */
using MivoDor;
using MivoDor.Events;
using MivoDor.AI;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Add AI Behaviour Slot", "Adds AI behaviour slots to a combatant.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/AI Behaviour")]
	public class AddAIBehaviourSlot : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Combatant Settings")]
		public EventObjectSetting usedObject = new EventObjectSetting();
		[ORKEditorArray(false, "Add AI Behaviour Slot", "Adds a slot to equip an AI behaviour to this combatant.", "",
			"Remove", "Removes this AI behaviour slot.", "",
			isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] { "AI Behaviour Slot",
			"Define the AI behaviour that will be used.",
			""})]
		public AIBehaviourSlotSetting[] aiBehaviourSlot = new AIBehaviourSlotSetting[0];


		public AddAIBehaviourSlot()
		{
		}


		public override void Execute(BaseEvent baseEvent)
		{
			// Skips the combatant lookup entirely when no slots are configured, so only the step
			// completion below runs.
			if (this.aiBehaviourSlot.Length > 0)
			{
				var combatants = this.usedObject.GetCombatant(baseEvent);

				for (var n = 0; n < combatants.Count; n++)
				{
					if (combatants[n] != null)
					{
						combatants[n].AI.AddAIBehaviourSlots(this.aiBehaviourSlot);
					}
				}
			}

			// finish
			baseEvent.StepFinished(next);
		}

		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText();
		}

	}
}
