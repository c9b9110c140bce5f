/*
 * Event fork step that checks the inventories of the resolved combatants for its configured
 * entries and continues with the step of the first entry found, or with the 'Failed' step when
 * none matches. Output index 0 is the 'Failed' link stored in next, and index k (k ≥ 1) is the
 * link of item[k-1]; GetNextCount, GetNextName, GetNext and SetNext all follow this mapping, so
 * the editor and Execute agree.
 */
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Events;

namespace MivoDor.Events.Steps
{
	[ORKEditorHelp("Has In Inventory Fork", "Checks if a combatant's inventory has items, equipment or money.\n" +
		"If group inventory is used, the inventory of the group will be checked.\n" +
		"The individual item's inventory check will only be made if the item's chance check is valid.\n" +
		"If an item is in the inventory, it's next step will be executed.\n" +
		"If no item is found, 'Failed' will be executed.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Inventory", "Check/Inventory")]
	public class HasInInventoryForkStep : BaseEventStep
	{
		[ORKEditorInfo(labelText="Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();

		[ORKEditorInfo(separator=true, labelText="Check Items")]
		[ORKEditorArray(false, "Add Item", "Adds an item to the list.", "",
			"Remove", "Removes this item from the list.", "",
			noRemoveCount=1, isCopy=true, isMove=true,
			foldout=true, foldoutText=new string[] {"Item", "Define the item.", ""})]
		public EventItemGain[] item = new EventItemGain[1] { new EventItemGain() };

		public HasInInventoryForkStep()
		{
		}

		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// pre 3.0
			if(data.Contains<int>("id"))
			{ // actor
				this.usedObject.type = EventObjectType.Actor;
				data.Get("id", ref this.usedObject.aID);
			}
		}

		public override void Execute(BaseEvent baseEvent)
		{
			int next = this.next;

			// Combatants are scanned in order and, for each, entries in array order; an entry's
			// chance check is evaluated again for every combatant it is tried on.
			List<Combatant> objectsList = this.usedObject.GetCombatant(baseEvent);
			for(int i=0; i<objectsList.Count; i++)
			{
				if(objectsList[i] != null)
				{
					for(int j=0; j<this.item.Length; j++)
					{
						if(this.item[j].CheckChance(baseEvent) &&
						   this.item[j].Has(baseEvent, objectsList[i].Inventory))
						{
							next = this.item[j].next;
							// Setting i to the count ends the outer loop after the break, so the
							// first combatant and entry that match decide the branch.
							i = objectsList.Count;
							break;
						}
					}
				}
			}

			baseEvent.StepFinished(next);
		}

		public override string GetNodeDetails()
		{
			return this.usedObject.GetInfoText();
		}

		public override string GetNextName(int index)
		{
			if(index == 0)
			{
				return("Failed");
			}
			else if(index > 0)
			{
				return((index-1) + ": " + this.item[index-1].GetInfoText());
			}

			return("");
		}

		public override int GetNextCount()
		{
			// One output per entry plus the 'Failed' output, e.g. two entries give 3 outputs.
			return(this.item.Length + 1);
		}

		public override int GetNext(int index)
		{
			if(index == 0)
			{
				return(this.next);
			}
			else if(index > 0)
			{
				return(this.item[index-1].next);
			}

			return(-1);
		}

		public override void SetNext(int index, int next)
		{
			if(index == 0)
			{
				this.next = next;
			}
			else if(index > 0)
			{
				this.item[index-1].next = next;
			}
		}
	}
}
