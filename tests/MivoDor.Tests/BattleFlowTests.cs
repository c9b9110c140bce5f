/*
 * Plays whole battles started by battle components, steering the menus with key presses. Keys
 * binds the menu keys, Component builds the battle component, and Attack picks the first command
 * and its first target. GridBattle sets up a grid battle whose menu adds move, examine and
 * orientation commands. The tests cover turn-based and active-time battles, items, target
 * highlighting, grid moves and examining, turning, move AI modes, the bestiary, revival and end
 * bonus, temporary cell events, the battle camera, advantage spots and the turn's action time.
 * Choose and Shows drive and read the menu.
 */
using System.Collections.Generic;
using MivoDor.AI;
using MivoDor.Behaviours;
using MivoDor.Events;
using MivoDor.Events.Steps;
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
		internal static void Keys()
		{
			// The order of the codes matches the order of the four menu key IDs set below.
			KeyCode[] codes = { KeyCode.Return, KeyCode.Escape, KeyCode.UpArrow, KeyCode.DownArrow };
			int[] id = new int[codes.Length];
			for(int i = 0; i < codes.Length; i++)
			{
				InputKey key = ORK.InputKeys.Get(ORK.InputKeys.Add());
				key.keyCode = codes[i];
				// The menu settings take the key's real ID, not its index in the array.
				id[i] = key.RealID;
			}
			ORK.MenuSettings.acceptKeyID = id[0];
			ORK.MenuSettings.cancelKeyID = id[1];
			ORK.MenuSettings.upKeyID = id[2];
			ORK.MenuSettings.downKeyID = id[3];
		}

		/// <summary>
		/// A battle component fighting combatants of the enemy set up by the battle tests.
		/// </summary>
		internal static BattleComponent Component(Combatant enemy, BattleSystemType type, int count)
		{
			// Each of the count entries uses the enemy's combatant setting in faction 1, so count
			// 2 brings two copies of the enemy into the battle.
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
			// One frame passes before the component is returned and used.
			TestGame.Frames(1);
			return component;
		}

		/// <summary>
		/// Accepts the attack and its first target with the accept key.
		/// </summary>
		internal static void Attack(Combatant player)
		{
			// Waits for the player's battle menu. The first Return accepts the first command, the
			// attack, and the second accepts the first offered target.
			Assert.True(BattleTests.WaitForMenu(player));
			SceneTests.Press(KeyCode.Return);
			SceneTests.Press(KeyCode.Return);
		}

		[Fact]
		public void TheHeroActsInTheNextBattleAfterWinningOne()
		{
			Combatant enemy = BattleTests.SetUp(60, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleFlowTests.Keys();
			// Interact starts the battle; the first returns true and so does the second component
			// below after the victory.
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			BattleFlowTests.Attack(player);
			TestGame.Frames(3);
			Assert.Equal(BattleOutcome.Victory, ORK.Battle.Outcome);

			// A timebar speed of 10000 fills the active-time bar at once, so the player gets the
			// menu without waiting.
			ORK.BattleSystem.activeTime.timebarSpeed = 10000;
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.ActiveTime, 1).Interact());
			BattleFlowTests.Attack(player);
			TestGame.Frames(3);
			Assert.Equal(BattleOutcome.Victory, ORK.Battle.Outcome);
			Assert.False(player.Status.IsDead);
		}

		/// <summary>
		/// One piece of item 2 in the battle menu's second entry (shortcut slot 1).
		/// </summary>
		internal static void ItemSlot(Combatant player)
		{
			// The new entry shows shortcut slot 1 and goes after the first entry, the attack.
			BattleMenuItem itemSlot = new BattleMenuItem();
			itemSlot.settings = new ShortcutSlotBattleMenuItem();
			((ShortcutSlotBattleMenuItem)itemSlot.settings).slot.index = 1;
			BattleMenu battleMenu = player.Battle.BattleMenu.Settings;
			battleMenu.menuItem = new BattleMenuItem[] { battleMenu.menuItem[0], itemSlot };
			player.Inventory.Add(new ItemShortcut(2, 1), false, false, false);
			// The only piece of item 2 is placed in slot 1, so using it once empties the inventory
			// of that item.
			new ShortcutSlot { index = 1 }.SetShortcut(player, player.Inventory.Items.Get(2));
		}

		[Fact]
		public void AUsedUpItemIsNoLongerOffered()
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleFlowTests.Keys();
			BattleFlowTests.ItemSlot(player);
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			Assert.True(BattleTests.WaitForMenu(player));
			// The attack and the item slot entry.
			Assert.Equal(2, player.Battle.BattleMenu.Items.Count);

			// Down moves to the item entry, the first Return uses it and the second accepts its
			// target.
			SceneTests.Press(KeyCode.DownArrow);
			SceneTests.Press(KeyCode.Return);
			SceneTests.Press(KeyCode.Return);
			Assert.False(player.Inventory.Has(new ItemShortcut(2, 1)));
			Assert.True(BattleTests.WaitForMenu(player));
			// With the item gone, the slot entry is left out and only the attack remains.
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
			// Return accepts the attack and opens target selection with one enemy highlighted.
			SceneTests.Press(KeyCode.Return);
			Combatant first = enemies.Find(c => TargetHelper.IsHighlighted(c));
			Assert.NotNull(first);

			// Down moves the highlight to the other enemy, and only one enemy stays highlighted.
			SceneTests.Press(KeyCode.DownArrow);
			Combatant second = enemies.Find(c => TargetHelper.IsHighlighted(c));
			Assert.NotSame(first, second);
			Assert.Single(enemies.FindAll(c => TargetHelper.IsHighlighted(c)));
			SceneTests.Press(KeyCode.Return);
			TestGame.Frames(2);
			// Only the second, highlighted enemy is hit: it drops to 20 HP while the first stays
			// at 50.
			Assert.Equal(50, first.Status[BattleTests.HP].GetValue());
			Assert.Equal(20, second.Status[BattleTests.HP].GetValue());
		}

		/// <summary>
		/// A grid battle (the player's move range 3) started by a battle component; the battle menu
		/// holds the attack, move, examine and orientation commands.
		/// </summary>
		internal static BattleGridComponent GridBattle(out Combatant player, int width, int length)
		{
			// The player's move range is set through a custom status bonus of 3; ResetStatus
			// applies it. GUI.Init uses the new UI, whose canvas Shows reads.
			Combatant enemy = BattleTests.SetUp(30, 5);
			player = ORK.Game.ActiveGroup.Leader;
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			ORK.BattleGridCellTypes.Add();
			BattleFlowTests.Keys();
			ORK.Game.PlayerHandler.SpawnPlayer(Vector3.zero, false, 0, false, Vector3.one);
			player.Setting.bonus.useCustomBonus = true;
			player.Setting.bonus.custom = new MivoDor.Bonus.StatusBonusSetting();
			player.Setting.bonus.custom.gridMoveRangeBonus = 3;
			player.Status.ResetStatus();
			BattleMenu battleMenu = player.Battle.BattleMenu.Settings;
			// These are appended after the attack, so the menu entries are 0 attack, 1 move, 2
			// examine, 3 orientation.
			BaseBattleMenuItem[] commands = { new GridMoveBattleMenuItem { useActionInfo = true },
				new GridExamineBattleMenuItem { useActionInfo = true }, new GridOrientationBattleMenuItem { useActionInfo = true } };
			for(int i = 0; i < commands.Length; i++)
			{
				BattleMenuItem item = new BattleMenuItem();
				item.settings = commands[i];
				ArrayHelper.Add(ref battleMenu.menuItem, item);
			}
			BattleGridComponent grid = new GameObject("Grid").AddComponent<BattleGridComponent>();
			grid.width = width;
			grid.length = length;
			grid.playerDeploymentColumns = 1;
			grid.enemyDeploymentColumns = 1;
			// Cells are created before the battle, with one deployment column for each side.
			grid.CreateCells();
			BattleComponent component = BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1);
			component.gridObject = grid;
			Assert.True(component.Interact());
			Assert.True(BattleTests.WaitForMenu(player));
			return grid;
		}

		internal static bool Shows(string text)
		{
			// Only active Text components under the GUI canvas count, so closed boxes are not
			// found.
			return System.Array.Exists(ORK.GUI.Canvas.GetComponentsInChildren<UnityEngine.UI.Text>(false), t => t.text == text);
		}

		internal static void Choose(int index)
		{
			// Index presses of Down from the first entry, then Return.
			for(int i = 0; i < index; i++)
			{
				SceneTests.Press(KeyCode.DownArrow);
			}
			SceneTests.Press(KeyCode.Return);
		}

		[Fact]
		public void OnAGridTheHeroMovesToAChosenReachableCell()
		{
			Combatant player;
			BattleGridComponent grid = BattleFlowTests.GridBattle(out player, 4, 2);
			BattleMenuCall menu = player.Battle.BattleMenu;
			BattleGridCellComponent start = player.Grid.Cell;

			// Entry 1 is move; a move selection cell is highlighted.
			BattleFlowTests.Choose(1);
			Assert.Equal(BattleMenuMode.GridMove, menu.Mode);
			Assert.Contains(grid.Cells, c => c.CurrentHighlight == GridHighlightType.MoveSelection);
			// Escape leaves move mode, returns to the 4-entry list and clears every move
			// highlight.
			SceneTests.Press(KeyCode.Escape);
			Assert.Equal(BattleMenuMode.List, menu.Mode);
			Assert.Equal(4, ((DialogueContent)menu.Box.Content).Choices.Length);
			Assert.DoesNotContain(grid.Cells, c => GridHighlightType.MoveRange == c.CurrentHighlight ||
				GridHighlightType.MoveSelection == c.CurrentHighlight);

			BattleFlowTests.Choose(1);
			// Down moves the selection off the player's own cell to another reachable one.
			SceneTests.Press(KeyCode.DownArrow);
			BattleGridCellComponent chosen = grid.Cells.Find(c => c.CurrentHighlight == GridHighlightType.MoveSelection);
			Assert.NotSame(start, chosen);
			SceneTests.Press(KeyCode.Return);
			Assert.True(BattleTests.WaitForMenu(player));
			// After the move the player stands in the chosen cell and the start cell is empty.
			Assert.Same(chosen, player.Grid.Cell);
			Assert.Same(player, chosen.Combatant);
			Assert.True(start.IsEmpty);
		}

		[Fact]
		public void OnAGridTheHeroExaminesCellsAndTurns()
		{
			Combatant player;
			BattleGridComponent grid = BattleFlowTests.GridBattle(out player, 4, 2);
			BattleMenuCall menu = player.Battle.BattleMenu;
			Combatant enemy = ORK.Battle.Combatants.Find(c => c != player);
			// %cn in the cell info text is replaced by the name of the combatant in the cell, as
			// the asserts below show.
			ORK.BattleSystem.gridSettings.examine.cellInfo.infoText[0] = "Cell of %cn";

			// Entry 2 is examine; the selection starts on the player's own cell.
			BattleFlowTests.Choose(2);
			Assert.Equal(BattleMenuMode.GridExamine, menu.Mode);
			Assert.Equal(GridHighlightType.ExamineSelection, player.Grid.Cell.CurrentHighlight);
			Assert.True(BattleFlowTests.Shows("Cell of " + player.GetName()));
			// Three Down presses and Return select and accept the enemy's cell, which opens its
			// info box.
			BattleFlowTests.Choose(3);
			Assert.Equal(GridHighlightType.ExamineSelection, enemy.Grid.Cell.CurrentHighlight);
			Assert.True(BattleFlowTests.Shows("Cell of " + enemy.GetName()));
			// the first cancel closes the accepted enemy's info box
			SceneTests.Press(KeyCode.Escape);
			// The second cancel leaves examine mode and removes the examine highlight.
			SceneTests.Press(KeyCode.Escape);
			Assert.Equal(BattleMenuMode.List, menu.Mode);
			Assert.DoesNotContain(grid.Cells, c => GridHighlightType.ExamineSelection == c.CurrentHighlight);
			Assert.False(BattleFlowTests.Shows("Cell of " + enemy.GetName()));

			// a game event lets the player choose the direction (toward cell 1, 1)
			GameEvent gameEvent = new GameEvent();
			gameEvent.actor = new EventActor[] { new EventActor() };
			gameEvent.actor[0].type = ActorType.Player;
			gameEvent.step = new BaseEventStep[] { new GridOrientationSelectionStep() };
			gameEvent.next = 0;
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			bool ended = false;
			// The last argument runs when the event ends and sets ended.
			ORK.GameEventTicker.StartEvent(asset, null, null, null, null, false, delegate() { ended = true; });
			TestGame.Frames(1);
			Assert.Equal(BattleMenuMode.GridOrientation, menu.Mode);
			// In orientation mode the third choice is accepted, turning the player to a 45 degree
			// yaw; the check allows one decimal place.
			BattleFlowTests.Choose(2);
			Assert.True(ended);
			Assert.Equal(BattleMenuMode.List, menu.Mode);
			Assert.Equal(45, player.GameObject.transform.eulerAngles.y, 1);
		}

		[Fact]
		public void ACautiousMoveAIFleesAStrongerEnemyAndAProtectingOneGuardsItsLeader()
		{
			Combatant enemy = BattleTests.SetUp(1, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			// The level-up makes the player stronger than the enemy, which the caution mode reacts
			// to.
			player.Status.LevelUp();
			MoveAISetting setting = ORK.MoveAIs.Get(ORK.MoveAIs.Add());
			setting.detectionRange = 20;
			enemy.Setting.moveAIID = setting.RealID;
			// The guard uses the enemy's setting and group, so it shares the same move AI setting.
			Combatant guard = ORK.Combatants.Create(enemy.Setting.RealID, enemy.Group, false, false);
			guard.Init();
			// The player is 10 units from the enemy, inside the 20 detection range; the guard is
			// 30 units away along z.
			player.Object.Spawn(new Vector3(10, 0, 0), false, 0, false, Vector3.one);
			enemy.Object.Spawn(Vector3.zero, false, 0, false, Vector3.one);
			guard.Object.Spawn(new Vector3(0, 0, -30), false, 0, false, Vector3.one);
			TestGame.Frames(1);
			// The use modes are set after one frame, once the spawned combatants have move AIs.
			enemy.Object.MoveAI.UseMode = MoveAIUseMode.Caution;
			guard.Object.MoveAI.UseMode = MoveAIUseMode.Protect;
			// Detection is turned on last, so it starts with the modes already set.
			setting.useDetection = true;

			TestGame.Frames(30);
			Assert.Equal(MoveAIMode.CautionFlee, enemy.Object.MoveAI.Mode);
			// The enemy moves away from the player at x 10, to about x -3.
			Assert.Equal(-3, enemy.GameObject.transform.position.x, 1);
			Assert.Equal(MoveAIMode.Protect, guard.Object.MoveAI.Mode);
			// The guard is in protect mode and has moved toward positive x.
			Assert.True(guard.GameObject.transform.position.x > 0.5f);
		}

		[Fact]
		public void JoiningABattleIsAnEncounterForTheBestiary()
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			ORK.GameSettings.bestiary.useBestiary = true;
			// With learning on encounter, joining the battle alone makes the enemy known with its
			// status values.
			ORK.GameSettings.bestiary.statusValue.learnOn = BestiaryLearnType.Encounter;
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			Combatant joined = ORK.Battle.Combatants.Find(c => c != player);
			Assert.True(ORK.Game.Bestiary.IsKnown(joined));
			Assert.True(ORK.Game.Bestiary.GetEntry(joined).status.statusValues);
		}

		[Fact]
		public void AfterABattleOnlyThePlayerGroupIsRevivedAndGetsTheEndBonus()
		{
			Combatant enemy = BattleTests.SetUp(60, 0);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			// A second member of the player's group, created from combatant 0.
			Combatant member = ORK.Combatants.Create(0, ORK.Game.ActiveGroup, false, false);
			member.Init();
			BattleFlowTests.Keys();
			ORK.BattleSettings.reviveAfterBattle = true;
			ValueChange exp = new ValueChange();
			exp.statusID = BattleTests.EXP;
			exp.simpleOperator = SimpleOperator.Add;
			exp.value = new FloatValue(5);
			// The end bonus adds 5 EXP.
			ORK.BattleSettings.endBonus.consume = new ValueChange[] { exp };
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 2).Interact());
			List<Combatant> enemies = ORK.Battle.Combatants.FindAll(c => c.Group != ORK.Game.ActiveGroup);
			// The member is killed before the player's attack, which kills one of the two enemies.
			member.Status[BattleTests.HP].SetValue(0, false, true, false, false, null);
			member.Status.CheckDeath();
			BattleFlowTests.Attack(player);
			Assert.True(BattleTests.WaitForMenu(player));
			// Escaping ends the battle with one enemy dead and one alive.
			ORK.Battle.Escape();

			Combatant killed = enemies.Find(c => c.Status.IsDead);
			Combatant escaped = enemies.Find(c => !c.Status.IsDead);
			// The killed enemy stays dead; only the player group is revived.
			Assert.Equal(CombatantDeathState.Dead, killed.Status.DeathState);
			Assert.False(member.Status.IsDead);
			// The dead member comes back with 1 HP and, like the player, gets the 5 EXP bonus; the
			// surviving enemy gets none.
			Assert.Equal(1, member.Status[BattleTests.HP].GetValue());
			Assert.Equal(5, member.Status[BattleTests.EXP].GetValue());
			Assert.Equal(5, player.Status[BattleTests.EXP].GetValue());
			Assert.Equal(0, escaped.Status[BattleTests.EXP].GetValue());
		}

		[Fact]
		public void TemporaryCellEventsExpireAfterTheirTimeOrTurns()
		{
			Combatant player;
			BattleGridComponent grid = BattleFlowTests.GridBattle(out player, 2, 1);
			BattleGridCellComponent cell = player.Grid.Cell;
			// The turn event ends after 1 turn, the time event after 0.5, and the kept one never
			// ends (None, -1).
			cell.AddTemporaryCellEvent(new TemporaryGridCellEvent("turn", new GridCellEvent(), EndAfter.Turn, 1));
			cell.AddTemporaryCellEvent(new TemporaryGridCellEvent("time", new GridCellEvent(), EndAfter.Time, 0.5f));
			cell.AddTemporaryCellEvent(new TemporaryGridCellEvent("kept", new GridCellEvent(), EndAfter.None, -1));

			// 31 frames outlast the 0.5 time but end no turn, so only the time event is gone.
			TestGame.Frames(31);
			Assert.False(cell.HasTemporaryCellEvent("time"));
			Assert.True(cell.HasTemporaryCellEvent("turn"));
			// The player's attack ends turn 1, and with turn 2 the turn event expires.
			BattleFlowTests.Attack(player);
			Assert.True(BattleTests.WaitForMenu(player));
			Assert.Equal(2, ORK.Battle.Turn);
			Assert.False(cell.HasTemporaryCellEvent("turn"));
			Assert.True(cell.HasTemporaryCellEvent("kept"));
		}

		[Fact]
		public void TheBattleCameraLooksAtTheLatestDamage()
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleFlowTests.Keys();
			// The player starts at x -4, so the midpoint below differs from either combatant's
			// position.
			ORK.Game.PlayerHandler.SpawnPlayer(new Vector3(-4, 0, 0), false, 0, false, Vector3.one);
			ORK.BattleCamera.useBattleCamera = true;
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			Combatant target = ORK.Battle.Combatants.Find(c => c != player);
			Assert.True(BattleTests.WaitForMenu(player));
			// No camera target before any action.
			Assert.Null(ORK.Control.CameraControlTarget);

			BattleFlowTests.Attack(player);
			Assert.NotNull(ORK.Control.CameraControlTarget);
			// The camera target sits halfway between the attacker and the target.
			Assert.Equal((player.GameObject.transform.position + target.GameObject.transform.position) / 2,
				ORK.Control.CameraControlTarget.transform.position);
			// Ending the battle by escape clears the camera target.
			ORK.Battle.Escape();
			Assert.Null(ORK.Control.CameraControlTarget);
		}

		/// <summary>
		/// One spot at x = offset + index (index 0 standard, 1 player advantage, 2 enemy advantage).
		/// </summary>
		private static GameObject[] Spots(float offset, int index)
		{
			GameObject spot = new GameObject("Spot");
			spot.transform.position = new Vector3(offset + index, 0, 0);
			return new GameObject[] { spot };
		}

		[Theory]
		[InlineData(true, 1)]
		[InlineData(false, 2)]
		public void TheAdvantageChancesChooseTheBattleSpots(bool playerAdvantage, int index)
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			ORK.Game.PlayerHandler.SpawnPlayer(Vector3.zero, false, 0, false, Vector3.one);
			BattleComponent component = BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1);
			component.ownSpots = true;
			component.playerSpot = BattleFlowTests.Spots(0, 0);
			component.playerSpotPA = BattleFlowTests.Spots(0, 1);
			component.playerSpotEA = BattleFlowTests.Spots(0, 2);
			component.enemySpot = BattleFlowTests.Spots(10, 0);
			component.enemySpotPA = BattleFlowTests.Spots(10, 1);
			component.enemySpotEA = BattleFlowTests.Spots(10, 2);
			// Both chances are 100. With the player advantage on, the player advantage spots
			// (index 1) are used; with it off, the enemy advantage wins and its spots (index 2)
			// are used.
			component.enablePA = playerAdvantage;
			component.overridePAChance = true;
			component.paChance = 100;
			component.overrideEAChance = true;
			component.eaChance = 100;

			Assert.True(component.Interact());
			Combatant target = ORK.Battle.Combatants.Find(c => c != player);
			Assert.Equal(index, player.GameObject.transform.position.x);
			// Enemy spots are offset by 10, so the target stands at 10 plus the same index.
			Assert.Equal(10 + index, target.GameObject.transform.position.x);
		}

		[Fact]
		public void TheTurnLastsTheActionTime()
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			// Each turn lasts an action time of 2.
			ORK.BattleSystem.turnBased.actionsPerTurn.useActionTime = true;
			ORK.BattleSystem.turnBased.actionsPerTurn.actionTime = new FloatValue(2);
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			Combatant target = ORK.Battle.Combatants.Find(c => c != player);
			Assert.True(BattleTests.WaitForMenu(player));
			Assert.Equal(2, player.Battle.ActionTimeMax);

			// 60 frames use half of the 2, leaving 1, and the menu stays open.
			TestGame.Frames(60);
			Assert.Equal(1, player.Battle.ActionTime, 1);
			Assert.True(player.Battle.BattleMenu.IsOpen);
			// 61 more frames use up the rest; the menu closes without the player acting.
			TestGame.Frames(61);
			Assert.False(player.Battle.BattleMenu.IsOpen);
			Assert.True(BattleTests.WaitForMenu(player));
			// The player took 5 damage from the enemy, while the target, never attacked, keeps 50
			// HP.
			Assert.Equal(45, player.Status[BattleTests.HP].GetValue());
			Assert.Equal(50, target.Status[BattleTests.HP].GetValue());
		}
	}
}
