/*
 * Event step that equips AI behaviour slots of the selected combatants from one configured slot
 * setting, then continues to the next step. It changes either every slot or a single index. The
 * index is read once from an event value and truncated. Each combatant then checks it against its
 * own slot count before handing the slot to the setting's Use call, which does the actual change.
 */
using MivoDor;
using MivoDor.Events;
using MivoDor.AI;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Change AI Behaviour Slot", "Changes the currently equipped AI behaviour " +
	               "of a combatant's AI behaviour slot.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/AI Behaviour")]
	public class ChangeAIBehaviourSlot : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Combatant Settings")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		[ORKEditorHelp("All Slots", "Change all AI behaviour slots of the combatant.", "")]
		[ORKEditorInfo(separator = true, labelText = "Slot Index")]
		public bool allSlots = false;
		[ORKEditorInfo(label = new string[] {
		               "The first slot is index 0.",
		               "Unequipping: Use -1 to unequip the first equipped slot.",
		               "Equipping: Use -1 to equip on the first free slot."
		})]
		[ORKEditorLayout("allSlots", false, endCheckGroup = true)]
		public EventFloat slotIndex = new EventFloat(0);

		[ORKEditorInfo(separator = true, labelText = "AI Behaviour Settings")]
		public AIBehaviourSlotSetting aiBehaviourSlot = new AIBehaviourSlotSetting();


		public ChangeAIBehaviourSlot()
		{
		}


		public override void Execute(BaseEvent baseEvent)
		{
			// With All Slots the -1 only clears the range check, since the loop below supplies the
			// real indices. Otherwise a value of 1.8 becomes slot 1.
			var index = this.allSlots ? -1 : (int)this.slotIndex.GetValue(baseEvent);
			var combatants = this.usedObject.GetCombatant(baseEvent);

			if (index >= -1)
			{
				for (var n = 0; n < combatants.Count; n++)
				{
					if (combatants[n] != null)
					{
						if (this.allSlots)
						{
							for (var i = 0; i < combatants[n].AI.AIBehaviourSlot.Length; i++)
							{
								this.aiBehaviourSlot.Use(combatants[n], i, true);
							}
						}
						else if (index < combatants[n].AI.AIBehaviourSlot.Length)
						{
							// An index of -1 passes this check and is handed to Use unchanged. Any
							// index at or above this combatant's slot count skips it.
							this.aiBehaviourSlot.Use(combatants[n], index, true);
						}
					}
				}
			}

			// finish
			baseEvent.StepFinished(next);
		}

		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText() +
				(this.allSlots ? ": All Slots" : ": Slot " + this.slotIndex.GetInfoText()) +
				" " + this.aiBehaviourSlot.GetInfoText();
		}

	}
}
