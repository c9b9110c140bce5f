using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Class for drop managing by ID.
	/// </summary>
	public class ItemGain : BaseData
	{
		/// <summary>
		/// The type of the item.
		/// </summary>
		[ORKEditorHelp("Type", "Select the type, either an item, weapon, armor, currency (money), AI behaviour, AI ruleset or crafting recipe.", "")]
		public ItemDropType type = ItemDropType.Item;
		/// <summary>
		/// The item ID.
		/// </summary>
		[ORKEditorHelp("Selection", "Select the item based on the selected type.", ""),
		 ORKEditorInfo(isPopup = true, itemFieldName="type")]
		public int id = 0;
		/// <summary>
		/// The item level, only for weapon or armor.
		/// </summary>
		[ORKEditorHelp("Level", "Select the level of the equipment.\nIf the level exceeds the maximum level of the equipment, the maximum level is used.", ""),
		 ORKEditorLimit(1, false), 
		 ORKEditorLayout(new string[]{ "type", "type" }, new object[]{ ItemDropType.Weapon, ItemDropType.Armor }, 
		                 needed=Needed.One, endCheckGroup=true)]
		public int level = 1;
		/// <summary>
		/// Quantity of the item.
		/// </summary>
		[ORKEditorInfo("Quantity", "The amount of items/money.", "", endFoldout=true)]
		public FloatValue quantityValue = new FloatValue(1);
		/// <summary>
		/// Chance in percent.
		/// </summary>
		[ORKEditorInfo("Chance (%)", "The chance this item will be consumed (ability, crafting) or added to the inventory." +
		               "\nThe chance check is true if a random float number between two values (default 0 and 100, you can change this in the game settings) is less or equal to this number." +
		               "\nThe item is available as (local) selected data via the key \'action\' when using a formula. " +
		               "However, this item instance is only created for the calculation and has no connection to the actual item that will be used.", "", endFoldout=true)]
		public FloatValue chanceValue = new FloatValue(100f);

		#region Constructors

		/// <summary>
		/// Create a new drop instance.
		/// </summary>
		public ItemGain()
		{

		}
		
		#endregion

		/// <summary>
		/// Updates the object to the newest version.
		/// </summary>
		/// <param name="data">Data to set.</param>
		public override void SetData(DataObject data)
		{
			// Older data stores a plain int "quantity" and float "chance"; when found they replace
			// the FloatValue settings as fixed values, so a formula set before is lost.
			base.SetData(data);

			if(data.Contains<int>("quantity"))
			{
				// Default kept if the stored value cannot be read.
				int q = 1;
				data.Get("quantity", ref q);
				quantityValue.type = NumberValueType.Value;
				quantityValue.value = q;
			}
			// Checked after quantity; the two legacy keys are independent and either may be
			// missing.
			if(data.Contains<float>("chance"))
			{
				float f = 100;
				data.Get("chance", ref f);
				chanceValue.type = NumberValueType.Value;
				chanceValue.value = f;
			}
		}

		/// <summary>
		/// Create a simple copy of this instance.
		/// </summary>
		/// <returns>The simple copy.</returns>
		/// <param name="combatant">Combatant.</param>
		public ItemGainSimple ToSimpleGain(Combatant combatant)
		{
			// Quantity and chance are resolved once here with the combatant as both user and
			// target, so the copy holds fixed numbers, not formulas.
			ItemGainSimple copy = new ItemGainSimple();
			copy.type = type;
			copy.id = id;
			copy.level = level;
			copy.quantity = GetQuantity(combatant, combatant);
			copy.chance = GetChance(combatant, combatant);
			return copy;
		}

		/// <summary>
		/// Gets the name of the item.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			// Each branch looks up by id in the data list for the type; an id outside that list is
			// not guarded here.
			if(IsItem())
			{
				return ORK.Items.GetName(id);
			}
			else if(IsWeapon())
			{
				// Equipment names depend on level, so the level is passed; other types ignore it.
				return ORK.Weapons.Get(id).GetName(level);
			}
			else if(IsArmor())
			{
				return ORK.Armors.Get(id).GetName(level);
			}
			else if(IsCurrency())
			{
				return ORK.Currencies.GetName(id);
			}
			else if(IsAIBehaviour())
			{
				return ORK.AIBehaviours.GetName(id);
			}
			else if(IsAIRuleset())
			{
				return ORK.AIRulesets.GetName(id);
			}
			else if(IsCraftingRecipe())
			{
				return ORK.CraftingRecipes.GetName(id);
			}
			// Empty string when the type matches no branch.
			return "";
		}

		/// <summary>
		/// Gets the description of the item.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			if (IsItem())
			{
				return ORK.Items.GetDescription(id);
			}
			else if (IsWeapon())
			{
				// Unlike GetName, the description for equipment is not level dependent.
				return ORK.Weapons.GetDescription(id);
			}
			else if(IsArmor())
			{
				return ORK.Armors.GetDescription(id);
			}
			else if(IsCurrency())
			{
				return ORK.Currencies.GetDescription(id);
			}
			else if(IsAIBehaviour())
			{
				return ORK.AIBehaviours.GetDescription(id);
			}
			else if(IsAIRuleset())
			{
				return ORK.AIRulesets.GetDescription(id);
			}
			else if(IsCraftingRecipe())
			{
				return ORK.CraftingRecipes.GetDescription(id);
			}
			return "";
		}

		/// <summary>
		/// Gets the icon textcode.
		/// </summary>
		/// <returns>The icon textcode.</returns>
		public string GetIconTextCode()
		{
			// Builds a text code of the form prefix, id, then "#", e.g. item 5 gives the item icon
			// prefix followed by "5#".
			if(IsItem())
			{
				return TextCode.ItemIcon + id + "#";
			}
			else if(IsWeapon())
			{
				return TextCode.WeaponIcon + id + "#";
			}
			else if(IsArmor())
			{
				return TextCode.ArmorIcon + id + "#";
			}
			else if(IsCurrency())
			{
				return TextCode.CurrencyIcon + id + "#";
			}
			else if(IsAIBehaviour())
			{
				return TextCode.AIBehaviourIcon + id + "#";
			}
			else if(IsAIRuleset())
			{
				return TextCode.AIRulesetIcon + id + "#";
			}
			else if(IsCraftingRecipe())
			{
				return TextCode.CraftingRecipeIcon + id + "#";
			}
			return "";
		}

		/// <summary>
		/// Formats the quantity.
		/// </summary>
		/// <returns>The formatted quantity.</returns>
		/// <param name="quantity">Quantity to format.</param>
		public string FormatQuantity(int quantity)
		{
			// Each type formats its own quantity; the fallback uses the global item quantity
			// format.
			if(IsItem())
			{
				return ORK.Items.Get(id).FormatQuantity(quantity);
			}
			else if(IsWeapon())
			{
				return ORK.Weapons.Get(id).FormatQuantity(quantity);
			}
			else if(IsArmor())
			{
				return ORK.Armors.Get(id).FormatQuantity(quantity);
			}
			else if(IsCurrency())
			{
				return ORK.Currencies.Get(id).FormatQuantity(quantity);
			}
			else if(IsAIBehaviour())
			{
				return ORK.AIBehaviours.Get(id).FormatQuantity(quantity);
			}
			else if(IsAIRuleset())
			{
				return ORK.AIRulesets.Get(id).FormatQuantity(quantity);
			}
			else if(IsCraftingRecipe())
			{
				return ORK.CraftingRecipes.Get(id).FormatQuantity(quantity);
			}
			return quantity.ToString(ORK.TextDisplaySettings.numberFormatting.itemQuantityFormat);
		}

		/// <summary>
		/// Creates the item instance if the check chance event happens.
		/// </summary>
		/// <returns>The shortcut.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public IShortcut CreateShortcutChance(Combatant user, Combatant target)
		{
			// A formula chance may read the item itself through the 'action' selected data, so the
			// shortcut must exist before the check. A fixed chance needs no item, so one is
			// created only when the check passes.
			if(chanceValue.IsFormula())
			{
				// create item shortcut as local value for formula
				IShortcut shortcut = this.CreateShortcut(user, target);
				// CheckRandom is true when a random number in the configured range is less than or
				// equal to the chance.
				if(ORK.GameSettings.CheckRandom(chanceValue.GetValue(user, target,
				                                                     null, SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, shortcut))))
				{
					// dont create another new item instance
					return shortcut;
				}
			}
			else if(ORK.GameSettings.CheckRandom(chanceValue.GetValue(user, target)))
			{
				// create item instance after the random check
				return this.CreateShortcut(user, target);
			}
			// Null means the chance check failed; callers treat null as nothing added or removed.
			return null;
		}

		/// <summary>
		/// Create the item instance.
		/// </summary>
		/// <returns>The shortcut.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public IShortcut CreateShortcut(Combatant user, Combatant target)
		{
			// Quantity is resolved per call, so a formula quantity can differ between calls.
			if(IsItem())
			{
				return new ItemShortcut(id, GetQuantity(user, target));
			}
			else if(IsWeapon())
			{
				return new EquipShortcut(EquipSet.Weapon, id, level, GetQuantity(user, target));
			}
			else if(IsArmor())
			{
				return new EquipShortcut(EquipSet.Armor, id, level, GetQuantity(user, target));
			}
			else if(IsCurrency())
			{
				return new MoneyShortcut(id, GetQuantity(user, target));
			}
			else if(IsAIBehaviour())
			{
				return new AIBehaviourShortcut(id, GetQuantity(user, target));
			}
			else if(IsAIRuleset())
			{
				return new AIRulesetShortcut(id, GetQuantity(user, target));
			}
			else if(IsCraftingRecipe())
			{
				return new CraftingRecipeShortcut(id, GetQuantity(user, target));
			}
			// Null for an unknown type; Add passes this straight to AddAccess without a check.
			return null;
		}
		
		/// <summary>
		/// Gets the quantity.
		/// </summary>
		/// <returns>The quantity.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public int GetQuantity(Combatant user, Combatant target)
		{
			// Negative results are clamped to 0, then truncated toward zero by the cast, e.g. 2.9
			// gives 2 and -3 gives 0.
			return (int)Mathf.Max(0, quantityValue.GetValue(user, target));
		}

		/// <summary>
		/// Gets the chance.
		/// </summary>
		/// <returns>The chance.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public float GetChance(Combatant user, Combatant target)
		{
			// A formula chance gets a freshly created shortcut as 'action' data, only for the
			// calculation.
			if(chanceValue.IsFormula())
			{
				return chanceValue.GetValue(user, target, null,
				                            SelectedDataHelper.CreateSelectedData(SelectedDataHelper.Action, 
				                                                                  CreateShortcut(user, target)));
			}
			else
			{
				return chanceValue.GetValue(user, target);
			}
		}

		/// <summary>
		/// Determines whether this instance is item.
		/// </summary>
		/// <returns><c>true</c> if this instance is item; otherwise, <c>false</c>.</returns>
		public bool IsItem()
		{
			return type == ItemDropType.Item;
		}

		/// <summary>
		/// Determines whether this instance is weapon.
		/// </summary>
		/// <returns><c>true</c> if this instance is weapon; otherwise, <c>false</c>.</returns>
		public bool IsWeapon()
		{
			return ItemDropType.Weapon == type;
		}
		
		/// <summary>
		/// Determines whether this instance is armor.
		/// </summary>
		/// <returns><c>true</c> if this instance is armor; otherwise, <c>false</c>.</returns>
		public bool IsArmor()
		{
			return ItemDropType.Armor == type;
		}
		
		/// <summary>
		/// Determines whether this instance is currency.
		/// </summary>
		/// <returns><c>true</c> if this instance is currency; otherwise, <c>false</c>.</returns>
		public bool IsCurrency()
		{
			return ItemDropType.Currency == type;
		}
		
		/// <summary>
		/// Determines whether this instance is AI behaviour.
		/// </summary>
		/// <returns><c>true</c> if this instance is AI behaviour; otherwise, <c>false</c>.</returns>
		public bool IsAIBehaviour()
		{
			return ItemDropType.AIBehaviour == type;
		}
		
		/// <summary>
		/// Determines whether this instance is AI ruleset.
		/// </summary>
		/// <returns><c>true</c> if this instance is AI ruleset; otherwise, <c>false</c>.</returns>
		public bool IsAIRuleset()
		{
			return ItemDropType.AIRuleset == type;
		}

		/// <summary>
		/// Determines whether this instance is crafting recipe.
		/// </summary>
		/// <returns><c>true</c> if this instance is crafting recipe; otherwise, <c>false</c>.</returns>
		public bool IsCraftingRecipe()
		{
			return ItemDropType.CraftingRecipe == type;
		}

		/// <summary>
		/// Sees if the chance check was successful.
		/// </summary>
		/// <returns><c>true</c> if the chance check succeeded; otherwise, <c>false</c>.</returns>
		/// <param name="user">User.</param>
		/// <param name="target">Target.</param>
		public bool CheckChance(Combatant user, Combatant target)
		{
			// Each call rolls a new random number, so repeated calls can give different results.
			return ORK.GameSettings.CheckRandom(GetChance(user, target));
		}

		/// <summary>
		/// Adds the item to the specified inventory.
		/// </summary>
		/// <returns><c>true</c>, if add was successfully done, <c>false</c> otherwise.</returns>
		/// <param name="inventory">Inventory.</param>
		/// <param name="useChance">If set to <c>true</c> use chance.</param>
		public bool Add(Inventory inventory, bool useChance, bool showNotification, bool showConsole)
		{
			// The inventory owner is both user and target for quantity and chance formulas.
			Combatant combatant = inventory.GetOwner();
			if(useChance)
			{
				// With chance, a failed roll returns false and nothing is added.
				IShortcut sh = CreateShortcutChance(combatant, combatant);
				if(sh != null)
				{
					inventory.AddAccess(sh, showNotification, showConsole, true);
					return true;
				}
			}
			else
			{
				// Without chance the add always counts as success.
				inventory.AddAccess(CreateShortcut(combatant, combatant), showNotification, showConsole, true);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Remove the specified inventory and useChance.
		/// </summary>
		/// <returns><c>true</c>, if remove was successfully done, <c>false</c> otherwise.</returns>
		/// <param name="inventory">Inventory.</param>
		/// <param name="useChance">If set to <c>true</c> use chance.</param>
		public bool Remove(Inventory inventory, bool useChance, bool showNotification, bool showConsole)
		{
			Combatant combatant = inventory.GetOwner();
			if(useChance)
			{
				IShortcut sh = CreateShortcutChance(combatant, combatant);
				if(sh != null)
				{
					// -1 is passed to RemoveAccess alongside the shortcut.
					inventory.RemoveAccess(sh, -1, showNotification, showConsole);
					return true;
				}
			}
			else
			{
				inventory.RemoveAccess(CreateShortcut(combatant, combatant), -1, showNotification, showConsole);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Determines whether this instance has the specified inventory.
		/// </summary>
		/// <returns><c>true</c> if this instance has the specified inventory; otherwise, <c>false</c>.</returns>
		/// <param name="inventory">Inventory.</param>
		public bool Has(Inventory inventory)
		{
			// Quantity comes from the owner, so formula values are resolved against the
			// inventory's combatant.
			Combatant combatant = inventory.GetOwner();
			int quantity = GetQuantity(combatant, combatant);
			// A quantity of 0 or less needs nothing, so it counts as owned.
			if(quantity > 0)
			{
				if(IsCurrency())
				{
					return inventory.HasEnoughMoney(id, quantity);
				}
				else if(IsItem())
				{
					return inventory.Items.Contains(id, quantity);
				}
				else if(IsWeapon())
				{
					// Equipment is matched by both id and level.
					return inventory.Weapons.HasEquip(id, level, quantity);
				}
				else if(IsArmor())
				{
					return inventory.Armors.HasEquip(id, level, quantity);
				}
				else if(IsAIBehaviour())
				{
					return inventory.AIBehaviours.Contains(id, quantity);
				}
				else if(IsAIRuleset())
				{
					return inventory.AIRulesets.Contains(id, quantity);
				}
				else if(IsCraftingRecipe())
				{
					return inventory.Crafting.Contains(id, quantity);
				}
				// Unknown type with a positive quantity counts as not owned.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gets all listed shortcuts from the inventory.
		/// </summary>
		/// <param name="inventory">Inventory.</param>
		/// <param name="useChance">If set to <c>true</c> use chance.</param>
		/// <param name="list">List.</param>
		public void GetFromInventory(Inventory inventory, bool useChance, 
		                ref List<IShortcut> list)
		{
			Combatant combatant = inventory.GetOwner();
			// Without chance the items are always collected; with chance a single roll decides for
			// the whole entry.
			if(!useChance || CheckChance(combatant, combatant))
			{
				if(IsItem())
				{
					inventory.Items.Get(id, GetQuantity(combatant, combatant),
					                    ref list);
				}
				else if(IsWeapon())
				{
					inventory.Weapons.Get(id, level, GetQuantity(combatant, combatant),
					                      ref list);
				}
				else if(IsArmor())
				{
					inventory.Armors.Get(id, level, GetQuantity(combatant, combatant),
					                     ref list);
				}
				else if(IsCurrency())
				{
					int q = GetQuantity(combatant, combatant);
					// If there is not enough money, all the money held is listed instead, so the
					// listed amount can be less than asked.
					if(inventory.HasEnoughMoney(id, q))
					{
						list.Add(new MoneyShortcut(id, q));
					}
					else
					{
						list.Add(new MoneyShortcut(id, inventory.GetMoney(id)));
					}
				}
				else if(IsAIBehaviour())
				{
					inventory.AIBehaviours.Get(id, GetQuantity(combatant, combatant),
					                          ref list);
				}
				else if(IsAIRuleset())
				{
					inventory.AIRulesets.Get(id, GetQuantity(combatant, combatant),
					                        ref list);
				}
				else if(IsCraftingRecipe())
				{
					inventory.Crafting.Get(id, GetQuantity(combatant, combatant),
					                   		ref list);
				}
			}
		}
	}
}
