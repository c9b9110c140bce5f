/*
 * Battles run from start to outcome, driven frame by frame through a test game. A shared set-up
 * makes two factions with a sympathy of -100 between them and gives the player and one new enemy
 * each a one-ability base attack of a chosen damage. It also puts the player's attack into battle
 * menu shortcut slot 0, so WaitForMenu and ChooseAttack can step the player's turns through the
 * menu. The tests check outcomes, experience, loot, battle component starts and events, real-time
 * areas and loading an older loot dialogue layout; the grid tests reuse the set-up and helpers.
 */
using System.Collections.Generic;
using MivoDor.Behaviours;
using UnityEngine;
using UnityEngine.SceneManagement;
using MivoDor.UI;
using Xunit;

namespace MivoDor.Tests
{
	public class BattleTests
	{
		// status values of the shipped data
		internal const int Strength = 0;

		internal const int MaxHP = 1;

		/// <summary>
		/// Traced by the tests: HP starts at 50, since an attack of 30 leaves 20 and one of 5
		/// leaves 45.
		/// </summary>
		internal const int HP = 2;

		/// <summary>
		/// Gaining 15 experience raises the player to level 2 with 60 max HP.
		/// </summary>
		internal const int EXP = 3;

		/// <summary>
		/// Adds an ability hitting an enemy's HP.
		/// </summary>
		internal static int AddAttack(int damage)
		{
			// Each call adds a new ability whose first level gets an active part with one target
			// change that subtracts the damage from the target's HP; the new ID is returned.
			int id = ORK.Abilities.Add();
			Ability attack = ORK.Abilities.Get(id);
			attack.level[0].active = new ActiveAbility();
			ValueChange change = new ValueChange();
			change.statusID = HP;
			change.simpleOperator = SimpleOperator.Sub;
			change.value = new FloatValue(damage);
			TargetStatusChange hit = new TargetStatusChange();
			hit.consume = new ValueChange[] { change };
			attack.level[0].active.targetChange = new TargetStatusChange[] { hit };
			return id;
		}

		private static ActiveAbilitySelection[] BaseAttack(int abilityID)
		{
			// The given ability alone, at level 1.
			ActiveAbilitySelection attack = new ActiveAbilitySelection();
			attack.abilityID = abilityID;
			attack.level = 1;
			return new ActiveAbilitySelection[] { attack };
		}

		/// <summary>
		/// A new game with an enemy faction, a battle menu holding the player's base attack
		/// (shortcut slot 0) and one enemy combatant.
		/// </summary>
		internal static Combatant SetUp(int playerDamage, int enemyDamage)
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;

			// Two factions; the matrix is checked first so that the sympathy row exists, then
			// faction 0's sympathy toward faction 1 is set to -100 before the game's faction data
			// is initialised.
			ORK.Factions.Add();
			ORK.Factions.Add();
			ORK.FactionSympathy.CheckMatrix();
			ORK.FactionSympathy.data[0].sympathy[1] = -100;
			ORK.FactionSympathy.CheckMatrix();
			ORK.Game.Faction.Init();

			// A one-item battle menu whose shortcut-slot item shows a slot, and a ShortcutSlot
			// left at its default index that receives the player's base attack.
			player.Setting.baseAttack = BaseAttack(AddAttack(playerDamage));
			BattleMenuItem item = new BattleMenuItem();
			item.settings = new ShortcutSlotBattleMenuItem();
			ORK.BattleMenus.Get(ORK.BattleMenus.Add()).menuItem = new BattleMenuItem[] { item };
			new ShortcutSlot().SetShortcut(player, player.Abilities.GetCurrentBaseAttack());

			// A new combatant setting with its own attack; the enemy is created from it in a new
			// group 1 and initialised before it is returned.
			int enemyID = ORK.Combatants.Add();
			ORK.Combatants.Get(enemyID).baseAttack = BaseAttack(AddAttack(enemyDamage));
			Combatant enemy = ORK.Combatants.Create(enemyID, new Group(1), false, false);
			enemy.Init();
			return enemy;
		}

