/*
 * Holds flags that choose which kinds of inventory content are listed: money, empty money, items,
 * weapons, armors, AI behaviours, AI rulesets and crafting recipes. Every query method passes
 * these flags, together with the caller's arguments, straight to the given inventory. The
 * filtering itself happens in the inventory, not here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Inventory access settings.
	/// </summary>
	public class InventoryAccessSettings : BaseData
	{
		[
			ORKEditorHelp("Add Money", "Money will be added to the list.", ""),
			ORKEditorInfo(separator = true)
		]
		public bool addMoney = false;

		/// <summary>
		/// The editor shows this only while addMoney is on, but the methods below pass it
		/// regardless.
		/// </summary>
		[
			ORKEditorHelp("Empty Money", "Money without any quantity will be added to the list.", ""),
			ORKEditorInfo(indent = true),
			ORKEditorLayout("addMoney", true, endCheckGroup = true)
		]
		public bool addEmptyMoney = true;
		[
			ORKEditorHelp("Add Items", "Items will be added to the list.", "")
		]
		public bool addItems = true;
		[
			ORKEditorHelp("Add Weapons", "Weapons will be added to the list.", "")
		]
		public bool addWeapons = true;
		[
			ORKEditorHelp("Add Armors", "Armors will be added to the list.", "")
		]
		public bool addArmors = true;
		[
			ORKEditorHelp("Add AI Behaviours", "AI behaviours will be added to the list.", "")
		]
		public bool addAIBehaviours = false;
		[
			ORKEditorHelp("Add AI Rulesets", "AI rulesets will be added to the list.", "")
		]
		public bool addAIRulesets = false;
		[
			ORKEditorHelp("Add Crafting Recipes", "Crafting recipes will be added to the list.", ""),
		]
		public bool addCraftingRecipes = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.InventoryAccessSettings"/> class.
		/// </summary>
		public InventoryAccessSettings()
		{
		}
		
		/// <summary>
		/// Runs the normal load first. If the data also holds a bool under "addAIBehavoiurs", that
		/// value then overwrites addAIBehaviours.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);
			
			if (data.Contains<bool>("addAIBehavoiurs"))
			{
				data.Get("addAIBehavoiurs", ref this.addAIBehaviours);
			}
		}

		/// <summary>
		/// The inventory fills the caller's list, passed by ref, with item type IDs under
		/// parentType.
		/// </summary>
		public void GetItemTypes(IInventoryExchange inventory, int parentType,
		                         ref List<int> list, bool onlySellable)
		{
			inventory.GetItemTypes(parentType, ref list, onlySellable,
			                                  this.addMoney, this.addEmptyMoney,
			                                  this.addItems, this.addWeapons, this.addArmors,
			                                  this.addAIBehaviours, this.addAIRulesets,
			                       			  this.addCraftingRecipes);
		}
		/// <summary>
		/// checkNewContent defaults to false and is forwarded unchanged as the last argument.
		/// </summary>
		public bool HasItemType(IInventoryExchange inventory, bool checkParent, int typeID, bool onlySellable,
		                        bool checkNewContent = false)
		{
			return inventory.HasItemType(checkParent, typeID, onlySellable,
			                             this.addMoney, this.addEmptyMoney, this.addItems, this.addWeapons, this.addArmors,
			                             this.addAIBehaviours, this.addAIRulesets, this.addCraftingRecipes, checkNewContent);
		}
		/// <summary>
		/// Forwards only the flags from addItems onward; addMoney and addEmptyMoney are not passed
		/// here.
		/// </summary>
		public bool HasNewItemTypes(IInventoryExchange inventory, bool checkParent, List<int> types, bool onlySellable)
		{
			return inventory.HasNewItemTypes(checkParent, types, onlySellable, this.addItems, this.addWeapons,
			                                 this.addArmors, this.addAIBehaviours, this.addAIRulesets, this.addCraftingRecipes);
		}

		/// <summary>
		/// Works on a concrete Inventory and collects IShortcut entries; the overload below does
		/// the same for an IInventoryExchange with IInventoryShortcut entries.
		/// </summary>
		public void GetAll(Inventory inventory, int typeID, bool checkParent, ref List<IShortcut> list)
		{
			inventory.GetAll(this.addMoney, this.addEmptyMoney, this.addItems, this.addWeapons, this.addArmors,
			                 this.addAIBehaviours, this.addAIRulesets, this.addCraftingRecipes, typeID, checkParent, ref list);
		}
		public void GetAll(IInventoryExchange inventory, int typeID, bool checkParent,
		                   ref List<IInventoryShortcut> list)
		{
			inventory.GetAll(this.addMoney, this.addEmptyMoney, this.addItems, this.addWeapons, this.addArmors,
			                 this.addAIBehaviours, this.addAIRulesets, this.addCraftingRecipes, typeID, checkParent, ref list);
		}
		/// <summary>
		/// Forwards only the item-kind flags, without the money flags.
		/// </summary>
		public void CheckDataChanged(IInventoryExchange inventory)
		{
			inventory.CheckDataChanged(this.addItems, this.addWeapons, this.addArmors,
			                           this.addAIBehaviours, this.addAIRulesets, this.addCraftingRecipes);
		}
	}
}
