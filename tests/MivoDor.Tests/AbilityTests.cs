/*
 * Tests how combatants learn, raise, use and forget abilities, starting from the test game and the
 * combat setup of the battle tests. Abilities are added through BattleTests.AddAttack, and
 * AddLevel gives them a second level. Abilities reach it by level points, by uses or by
 * experience, and level changes start the add and remove game events built by SetVariable. Costs
 * are checked for use and for learning from a tree leaf.
 */
using System.Collections.Generic;
using MivoDor.Events;
using MivoDor.Events.Steps;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class AbilityTests
	{
		/// <summary>
		/// Keeps level 0 and appends a second level with the same target change. lvlPoints is what
		/// the tests need to reach it: 2 uses or 5 experience points.
		/// </summary>
		private static void AddLevel(Ability ability, int lvlPoints)
		{
			AbilityLevel level = new AbilityLevel();
			level.active = new ActiveAbility();
			level.active.targetChange = ability.level[0].active.targetChange;
			level.lvlPoints = lvlPoints;
			ability.level = new AbilityLevel[] { ability.level[0], level };
		}

		[Fact]
		public void DevelopmentTeachesAbilitiesAtTheStartLevelAndOnLevelUp()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			Assert.True(player.Abilities.HasLearned(0, 1));
			int id = BattleTests.AddAttack(10);
			LearnAbility learn = new LearnAbility();
			learn.atLevel = 2;
			learn.ability.abilityID = id;
			// The existing first development entry stays, so ability 0 is still learned at the
			// start level.
			player.Setting.abilityDevelopment.atLevel = new LearnAbility[] { player.Setting.abilityDevelopment.atLevel[0], learn };
			Assert.False(player.Abilities.Has(id, 1));

			player.Status[BattleTests.EXP].AddValue(10, false, false, true, false, false, false, null);

			Assert.Equal(2, player.Status.Level);
			Assert.True(player.Abilities.HasLearned(id, 1));
		}

		[Fact]
		public void LearningOnlyRaisesTheLevelAndForgettingRemovesTheAbility()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			int id = BattleTests.AddAttack(10);
			AddLevel(ORK.Abilities.Get(id), 0);

			Assert.True(player.Abilities.Learn(id, 2, false, false));
			// Learning at a lower level than the one held is refused and leaves the level at 2.
			// After forgetting, a second forget has nothing to remove and returns false.
			Assert.False(player.Abilities.Learn(id, 1, false, false));
			Assert.Equal(2, player.Abilities.GetLearned(id).Level);
			Assert.True(player.Abilities.Forget(id, false, false));
			Assert.False(player.Abilities.Has(id, 1));
			Assert.False(player.Abilities.Forget(id, false, false));
		}

		/// <summary>
		/// A game event source whose event sets a float game variable.
		/// </summary>
		internal static ReferenceAssetSource<ORKGameEvent> SetVariable(string key, float value)
		{
			// One change-variable step, serialized under the key "gameEvent" and loaded into a new
			// event asset; next = 0 starts the event at that step.
			ChangeGameVariableStep change = new ChangeGameVariableStep();
			VariableChange variable = new VariableChange();
			variable.key = key;
			variable.type = VariableType.Float;
			variable.floatValue = value;
			change.change.change = new VariableChange[] { variable };
			GameEvent gameEvent = new GameEvent();
			gameEvent.step = new BaseEventStep[] { change };
			gameEvent.next = 0;
			ReferenceAssetSource<ORKGameEvent> source = new ReferenceAssetSource<ORKGameEvent>();
			source.asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			source.asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			return source;
		}

		[Fact]
		public void LearningRaisingAndForgettingStartTheLevelsAddAndRemoveEvents()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			int id = BattleTests.AddAttack(10);
			AddLevel(ORK.Abilities.Get(id), 0);
			AbilityLevel[] level = ORK.Abilities.Get(id).level;
			// The add events of the two levels write 1 and 2 to the same variable, so its value
			// shows which level's event ran last.
			level[0].addGameEvent.settings = SetVariable("added", 1);
			level[1].addGameEvent.settings = SetVariable("added", 2);
			level[1].removeGameEvent.settings = SetVariable("removed", 2);

			player.Abilities.Learn(id, 1, false, false);
			// Events run during the frame ticks, so each check follows one frame.
			TestGame.Frames(1);
			Assert.Equal(1, ORK.Game.Variables.GetFloat("added"));
			// raising the level starts the new level's add event
			player.Abilities.Learn(id, 2, false, false);
			TestGame.Frames(1);
			Assert.Equal(2, ORK.Game.Variables.GetFloat("added"));
			// Still 0: raising the level did not start level 2's remove event; forgetting at level
			// 2 does.
			Assert.Equal(0, ORK.Game.Variables.GetFloat("removed"));
			player.Abilities.Forget(id, false, false);
			TestGame.Frames(1);
			Assert.Equal(2, ORK.Game.Variables.GetFloat("removed"));
		}

		[Fact]
		public void UseTakesTheCostAndIsRefusedWhenTheCostCantBePaid()
		{
			Combatant enemy = BattleTests.SetUp(10, 10);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			int id = BattleTests.AddAttack(25);
			ValueChange cost = new ValueChange();
			cost.statusID = BattleTests.HP;
			cost.value = new FloatValue(30);
			// Each use consumes 30 HP from the user.
			ORK.Abilities.Get(id).level[0].active.useCost.consume = new ValueChange[] { cost };
			player.Abilities.Learn(id, 1, false, false);
			AbilityShortcut ability = player.Abilities.Get(id);

			Assert.True(ability.Use(player, new List<Combatant> { enemy }, false));
			Assert.Equal(25, enemy.Status[BattleTests.HP].GetValue());
			Assert.Equal(20, player.Status[BattleTests.HP].GetValue());

			// After the first use the user has 20 HP, below the cost of 30, so the ability can't
			// be used. The refused use changes neither combatant's HP.
			Assert.False(ability.CanUse(player, true, true));
			Assert.False(ability.Use(player, new List<Combatant> { enemy }, false));
			Assert.Equal(25, enemy.Status[BattleTests.HP].GetValue());
			Assert.Equal(20, player.Status[BattleTests.HP].GetValue());
		}

		[Fact]
		public void AbilitiesLevelUpByUsesAndByExperience()
		{
			Combatant enemy = BattleTests.SetUp(10, 10);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			int byUses = BattleTests.AddAttack(1);
			AddLevel(ORK.Abilities.Get(byUses), 2);
			ORK.Abilities.Get(byUses).lvlType = LevelUpType.Uses;
			int byExp = BattleTests.AddAttack(1);
			AddLevel(ORK.Abilities.Get(byExp), 5);
			ORK.Abilities.Get(byExp).lvlType = LevelUpType.Auto;
			ORK.Abilities.Get(byExp).expID = BattleTests.EXP;
			player.Abilities.Learn(byUses, 1, false, false);
			player.Abilities.Learn(byExp, 1, false, false);

			AbilityShortcut ability = player.Abilities.Get(byUses);
			// The first use leaves the ability at level 1; the second reaches the 2 level points.
			Assert.True(ability.Use(player, new List<Combatant> { enemy }, false));
			Assert.Equal(1, ability.Level);
			Assert.True(ability.Use(player, new List<Combatant> { enemy }, false));
			Assert.Equal(2, ability.Level);

			// 4 experience points stay below the 5 needed; the fifth raises the ability to level
			// 2.
			player.Status[BattleTests.EXP].AddValue(4, false, false, false, false, false, false, null);
			Assert.Equal(1, player.Abilities.Get(byExp).Level);
			player.Status[BattleTests.EXP].AddValue(1, false, false, false, false, false, false, null);
			Assert.Equal(2, player.Abilities.Get(byExp).Level);
		}

		[Fact]
		public void TreeLeafIsLearnedOnlyWhenItsCostsCanBePaidAndTakesThem()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			int treeID = ORK.AbilityTrees.Add();
			AbilityLeaf leaf = new AbilityLeaf();
			leaf.ability.abilityID = BattleTests.AddAttack(10);
			LearnCost cost = new LearnCost();
			cost.statusID = BattleTests.Strength;
			cost.costValue = new FloatValue(6);
			leaf.learnCost = new LearnCost[] { cost };
			ORK.AbilityTrees.Get(treeID).ability = new AbilityLeaf[] { leaf };

			// Access to a tree can be learned once; the second call returns false.
			Assert.True(player.Abilities.LearnTreeAccess(treeID, false));
			Assert.False(player.Abilities.LearnTreeAccess(treeID, false));
			Assert.True(player.Abilities.HasTree(false, treeID));

			leaf.Learn(player);
			Assert.True(player.Abilities.HasLearned(leaf.ability.abilityID, 1));
			// ResetStatus recomputes the values, so the paid cost of 6 shows: 4 Strength are left.
			player.Status.ResetStatus();
			Assert.Equal(4, player.Status[BattleTests.Strength].GetValue());

			player.Abilities.Forget(leaf.ability.abilityID, false, false);
			// With 4 Strength the cost of 6 can't be paid, so the leaf is not learned and Strength
			// stays at 4.
			leaf.Learn(player);
			Assert.False(player.Abilities.HasLearned(leaf.ability.abilityID, 1));
			Assert.Equal(4, player.Status[BattleTests.Strength].GetValue());
		}
	}
}
