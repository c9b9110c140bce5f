using System.Collections.Generic;
using MivoDor.Behaviours;
using MivoDor.Events;
using MivoDor.UI;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	/// <summary>
	/// Battle and status parts of the first commit joined into battles started by battle components.
	/// </summary>
	public class BattlePartTests
	{
		private static StatusEffectSetting AddEffect()
		{
			return ORK.StatusEffects.Get(ORK.StatusEffects.Add());
		}

		[Theory]
		[InlineData(true, false)]
		[InlineData(true, true)]
		[InlineData(false, false)]
		[InlineData(false, true)]
		public void ImmuneTargetsKeepTheirTurnAndPlaceInTheOrder(bool remove, bool immune)
		{
			Combatant enemy = BattleTests.SetUp(10, 1);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			// The base attack either removes the target's turn or moves it by 1 in the order. When
			// immune is set, the effect makes the target immune to just that change.
			TurnBasedOrderChanges changes = ORK.Abilities.Get(player.Setting.baseAttack[0].abilityID).level[0].active.turnBasedOrderChanges;
			changes.removeTurnOrder = remove;
			changes.changeOrder = !remove;
			changes.changeValue = new FloatValue(1);
			StatusEffectSetting effect = BattlePartTests.AddEffect();
			effect.noTurnRemove = remove && immune;
			effect.noTurnOrderChange = !remove && immune;
			BattleFlowTests.Keys();
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 2).Interact());
			Assert.True(BattleTests.WaitForMenu(player));
			int hp = player.Status[BattleTests.HP].GetValue();
			SceneTests.Press(KeyCode.Return);
			Combatant target = ORK.Battle.Combatants.Find(c => TargetHelper.IsHighlighted(c));
			// The effect is added between choosing the target and confirming, so it is on the
			// target when the attack hits.
			target.Status.Effects.Add(effect.RealID, null, null, true, false, null);
			SceneTests.Press(KeyCode.Return);
			Assert.True(BattleTests.WaitForMenu(player));

			if(remove)
			{
				// a removed turn is skipped in this round only
				Assert.Equal(hp - (immune ? 2 : 1), player.Status[BattleTests.HP].GetValue());
				Assert.Contains(target, ((TurnBasedBattle)ORK.Battle.System).GetTurnOrder(true, -1, false));
			}
			else
			{
				List<Combatant> order = ((TurnBasedBattle)ORK.Battle.System).GetTurnOrder(true, -1, false);
				// Only an immune target stays right after the player; the modulo wraps to the
				// start when the player is last.
				Assert.Equal(immune, order[(order.IndexOf(player) + 1) % order.Count] == target);
			}
		}

		/// <summary>
		/// Adds the first equipment part (the player's only one) and the first weapon, which the
		/// player can equip on it.
		/// </summary>
		private static Weapon AddWeapon(Combatant player)
		{
			ORK.EquipmentParts.Add();
			Weapon weapon = ORK.Weapons.Get(ORK.Weapons.Add());
			// Part 0 is the one added above. The weapon, the class and the player's slots must all
			// allow it before the parts are checked.
			weapon.partSet[0].equipPart[0] = true;
			player.Class.Current.availableEquipment.equipPart = new bool[] { true };
			player.Class.Current.availableEquipment.weapon = new bool[] { true };
			player.Equipment.Parts = new EquipPartSlot[] { new EquipPartSlot(true) };
			player.Equipment.CheckAvailableParts(false);
			return weapon;
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void AnEffectBlockingEquipmentKeepsTheBattleMenuFromEquipping(bool blocked)
		{
			Combatant enemy = BattleTests.SetUp(10, 0);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattlePartTests.AddWeapon(player);
			player.Inventory.Add(new EquipShortcut(EquipSet.Weapon, 0, 1, 1), false, false, false);
			BattleMenu battleMenu = player.Battle.BattleMenu.Settings;
			battleMenu.menuItem = new BattleMenuItem[] { battleMenu.menuItem[0], new BattleMenuItem() };
			battleMenu.menuItem[1].settings = new EquipmentBattleMenuItem();
			StatusEffectSetting effect = BattlePartTests.AddEffect();
			effect.blockEquipmentChange = blocked;
			player.Status.Effects.Add(effect.RealID, null, null, true, false, null);
			BattleFlowTests.Keys();
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());

			Assert.True(BattleTests.WaitForMenu(player));
			BattleFlowTests.Choose(1);
			SceneTests.Press(KeyCode.Return);
			SceneTests.Press(KeyCode.Return);
			Assert.Equal(!blocked, player.Equipment[0].Equipped);
		}

		[Fact]
		public void AnEffectCastAgainPrintsItsOwnReapplyText()
		{
			Combatant enemy = BattleTests.SetUp(10, 0);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			StatusEffectSetting effect = BattlePartTests.AddEffect();
			effect.endAfter = EndAfterType.TurnEnd;
			effect.endAfterDuration = new FloatValue(5);
			effect.ownConsoleReapply = true;
			// %un comes out as the target's name, as the asserted text shows.
			effect.consoleReapply = new ConsoleTextStatusEffect("%un is still affected.");
			StatusEffectCast cast = new StatusEffectCast();
			cast.effectCast = EffectCast.Add;
			cast.effectID = effect.RealID;
			ORK.Abilities.Get(player.Setting.baseAttack[0].abilityID).level[0].active.targetChange[0].effect =
				new StatusEffectCast[] { cast };
			BattleFlowTests.Keys();
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			string name = ORK.Battle.Combatants.Find(c => c != player).GetName();

			BattleFlowTests.Attack(player);
			Assert.Contains(name + " is affected by", ORK.Game.Console.GetLines(false));
			Assert.DoesNotContain("still", ORK.Game.Console.GetLines(false));
			BattleFlowTests.Attack(player);
			Assert.Contains(name + " is still affected.", ORK.Game.Console.GetLines(false));
			// Two pieces mean the normal text was printed once; the second cast printed the
			// reapply text instead.
			Assert.Equal(2, ORK.Game.Console.GetLines(false).Split(" is affected by").Length);
		}

		[Fact]
		public void AnEffectCastWithItsOwnHitChanceSparesATargetImmuneToTheEffect()
		{
			Combatant enemy = BattleTests.SetUp(10, 0);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			StatusEffectSetting effect = BattlePartTests.AddEffect();
			StatusEffectCast immunity = new StatusEffectCast();
			immunity.effectCast = EffectCast.Remove;
			immunity.effectID = effect.RealID;
			// The enemy's auto effect removes the effect, so it does not stay on the enemy.
			enemy.Setting.autoEffects.effect = new StatusEffectCast[] { immunity };
			StatusEffectCast cast = new StatusEffectCast();
			cast.effectCast = EffectCast.Add;
			cast.effectID = effect.RealID;
			cast.ownHitChance = true;
			ORK.Abilities.Get(player.Setting.baseAttack[0].abilityID).level[0].active.targetChange[0].effect =
				new StatusEffectCast[] { cast };
			BattleFlowTests.Keys();
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			Combatant target = ORK.Battle.Combatants.Find(c => c != player);

			BattleFlowTests.Attack(player);
			// 50 HP minus the attack's 10: the hit lands, and only the effect is kept off.
			Assert.Equal(40, target.Status[BattleTests.HP].GetValue());
			Assert.False(target.Status.Effects.IsApplied(effect.RealID));
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void BattleStatisticsAreResetAtTheBattleEndWhenSetSo(bool reset)
		{
			Combatant enemy = BattleTests.SetUp(60, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			MivoDor.Combatants.StatusValueStatisticSettings damage = new MivoDor.Combatants.StatusValueStatisticSettings();
			damage.statisticKey = "damage";
			damage.statusID = BattleTests.HP;
			ORK.BattleSettings.battleStatistics.useStatictics = true;
			ORK.BattleSettings.battleStatistics.battleReset = reset;
			ORK.BattleSettings.battleStatistics.statusValue = new MivoDor.Combatants.StatusValueStatisticSettings[] { damage };
			BattleFlowTests.Keys();
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			BattleFlowTests.Attack(player);
			TestGame.Frames(3);
			Assert.Equal(BattleOutcome.Victory, ORK.Battle.Outcome);
			// The single 60-point hit is counted in full, more than the enemy's 50 HP; with reset
			// it is back to 0.
			Assert.Equal(reset ? 0 : 60, player.Battle.Statistic["damage"].Total.DecreaseGiven);
		}

		[Fact]
		public void EquippedEquipmentOverridesTheSoundsOfItsSoundTypes()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			AudioClip[] clip = { AudioClip.Create("Ouch", 100, 1, 100, false), AudioClip.Create("Clang", 100, 1, 100, false) };
			AnimationSetting animations = ORK.Animations.Get(ORK.Animations.Add());
			animations.sound = new MivoDor.Animations.Sound[] { new MivoDor.Animations.Sound() };
			animations.sound[0].audioClip = clip[0];
			// Count - 1 is the animation setting just added.
			player.Setting.animationID = new int[] { ORK.Animations.Count - 1 };
			Weapon weapon = BattlePartTests.AddWeapon(player);
			weapon.level[0].battleSound = new MivoDor.Animations.Sound[] { new MivoDor.Animations.Sound() };
			weapon.level[0].battleSound[0].audioClip = clip[1];
			Assert.Same(clip[0], player.Animations.GetAudioClip(0));

			Assert.True(player.Equipment.EquipAccess(0, new EquipShortcut(EquipSet.Weapon, 0, 1, 1), null, player, true));
			// Sound type 0 now comes from the equipped weapon's battle sound instead of the
			// animation's.
			Assert.Same(clip[1], player.Animations.GetAudioClip(0));
		}

		[Fact]
		public void AnAttackStealsWhatTheTargetsStealSettingsAllow()
		{
			Combatant enemy = BattleTests.SetUp(10, 0);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			StealChance steal = ORK.Abilities.Get(player.Setting.baseAttack[0].abilityID).level[0].active.stealChance;
			steal.stealItem = true;
			steal.stealMoney = true;
			// Chances of 100 make both steals certain, so the counts are exact.
			steal.itemChance = new FloatValue(100);
			steal.moneyChance = new FloatValue(100);
			enemy.Setting.steal.stealItem = true;
			enemy.Setting.steal.stealItemOnce = true;
			enemy.Setting.steal.stealMoney = true;
			enemy.Setting.steal.stealMoneyAmount = 10;
			int potions = player.Inventory.GetCount(new ItemShortcut(0, 1));
			int money = player.Inventory.GetMoney(0);
			BattleFlowTests.Keys();
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());

			BattleFlowTests.Attack(player);
			BattleFlowTests.Attack(player);
			Assert.True(BattleTests.WaitForMenu(player));
			Assert.Equal(potions + 1, player.Inventory.GetCount(new ItemShortcut(0, 1)));
			// Two attacks of 10 leave the enemy alive. The item is stolen once (stealItemOnce) and
			// the money twice, 2 × 10 = 20.
			Assert.Equal(money + 20, player.Inventory.GetMoney(0));
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void ExaminingAnEnemysCellShowsItsBestiaryInfo(bool autoShow)
		{
			Combatant player;
			BattleFlowTests.GridBattle(out player, 4, 2);
			Combatant enemy = ORK.Battle.Combatants.Find(c => c != player);
			GridExamineBestiaryChoice info = ORK.BattleSystem.gridSettings.examine.combatantInfo;
			info.autoShow = autoShow;
			info.showForPlayer = false;
			BattleFlowTests.Choose(2);
			Assert.False(info.IsOpen);

			for(int i = 0; i < 3; i++)
			{
				SceneTests.Press(KeyCode.DownArrow);
			}
			Assert.Equal(autoShow, info.IsOpen);
			SceneTests.Press(KeyCode.Return);
			Assert.True(info.IsOpen);
			Assert.Same(enemy, info.Combatant);
			// The first Escape closes only the info; the second leaves examine mode.
			SceneTests.Press(KeyCode.Escape);
			Assert.False(info.IsOpen);
			Assert.Equal(BattleMenuMode.GridExamine, player.Battle.BattleMenu.Mode);
			SceneTests.Press(KeyCode.Escape);
			Assert.Equal(BattleMenuMode.List, player.Battle.BattleMenu.Mode);
		}

		[Fact]
		public void AnAICombatantTurnsTowardItsEnemyInTheOrientationSelection()
		{
			Combatant player;
			BattleFlowTests.GridBattle(out player, 4, 1);
			Combatant enemy = ORK.Battle.Combatants.Find(c => c != player);
			// The enemy starts facing 90°, along +x; the step leaves it at 270°, along -x.
			enemy.GameObject.transform.eulerAngles = new Vector3(0, 90, 0);
			GameEvent gameEvent = new GameEvent();
			gameEvent.actor = new EventActor[] { new EventActor() };
			gameEvent.actor[0].type = ActorType.StartingObject;
			gameEvent.step = new BaseEventStep[] { new MivoDor.Events.Steps.GridOrientationSelectionStep() };
			gameEvent.next = 0;
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			// The ticker runs event assets, so the event goes in through its data file.
			asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			bool ended = false;
			ORK.GameEventTicker.StartEvent(asset, null, enemy.GameObject, null, null, false, delegate() { ended = true; });
			TestGame.Frames(1);

			Assert.True(ended);
			Assert.Equal(270, enemy.GameObject.transform.eulerAngles.y, 1);
		}

		[Fact]
		public void WithoutOwnSpotsTheDefaultBattleSpotsOfTheAdvantageAreUsedAroundTheComponent()
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			ORK.Game.PlayerHandler.SpawnPlayer(Vector3.zero, false, 0, false, Vector3.one);
			ORK.BattleSpots.playerSpot = new GroupSpots[] { new GroupSpots() };
			ORK.BattleSpots.playerSpot[0].spot = new Vector3[] { new Vector3(0, 0, -3) };
			ORK.BattleSpots.enemySpot = new GroupSpots[] { new GroupSpots() };
			ORK.BattleSpots.enemySpot[0].spot = new Vector3[] { new Vector3(0, 0, 3), new Vector3(0, 0, 4), new Vector3(0, 0, 5) };
			BattleComponent component = BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1);
			component.transform.position = new Vector3(10, 0, 0);
			// Yaw 90 turns the spots' local +z into world +x. The player spot at z -3 lands at x
			// 10 - 3 = 7, and the enemy at z 5 lands at x 10 + 5 = 15.
			component.transform.eulerAngles = new Vector3(0, 90, 0);
			component.overrideEAChance = true;
			component.eaChance = 100;

			Assert.True(component.Interact());
			Combatant target = ORK.Battle.Combatants.Find(c => c != player);
			Assert.Equal(7, player.GameObject.transform.position.x, 3);
			Assert.Equal(15, target.GameObject.transform.position.x, 3);
			Assert.Equal(0, target.GameObject.transform.position.z, 3);
		}
	}
}
