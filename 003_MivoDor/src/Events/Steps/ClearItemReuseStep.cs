/*
 * Event step that clears the item use blocks in the battle state of every non-null combatant
 * resolved from its object setting, then continues with the next step.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Clear Item Reuse", "Clears the item reuse blocks of a combatant.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Status", "Combatant/Inventory")]
	public class ClearItemReuseStep : BaseEventStep
	{
		[ORKEditorInfo(labelText="Combatant")]
		public EventObjectSetting useObject = new EventObjectSetting();

		public ClearItemReuseStep()
		{
		}

		public override void Execute(BaseEvent baseEvent)
		{
			List<Combatant> objectList = this.useObject.GetCombatant(baseEvent);
			for(int i=0; i<objectList.Count; i++)
			{
				if(objectList[i] != null)
				{
					// Only the Item block type is cleared; use blocks of other types on the same
					// combatant are left as they are.
					objectList[i].Battle.ClearUseBlock(UseBlockType.Item);
				}
			}

			baseEvent.StepFinished(this.next);
		}

		public override string GetNodeDetails()
		{
			return this.useObject.GetInfoText();
		}
	}
}
