/*
 * An event step that fills, extends, shrinks or clears the selected data under a key with item
 * shortcuts. The shortcuts come from one of two sources: new instances made from the defined item
 * entries, or items read from combatant inventories. Inventories come either from the first
 * combatant found or from all found combatants, optionally widened to group members by scope, and
 * each inventory is read at most once. Inventory results can then be narrowed by a variable
 * condition before ListChangeType decides how they are merged into the selected data. The step
 * always continues to next, even when no combatant was found.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Select Item.
	/// </summary>
	[ORKEditorHelp("Select Item", "Uses items from the inventory of combatants or newly created items as selected data.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Event/Selected Data", "Combatant/Inventory")]
	public class SelectItemStep : BaseEventStep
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
		/// Should new items be created?
		/// </summary>
        [ORKEditorHelp("Create Item", "Create new instances of the defined items.\n" +
		              "If disabled, items from the inventories of combatants will be used.", "")]
		[ORKEditorInfo(separator=true, labelText="Item Settings")]
		[ORKEditorLayout("changeType", ListChangeType.Clear, elseCheckGroup=true)]
		public bool createItem = false;
		
		/// <summary>
		/// Should all items be accessed?
		/// </summary>
        [ORKEditorHelp("All Items", "Use all items currently in the combatant's inventory.\n" +
		              "If disabled, only the defined items will be used.", "")]
		[ORKEditorLayout("createItem", false, setDefault=true, defaultValue=false,
		                 endCheckGroup=true)]
		public bool allItems = false;
		
		/// <summary>
		/// The inventory access settings for all items.
		/// </summary>
		[ORKEditorLayout("allItems", true)]
		public InventoryAccessSettings inventoryAccess = new InventoryAccessSettings();
		
		/// <summary>
		/// Limit the used items to an item type.
		/// </summary>
        [ORKEditorHelp("Limit Item Type", "Limit the items to a defined item type " +
		              "and its sub-types.", "")]
		[ORKEditorInfo(separator=true)]
		public bool limitItemType = false;
		
		/// <summary>
		/// The limited item type ID.
		/// </summary>
        [ORKEditorHelp("Item Type", "Select the item type that will be used to limit the items.", "")]
		[ORKEditorLayout("limitItemType", true)]
		public int itemTypeID = 0;
		
		/// <summary>
		/// Use the sub-types of the item type.
		/// </summary>
        [ORKEditorHelp("Use Sub-Types", "The sub-types of the defined item type will also be used.", "")]
		[ORKEditorLayout(endCheckGroup=true)]
		public bool useSubTypes = true;
		
		/// <summary>
		/// The item to select.
		/// </summary>
		[ORKEditorArray(false, "Add Item", "Adds an item to the list.", "",
		                "Remove", "Removes this item from the list.", "",
		                noRemoveCount=1, isCopy=true, isMove=true, foldout=true, 
		                foldoutText=new string[]{"Item", "Define the item.", ""})]
		[ORKEditorLayout(elseCheckGroup=true, endCheckGroup=true)]
		public EventItemGain[] item = new EventItemGain[] {new EventItemGain()};
		
		/// <summary>
		/// Sets all combatants.
		/// </summary>
        [ORKEditorHelp("Use All Combatants", "The items of all combatants will be set as " +
		              "selected data.\nIf disabled, only the first available items " +
		              "will be set as selected data.", "")]
		[ORKEditorInfo(separator=true, labelText="Combatant Settings")]
		[ORKEditorLayout("createItem", false)]
		public bool allCombatants = false;
		
		/// <summary>
		/// The combatant scope. Selects which members are used.
		/// </summary>
        [ORKEditorHelp("Combatant Scope", "Select the scope that will be used:\n- " + 
		              "Current: The combatant itself.\n- " +
		              "Battle: The members of the combatant's battle group.\n- " +
		              "Group: All members of the combatant's group (in the order they joined).\n- " +
		              "Non Battle: The members not in the combatant's battle group.\n- " +
		              "Battle Reserve: The members in the combatant group's battle reserve (same as " +
		              "'Non Battle' for non-player groups).\n- " +
		              "Group Battle Sorted: All members of the combatant's group, but first listing " +
		              "battle members, followed by battle reserve and finally the rest of the members.", "")]
		[ORKEditorLayout("allCombatants", true, endCheckGroup=true)]
		public MenuCombatantScope combatantScope = MenuCombatantScope.Current;
		
		/// <summary>
		/// Used object.
		/// </summary>
		public EventObjectSetting usedObject = new EventObjectSetting();
		
		/// <summary>
		/// Use variable filter conditions on the items.
		/// </summary>
        [ORKEditorHelp("Use Filter", "Use item or equipment variable conditions on the items " +
		              "and equipment.\nItems and equipment that doesn't match the conditions will " +
		              "not be used.\nOther things without variables will not be checked.", "")]
		[ORKEditorInfo("Filter Settings", "Optionally filter the used items and equipment " +
			"by using item/equipment variable conditions on them.", "")]
		public bool useFilter = false;
		
		/// <summary>
		/// The filter variable condition.
		/// </summary>
		[ORKEditorInfo(separator=true, endFoldout=true)]
		[ORKEditorLayout("useFilter", true, endCheckGroup=true, endGroups=3, autoInit=true)]
		public VariableCondition condition = null;

		/// <summary>
		/// Base settings load first. When the step's data holds an "addMoney" bool, inventoryAccess
		/// reads its settings from that same data object.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			if(data.Contains<bool>("addMoney"))
			{
				// old addMoney bool
				this.inventoryAccess.SetData(data);
			}
			
			if(data.Contains<DataObject>("selectedKey"))
			{
				this.selectedData.key.SetData(data.GetFile("selectedKey"));
			}
		}
		
		/// <summary>
		/// Execute step.
		/// </summary>
		/// <param name="baseEvent">Event.</param>
		public override void Execute (BaseEvent baseEvent)
		{
			// Clear ignores every item and combatant setting and empties only the data under the
			// evaluated key.
			if(ListChangeType.Clear == this.changeType)
			{
				this.selectedData.Clear(baseEvent, this.selectedData.key.GetValue(baseEvent));
			}
			else if(this.createItem)
			{
				// Each defined entry adds exactly one created shortcut, in array order. These
				// created shortcuts do not pass through Filter.
				List<IShortcut> list = new List<IShortcut>();
				for(int n = 0; n < this.item.Length; ++n)
				{
					list.Add(item[n].CreateShortcut(baseEvent));
				}
				this.selectedData.Change(baseEvent, list, this.changeType);
			}
			else
			{
				if(this.allCombatants)
				{
					// Inventories are collected first and read afterwards, so a combatant that
					// appears several times, or is reached through several groups, is read only
					// once.
					List<Inventory> invs = new List<Inventory>();
					
					List<Combatant> combs = this.usedObject.GetCombatant(baseEvent);
					List<IShortcut> list = new List<IShortcut>();
					
					// Group members are looked up only when the scope is not Current and the
					// inventory settings do not report group mode. Otherwise each found
					// combatant's own Inventory is used directly.
					if(MenuCombatantScope.Current == this.combatantScope ||
					   ORK.InventorySettings.IsGroup())
					{
						// don't check groups
						for(int n = 0; n < combs.Count; ++n)
						{
							// Contains compares the inventory objects themselves, so combatants
							// that share one Inventory instance add it only once.
							if(combs[n] != null && !invs.Contains(combs[n].Inventory))
							{
								invs.Add(combs[n].Inventory);
							}
						} 
					}
					else
					{
						for(int n = 0; n < combs.Count; ++n)
						{
							if(combs[n] != null)
							{
								List<Combatant> cl = new List<Combatant>();
								// GetMembers fills cl with the members of this combatant's group
								// that match combatantScope. A fresh list is made for every
								// combatant, so no members carry over between them.
								combs[n].Group.GetMembers(this.combatantScope, ref cl);
								
								for(int i = 0; i < cl.Count; ++i)
								{
									if(cl[i] != null && !invs.Contains(cl[i].Inventory))
									{
										invs.Add(cl[i].Inventory);
									}
								}
							}
						}
					}

					for(int n = 0; n < invs.Count; ++n)
					{
						if(invs[n] != null)
						{
							if(this.allItems)
							{
								// When limitItemType is off, -1 is passed in place of a type ID;
								// otherwise itemTypeID is passed together with the sub-type flag.
								this.inventoryAccess.GetAll(invs[n], limitItemType ? itemTypeID : -1,
								                            this.useSubTypes, ref list);
							}
							else
							{
								for(int i = 0; i < item.Length; ++i)
								{
									item[i].GetFromInventory(baseEvent, invs[n], true, ref list);
								}
							}
						}
					}
					
					// Filtering runs once on the combined list, after all inventories have been
					// read and before the list is merged.
					this.Filter(list);
					
					this.selectedData.Change(baseEvent, list, this.changeType);
				}
				else
				{
					// Only the first combatant is used. If none is found, the selected data is
					// left unchanged, even for a Set change type.
					Combatant combatant = this.usedObject.GetFirstCombatant(baseEvent);
					
					if(combatant != null)
					{
						List<IShortcut> list = new List<IShortcut>();

						if(this.allItems)
						{
							this.inventoryAccess.GetAll(combatant.Inventory, limitItemType ? itemTypeID : -1,
							                            this.useSubTypes, ref list);
						}
						else
						{
							for(int n = 0; n < item.Length; ++n)
							{
								item[n].GetFromInventory(baseEvent, combatant.Inventory, true, ref list);
							}
						}
						
						// The same filter runs here as in the all-combatants branch, so both
						// inventory paths keep identical rules.
						this.Filter(list);
						
						this.selectedData.Change(baseEvent, list , this.changeType);
					}
				}
			}
			
			// go to next
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Filters the items.
		/// </summary>
		/// <param name="list">List to filter.</param>
		private void Filter(List<IShortcut> list)
		{
			// With useFilter off, the list is returned untouched, including any null entries.
			if(this.useFilter)
			{
				for(int n = 0; n < list.Count; ++n)
				{
					if(list[n] == null)
					{
						// Decrementing n after RemoveAt keeps the loop on the element that moved
						// into this slot. For example, with [A, null, B], n becomes 0 after the
						// removal, the ++ brings it back to 1, and B is checked next.
						list.RemoveAt(n--);
					}
					else if(list[n] is ItemShortcut)
					{
						ItemShortcut item = (ItemShortcut)list[n];
						// An item without variables is removed too, because the condition can only
						// pass on items that carry variables.
						if(!item.HasVariables || !this.condition.CheckVariables(item.Variables))
						{
							list.RemoveAt(n--);
						}
					}
					else if(list[n] is EquipShortcut)
					{
						EquipShortcut eqp = (EquipShortcut)list[n];
						// Equipment follows the same rule as items. Shortcuts of any other type,
						// such as abilities, are kept without being checked.
						if(!eqp.HasVariables || !this.condition.CheckVariables(eqp.Variables))
						{
							list.RemoveAt(n--);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// For Clear, only the key summary and the change type are shown. Otherwise the summary
			// adds "Create" or the object summary with the all-combatants and all-items marks.
			return this.selectedData.GetInfoText() + " " + this.changeType + 
				(ListChangeType.Clear == this.changeType ? "" : 
				" " + (this.createItem ? "Create" : this.usedObject.GetInfoText() + 
				       (this.allCombatants ? " (all)" : "") +
				       (this.allItems ? " all items" : "")));
		}
	}
}
