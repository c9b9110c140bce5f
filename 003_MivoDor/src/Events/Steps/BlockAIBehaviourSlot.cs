/*
 * Event step that sets or clears the Blocked flag on AI behaviour slots of the selected
 * combatants, and then continues to the next step. It changes every slot, the last slot or one
 * slot by index. The index comes from an event value truncated to an integer and is read once for
 * all combatants, while each combatant checks it against its own slot array.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Block AI Behaviour Slot", "Blocks an AI behaviour slot of a combatant.\n" +
	               "AI behaviours of blocked slots are not used.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/AI Behaviour")]
	public class BlockAIBehaviourSlot : BaseEventStep
	{
		[ORKEditorHelp("Block/Unblock", "If enabled, the AI behaviour slot will be blocked.\n" +
		               "If disabled, the AI behaviour slot will be unblocked.", "")]
		public bool block = false;

		[ORKEditorInfo(separator = true, labelText = "Combatant Settings")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		[ORKEditorHelp("All Slots", "Block all AI behaviour slots of the combatant.", "")]
		[ORKEditorInfo(separator = true, labelText = "Slot Index")]
		public bool allSlots = false;
		[ORKEditorInfo(label = new string[] {
			"The first slot is index 0.",
			"Use -1 to block the last slot."
		})]
		[ORKEditorLayout("allSlots", false, endCheckGroup = true)]
		public EventFloat slotIndex = new EventFloat(0);


		public BlockAIBehaviourSlot()
		{
		}


		public override void Execute(BaseEvent baseEvent)
		{
			// All Slots uses -1 only to pass the range check below, because the loop there picks
			// its own indices. The cast truncates toward zero, so 2.7 becomes 2 and -1.4 becomes
			// -1.
			var index = this.allSlots ? -1 : (int)this.slotIndex.GetValue(baseEvent);
			var combatants = this.usedObject.GetCombatant(baseEvent);

			// Indices below -1 leave every combatant untouched.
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
								combatants[n].AI.AIBehaviourSlot[i].Blocked = this.block;
							}
						}
						else if (index == -1)
						{
							combatants[n].AI.AIBehaviourSlot[combatants[n].AI.AIBehaviourSlot.Length - 1].Blocked =
								this.block;
						}
						else if (index < combatants[n].AI.AIBehaviourSlot.Length)
						{
							// Reached only for an index from 0 up to one less than the slot count.
							// For example, index 3 on a combatant with 3 slots changes nothing for
							// that combatant.
							combatants[n].AI.AIBehaviourSlot[index].Blocked = this.block;
						}
					}
				}
			}

			// finish
			baseEvent.StepFinished(next);
		}

		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText() + (this.block ? ": Block" : ": Unblock") +
				(this.allSlots ? " All Slots" : " Slot " + this.slotIndex.GetInfoText());
		}

	}
}
