/*
 * Checks the inventory space of the combatants picked by an event object setting and branches to
 * the success or failure step. Execute gathers each distinct inventory, DoCheck combines the
 * per-inventory results by the Needed rule, and CheckInventory tests one inventory by the chosen
 * space type. The value check is used only for the three numeric space types.
 */
using UnityEngine;
using System.Collections.Generic;

using MivoDor;

namespace MivoDor.Events.Steps {
	[ORKEditorHelp("Check Inventory Space", "Checks a combatant's inventory space.\n" +
		"If the check is valid, 'Success' will be executed, otherwise 'Failed'.", "")]
	[ORKEventStep(typeof(BaseEvent)), ORKNodeInfo("Combatant/Inventory")]
	public class IsInventoryFullStep : BaseEventCheckStep
	{
		[ORKEditorInfo(separator=true, labelText="Space Check")]
		public EventValueCheck valueCheck;

		[ORKEditorHelp("Inventory Space", "Select how the inventory space will be checked:\n" +
			"- Is Empty: The inventory must be empty.\n" +
			"- Is Full: The inventory must be full.\n" +
			"- Occupied Space: Checks the inventory's occupied space.\n" +
			"- Total Space: Checks the inventory's total space (i.e. max space).\n" +
			"- Remaining Space: Checks the inventory's remaining free space.", "")]
		public InventorySpaceCheckType type = InventorySpaceCheckType.IsEmpty;

		[ORKEditorHelp("Needed", "Either all or only one of the combatant's inventories must by full.", "")]
		[ORKEditorInfo(isEnumToolbar = true, toolbarWidth = 75f, separator = true, labelText = "Combatant")]
		public Needed needed = Needed.All;

		public EventObjectSetting useObject = new EventObjectSetting();



		/// <summary>
		/// Executing the step.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public override void Execute(BaseEvent baseEvent)
		{
			List<Combatant> list = this.useObject.GetCombatant(baseEvent);
			// Inventories are gathered without duplicates, so combatants sharing one inventory
			// have it checked once; null combatants are skipped.
			List<Inventory> ilist = new List<Inventory>();
			// combatants
			for(int i=0; i<list.Count; i++)
			{
				// combatant entry
				if(list[i] != null && !ilist.Contains(list[i].Inventory))
				{
					ilist.Add(list[i].Inventory);
				}
			}

			// do check
			if(this.DoCheck(baseEvent, ilist))
			{
				baseEvent.StepFinished(this.next);
			}
			else
			{
				baseEvent.StepFinished(this.nextFail);
			}
		}

		/// <summary>
		/// Do inventory check.
		/// </summary>
		/// <returns><c>true</c> on success, <c>false</c> otherwise.</returns>
		/// <param name="list">List of inventories.</param>
		private bool DoCheck(BaseEvent baseEvent, List<Inventory> list)
		{
			// With Needed.One the first valid inventory returns true; with Needed.All the first
			// invalid one returns false. Null entries count neither way. An empty list, or a
			// Needed.One list with no valid entry, ends in false.
			if(list.Count > 0)
			{
				for(int i=0; i<list.Count; i++)
				{
					if(list[i] != null)
					{
						// check
						if(this.CheckInventory(baseEvent, list[i]))
						{
							// valid
							if(this.needed == Needed.One)
							{
								return true;
							}
						}
						else if(this.needed == Needed.All)
						{
							return false;
						}
					}
				}
				// all were valid
				if(this.needed == Needed.All)
				{
					// Every non-null inventory passed, so a list of two inventories that are both
					// full under Is Full gives true.
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Checks the inventory.
		/// </summary>
		/// <returns><c>true</c>, if valid, <c>false</c> otherwise.</returns>
		/// <param name="baseEvent">Base event calling this function.</param>
		/// <param name="inventory">Inventory.</param>
		private bool CheckInventory(BaseEvent baseEvent, Inventory inventory)
		{
			// normal check
			if(this.type == InventorySpaceCheckType.IsEmpty)
			{
				return inventory.IsEmpty;
			}
			else if(InventorySpaceCheckType.IsFull == this.type)
			{
				return inventory.Full;
			}
			else if(InventorySpaceCheckType.OccupiedSpace == this.type)
			{
				// The value check receives the event as well as the number it compares.
				return this.valueCheck.Check(inventory.Space, baseEvent);
			}
			else if(InventorySpaceCheckType.TotalSpace == this.type)
			{
				return this.valueCheck.Check(inventory.TotalSpace, baseEvent);
			}
			else if(InventorySpaceCheckType.RemainingSpace == this.type)
			{
				// Free space is total minus occupied, so a total of 20 with 15 occupied checks the
				// value 5.
				return this.valueCheck.Check(inventory.TotalSpace-inventory.Space, baseEvent);
			}

			// An unhandled check type counts as invalid.
			return false;
		}

		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.useObject.GetInfoText();
		}
	}
}
