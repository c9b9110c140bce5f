/*
 * Checks the leader's inventory with the count, money and limit calls: adding, removing and
 * counting items, money and equipment; quantity, stack and space limits set in the inventory
 * settings; and dropping items into the scene as item collectors that can be picked up again. Each
 * test starts a fresh game and records starting counts first, so the asserts compare against
 * whatever the game already held.
 */
using MivoDor.Behaviours;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class InventoryTests
	{
		[Fact]
		public void ItemsMoneyWeaponsAndArmorsAreAddedCountedAndRemoved()
		{
			TestGame.Start();
			int weaponID = ORK.Weapons.Add();
			int armorID = ORK.Armors.Add();
			Inventory inventory = ORK.Game.ActiveGroup.Leader.Inventory;
			int items = inventory.GetCount(new ItemShortcut(1, 1));
			int money = inventory.GetMoney(0);

			// An item shortcut's second argument is the quantity; counts are read with a quantity
			// of 1 and compared by difference.
			Assert.True(inventory.Add(new ItemShortcut(1, 3), false, false, false));
			Assert.Equal(items + 3, inventory.GetCount(new ItemShortcut(1, 1)));
			inventory.Remove(new ItemShortcut(1, 1), 2, false, false);
			Assert.Equal(items + 1, inventory.GetCount(new ItemShortcut(1, 1)));
			// Holding items + 1, the inventory doesn't have items + 2.
			Assert.False(inventory.Has(new ItemShortcut(1, 1), items + 2));

			inventory.AddMoney(0, 50, false, false);
			inventory.SubMoney(0, 20, false, false);
			// 50 added and 20 taken leave money + 30, so money + 31 isn't enough.
			Assert.Equal(money + 30, inventory.GetMoney(0));
			Assert.False(inventory.HasEnoughMoney(0, money + 31));
			inventory.SubMoney(0, money + 100, false, false);
			// Taking more money than is held leaves 0 rather than a negative amount.
			Assert.Equal(0, inventory.GetMoney(0));

			Assert.True(inventory.Add(new EquipShortcut(EquipSet.Weapon, weaponID, 1, 2), false, false, false));
			Assert.True(inventory.Add(new EquipShortcut(EquipSet.Armor, armorID, 1, 1), false, false, false));
			Assert.Equal(2, inventory.Weapons.GetCount(weaponID));
			Assert.Equal(1, inventory.Armors.GetCount(armorID));
			inventory.Remove(new EquipShortcut(EquipSet.Weapon, weaponID, 1, 1), 1, false, false);
			Assert.Equal(1, inventory.Weapons.GetCount(weaponID));
		}

		[Fact]
		public void QuantityStackAndSpaceLimitsCapWhatIsAdded()
		{
			TestGame.Start();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			Inventory inventory = leader.Inventory;
			// Removing all of item 2 first makes the limit checks start from zero.
			inventory.Remove(new ItemShortcut(2, 1), inventory.GetCount(new ItemShortcut(2, 1)), false, false);

			ORK.InventorySettings.limitQuantity = true;
			ORK.InventorySettings.quantityLimit = 5;
			inventory.Add(new ItemShortcut(2, 3), false, false, false);
			// With a limit of 5 and 3 held, 2 of the 10 asked for are allowed, and 3 more can't be
			// collected.
			Assert.Equal(2, inventory.GetAllowedQuantity(new ItemShortcut(2, 1), 10));
			Assert.False(inventory.CanCollect(new ItemShortcut(2, 3), -1));
			inventory.Add(new ItemShortcut(2, 4), false, false, false);
			// Adding 4 when only 2 fit still raises the count only to the limit of 5.
			Assert.Equal(5, inventory.GetCount(new ItemShortcut(2, 1)));

			ORK.InventorySettings.limitQuantity = false;
			ORK.InventorySettings.limitStackQuantity = true;
			ORK.InventorySettings.stackQuantityLimit = 5;
			inventory.Add(new ItemShortcut(2, 7), false, false, false);
			Assert.Equal(12, inventory.GetCount(new ItemShortcut(2, 1)));
			// With only the stack limit, 5 + 7 = 12 items fill stacks of 5, 5 and 2, three stacks
			// in all.
			Assert.Equal(3, inventory.Items.GetAll().FindAll(s => s.ID == 2).Count);

			ORK.InventorySettings.limit = true;
			ORK.InventorySettings.blockAdd = true;
			// Space is set to two more than is used, so 3 items can't be collected, yet adding 3
			// raises the count from 12 only to 14.
			leader.Setting.inventorySpace = inventory.Space + 2;
			Assert.False(inventory.CanCollect(new ItemShortcut(2, 3), -1));
			inventory.Add(new ItemShortcut(2, 3), false, false, false);
			Assert.Equal(14, inventory.GetCount(new ItemShortcut(2, 1)));
		}

		[Fact]
		public void DroppedItemLiesInTheSceneUntilCollected()
		{
			TestGame.Start();
			ORK.Game.PlayerHandler.SpawnPlayer(new Vector3(2, 0, 5), false, 0, false, Vector3.one);
			Inventory inventory = ORK.Game.ActiveGroup.Leader.Inventory;
			inventory.Add(new ItemShortcut(1, 2), false, false, false);
			int count = inventory.GetCount(new ItemShortcut(1, 1));

			inventory.Drop(new ItemShortcut(1, 1), 2, false, false);
			TestGame.Frames(2);

			Assert.Equal(count - 2, inventory.GetCount(new ItemShortcut(1, 1)));
			ItemCollector drop = Object.FindObjectOfType<ItemCollector>();
			Assert.NotNull(drop);
			// The drop lies at the player's spawn position (2, 0, 5), holding both items dropped.
			Assert.Equal(new Vector3(2, 0, 5), drop.transform.position);
			Assert.Equal(2, drop.ItemList[0].Quantity);

			// Interacting with the collector returns the items to the inventory and removes it
			// from the scene.
			Assert.True(drop.Interact());
			TestGame.Frames(2);

			Assert.Equal(count, inventory.GetCount(new ItemShortcut(1, 1)));
			Assert.Null(Object.FindObjectOfType<ItemCollector>());
		}

		[Fact]
		public void DroppingMoreThanIsHeldDropsOnlyWhatWasHeld()
		{
			TestGame.Start();
			// Without the group inventory, the guard uses its own inventory, which is emptied of
			// item 1 and given 2.
			ORK.InventorySettings.groupInventory = false;
			Combatant guard = ORK.Combatants.Create(0, new Group(), false, false);
			guard.Object.Spawn(new Vector3(2, 0, 5), false, 0, false, Vector3.one);
			Inventory inventory = guard.Inventory;
			inventory.Remove(new ItemShortcut(1, 1), inventory.GetCount(new ItemShortcut(1, 1)), false, false);
			inventory.Add(new ItemShortcut(1, 2), false, false, false);

			inventory.Drop(new ItemShortcut(1, 1), 5, false, false);
			TestGame.Frames(2);

			Assert.Equal(0, inventory.GetCount(new ItemShortcut(1, 1)));
			// Dropping 5 of the 2 held leaves 0, and the collector holds the 2 that were there.
			Assert.Equal(2, Object.FindObjectOfType<ItemCollector>().ItemList[0].Quantity);
		}
	}
}
