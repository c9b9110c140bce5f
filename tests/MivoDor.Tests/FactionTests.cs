/*
 * Tests faction sympathy, faction price benefits and the bestiary in a new test game. Setup adds a
 * benefit for sympathy from 10 to 100 and adds the wolves and merchants factions, where only
 * merchants get the benefit. It sets the player's sympathy to -100 toward wolves and 20 toward
 * merchants, and creates a wolf in the wolves' group. Attack adds and teaches an ability whose
 * only effect subtracts a fixed amount from status value HP, used to hit or kill. Tests wait 30
 * frames after each use before checking the result.
 */
using System.Collections.Generic;
using Xunit;

namespace MivoDor.Tests
{
	public class FactionTests
	{
		/// <summary>
		/// Faction indices: the player faction exists from the start, and wolves and merchants
		/// follow in Setup's order of adds.
		/// </summary>
		private const int Player = 0;

		private const int Wolves = 1;

		private const int Merchants = 2;

		private const int HP = 2;

		/// <summary>
		/// A new game with the factions player (shipped), wolves (hostile) and merchants (friendly,
		/// giving better prices from 10 sympathy on), and a wolf combatant.
		/// </summary>
		private static Combatant Setup()
		{
			TestGame.Start();
			FactionBenefit discount = ORK.FactionBenefits.Get(ORK.FactionBenefits.Add());
			discount.minSympathy = 10;
			discount.maxSympathy = 100;
			// Inside the range, buy prices are multiplied by 0.5 and sell prices by 1.5.
			discount.buyMod = 0.5f;
			discount.sellMod = 1.5f;
			ORK.Factions.Add();
			// The merchants' benefits array has one flag per benefit, turning on benefit 0.
			ORK.Factions.Get(ORK.Factions.Add()).benefits = new bool[] { true };
			// The matrix is checked before the writes below, which index the two new factions.
			ORK.FactionSympathy.CheckMatrix();
			ORK.FactionSympathy.data[Player].sympathy[Wolves] = -100;
			ORK.FactionSympathy.data[Player].sympathy[Merchants] = 20;
			ORK.FactionSympathy.CheckMatrix();
			ORK.Game.Faction.Init();

			Combatant wolf = ORK.Combatants.Create(ORK.Combatants.Add(), new Group(Wolves), false, false);
			wolf.Init();
			return wolf;
		}

		private static AbilityShortcut Attack(Combatant user, int damage)
		{
			int id = ORK.Abilities.Add();
			Ability attack = ORK.Abilities.Get(id);
			// The ability's level 0 needs an active part before its target change can be set.
			attack.level[0].active = new ActiveAbility();
			ValueChange change = new ValueChange();
			change.statusID = HP;
			change.simpleOperator = SimpleOperator.Sub;
			change.value = new FloatValue(damage);
			TargetStatusChange hit = new TargetStatusChange();
			hit.consume = new ValueChange[] { change };
			attack.level[0].active.targetChange = new TargetStatusChange[] { hit };
			user.Abilities.Learn(id, 1, false, false);
			return user.Abilities.Get(id);
		}

		[Fact]
		public void SympathyDecidesEnemiesAndTakingOrKillingLowersItBothWays()
		{
			Combatant wolf = FactionTests.Setup();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			Combatant merchant = ORK.Combatants.Create(0, new Group(Merchants), false, false);

			Assert.True(player.IsEnemy(wolf));
			Assert.True(wolf.IsEnemy(player));
			Assert.False(player.IsEnemy(merchant));
			// Sympathy is 20 toward the merchants, so they aren't enemies, while -100 makes the
			// wolves enemies in both directions.
			Assert.Equal(20, ORK.Game.Faction.GetSympathy(Merchants, Player));

			// Taking an item from the merchants lowers sympathy from 20 to 19, and the asserts
			// expect the same value in both directions.
			ShortcutHelper.TakeFromFaction(new ItemShortcut(0, 1), Merchants, Player);
			Assert.Equal(19, ORK.Game.Faction.GetSympathy(Merchants, Player));
			Assert.Equal(19, ORK.Game.Faction.GetSympathy(Player, Merchants));
			// 19 - 20 gives -1, which turns the merchants hostile. A faction's sympathy toward
			// itself reads 0.
			ORK.Game.Faction.ChangeSympathy(Player, Merchants, 20, SimpleOperator.Sub);
			Assert.True(merchant.IsEnemy(player));
			Assert.Equal(0, ORK.Game.Faction.GetSympathy(Merchants, Merchants));

			Assert.True(FactionTests.Attack(player, 1000).Use(player, new List<Combatant> { wolf }, true));
			TestGame.Frames(30);
			Assert.True(wolf.Status.IsDead);
			// Killing a wolf lowers the wolves' sympathy from -100 to -110.
			Assert.Equal(-110, ORK.Game.Faction.GetSympathy(Wolves, Player));

			// A save, reset and load must bring back -110, read here from the other direction.
			DataObject data = ORK.Game.Faction.SaveGame();
			ORK.Game.Faction.Init();
			ORK.Game.Faction.LoadGame(data);
			Assert.Equal(-110, ORK.Game.Faction.GetSympathy(Player, Wolves));
		}

