/*
 * Checks how a combatant equips, unequips and swaps weapons and armor across three equipment
 * parts, and how items move between the inventory and those parts. Setup starts a test game, adds
 * three parts, three weapons and a robe, and lets class 0 use all of them. It then creates and
 * initialises a combatant, so every test starts from the same data. Equip calls take a part index;
 * the first test passes -1, and its asserts show the item then goes to the next free hand.
 */
using Xunit;

namespace MivoDor.Tests
{
	public class EquipmentTests
	{
		/// <summary>
		/// Part indices, matching the order in which Setup adds the three parts.
		/// </summary>
		private const int RightHand = 0;

		private const int LeftHand = 1;

		private const int Body = 2;

		/// <summary>
		/// Adds the parts right hand, left hand and body, a sword and a dagger (right or left hand),
		/// a two handed axe (both hands) and a robe (body, blocks the left hand), and a combatant
		/// whose class can use them.
		/// </summary>
		private static Combatant Setup()
		{
			TestGame.Start();
			ORK.EquipmentParts.Add();
			ORK.EquipmentParts.Add();
			ORK.EquipmentParts.Add();
			// Weapon IDs follow the order they are added: 0 is a one-handed sword, 1 is a Multi
			// axe that takes every hand it lists, and 2 is a one-handed dagger.
			EquipmentTests.AddWeapon(EquipType.Single, true, true);
			EquipmentTests.AddWeapon(EquipType.Multi, true, true);
			EquipmentTests.AddWeapon(EquipType.Single, true, true);
			Armor robe = ORK.Armors.Get(ORK.Armors.Add());
			// The robe goes on the body and blocks the left hand, which the blocking test relies
			// on.
			robe.partSet[0].equipPart[Body] = true;
			robe.partSet[0].blockPart[LeftHand] = true;
			AvailableEquipment available = new AvailableEquipment();
			// Each array holds one flag per part, weapon or armor, in ID order, so all three
			// parts, all three weapons and the single armor are allowed.
			available.equipPart = new bool[] { true, true, true };
			available.weapon = new bool[] { true, true, true };
			available.armor = new bool[] { true };
			ORK.Classes.Get(0).availableEquipment = available;

			// The combatant is initialised before it is returned, so each test can equip it at
			// once.
			Combatant combatant = ORK.Combatants.Create(0, new Group(), false, false);
			combatant.Init();
			return combatant;
		}

		/// <summary>
		/// Only part set 0 is set up. right and left decide which hands the weapon can go in.
		/// </summary>
		private static Weapon AddWeapon(EquipType type, bool right, bool left)
		{
			Weapon weapon = ORK.Weapons.Get(ORK.Weapons.Add());
			weapon.partSet[0].equipType = type;
			weapon.partSet[0].equipPart[RightHand] = right;
			weapon.partSet[0].equipPart[LeftHand] = left;
			return weapon;
		}

		[Fact]
		public void EquipTakesFromInventoryAndUnequipGivesBack()
		{
			Combatant c = EquipmentTests.Setup();
			// Two swords go into the inventory; the counts below show that the last argument is
			// the quantity.
			c.Inventory.Add(new EquipShortcut(EquipSet.Weapon, 0, 1, 2), false, false, false);
			EquipShortcut sword = c.Inventory.Weapons.Get(0);

			// With part -1 the first sword goes to the right hand. One sword is left in the
			// inventory and one counts as equipped.
			Assert.True(c.Equipment.EquipAccess(-1, sword, c, c, true));
			Assert.Equal(0, c.Equipment[RightHand].Equipment.ID);
			Assert.Equal(1, c.Inventory.Weapons.GetCount(0));
			Assert.Equal(1, c.Inventory.GetEquippedWeaponCount(0));

			// A second -1 equip fills the left hand and empties the inventory.
			Assert.True(c.Equipment.EquipAccess(-1, c.Inventory.Weapons.Get(0), c, c, true));
			Assert.True(c.Equipment[LeftHand].Equipped);
			Assert.Equal(0, c.Inventory.Weapons.GetCount(0));

			// A sword can't go on the body part, so this call fails.
			Assert.False(c.Equipment.EquipAccess(Body, new EquipShortcut(EquipSet.Weapon, 0, 1, 1), null, c, true));

			// Unequipping returns the sword to the inventory, bringing the count back to 1.
			Assert.True(c.Equipment.UnequipAccess(RightHand, c, true, false));
			Assert.False(c.Equipment[RightHand].Equipped);
			Assert.Equal(1, c.Inventory.Weapons.GetCount(0));

			// When a part doesn't allow unequipping, the call fails and the sword stays on.
			ORK.EquipmentParts.Get(LeftHand).allowUnequip = false;
			Assert.False(c.Equipment.UnequipAccess(LeftHand, c, true, false));
			Assert.True(c.Equipment[LeftHand].Equipped);
		}

