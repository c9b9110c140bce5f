/*
 * Event step that empties the inventory of every non-null combatant resolved from its object
 * setting and then continues with the next step; SetData also maps stored data with an int "id"
 * onto the object setting.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Clear Inventory", "Removes everything (money, items, weapons and armors) from an inventory.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Inventory")]
	public class ClearInventoryStep : BaseEventStep
	{
		[ORKEditorInfo(labelText="Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		public ClearInventoryStep()
		{
		}

		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// pre 3.0
			if(data.Contains<int>("id"))
			{ // actor
				// This runs after base.SetData, so the Actor type and the id read into aID take
				// precedence over what the base call loaded into these fields.
				this.usedObject.type = EventObjectType.Actor;
				data.Get("id", ref this.usedObject.aID);
			}
		}

		public override void Execute(BaseEvent baseEvent)
		{
			// get all objects
			List<Combatant> objectList = this.usedObject.GetCombatant(baseEvent);
			for(int i=0; i<objectList.Count; i++)
			{
				if(objectList[i] != null)
				{
					objectList[i].Inventory.Clear();
				}
			}

			baseEvent.StepFinished(this.next);
		}

		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText();
		}
	}
}