		[Fact]
		public void BenefitInTheSympathyRangeSetsThePrices()
		{
			FactionTests.Setup();
			float sell = 1;
			float buy = 1;

			// Sympathy 20 lies within 10 to 100, so benefit 0 applies and the modifiers become 1.5
			// to sell and 0.5 to buy.
			Assert.Equal(0, ORK.Game.Faction.GetCurrentBenefit(Merchants, Player));
			ORK.Game.Faction.GetPriceModifiers(Merchants, Player, ref sell, ref buy);
			Assert.Equal(1.5f, sell);
			Assert.Equal(0.5f, buy);

			ORK.Game.Faction.ChangeSympathy(Merchants, Player, 5, SimpleOperator.Set);
			sell = 1;
			buy = 1;
			// At 5, below the range, there is no benefit (-1), and sell and buy keep their
			// starting value of 1.
			Assert.Equal(-1, ORK.Game.Faction.GetCurrentBenefit(Merchants, Player));
			ORK.Game.Faction.GetPriceModifiers(Merchants, Player, ref sell, ref buy);
			Assert.Equal(1, sell);
			Assert.Equal(1, buy);
		}

		[Fact]
		public void BestiaryLearnsOnEncounterAttackAttackedByAndDeath()
		{
			Combatant wolf = FactionTests.Setup();
			Combatant bear = ORK.Combatants.Create(ORK.Combatants.Add(), new Group(Wolves), false, false);
			bear.Init();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BestiarySettings bestiary = ORK.GameSettings.bestiary;
			bestiary.useBestiary = true;
			// Status values are learned when the player attacks the wolf, and equipment when the
			// wolf attacks the player.
			bestiary.statusValue.learnOn = BestiaryLearnType.Attack;
			bestiary.equipment.learnOn = BestiaryLearnType.AttackedBy;
			AbilityShortcut scratch = FactionTests.Attack(player, 1);
			Assert.False(ORK.Game.Bestiary.IsKnown(wolf));

			Assert.True(scratch.Use(player, new List<Combatant> { wolf }, true));
			TestGame.Frames(30);
			// The player's hit teaches only the status values. The wolf's hit on the player then
			// completes the entry.
			Assert.True(ORK.Game.Bestiary.IsKnown(wolf));
			BestiaryEntry entry = ORK.Game.Bestiary.GetEntry(wolf);
			Assert.True(entry.status.statusValues);
			Assert.False(entry.status.equipment);

			Assert.True(FactionTests.Attack(wolf, 1).Use(wolf, new List<Combatant> { player }, true));
			TestGame.Frames(30);
			Assert.True(ORK.Game.Bestiary.IsComplete(wolf));

			// With both set to Death, a hit only makes the bear known, and killing it completes
			// its entry.
			bestiary.statusValue.learnOn = BestiaryLearnType.Death;
			bestiary.equipment.learnOn = BestiaryLearnType.Death;
			Assert.True(scratch.Use(player, new List<Combatant> { bear }, true));
			TestGame.Frames(30);
			Assert.True(ORK.Game.Bestiary.IsKnown(bear));
			Assert.False(ORK.Game.Bestiary.IsComplete(bear));
			Assert.True(FactionTests.Attack(player, 1000).Use(player, new List<Combatant> { bear }, true));
			TestGame.Frames(30);
			Assert.True(bear.Status.IsDead);
			Assert.True(ORK.Game.Bestiary.IsComplete(bear));

			// The saved data has to restore both entries after Clear has emptied the bestiary.
			DataObject data = ORK.Game.Bestiary.SaveGame();
			ORK.Game.Bestiary.Clear();
			Assert.False(ORK.Game.Bestiary.IsKnown(wolf));
			ORK.Game.Bestiary.LoadGame(data);
			Assert.True(ORK.Game.Bestiary.IsComplete(wolf));
			Assert.True(ORK.Game.Bestiary.IsComplete(bear));
		}
	}
}
