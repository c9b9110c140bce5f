using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Select Loot.
	/// </summary>
	[ORKEditorHelp("Select Loot", "Uses loot from a loot table or a combatant as selected data.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Event/Selected Data", "Combatant/Inventory")]
	public class SelectLootStep : BaseEventStep
	{
		/// <summary>
		/// The selected data.
		/// </summary>
		public EventSelectedData selectedData = new EventSelectedData();
		
		/// <summary>
		/// The type of the change for the selected data.
		/// </summary>
		[ORKEditorHelp("Change Type", "Select how the selected data will be changed:\n" +
		              "- Add: The items will be added to the selected data.\n- Remove: " +
		              "The items will be removed from the selected data.\n- " + 
		              "Clear: The items data will be cleared.\n- " +
		              "Set: The items will be set as selected data, removing previous data.", "")]
		[ORKEditorInfo(separator=true)]
		public ListChangeType changeType = ListChangeType.Set;
		
		/// <summary>
		/// The looter object.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Looter Combatant")]
		[ORKEditorLayout("changeType", ListChangeType.Clear, elseCheckGroup=true)]
		public EventObjectSetting looterObject = new EventObjectSetting();
		
		/// <summary>
		/// Used object.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Used Combatant")]
		public EventObjectSetting usedObject = new EventObjectSetting();
		
		/// <summary>
		/// Use a loot table insted of the combatant's loot.
		/// </summary>
		[ORKEditorHelp("Use Loot", "Use a defined loot table instead of the used combatant's loot.", "")]
		[ORKEditorInfo(separator=true, labelText="Loot Settings")]
		public bool useLoot = false;
		
		/// <summary>
		/// The loot table.
		/// </summary>
		[ORKEditorHelp("Loot", "Select the loot that will be used.", "")]
		[ORKEditorLayout("useLoot", true, endCheckGroup=true, endGroups=2)]
		public int lootID = 0;
		
		/// <summary>
		/// Execute step.
		/// </summary>
		/// <param name="baseEvent">Event.</param>
		public override void Execute (BaseEvent baseEvent)
		{
			// Clear only empties the selected data under the key; looter, combatant and loot
			// settings are not used.
			if(ListChangeType.Clear == this.changeType)
			{
				this.selectedData.Clear(baseEvent, this.selectedData.key.GetValue(baseEvent));
			}
			else
			{
				// Both a looter and a used combatant must be found; if either is missing the
				// selected data is left as it was, even with Set.
				Combatant looter = this.looterObject.GetFirstCombatant(baseEvent);
				Combatant combatant = this.usedObject.GetFirstCombatant(baseEvent);
				
				if(looter != null && combatant != null)
				{
					List<IShortcut> list = new List<IShortcut>();
					if(this.useLoot)
					{
						// The loot table is looked up by lootID and gets both the used combatant
						// and the looter, so it can base its result on them.
						ORK.Loot.Get(lootID).Get(ref list, combatant, looter, true);
					}
					else
					{
						// Without a loot table, the used combatant's own loot is taken with the
						// looter passed in.
						combatant.GetLoot(looter, ref list, true);
					}
					
					// The loot list replaces, extends or reduces the selected data according to
					// the change type; an empty list with Set clears it.
					this.selectedData.Change(baseEvent, list, this.changeType);
				}
			}
			
			// go to next
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// The node text names the loot table when one is used, otherwise the used combatant's
			// object.
			return this.selectedData.GetInfoText() + " " + this.changeType + 
				(ListChangeType.Clear == this.changeType ? "" : " " +
				(this.useLoot ? ORK.Loot.GetName(lootID) : this.usedObject.GetInfoText()));
		}
	}
}