		[Fact]
		public void MultiPartEquipmentTakesBothHandsAndBlockingArmorFreesTheBlockedPart()
		{
			Combatant c = EquipmentTests.Setup();
			// Both swords are created here rather than taken from the inventory, so the inventory
			// starts with none.
			c.Equipment.EquipAccess(RightHand, new EquipShortcut(EquipSet.Weapon, 0, 1, 1), null, c, true);
			c.Equipment.EquipAccess(LeftHand, new EquipShortcut(EquipSet.Weapon, 0, 1, 1), null, c, true);

			// The axe takes the right hand and links the left, which now holds nothing. Both
			// swords go back to the inventory, so the count is 2.
			Assert.True(c.Equipment.EquipAccess(RightHand, new EquipShortcut(EquipSet.Weapon, 1, 1, 1), null, c, true));
			Assert.Equal(1, c.Equipment[RightHand].Equipment.ID);
			Assert.False(c.Equipment[LeftHand].Equipped);
			Assert.True(c.Equipment[LeftHand].IsLinked);
			Assert.Equal(2, c.Inventory.Weapons.GetCount(0));

			// Unequipping the linked left hand also takes the axe off the right hand and puts it
			// in the inventory.
			Assert.True(c.Equipment.UnequipAccess(LeftHand, c, true, false));
			Assert.False(c.Equipment[RightHand].Equipped);
			Assert.False(c.Equipment[LeftHand].IsLinked);
			Assert.Equal(1, c.Inventory.Weapons.GetCount(1));

			// A sword goes in the left hand, then the robe blocks that hand and returns the sword,
			// so the count is 2 + 1 = 3.
			c.Equipment.EquipAccess(LeftHand, new EquipShortcut(EquipSet.Weapon, 0, 1, 1), null, c, true);
			Assert.True(c.Equipment.EquipAccess(Body, new EquipShortcut(EquipSet.Armor, 0, 1, 1), null, c, true));
			Assert.False(c.Equipment[LeftHand].Equipped);
			Assert.True(c.Equipment[LeftHand].IsBlocked);
			Assert.Equal(3, c.Inventory.Weapons.GetCount(0));

			// Taking off the robe frees the left hand, so it can be equipped again.
			c.Equipment.UnequipAccess(Body, c, true, false);
			Assert.False(c.Equipment[LeftHand].IsBlocked);
			Assert.True(c.Equipment.EquipAccess(LeftHand, new EquipShortcut(EquipSet.Weapon, 0, 1, 1), null, c, true));
		}

		[Fact]
		public void DurabilityWearsOutAndUnequipsAndLevelUpFollowsUses()
		{
			Combatant c = EquipmentTests.Setup();
			Weapon sword = ORK.Weapons.Get(0);
			// Level 0 wears out after 10 durability and then unequips. The sword levels up by
			// uses.
			sword.level[0].useDurability = true;
			sword.level[0].maxDurability = new FloatValue(10);
			sword.level[0].durabilityType = EquipmentDurabilityType.Unequip;
			sword.lvlType = LevelUpType.Uses;
			// A second level is added that needs 5 points. Three uses stay at level 1 and six
			// reach level 2, which is the last level.
			sword.level = new EquipmentLevel[] { sword.level[0], sword.level[0].GetCopy() };
			sword.level[1].lvlPoints = 5;

			EquipShortcut equip = new EquipShortcut(EquipSet.Weapon, 0, 1, 1);
			c.Equipment.EquipAccess(RightHand, equip, null, c, true);
			Assert.Equal(10, equip.Durability);

			equip.UsesExperience(c, 3);
			Assert.Equal(1, equip.Level);
			equip.UsesExperience(c, 3);
			Assert.Equal(2, equip.Level);
			Assert.False(equip.CanLevelUp());

			// 10 - 4 leaves 6 and the sword stays on. 6 - 20 would be -14, but durability stops at
			// 0, which unequips the sword and returns it to the inventory.
			equip.ChangeDurability(c, -4, SimpleOperator.Add);
			Assert.Equal(6, equip.Durability);
			Assert.True(c.Equipment[RightHand].Equipped);
			equip.ChangeDurability(c, -20, SimpleOperator.Add);
			Assert.Equal(0, equip.Durability);
			Assert.False(equip.DurabilityCanUse());
			Assert.False(c.Equipment[RightHand].Equipped);
			Assert.Equal(1, c.Inventory.Weapons.GetCount(0));
			Assert.False(equip.CanEquip(c));
		}

		[Fact]
		public void SwitchEquipmentSwapsTheTwoParts()
		{
			Combatant c = EquipmentTests.Setup();
			c.Equipment.EquipAccess(RightHand, new EquipShortcut(EquipSet.Weapon, 0, 1, 1), null, c, true);
			c.Equipment.EquipAccess(LeftHand, new EquipShortcut(EquipSet.Weapon, 2, 1, 1), null, c, true);
			// The switch pairs the right hand with the left.
			SwitchEquipment hands = new SwitchEquipment();
			hands.partID = RightHand;
			hands.partID2 = LeftHand;

			// Both items are read before Unequip, which takes them off the parts.
			EquipShortcut right = c.Equipment[RightHand].Equipment;
			EquipShortcut left = c.Equipment[LeftHand].Equipment;
			// After Unequip, Equip gets the old right and left items, and the asserts show them
			// placed crosswise. Neither the sword nor the dagger is left in the inventory
			// afterwards.
			hands.Unequip(c);
			hands.Equip(c, right, left);

			Assert.Equal(2, c.Equipment[RightHand].Equipment.ID);
			Assert.Equal(0, c.Equipment[LeftHand].Equipment.ID);
			Assert.Equal(0, c.Inventory.Weapons.GetCount(0));
			Assert.Equal(0, c.Inventory.Weapons.GetCount(2));
		}
	}
}