		/// <summary>
		/// Runs frames until the player chooses in the battle menu or the battle ended.
		/// </summary>
		internal static bool WaitForMenu(Combatant player)
		{
			// At most 100 frames: true once the player is the menu user with an open menu, false
			// when the battle stops or the frames run out, which the defeat test relies on.
			for(int i = 0; i < 100 && ORK.Battle.IsBattleRunning(); i++)
			{
				if(ORK.Battle.GetMenuUser() == player && player.Battle.BattleMenu.IsOpen)
				{
					return true;
				}
				TestGame.Frames(1);
			}
			return false;
		}

		/// <summary>
		/// Chooses the attack in the battle menu's box, then the first target.
		/// </summary>
		internal static void ChooseAttack(Combatant player)
		{
			// Two confirms: the first accepts the attack item and switches to target mode, the
			// second picks the first target and closes the menu.
			BattleMenuCall menu = player.Battle.BattleMenu;
			Assert.IsType<AbilityBMItem>(menu.Items[0]);
			Assert.True(menu.Box.Content.ExternalOk());
			Assert.Equal(BattleMenuMode.Target, menu.Mode);
			Assert.True(menu.Box.Content.ExternalOk());
			Assert.False(menu.IsOpen);
		}

		[Fact]
		public void TurnBasedBattleRunsFromMenuAttackToVictoryAndHandsOutGains()
		{
			Combatant enemy = SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			CombatantExperienceReward reward = new CombatantExperienceReward();
			reward.statusID = EXP;
			reward.rewardValue = new FloatValue(15);
			enemy.Setting.experienceReward = new CombatantExperienceReward[] { reward };
			ItemGain potions = new ItemGain();
			potions.quantityValue = new FloatValue(2);
			int lootID = ORK.Loot.Add();
			ORK.Loot.Get(lootID).item = new ItemGain[] { potions };
			enemy.Setting.lootID = new int[] { lootID };
			// The potion count before the battle; the loot of 2 of item 0 must add to it.
			int potionCount = player.Inventory.GetCount(new ItemShortcut(0, 1));

			ORK.Battle.StartBattle(BattleSystemType.TurnBased, new List<Combatant> { enemy });
			Assert.True(ORK.Battle.IsTurnBased());
			Assert.True(WaitForMenu(player));
			ChooseAttack(player);
			Assert.True(WaitForMenu(player));
			// After one round the enemy is at 50 - 30 = 20 and the player at 50 - 5 = 45; the
			// second hit kills the enemy.
			Assert.Equal(20, enemy.Status[HP].GetValue());
			Assert.Equal(45, player.Status[HP].GetValue());
			ChooseAttack(player);
			TestGame.Frames(5);

			Assert.True(enemy.Status.IsDead);
			Assert.False(ORK.Battle.IsBattleRunning());
			Assert.Equal(BattleOutcome.Victory, ORK.Battle.Outcome);
			Assert.False(player.Battle.InBattle);
			Assert.False(enemy.Battle.InBattle);
			Assert.Equal(15, player.Status[EXP].GetValue());
			Assert.Equal(2, player.Status.Level);
			Assert.Equal(60, player.Status[MaxHP].GetValue());
			Assert.Equal(potionCount + 2, player.Inventory.GetCount(new ItemShortcut(0, 1)));
		}

