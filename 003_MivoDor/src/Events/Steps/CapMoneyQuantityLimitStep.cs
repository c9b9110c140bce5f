/*
 * Runs, as one event step, the money quantity limit check on the inventory of each combatant that
 * the event resolves from its object setting, then hands control to the next step. Combatants that
 * share one inventory trigger the check on it only once.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Cap Money Quantity Limit", "Checks the amount of money of a combatant's inventory and caps it at the (optional) quantity limit.\n" +
		"Use this node after changing factors contributing to the quantity limit of a currency, the " +
		"inventory itself will not automatically cap the currency upon changes." +
		"If group inventory is used, it will be set in the inventory of the group.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Inventory")]
	public class CapMoneyQuantityLimitStep : BaseEventStep
	{
		[ORKEditorInfo(labelText="Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		public CapMoneyQuantityLimitStep()
		{
		}


		public override void Execute(BaseEvent baseEvent)
		{
			// used inventories
			List<Inventory> invList = new List<Inventory>();

			// invList records inventories already checked, so if two combatants return the same
			// Inventory object, CheckMoneyQuantityLimits runs on it just once.
			List<Combatant> objectList = this.usedObject.GetCombatant(baseEvent);
			for(int i=0; i<objectList.Count; i++)
			{
				if(objectList[i] != null &&
				   invList.Contains(objectList[i].Inventory) == false)
				{
					// refresh money
					objectList[i].Inventory.CheckMoneyQuantityLimits();

					// add to list
					invList.Add(objectList[i].Inventory);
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
