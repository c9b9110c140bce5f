/*
 * Collects loot and status value rewards from each combatant selected by usedObject, handing them
 * one at a time to ORK.Access.Battle.GetGainsFrom, then continues at the next step.
 */
using System.Collections.Generic;
using UnityEngine;


namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Get Combatant Gains", "Collects the loot and status value rewards (including experience) from a combatant.\n" +
		"The loot/gains can only be collected once per combatant.\n" +
		"E.g. use this node if you want to drop a combatant's loot early in its death event instead of after the death event finished.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Battle/Gains")]
	public class GetCombatantGainsStep : BaseEventStep
	{

		[ORKEditorInfo(labelText = "Combatant")]
	    public EventObjectSetting usedObject = new EventObjectSetting();
		
		public override void Execute(BaseEvent baseEvent)
		{
			List<Combatant> combatants = this.usedObject.GetCombatant(baseEvent);
			for (int i = 0; i < combatants.Count; ++i)
			{
                // Entries are passed on unfiltered, null included. This step keeps no record of
                // which combatants were already collected.
                ORK.Access.Battle.GetGainsFrom(combatants[i]);
			}

			baseEvent.StepFinished(this.next);
		}

        public override string GetNodeDetails()
        {
            return this.usedObject.GetInfoText();
        }
	}
}
