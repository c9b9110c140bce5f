using System;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Shared helpers that branch on the concrete shortcut type; types not listed in a branch are
	/// ignored or fall back to a default.
	/// </summary>
	public static class ShortcutHelper
	{
		/// <summary>
		/// Gets if the shortcut is an inventory shortcut.
		/// </summary>
		/// <returns><c>true</c>, if inventory shortcut, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public static bool IsInventoryShortcut(IShortcut shortcut)
		{
			// Abilities, quests and combatants are not inventory content here.
			return
				shortcut is ItemShortcut
				|| shortcut is EquipShortcut
                || shortcut is MoneyShortcut
				|| shortcut is AIBehaviourShortcut
				|| shortcut is AIRulesetShortcut
				|| shortcut is CraftingRecipeShortcut;
		}

		/// <summary>
		/// Determines whether the shortcut can be assigned to a shortcut bar slot.
		/// </summary>
		/// <returns><c>true</c> if the shortcut can be assigned; otherwise, <c>false</c>.</returns>
		/// <param name="combatant">The combatant that owns the skill bar.</param>
		/// <param name="shortcut">The shortcut to check.</param>
		public static bool CanAssignShortcutSlot(Combatant combatant, IShortcut shortcut)
		{
			// The && binds tighter than ||, so only abilities must be known to the combatant and
			// only items and equipment must be in the inventory; money and the action shortcuts
			// are always assignable.
			return
				shortcut is MoneyShortcut
				|| shortcut is AbilityShortcut
					&& combatant.Abilities.Has((AbilityShortcut)shortcut)
				|| (shortcut is ItemShortcut || shortcut is EquipShortcut)
					&& combatant.Inventory.Has(shortcut)
				|| shortcut is AbilityLinkShortcut
				|| shortcut is DefendShortcut
				|| shortcut is EscapeShortcut
				|| shortcut is NoneShortcut
				|| shortcut is GridMoveShortcut
				|| shortcut is GridOrientationShortcut
				|| shortcut is GridExamineShortcut;
		}

		/// <summary>
		/// Gets the item drop type of the shortcut.
		/// </summary>
		/// <returns><c>true</c> if returning valid value, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="type">The drop type output.</param>
		public static bool GetItemDropType(IShortcut shortcut, ref ItemDropType type)
		{
			if (shortcut is MoneyShortcut)
			{
				type = ItemDropType.Currency;
				return true;
			}
			// Money is a drop type here but not a statistic drop type, so everything else is
			// delegated.
			return ShortcutHelper.GetStatisticDropType(shortcut, ref type);
		}

		/// <summary>
		/// Gets the statistic drop type of the shortcut.
		/// </summary>
		/// <returns><c>true</c> if returning valid value, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="type">The drop type output.</param>
		public static bool GetStatisticDropType(IShortcut shortcut, ref ItemDropType type)
		{
			if (shortcut is ItemShortcut)
			{
				type = ItemDropType.Item;
				return true;
			}
			else if (shortcut is EquipShortcut)
			{
				EquipShortcut eq = (EquipShortcut)shortcut;
				
				// Equipment that is neither weapon nor armor yields false and leaves the type
				// unchanged.
				if (EquipSet.Weapon == eq.Type)
				{
					type = ItemDropType.Weapon;
					return true;
				}
				else if (EquipSet.Armor == eq.Type)
				{
					type = ItemDropType.Armor;
					return true;
				}
			}
			else if (shortcut is AIBehaviourShortcut)
			{
				type = ItemDropType.AIBehaviour;
				return true;
			}
			else if (shortcut is AIRulesetShortcut)
			{
				type = ItemDropType.AIRuleset;
				return true;
			}
			else if (shortcut is CraftingRecipeShortcut)
			{
				type = ItemDropType.CraftingRecipe;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Checks whether the identifier is valid.
		/// </summary>
		/// <returns><c>true</c> if the identifier is valid, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public static bool CheckValidID(IShortcut shortcut)
		{
			// Shop wrappers are checked by their wrapped content.
			if (shortcut is ShopWrapperShortcut)
			{
				shortcut = ((ShopWrapperShortcut)shortcut).Shortcut;
			}
			// IDs must lie in [0, Count) of the matching data list; for example, with 10 items,
			// IDs 0 to 9 pass.
			if (shortcut is ItemShortcut)
			{
				return shortcut.ID >= 0 && shortcut.ID < ORK.Items.Count;
			}
			else if (shortcut is AbilityShortcut)
			{
				return shortcut.ID >= 0 && shortcut.ID < ORK.Abilities.Count;
			}
			else if (shortcut is MoneyShortcut)
			{
				return shortcut.ID >= 0 && shortcut.ID < ORK.Currencies.Count;
			}
			else if (shortcut is EquipShortcut)
			{
				EquipShortcut eq = (EquipShortcut)shortcut;
				
				if (eq.IsType(EquipSet.Weapon))
				{
					return eq.ID >= 0 && eq.ID < ORK.Weapons.Count;
				}
				else if (eq.IsType(EquipSet.Armor))
				{
					return eq.ID >= 0 && eq.ID < ORK.Armors.Count;
				}
			}
			// Types with no range check count as valid.
			return true;
		}

		/// <summary>
		/// Determines whether the shortcut is hidden.
		/// </summary>
		/// <returns><c>true</c>, if is hidden, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">Shortcut.</param>
		public static bool IsHidden(IShortcut shortcut)
		{
			if (shortcut is ItemShortcut)
			{
				return ((ItemShortcut)shortcut).Setting.hidden;
			}
			else if (shortcut is AbilityShortcut)
			{
				return ((AbilityShortcut)shortcut).Setting.hidden;
			}
			return false;
		}

		/// <summary>
		/// Loads the shortcut from the save game data.
		/// </summary>
		/// <returns>The data.</returns>
		/// <param name="data">Data.</param>
		public static IShortcut Load(DataObject data)
		{
			if (data != null)
			{
				// With no type stored the name stays empty, fails the suffix check and null is
				// returned.
				string typeName = "";
				data.Get(DataSerializer.TYPE, ref typeName);
				
				// Only names ending in "Shortcut" are resolved, and only inside the MivoDor
				// namespace.
				if (typeName.EndsWith("Shortcut"))
				{
					Type type = Type.GetType("MivoDor." + typeName);
					
					IShortcut shortcut = ReflectionTypeHandler.Instance.CreateInstance(type) as IShortcut;
					// The ID check runs after LoadGame, so it sees the ID from the saved data.
					if (shortcut != null)
					{
						shortcut.LoadGame(data);
						if (CheckValidID(shortcut))
						{
							return shortcut;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the renewed shortcut, if one exists.
		/// </summary>
		/// <returns>The renewed shortcut.</returns>
		/// <param name="combatant">Combatant.</param>
		/// <param name="shortcut">Shortcut.</param>
		public static IShortcut GetRenewedShortcut(Combatant combatant, IShortcut shortcut)
		{
			if (combatant != null && shortcut != null)
			{
				// Links are refreshed in place and returned as they are.
				if (shortcut is AbilityLinkShortcut)
				{
					((AbilityLinkShortcut)shortcut).UpdateAbility(combatant);
					return shortcut;
				}
				else if (shortcut is AbilityShortcut)
				{
					AbilityShortcut scut = (AbilityShortcut)shortcut;
					// An exact GUID match wins; otherwise the combatant's default version of the
					// ability is used.
					AbilityShortcut match = combatant.Abilities.Get(scut.GUID);
					if (match != null)
					{
						// found by guid.
						return match;
					}
					else
					{
						// return 'default' version, if available.
						return combatant.Abilities.Get(scut);
					}
				}
				else if (shortcut is ItemShortcut)
				{
					ItemShortcut scut = (ItemShortcut)shortcut;
					ItemShortcut match = combatant.Inventory.Items.Get(scut.GUID);
					if (match != null)
					{
						// found by guid.
						return match;
					}
					else if (combatant.Inventory.Has(scut))
					{
						// return 'default' version, if available.
						return combatant.Inventory.Items.Get(scut.ID);
					}
				}
				else if (shortcut is EquipShortcut)
				{
					EquipShortcut scut = (EquipShortcut)shortcut;
					
					if (EquipSet.Weapon == scut.Type)
					{
						EquipShortcut match = combatant.Inventory.Weapons.Get(scut.GUID);
						if (match != null)
						{
							// found by guid.
							return match;
						}
						else if (combatant.Inventory.Has(scut))
						{
							// return 'default' version, if available.
							return combatant.Inventory.GetEquipment(scut);
						}
					}
					else if (EquipSet.Armor == scut.Type)
					{
						EquipShortcut match = combatant.Inventory.Armors.Get(scut.GUID);
						if (match != null)
						{
							// found by guid.
							return match;
						}
						else if (combatant.Inventory.Has(scut))
						{
							// return 'default' version, if available.
							return combatant.Inventory.GetEquipment(scut);
						}
					}
				}
				else if (shortcut is MoneyShortcut)
				{
					// check if usable without guid
					if (combatant.Inventory.Has(shortcut))
					{
						// Money has no GUID, so it is renewed by currency ID alone.
						return combatant.Inventory.GetMoneyShortcut(shortcut.ID);
					}
				}
				// check if already valid
				else if (shortcut is DefendShortcut
					|| shortcut is EscapeShortcut
					|| shortcut is NoneShortcut
					|| shortcut is GridMoveShortcut
					|| shortcut is GridOrientationShortcut
					|| shortcut is GridExamineShortcut)
				{
					// These action shortcuts hold no combatant data and stay valid as they are.
					return shortcut;
				}
			}
			// Null means the shortcut no longer applies to this combatant or was not recognised.
			return null;
		}

		/// <summary>
		/// Adds the shortcut to the specified list.
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="useAddType">If set to <c>true</c> applies the selected add type.</param>
		public static void Add(List<IShortcut> list, IShortcut shortcut, bool useAddType)
		{
			if (shortcut != null)
			{
				if (useAddType)
				{
					if (shortcut is ItemShortcut)
					{
						ItemShortcut shCopy = (ItemShortcut)shortcut;
						// AutoStack merges into the first equal item, AutoSplit adds one copy per
						// unit, and any other add type falls through to a plain add.
						if (InventoryAddType.AutoStack == shCopy.InventoryAddType)
						{
							for (int i = 0; i < list.Count; i++)
							{
								if (list[i] is ItemShortcut && list[i].IsEqual(shortcut))
								{
									list[i].Quantity += shortcut.Quantity;
									return;
								}
							}
						}
						else if (InventoryAddType.AutoSplit == shCopy.InventoryAddType)
						{
							// For example, a quantity of 3 adds three copies of quantity 1 and
							// drops the original instance.
							for (int i = 0; i < shortcut.Quantity; i++)
							{
								list.Add(shortcut.GetCopy(1));
							}
							return;
						}
					}
					else if (shortcut is MoneyShortcut)
					{
						// Money, AI and crafting entries always stack by ID, whatever add type
						// they report.
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i] is MoneyShortcut
								&& list[i].ID == shortcut.ID)
							{
								list[i].Quantity += shortcut.Quantity;
								return;
							}
						}
					}
					else if (shortcut is EquipShortcut)
					{
						EquipShortcut eqCopy = (EquipShortcut)shortcut;
						if (InventoryAddType.AutoStack == eqCopy.InventoryAddType)
						{
							for (int i = 0; i < list.Count; i++)
							{
								if (list[i] is EquipShortcut && list[i].IsEqual(shortcut))
								{
									list[i].Quantity += shortcut.Quantity;
									return;
								}
							}
						}
						else if (InventoryAddType.AutoSplit == eqCopy.InventoryAddType)
						{
							for (int i = 0; i < shortcut.Quantity; i++)
							{
								list.Add(shortcut.GetCopy(1));
							}
							return;
						}
					}
					else if (shortcut is AIBehaviourShortcut)
					{
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i] is AIBehaviourShortcut
								&& list[i].ID == shortcut.ID)
							{
								list[i].Quantity += shortcut.Quantity;
								return;
							}
						}
					}
					else if (shortcut is AIRulesetShortcut)
					{
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i] is AIRulesetShortcut
								&& list[i].ID == shortcut.ID)
							{
								list[i].Quantity += shortcut.Quantity;
								return;
							}
						}
					}
					else if (shortcut is CraftingRecipeShortcut)
					{
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i] is CraftingRecipeShortcut
								&& list[i].ID == shortcut.ID)
							{
								list[i].Quantity += shortcut.Quantity;
								return;
							}
						}
					}
				}
				list.Add(shortcut);
			}
		}

		/// <summary>
		/// Adds the shortcut to the specified list.
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="useAddType">If set to <c>true</c> applies the selected add type.</param>
		public static void Add(List<ShopWrapperShortcut> list, ShopWrapperShortcut shortcut, bool useAddType)
		{
			if (shortcut != null)
			{
				// Empty or negative quantities are never merged or split, only appended.
				if (useAddType && shortcut.Quantity > 0)
				{
					if (shortcut.Shortcut is ItemShortcut)
					{
						ItemShortcut shCopy = (ItemShortcut)shortcut.Shortcut;
						if (InventoryAddType.AutoStack == shCopy.InventoryAddType)
						{
							for (int i = 0; i < list.Count; i++)
							{
								// Entries at zero quantity are skipped so sold-out slots are not
								// refilled by merging.
								if (list[i].Quantity > 0 && list[i].Shortcut is ItemShortcut
									&& list[i].IsEqual(shortcut))
								{
									list[i].Quantity += shortcut.Quantity;
									return;
								}
							}
						}
						else if (InventoryAddType.AutoSplit == shCopy.InventoryAddType)
						{
							for (int i = 0; i < shortcut.Quantity; i++)
							{
								// Copies carry the custom price but not the shop.
								list.Add((ShopWrapperShortcut)shortcut.GetCopy(1));
							}
							return;
						}
					}
					else if (shortcut.Shortcut is MoneyShortcut)
					{
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i].Shortcut is MoneyShortcut
								&& list[i].ID == shortcut.ID)
							{
								list[i].Quantity += shortcut.Quantity;
								return;
							}
						}
					}
					else if (shortcut.Shortcut is EquipShortcut)
					{
						EquipShortcut eqCopy = (EquipShortcut)shortcut.Shortcut;
						if (InventoryAddType.AutoStack == eqCopy.InventoryAddType)
						{
							for (int i = 0; i < list.Count; i++)
							{
								if (list[i].Quantity > 0 && list[i].Shortcut is EquipShortcut
									&& list[i].IsEqual(shortcut))
								{
									list[i].Quantity += shortcut.Quantity;
									return;
								}
							}
						}
						else if (InventoryAddType.AutoSplit == eqCopy.InventoryAddType)
						{
							for (int i = 0; i < shortcut.Quantity; i++)
							{
								list.Add((ShopWrapperShortcut)shortcut.GetCopy(1));
							}
							return;
						}
					}
					else if (shortcut.Shortcut is AIBehaviourShortcut)
					{
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i].Quantity > 0 && list[i].Shortcut is AIBehaviourShortcut
								&& list[i].ID == shortcut.ID)
							{
								list[i].Quantity += shortcut.Quantity;
								return;
							}
						}
					}
					else if (shortcut.Shortcut is AIRulesetShortcut)
					{
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i].Quantity > 0 && list[i].Shortcut is AIRulesetShortcut
								&& list[i].ID == shortcut.ID)
							{
								list[i].Quantity += shortcut.Quantity;
								return;
							}
						}
					}
					else if (shortcut.Shortcut is CraftingRecipeShortcut)
					{
						for (int i = 0; i < list.Count; i++)
						{
							if (list[i].Quantity > 0 && list[i].Shortcut is CraftingRecipeShortcut
								&& list[i].ID == shortcut.ID)
							{
								list[i].Quantity += shortcut.Quantity;
								return;
							}
						}
					}
				}
				list.Add(shortcut);
			}
		}

		/// <summary>
		/// Removes the shortcut from the specified shortcut list.
		/// </summary>
		/// <param name="list">List.</param>
		/// <param name="shortcut">Shortcut.</param>
		public static void RemoveInventory(List<IShortcut> list, IShortcut shortcut)
		{
			// Removal walks the list in order and spreads the amount across matching entries until
			// it is covered; anything left over is ignored.
			if (shortcut != null)
			{
				if (shortcut is ItemShortcut)
				{
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i] is ItemShortcut && list[i].IsEqual(shortcut))
						{
							if (ShortcutHelper.RemoveQuantity(list, shortcut, ref i))
							{
								return;
							}
						}
					}
				}
				else if (shortcut is MoneyShortcut)
				{
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i] is MoneyShortcut && list[i].ID == shortcut.ID)
						{
							if (ShortcutHelper.RemoveQuantity(list, shortcut, ref i))
							{
								return;
							}
						}
					}
				}
				else if (shortcut is EquipShortcut)
				{
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i] is EquipShortcut && list[i].IsEqual(shortcut))
						{
							if (ShortcutHelper.RemoveQuantity(list, shortcut, ref i))
							{
								return;
							}
						}
					}
				}
				else if (shortcut is AIBehaviourShortcut)
				{
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i] is AIBehaviourShortcut && list[i].ID == shortcut.ID)
						{
							if (ShortcutHelper.RemoveQuantity(list, shortcut, ref i))
							{
								return;
							}
						}
					}
				}
				else if (shortcut is AIRulesetShortcut)
				{
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i] is AIRulesetShortcut && list[i].ID == shortcut.ID)
						{
							if (ShortcutHelper.RemoveQuantity(list, shortcut, ref i))
							{
								return;
							}
						}
					}
				}
				else if (shortcut is CraftingRecipeShortcut)
				{
					for (int i = 0; i < list.Count; i++)
					{
						if (list[i] is CraftingRecipeShortcut && list[i].ID == shortcut.ID)
						{
							if (ShortcutHelper.RemoveQuantity(list, shortcut, ref i))
							{
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Removes the shortcut quantity.
		/// </summary>
		/// <returns><c>true</c>, if quantity was removed, <c>false</c> otherwise.</returns>
		/// <param name="list">List.</param>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="i">The index.</param>
		private static bool RemoveQuantity(List<IShortcut> list, IShortcut shortcut, ref int i)
		{
			// The passed shortcut's quantity is used as the remaining amount and is reduced, so
			// the caller's object is changed.
			if (list[i].Quantity < shortcut.Quantity)
			{
				// For example, removing 5 from entries of 3 and 4 clears the 3, carries 2, then
				// leaves 2 in the second entry.
				shortcut.Quantity -= list[i].Quantity;
				// The post-decrement keeps the loop index on the next entry after removal.
				list.RemoveAt(i--);
				return false;
			}
			else
			{
				list[i].Quantity -= shortcut.Quantity;
				// Entries reaching zero or below are removed.
				if (!(list[i].Quantity > 0))
				{
					list.RemoveAt(i--);
				}
				return true;
			}
		}

		/// <summary>
		/// Gets the count of shortcuts in the specified list.
		/// </summary>
		/// <returns>The count.</returns>
		/// <param name="list">List.</param>
		/// <param name="shortcut">Shortcut.</param>
		public static int GetCount(List<IShortcut> list, IShortcut shortcut)
		{
			// Types not listed count as 0; items and equipment match by IsEqual, the rest by ID.
			int count = 0;
			if (shortcut is MoneyShortcut)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] is MoneyShortcut && shortcut.ID == list[i].ID)
					{
						count += list[i].Quantity;
					}
				}
			}
			else if (shortcut is ItemShortcut)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] is ItemShortcut && list[i].IsEqual(shortcut))
					{
						count += list[i].Quantity;
					}
				}
			}
			else if (shortcut is EquipShortcut)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] is EquipShortcut && list[i].IsEqual(shortcut))
					{
						count += list[i].Quantity;
					}
				}
			}
			else if (shortcut is AIBehaviourShortcut)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] is AIBehaviourShortcut && shortcut.ID == list[i].ID)
					{
						count += list[i].Quantity;
					}
				}
			}
			else if (shortcut is AIRulesetShortcut)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] is AIRulesetShortcut && shortcut.ID == list[i].ID)
					{
						count += list[i].Quantity;
					}
				}
			}
			else if (shortcut is CraftingRecipeShortcut)
			{
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] is CraftingRecipeShortcut && shortcut.ID == list[i].ID)
					{
						count += list[i].Quantity;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// Changes the affiliation values based on the taken shortcut and the given owner and taker factions.
		/// </summary>
		/// <param name="shortcut">Shortcut.</param>
		/// <param name="ownerFactionID">Owner faction I.</param>
		/// <param name="takerFactionID">Taker faction I.</param>
		public static void TakeFromFaction(IShortcut shortcut, int ownerFactionID, int takerFactionID)
		{
			// Money uses its own sympathy rule; other content passes its configured sympathy
			// change, and unlisted types change nothing.
			if (shortcut is ItemShortcut)
			{
				ORK.Game.Faction.ItemTaken(ownerFactionID, takerFactionID,
					((ItemShortcut)shortcut).Setting.sympathyChange);
			}
			else if (shortcut is EquipShortcut)
			{
				ORK.Game.Faction.ItemTaken(ownerFactionID, takerFactionID,
					((EquipShortcut)shortcut).Setting.sympathyChange);
			}
			else if (shortcut is MoneyShortcut)
			{
				ORK.Game.Faction.MoneyTaken(ownerFactionID, takerFactionID);
			}
			else if (shortcut is AIBehaviourShortcut)
			{
				ORK.Game.Faction.ItemTaken(ownerFactionID, takerFactionID,
					((AIBehaviourShortcut)shortcut).Setting.sympathyChange);
			}
			else if (shortcut is AIRulesetShortcut)
			{
				ORK.Game.Faction.ItemTaken(ownerFactionID, takerFactionID,
					((AIRulesetShortcut)shortcut).Setting.sympathyChange);
			}
			else if (shortcut is CraftingRecipeShortcut)
			{
				ORK.Game.Faction.ItemTaken(ownerFactionID, takerFactionID,
					((CraftingRecipeShortcut)shortcut).Setting.sympathyChange);
			}
		}
	}
}
