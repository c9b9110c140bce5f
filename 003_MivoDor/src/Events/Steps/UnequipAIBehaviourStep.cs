/*
 * Event step that unequips the AI behaviour with the configured ID from every non-null combatant
 * that the object setting resolves, then continues to the next step. It works by behaviour ID
 * rather than by slot index. It passes the collect flag and a fixed true argument to the combatant
 * AI's unequip call.
 */
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Unequip AI Behaviour", "Unequips an AI behaviour from a combatant.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Combatant/AI Behaviour")]
	public class UnequipAIBehaviourStep : BaseEventStep
	{
		[ORKEditorInfo(labelText = "Combatant Settings")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		[ORKEditorHelp("AI Behaviour", "Select the AI behaviour that will be unequipped.", "")]
		public int aiBehaviourID = 0;
		[ORKEditorHelp("Collect", "Collect the currently equipped AI behaviour.\nOnly used for " +
		               "combatants of the player group.", "")]
		public bool collect = false;


		public UnequipAIBehaviourStep()
		{
		}


		public override void Execute(BaseEvent baseEvent)
		{
			var list = this.usedObject.GetCombatant(baseEvent);
			for (var e = 0; e < list.Count; e++)
			{
				if (list[e] != null)
				{
					list[e].AI.UnequipAIBehaviourID(this.aiBehaviourID, this.collect, true);
				}
			}

			// finish
			baseEvent.StepFinished(next);
		}

		public override string GetNodeDetails()
		{
			// The node summary shows the behaviour's name, looked up from its ID.
			return this.usedObject.GetInfoText() + ": " + ORK.AIBehaviours.GetName(this.aiBehaviourID);
		}

	}
}
