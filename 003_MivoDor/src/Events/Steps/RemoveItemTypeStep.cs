/*
 * Event step that removes money, items, weapons and armors of one item type, optionally with its
 * sub types, from the inventories of the resolved combatants, delegating the work to
 * ORK.Access.Inventory.RemoveItemType. The four remove flags pick which kinds are affected and the
 * two show flags control notification and console output. Each distinct inventory is processed
 * once, even when several combatants return the same one, and then the event continues with the
 * next step.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Remove Item Type", "Removes all currencies, items, weapons or armors of a defined item type from a combatant's inventory.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Inventory")]
	public class RemoveItemTypeStep : BaseEventStep
	{
		[ORKEditorHelp("Item Type", "Select the item type that will be removed from the combatant's inventory.", "")]
		public int typeID;
		[ORKEditorHelp("Remove Sub Types", "Remove all sub types of the defined item type.\n" +
			"If disabled, only the defined item type will be removed.", "")]
		public bool removeSubTypes;

		[ORKEditorHelp("Show Notification", "Removing the items will display a notification.", "")]
		public bool showNotification;
		[ORKEditorHelp("Show Console", "Removing the items will be displayed in the console.", "")]
		public bool showConsole;

		[ORKEditorHelp("Remove Money", "Money of the defined type will be removed.", "")]
		[ORKEditorInfo(separator=true)]
		public bool removeMoney;
		[ORKEditorHelp("Remove Items", "Items of the defined type will be removed.", "")]
		public bool removeItems;
		[ORKEditorHelp("Remove Weapons", "Weapons of the defined type will be removed.", "")]
		public bool removeWeapons;
		[ORKEditorHelp("Remove Armors", "Armors of the defined type will be removed.", "")]
		public bool removeArmors;

		[ORKEditorInfo(separator=true, labelText="Combatant")]
		public EventObjectSetting useObject;

		/// <summary>
		/// Defaults remove all four kinds of type 0 without sub types and show both notification
		/// and console output.
		/// </summary>
		public RemoveItemTypeStep()
		{
			this.typeID = 0;
			this.removeSubTypes = false;
			this.showNotification = true;
			this.showConsole = true;
			this.removeMoney = true;
			this.removeItems = true;
			this.removeWeapons = true;
			this.removeArmors = true;

			this.useObject = new EventObjectSetting();
		}

		public override void Execute(BaseEvent baseEvent)
		{
			// used inventories
			List<Inventory> invList = new List<Inventory>();

			List<Combatant> objectList = this.useObject.GetCombatant(baseEvent);
			for(int i=0; i<objectList.Count; i++)
			{
				// Combatants or inventories that are null are skipped; invList keeps an inventory
				// from being passed to RemoveItemType twice.
				if(objectList[i] != null &&
				   objectList[i].Inventory != null &&
				   invList.Contains(objectList[i].Inventory) == false)
				{
					ORK.Access.Inventory.RemoveItemType(objectList[i].Inventory,
						this.typeID, this.removeSubTypes,
						this.removeMoney, this.removeItems,
						this.removeWeapons, this.removeArmors,
						this.showNotification, this.showConsole);

					// add to list
					invList.Add(objectList[i].Inventory);
				}
			}

			baseEvent.StepFinished(this.next);
		}

		public override string GetNodeDetails()
		{
			// Shows the item type's name followed by the combatant info, e.g. "<type name>:
			// <combatant info>".
			return(ORK.ItemTypes.GetName(this.typeID) + ": " +
				this.useObject.GetInfoText());
		}
	}
}
