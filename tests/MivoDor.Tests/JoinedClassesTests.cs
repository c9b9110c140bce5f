using Xunit;

namespace MivoDor.Tests
{
	/// <summary>
	/// First-commit classes that nothing joined, reached through the parts that now hold them.
	/// </summary>
	public class JoinedClassesTests
	{
		[Fact]
		public void EquipmentAbilityIsLearnedWithTheWearersExperience()
		{
			TestGame.Start();
			ORK.EquipmentParts.Add();
			Weapon sword = ORK.Weapons.Get(ORK.Weapons.Add());
			sword.partSet[0].equipPart[0] = true;
			EquipmentAbility taught = new EquipmentAbility();
			taught.ability.abilityID = BattleTests.AddAttack(1);
			taught.learnType = LevelUpType.Auto;
			taught.expID = BattleTests.EXP;
			taught.learnPoints = 5;
			sword.level[0].equipmentAbility = new EquipmentAbility[] { taught };
			AvailableEquipment available = new AvailableEquipment();
			available.equipPart = new bool[] { true };
			available.weapon = new bool[] { true };
			ORK.Classes.Get(0).availableEquipment = available;
			Combatant wearer = ORK.Combatants.Create(0, new Group(), false, false);
			wearer.Init();

			wearer.Equipment.EquipAccess(0, new EquipShortcut(EquipSet.Weapon, 0, 1, 1), null, wearer, true);
			Assert.True(wearer.Abilities.Has(taught.ability.abilityID, 1));
			wearer.Status[BattleTests.EXP].AddValue(3, false, false, false, false, false, false, null);
			Assert.False(wearer.Abilities.HasLearned(taught.ability.abilityID, 1));
			wearer.Status[BattleTests.EXP].AddValue(2, false, false, false, false, false, false, null);
			Assert.True(wearer.Abilities.HasLearned(taught.ability.abilityID, 1));
			Assert.Equal(5, wearer.Equipment[0].Equipment.AbilityLearnPoints[0]);
		}
	}
}
