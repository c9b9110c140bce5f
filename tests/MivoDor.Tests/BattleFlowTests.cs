using System.Collections.Generic;
using MivoDor.Behaviours;
using MivoDor.UI;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	/// <summary>
	/// Battles started by battle components and played with the menu keys.
	/// </summary>
	public class BattleFlowTests
	{
		/// <summary>
		/// The menus' accept, cancel, up and down keys: Return, Escape, up and down arrow.
		/// </summary>
		private static void Keys()
		{
			KeyCode[] codes = { KeyCode.Return, KeyCode.Escape, KeyCode.UpArrow, KeyCode.DownArrow };
			int[] id = new int[codes.Length];
			for(int i = 0; i < codes.Length; i++)
			{
				InputKey key = ORK.InputKeys.Get(ORK.InputKeys.Add());
				key.keyCode = codes[i];
				id[i] = key.RealID;
			}
			ORK.MenuSettings.acceptKeyID = id[0];
			ORK.MenuSettings.cancelKeyID = id[1];
			ORK.MenuSettings.upKeyID = id[2];
			ORK.MenuSettings.downKeyID = id[3];
		}

		private static void Press(KeyCode key)
		{
			Host.SetKey(key, true);
			TestGame.Frames(1);
			Host.SetKey(key, false);
			TestGame.Frames(1);
		}

		/// <summary>
		/// A battle component fighting combatants of the enemy set up by the battle tests.
		/// </summary>
		private static BattleComponent Component(Combatant enemy, BattleSystemType type, int count)
		{
			BattleComponent component = new GameObject("Battle").AddComponent<BattleComponent>();
			component.battleType = type;
			List<BattleCombatant> list = new List<BattleCombatant>();
			for(int i = 0; i < count; i++)
			{
				BattleCombatant battleCombatant = new BattleCombatant();
				battleCombatant.combatantID = enemy.Setting.RealID;
				battleCombatant.factionID = 1;
				list.Add(battleCombatant);
			}
			component.combatant = list.ToArray();
			TestGame.Frames(1);
			return component;
		}

		/// <summary>
		/// Accepts the attack and its first target with the accept key.
		/// </summary>
		private static void Attack(Combatant player)
		{
			Assert.True(BattleTests.WaitForMenu(player));
			BattleFlowTests.Press(KeyCode.Return);
			BattleFlowTests.Press(KeyCode.Return);
		}

		[Fact]
		public void TheHeroActsInTheNextBattleAfterWinningOne()
		{
			Combatant enemy = BattleTests.SetUp(60, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleFlowTests.Keys();
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			BattleFlowTests.Attack(player);
			TestGame.Frames(3);
			Assert.Equal(BattleOutcome.Victory, ORK.Battle.Outcome);

			ORK.BattleSystem.activeTime.timebarSpeed = 10000;
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.ActiveTime, 1).Interact());
			BattleFlowTests.Attack(player);
			TestGame.Frames(3);
			Assert.Equal(BattleOutcome.Victory, ORK.Battle.Outcome);
			Assert.False(player.Status.IsDead);
		}

		[Fact]
		public void AUsedUpItemIsNoLongerOffered()
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleFlowTests.Keys();
			BattleMenuItem itemSlot = new BattleMenuItem();
			itemSlot.settings = new ShortcutSlotBattleMenuItem();
			((ShortcutSlotBattleMenuItem)itemSlot.settings).slot.index = 1;
			BattleMenu battleMenu = player.Battle.BattleMenu.Settings;
			battleMenu.menuItem = new BattleMenuItem[] { battleMenu.menuItem[0], itemSlot };
			player.Inventory.Add(new ItemShortcut(2, 1), false, false, false);
			new ShortcutSlot { index = 1 }.SetShortcut(player, player.Inventory.Items.Get(2));
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			Assert.True(BattleTests.WaitForMenu(player));
			Assert.Equal(2, player.Battle.BattleMenu.Items.Count);

			BattleFlowTests.Press(KeyCode.DownArrow);
			BattleFlowTests.Press(KeyCode.Return);
			BattleFlowTests.Press(KeyCode.Return);
			Assert.False(player.Inventory.Has(new ItemShortcut(2, 1)));
			Assert.True(BattleTests.WaitForMenu(player));
			Assert.Single(player.Battle.BattleMenu.Items);
		}

		[Fact]
		public void TheHighlightedEnemyIsTheOneHit()
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleFlowTests.Keys();
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 2).Interact());
			List<Combatant> enemies = ORK.Battle.Combatants.FindAll(c => c != player);
			Assert.True(BattleTests.WaitForMenu(player));
			BattleFlowTests.Press(KeyCode.Return);
			Combatant first = enemies.Find(c => TargetHelper.IsHighlighted(c));
			Assert.NotNull(first);

			BattleFlowTests.Press(KeyCode.DownArrow);
			Combatant second = enemies.Find(c => TargetHelper.IsHighlighted(c));
			Assert.NotSame(first, second);
			Assert.Single(enemies.FindAll(c => TargetHelper.IsHighlighted(c)));
			BattleFlowTests.Press(KeyCode.Return);
			TestGame.Frames(2);
			Assert.Equal(50, first.Status[BattleTests.HP].GetValue());
			Assert.Equal(20, second.Status[BattleTests.HP].GetValue());
		}
	}
}
