/*
 * Checks that an ability's damage can come from a formula whose steps jump to each other by their
 * next indexes, and that enemies act through their battle AI, AI rulesets and move AI. Each test
 * builds its data through the ORK registries. It then uses an ability, runs a turn-based battle or
 * moves objects over frames with TestGame, and checks status values, battle membership or
 * positions. Level builds the formula steps, BattleTests.SetUp returns the enemy, and the player
 * is always the active group's leader.
 */
using System.Collections.Generic;
using MivoDor.AI;
using MivoDor.AI.Steps;
using MivoDor.Behaviours;
using MivoDor.Bonus;
using MivoDor.Formulas;
using MivoDor.Formulas.Steps;
using MivoDor.UI;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class FormulaAITests
	{
		/// <summary>
		/// Builds a level step that combines the running formula value with the user's or target's
		/// level through the given operator, then goes on to step index next; -1 ends the formula,
		/// as in the last step built below.
		/// </summary>
		private static LevelStep Level(StatusOrigin origin, FormulaOperator formulaOperator, int next)
		{
			LevelStep step = new LevelStep();
			step.origin.origin = origin;
			step.formulaOperator = formulaOperator;
			step.next = next;
			return step;
		}

		[Fact]
		public void AbilityDamageComesFromAFormulaThatRunsAndBranchesItsSteps()
		{
			Combatant enemy = BattleTests.SetUp(10, 10);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			// Formula 0 returns the initial value it is called with, 7 here, so it leaves a value
			// unchanged.
			Assert.Equal(7, ORK.Formulas.Get(0).Calculate(new FormulaCall(7, player, enemy)));

			// (initial + user level) * target level, or the initial value when a grid move range is
			// available (no grid: the check fails)
			Formula formula = ORK.Formulas.Get(ORK.Formulas.Add());
			CheckMoveRangeStep check = new CheckMoveRangeStep();
			check.check.type = ValueCheckType.IsGreaterEqual;
			// A passing check ends the formula at once with the initial value; the failing check
			// jumps to step 1.
			check.next = -1;
			check.nextFail = 1;
			formula.step = new BaseFormulaStep[] { check,
				Level(StatusOrigin.User, FormulaOperator.Add, 2), Level(StatusOrigin.Target, FormulaOperator.Multiply, -1) };
			// The formula starts at step 0, the check; step 1 adds the user level and goes to step
			// 2, which multiplies by the target level and ends.
			formula.next = 0;
			// The experience is added before the ability is used, so the user level step reads the
			// player's level after it.
			player.Status[BattleTests.EXP].AddValue(30, false, false, true, false, false, false, null);
			enemy.Init(2, 1);
			Assert.Equal(60, enemy.Status[BattleTests.HP].GetValue());

			int id = BattleTests.AddAttack(0);
			FloatValue damage = ORK.Abilities.Get(id).level[0].active.targetChange[0].consume[0].value;
			damage.type = NumberValueType.Formula;
			damage.formulaID = formula.RealID;
			damage.formulaInitial = 2;
			player.Abilities.Learn(id, 1, false, false);
			Assert.True(player.Abilities.Get(id).Use(player, new List<Combatant> { enemy }, false));

			// 60 - 50 = 10 damage: with initial 2 the formula returns (2 + user level) * target
			// level, e.g. (2 + 3) * 2 = 10 for user level 3 and target level 2, where a passing
			// grid check would have returned only 2.
			Assert.Equal(50, enemy.Status[BattleTests.HP].GetValue());
		}

		[Fact]
		public void EnemyUsesItsBattleAIAndItsRulesetBlocksActions()
		{
			Combatant enemy = BattleTests.SetUp(1, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleAI battleAI = ORK.BattleAIs.Get(ORK.BattleAIs.Add());
			battleAI.step = new BaseAIStep[] { new EscapeStep() };
			enemy.Setting.battleAIID = new int[] { battleAI.RealID };
			int rulesetID = ORK.AIRulesets.Add();
			AIRuleset ruleset = ORK.AIRulesets.Get(rulesetID);
			// One ruleset slot, left empty during the first round so the escape isn't blocked yet.
			enemy.AI.AddAIRulesetSlots(1);

			// the battle AI escapes (escape chance 0: the enemy stays)
			ORK.Battle.StartBattle(BattleSystemType.TurnBased, new List<Combatant> { enemy });
			Assert.True(BattleTests.WaitForMenu(player));
			BattleTests.ChooseAttack(player);
			Assert.True(BattleTests.WaitForMenu(player));
			// The player keeps its 50 HP because the enemy's only AI step is the escape, and the
			// enemy stays in battle.
			Assert.Equal(50, player.Status[BattleTests.HP].GetValue());
			Assert.Contains(enemy, ORK.Battle.Combatants);

			// escape blocked: the base attack is used
			ruleset.blockActionType = new ActionType[] { ActionType.Escape };
			// Equipping the ruleset into slot 0 makes the enemy fall back from the blocked escape
			// to its base attack, which costs the player 5 HP.
			Assert.True(enemy.AI.EquipAIRulesetAccess(rulesetID, 0, false, false, false));
			BattleTests.ChooseAttack(player);
			Assert.True(BattleTests.WaitForMenu(player));
			Assert.Equal(45, player.Status[BattleTests.HP].GetValue());

			// the base attack blocked, too: the enemy does nothing
			ruleset.blockAbility = new int[] { enemy.Abilities.GetCurrentBaseAttack().ID };
			BattleTests.ChooseAttack(player);
			Assert.True(BattleTests.WaitForMenu(player));
			Assert.Equal(45, player.Status[BattleTests.HP].GetValue());
			Assert.Equal(47, enemy.Status[BattleTests.HP].GetValue());
		}

		[Fact]
		public void AnEscapingEnemyLeavesTheBattleButThePlayersEscapeEndsIt()
		{
			Combatant enemy = BattleTests.SetUp(1, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleAI battleAI = ORK.BattleAIs.Get(ORK.BattleAIs.Add());
			battleAI.step = new BaseAIStep[] { new EscapeStep() };
			enemy.Setting.battleAIID = new int[] { battleAI.RealID };
			// An escape bonus of 200 for both sides lets the enemy's escape step succeed and the
			// player's escape end the battle; ResetStatus recalculates the status values so the
			// bonus counts.
			foreach(CombatantSetting setting in new CombatantSetting[] { enemy.Setting, player.Setting })
			{
				setting.bonus.useCustomBonus = true;
				setting.bonus.custom = new StatusBonusSetting();
				setting.bonus.custom.escapeBonus = 200;
			}
			enemy.Status.ResetStatus();
			player.Status.ResetStatus();
			int otherID = ORK.Combatants.Add();
			ORK.Combatants.Get(otherID).baseAttack = enemy.Setting.baseAttack;
			// A second enemy in the same group with the same base attack stays after the first one
			// escapes and hits the player for 5.
			Combatant other = ORK.Combatants.Create(otherID, enemy.Group, false, false);
			other.Init();
			BattleMenuItem escapeItem = new BattleMenuItem();
			escapeItem.settings = new EscapeBattleMenuItem { useActionInfo = true };
			BattleMenu battleMenu = player.Battle.BattleMenu.Settings;
			// The battle menu keeps its first entry, the attack, and gets the escape entry at
			// index 1.
			battleMenu.menuItem = new BattleMenuItem[] { battleMenu.menuItem[0], escapeItem };

			ORK.Battle.StartBattle(BattleSystemType.TurnBased, new List<Combatant> { enemy, other });
			Assert.True(BattleTests.WaitForMenu(player));
			BattleTests.ChooseAttack(player);
			Assert.True(BattleTests.WaitForMenu(player));
			Assert.DoesNotContain(enemy, ORK.Battle.Combatants);
			Assert.False(enemy.Battle.InBattle);
			Assert.Contains(other, ORK.Battle.Combatants);
			Assert.Equal(45, player.Status[BattleTests.HP].GetValue());

			BattleMenuCall menu = player.Battle.BattleMenu;
			((DialogueContent)menu.Box.Content).Selection = 1;
			Assert.True(menu.Box.Content.ExternalOk());
			// Three frames let the escape action run and the battle close.
			TestGame.Frames(3);
			Assert.False(ORK.Battle.IsBattleRunning());
			Assert.Equal(BattleOutcome.Escape, ORK.Battle.Outcome);
			Assert.False(other.Battle.InBattle);
			Assert.False(player.Battle.InBattle);
		}

		[Fact]
		public void MoveAIHuntsAndFleesItsTargetAndStopsAtItsDistance()
		{
			Combatant enemy = BattleTests.SetUp(1, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			// The target stands 10 units along x, while the enemy object starts at the origin.
			player.Object.Spawn(new Vector3(10, 0, 0), false, 0, false, Vector3.one);
			GameObject enemyObject = new GameObject("Enemy");
			MoveAIComponent moveAI = enemyObject.AddComponent<MoveAIComponent>();
			enemy.Object.GameObject = enemyObject;
			// Assigning the game object lets the combatant find the MoveAIComponent on it.
			Assert.Same(moveAI, enemy.Object.MoveAI);
			MoveAISetting setting = ORK.MoveAIs.Get(ORK.MoveAIs.Add());
			moveAI.moveID = setting.RealID;
			setting.runSpeed = 6;
			setting.stopDistance = 1;
			TestGame.Frames(1);

			moveAI.SetTarget(player, MoveAIMode.Hunt);
			TestGame.Frames(30);
			// Speed 6 over 30 frames gives 3 units, which fits a frame step of 1/60 s; 120 more
			// frames would carry it past 10, but it stops at 9, one stop distance short of the
			// player.
			Assert.Equal(3, enemyObject.transform.position.x, 2);
			TestGame.Frames(120);
			Assert.Equal(9, enemyObject.transform.position.x, 2);

			moveAI.SetTarget(player, MoveAIMode.Flee);
			TestGame.Frames(30);
			// Fleeing moves it back along x at the same speed: 9 - 3 = 6.
			Assert.Equal(6, enemyObject.transform.position.x, 2);

			moveAI.UseMode = MoveAIUseMode.Idle;
			TestGame.Frames(30);
			// Idle mode keeps the object where fleeing left it.
			Assert.Equal(6, enemyObject.transform.position.x, 2);
		}

		[Fact]
		public void SpawnedCombatantUsesItsMoveAIToHuntADetectedEnemyUnlessBlocked()
		{
			Combatant enemy = BattleTests.SetUp(1, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			MoveAISetting setting = ORK.MoveAIs.Get(ORK.MoveAIs.Add());
			// A detection range of 20 covers the player 10 units away, so the move AI finds its
			// hunt target without SetTarget.
			setting.useDetection = true;
			setting.detectionRange = 20;
			setting.runSpeed = 6;
			setting.stopDistance = 1;
			enemy.Setting.moveAIID = setting.RealID;
			player.Object.Spawn(new Vector3(10, 0, 0), false, 0, false, Vector3.one);
			enemy.Object.Spawn(Vector3.zero, false, 0, false, Vector3.one);

			// nothing moves while the move AI is blocked
			ORK.Control.SetBlockMoveAI(1);
			TestGame.Frames(30);
			Assert.Same(setting, enemy.Object.MoveAI.settings);
			Assert.Equal(0, enemy.GameObject.transform.position.x, 2);

			// -1 takes back the block set above; the same 30 frames now cover 3 units, as in the
			// hunt test.
			ORK.Control.SetBlockMoveAI(-1);
			TestGame.Frames(30);
			Assert.Equal(MoveAIMode.Hunt, enemy.Object.MoveAI.Mode);
			Assert.Equal(3, enemy.GameObject.transform.position.x, 2);
			// the player isn't moved by its move AI
			Assert.Equal(10, player.GameObject.transform.position.x, 2);
		}
	}
}
