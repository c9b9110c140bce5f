/*
 * Event step that removes AI behaviour slots from the selected combatants, either all of them or
 * the one at an index, then continues to the next step. The behaviour equipped in a removed slot
 * can be collected. Bounds handling for the index is left to the combatant AI's removal methods,
 * and the collect flag is passed straight through to them.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Remove AI Behaviour Slot", "Removes an AI behaviour slot from a combatant.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/AI Behaviour")]
	public class RemoveAIBehaviourSlot : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Combatant Settings")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		[ORKEditorHelp("All Slots", "Remove all AI behaviour slots of the combatant.", "")]
		[ORKEditorInfo(separator = true, labelText = "Slot Index")]
		public bool allSlots = false;
		[ORKEditorHelp("Collect", "Collect the currently equipped AI behaviour.\nOnly used for " +
		               "combatants of the player group.", "")]
		public bool collect = false;
		[ORKEditorInfo(label = new string[] {
		               "The first slot is index 0.",
		               "Use -1 to remove the last slot."
		})]
		[ORKEditorLayout("allSlots", false, endCheckGroup = true)]
		public EventFloat slotIndex = new EventFloat(0);


		public RemoveAIBehaviourSlot()
		{
		}


		public override void Execute(BaseEvent baseEvent)
		{
			// All Slots uses -1 only to pass the check below. Otherwise the value is truncated, so
			// 0.9 selects slot 0 and -1.3 becomes -1.
			var index = this.allSlots ? -1 : (int)this.slotIndex.GetValue(baseEvent);

			// Any index below -1 skips the combatant lookup, so nothing is removed.
			if (index >= -1)
			{
				var combatants = this.usedObject.GetCombatant(baseEvent);

				for (var n = 0; n < combatants.Count; n++)
				{
					if (combatants[n] != null)
					{
						if (this.allSlots)
						{
							combatants[n].AI.RemoveAllAIBehaviourSlots(this.collect);
						}
						else
						{
							combatants[n].AI.RemoveAIBehaviourSlot(index, this.collect);
						}
					}
				}
			}

			// finish
			baseEvent.StepFinished(next);
		}

		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText() + (this.allSlots ? ": All Slots" : 
				": Slot " + this.slotIndex.GetInfoText());
		}

	}
}