		[Fact]
		public void TheGainsDialogueShowsTheWholeLootWhenItFillsUpAStack()
		{
			// An attack of 60 kills the 50 HP enemy in one hit.
			Combatant enemy = SetUp(60, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			ItemGain potions = new ItemGain();
			potions.quantityValue = new FloatValue(4);
			int lootID = ORK.Loot.Add();
			ORK.Loot.Get(lootID).item = new ItemGain[] { potions };
			enemy.Setting.lootID = new int[] { lootID };
			ORK.InventorySettings.limitStackQuantity = true;
			// The stack limit allows only 2 more than the player holds, yet the gains dialogue
			// must still report all 4 looted.
			ORK.InventorySettings.stackQuantityLimit = player.Inventory.GetCount(new ItemShortcut(0, 1)) + 2;
			((SimpleLootDialogueSettings)ORK.BattleEnd.lootDialogue[0].settings).showBattleGains = true;

			ORK.Battle.StartBattle(BattleSystemType.TurnBased, new List<Combatant> { enemy });
			Assert.True(WaitForMenu(player));
			ChooseAttack(player);
			TestGame.Frames(5);

			Assert.Equal(BattleOutcome.Victory, ORK.Battle.Outcome);
			Assert.Contains(HUDTests.ShownTexts(), t => t.Contains("You found 4 " + ORK.Items.GetName(0) + "!"));
		}

		[Fact]
		public void ExperienceForTheKillerGoesOnlyToTheKiller()
		{
			Combatant enemy = SetUp(60, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			// A battle group size of 1 keeps the new member out of the battle while wholePartyExp
			// still rewards it: the killer's 15 goes to the player only and the 4 for all goes to
			// both, so 19 and 4.
			ORK.Battle.PlayerMaxBattleGroupSize = 1;
			ORK.BattleEnd.wholePartyExp = true;
			Combatant member = ORK.Combatants.Create(0, ORK.Game.ActiveGroup, false, false);
			member.Init();
			CombatantExperienceReward killer = new CombatantExperienceReward();
			killer.statusID = EXP;
			killer.rewardValue = new FloatValue(15);
			killer.forKiller = true;
			CombatantExperienceReward all = new CombatantExperienceReward();
			all.statusID = EXP;
			all.rewardValue = new FloatValue(4);
			enemy.Setting.experienceReward = new CombatantExperienceReward[] { killer, all };

			ORK.Battle.StartBattle(BattleSystemType.TurnBased, new List<Combatant> { enemy });
			Assert.True(WaitForMenu(player));
			ChooseAttack(player);
			TestGame.Frames(5);

			Assert.Equal(BattleOutcome.Victory, ORK.Battle.Outcome);
			Assert.Equal(19, player.Status[EXP].GetValue());
			Assert.Equal(4, member.Status[EXP].GetValue());
		}

		[Fact]
		public void BattleEndsInDefeatWithoutGainsWhenThePlayerGroupDies()
		{
			// The enemy's 60 kills the 50 HP player right after the player's 30, leaving the enemy
			// at 20; WaitForMenu then returns false because the battle ended, and no experience is
			// given.
			Combatant enemy = SetUp(30, 60);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			CombatantExperienceReward reward = new CombatantExperienceReward();
			reward.statusID = EXP;
			reward.rewardValue = new FloatValue(15);
			enemy.Setting.experienceReward = new CombatantExperienceReward[] { reward };

			ORK.Battle.StartBattle(BattleSystemType.TurnBased, new List<Combatant> { enemy });
			Assert.True(WaitForMenu(player));
			ChooseAttack(player);
			Assert.False(WaitForMenu(player));

			Assert.True(player.Status.IsDead);
			Assert.False(ORK.Battle.IsBattleRunning());
			Assert.Equal(BattleOutcome.Defeat, ORK.Battle.Outcome);
			Assert.Equal(20, enemy.Status[HP].GetValue());
			Assert.Equal(0, player.Status[EXP].GetValue());
		}
	
		[Fact]
		public void BattleComponentStartsItsBattleAndIsFinishedAfterVictory()
		{
			Combatant enemy = SetUp(60, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleComponent component = new GameObject("Battle").AddComponent<BattleComponent>();
			// After victory, scene ID 3 is recorded as finished in the active scene, and Interact
			// won't start the battle again.
			component.sceneID = 3;
			BattleCombatant battleCombatant = new BattleCombatant();
			battleCombatant.combatantID = enemy.Setting.RealID;
			battleCombatant.factionID = 1;
			component.combatant = new BattleCombatant[] { battleCombatant };
			TestGame.Frames(1);

			Assert.True(component.Interact());
			Assert.True(ORK.Battle.IsBattleRunning());
			Assert.Equal(2, ORK.Battle.Combatants.Count);
			Assert.Contains(player, ORK.Battle.Combatants);
			Assert.True(WaitForMenu(player));
			ChooseAttack(player);
			TestGame.Frames(5);

			Assert.Equal(BattleOutcome.Victory, ORK.Battle.Outcome);
			Assert.True(ORK.Game.Scene.IsBattleFinished(SceneManager.GetActiveScene().name, 3));
			Assert.False(component.Interact());
			Assert.False(ORK.Battle.IsBattleRunning());
		}

		/// <summary>
		/// An event asset whose event sets a float game variable.
		/// </summary>
		private static T EventAsset<T>(MivoDor.Events.BaseEvent baseEvent, string key, float value) where T : ORKEventAsset
		{
			// Builds the event's one step and stores the event's data in a new asset of type T.
			MivoDor.Events.Steps.ChangeGameVariableStep change = new MivoDor.Events.Steps.ChangeGameVariableStep();
			VariableChange variable = new VariableChange();
			variable.key = key;
			variable.type = VariableType.Float;
			variable.floatValue = value;
			change.change.change = new VariableChange[] { variable };
			baseEvent.step = new MivoDor.Events.BaseEventStep[] { change };
			baseEvent.next = 0;
			T asset = ScriptableObject.CreateInstance<T>();
			asset.SetData(baseEvent.GetData().GetDataFile("event", false));
			return asset;
		}

		[Fact]
		public void BattleComponentStartsItsOwnEventsAndNearbyEnemiesJoin()
		{
			Combatant enemy = SetUp(60, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			// The set-up enemy stands 3 units away and a second one 30; with auto join on, the
			// battle holds the player, the component's own new enemy and the near one, 3 in all,
			// but not the far one.
			enemy.Object.Spawn(new Vector3(3, 0, 0), false, 0, false, Vector3.one);
			Combatant far = ORK.Combatants.Create(enemy.Setting.RealID, new Group(1), false, false);
			far.Init();
			far.Object.Spawn(new Vector3(30, 0, 0), false, 0, false, Vector3.one);
			BattleComponent component = new GameObject("Battle").AddComponent<BattleComponent>();
			BattleCombatant battleCombatant = new BattleCombatant();
			battleCombatant.combatantID = enemy.Setting.RealID;
			battleCombatant.factionID = 1;
			component.combatant = new BattleCombatant[] { battleCombatant };
			component.useDefaultAutoJoin = false;
			component.autoJoin = new AutoJoinBattle();
			component.autoJoin.autoJoin = true;
			component.useDefaultStart = false;
			// The start and end events write game variables: started 1, ended 1 on victory and 2
			// on escape, so ended reading 2 shows that the escape event ran.
			component.startEventAsset = EventAsset<ORKBattleStartEvent>(new MivoDor.Events.BattleStartEvent(), "started", 1);
			component.useDefaultEnd = false;
			component.victoryEventAsset = EventAsset<ORKBattleEndEvent>(new MivoDor.Events.BattleEndEvent(), "ended", 1);
			component.escapeEventAsset = EventAsset<ORKBattleEndEvent>(new MivoDor.Events.BattleEndEvent(), "ended", 2);
			TestGame.Frames(1);

			Assert.True(component.Interact());
			TestGame.Frames(1);
			Assert.Equal(1, ORK.Game.Variables.GetFloat("started"));
			Assert.Equal(3, ORK.Battle.Combatants.Count);
			Assert.Contains(enemy, ORK.Battle.Combatants);
			Assert.DoesNotContain(far, ORK.Battle.Combatants);

			// the end event of the outcome starts
			Assert.Equal(0, ORK.Game.Variables.GetFloat("ended"));
			ORK.Battle.Escape();
			TestGame.Frames(1);
			Assert.Equal(BattleOutcome.Escape, ORK.Battle.Outcome);
			Assert.Equal(2, ORK.Game.Variables.GetFloat("ended"));
		}

		[Fact]
		public void RealTimeBattleAreaKeepsItsBattleWithoutEnemiesUntilTheAreaEnds()
		{
			Combatant enemy = SetUp(60, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			RealTimeBattleArea area = new GameObject("Area").AddComponent<RealTimeBattleArea>();
			TestGame.Frames(1);
			// After one frame the area component has a real-time area battle running.
			Assert.True(ORK.Battle.IsRealTimeArea());

			ORK.Battle.Join(enemy);
			Assert.True(player.Abilities.GetCurrentBaseAttack().Use(player, new List<Combatant> { enemy }, true));
			TestGame.Frames(3);
			Assert.True(enemy.Status.IsDead);
			// With its only enemy dead the area battle keeps running; disabling the area ends it
			// with LeaveArena.
			Assert.True(ORK.Battle.IsBattleRunning());

			area.enabled = false;
			Assert.False(ORK.Battle.IsBattleRunning());
			Assert.Equal(BattleOutcome.LeaveArena, ORK.Battle.Outcome);
			Assert.False(player.Battle.InBattle);
		}

		[Theory]
		[InlineData(BattleSystemType.ActiveTime)]
		[InlineData(BattleSystemType.RealTime)]
		[InlineData(BattleSystemType.Phase)]
		public void OtherBattleSystemsRunToVictory(BattleSystemType type)
		{
			Combatant enemy = SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			ORK.Battle.StartBattle(type, new List<Combatant> { enemy });
			Assert.Same(ORK.Battle.SystemSettings.GetSystem(type), ORK.Battle.System);
			// Two hits of 30 kill the 50 HP enemy, so every system must take exactly 2 attacks
			// within 2000 frames.
			int attacks = 0;
			for(int i = 0; i < 2000 && ORK.Battle.IsBattleRunning(); i++)
			{
				if(ORK.Battle.GetMenuUser() == player && player.Battle.BattleMenu.IsOpen)
				{
					ChooseAttack(player);
					attacks++;
				}
				else if(BattleSystemType.RealTime == type && ORK.Battle.PerformingAction == null &&
					CombatantActions.ActionStateType.None == player.Actions.ActionState)
				{
					// real time: the player uses the attack (e.g. by a control key) whenever it can
					Assert.True(player.Abilities.GetCurrentBaseAttack().Use(player, new List<Combatant> { enemy }, true));
					attacks++;
				}
				TestGame.Frames(1);
			}

			Assert.Equal(BattleOutcome.Victory, ORK.Battle.Outcome);
			Assert.Equal(2, attacks);
			Assert.True(enemy.Status.IsDead);
			Assert.False(player.Status.IsDead);
		}
		[Fact]
		public void AnOlderLayoutLootDialogueLoadsItsVictoryNotification()
		{
			TestGame.Start();
			// Data in the older layout, given by its type name and its showVictoryNotification and
			// victoryNotification keys, must load into the outcome notification fields, box ID 2
			// included.
			DataObject victory = new DataObject();
			victory.Set("boxID", 2);
			DataObject older = new DataObject();
			older.Set("_type", "UI.LayoutScreenLootDialogueSettings");
			older.Set("showVictoryNotification", true);
			older.Set("victoryNotification", victory);
			DataObject data = ORK.BattleEnd.GetData();
			data.GetFileArray("lootDialogue")[0].Set("settings", older);

			ORK.BattleEnd.SetData(data);
			LayoutScreenLootDialogueSettings settings = (LayoutScreenLootDialogueSettings)ORK.BattleEnd.lootDialogue[0].settings;
			Assert.True(settings.showOutcomeNotification);
			Assert.Equal(2, settings.outcomeNotification.boxID);
		}
	}
}
