/*
 * Tests of battle grid features built on the turn-based battle set-up with one enemy. A shared
 * set-up adds a grid with a plain and a costly cell type and gives the leader a move range of 3.
 * Each test then places combatants by assigning their grid cell, looked up by x and y, and checks
 * deployment, path costs, grid moves, examine mode, event placement, formations, cell prefab
 * visibility and grid distances.
 */
using System.Collections.Generic;
using MivoDor.Behaviours;
using MivoDor.Bonus;
using MivoDor.Events;
using MivoDor.Events.Steps;
using MivoDor.UI;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class BattleGridTests
	{
		/// <summary>
		/// The battle set up of the battle tests on a grid with a plain (ID 0) and a swamp cell type
		/// (ID 1, move cost 3); the player has a grid move range of 3.
		/// </summary>
		private static Combatant SetUp(int width, int length, out BattleGridComponent grid)
		{
			// Starts a new game in which the player's base attack deals 30 and the returned
			// enemy's attack deals 5.
			Combatant enemy = BattleTests.SetUp(30, 5);
			// The first added cell type gets ID 0 and stays plain; the second, ID 1, costs 3 to
			// enter, which the path test uses as its swamp cell.
			ORK.BattleGridCellTypes.Add();
			ORK.BattleGridCellTypes.Get(ORK.BattleGridCellTypes.Add()).moveCost = new FloatValue(3);
			// A custom status bonus of 3 grid move range goes on the leader's settings and the
			// status is reset afterwards, after which the leader's battle move range reads 3.
			BonusSettings bonus = ORK.Game.ActiveGroup.Leader.Setting.bonus;
			bonus.useCustomBonus = true;
			bonus.custom = new StatusBonusSetting();
			bonus.custom.gridMoveRangeBonus = 3;
			ORK.Game.ActiveGroup.Leader.Status.ResetStatus();

			grid = new GameObject("Grid").AddComponent<BattleGridComponent>();
			grid.width = width;
			grid.length = length;
			// One deployment column for each side, so the first test finds both a player and an
			// enemy deployment cell; the cells are created after width and length are set.
			grid.playerDeploymentColumns = 1;
			grid.enemyDeploymentColumns = 1;
			grid.CreateCells();
			return enemy;
		}

		private static BattleGridCellComponent Cell(BattleGridComponent grid, int x, int y)
		{
			// The third cube coordinate is always 0 in these lookups.
			return grid.GetCell(new CubeCoord(x, y, 0));
		}

		[Fact]
		public void BattleComponentPlacesTheCombatantsOnTheDeploymentCellsOfItsGrid()
		{
			BattleGridComponent grid;
			Combatant enemy = SetUp(4, 3, out grid);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleComponent component = new GameObject("Battle").AddComponent<BattleComponent>();
			component.gridObject = grid;
			BattleCombatant battleCombatant = new BattleCombatant();
			battleCombatant.combatantID = enemy.Setting.RealID;
			battleCombatant.factionID = 1;
			component.combatant = new BattleCombatant[] { battleCombatant };
			TestGame.Frames(1);

			// Interact starts the battle on the assigned grid; each side must stand on a cell of
			// its own deployment type, the enemy's cell must point back to it, and the move range
			// from the set-up bonus must be 3.
			Assert.True(component.Interact());
			Assert.Same(grid, ORK.Battle.Grid);
			List<Combatant> enemies = ORK.Battle.Combatants.FindAll(c => c != player);
			Assert.Single(enemies);
			Assert.Equal(GridDeploymentType.Player, player.Grid.Cell.deployment);
			Assert.Equal(GridDeploymentType.Enemy, enemies[0].Grid.Cell.deployment);
			Assert.Same(enemies[0], enemies[0].Grid.Cell.Combatant);
			Assert.Equal(3, player.Battle.GridMoveRange);
		}

		[Fact]
		public void PathsTakeTheCheapestWayAndEnemyCellsBlockThem()
		{
			BattleGridComponent grid;
			Combatant enemy = SetUp(4, 2, out grid);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			// On the 4 by 2 grid the player stands on (0,0) and the swamp, cost 3, is (1,0).
			Cell(grid, 1, 0).cellTypeID = 1;
			player.Grid.Cell = Cell(grid, 0, 0);

			GridPathFinder finder = new GridPathFinder();
			// With no range limit (-1), entering the swamp costs 3 while (2,0) costs only 2
			// through the diagonal (1,1), so the path skips the swamp and lists only the cells
			// after the start.
			finder.CreatePaths(player, -1);
			Assert.Equal(3, finder.GetCost(Cell(grid, 1, 0)));
			Assert.Equal(2, finder.GetCost(Cell(grid, 2, 0)));
			List<BattleGridCellComponent> path = new List<BattleGridCellComponent>();
			finder.GetPath(Cell(grid, 2, 0), ref path);
			Assert.Equal(new List<BattleGridCellComponent> { Cell(grid, 1, 1), Cell(grid, 2, 0) }, path);

			// With the enemy on (1,1) and a range of 3, its cell is unreachable (-1), and so is
			// (2,0), since every other way in starts with the swamp's 3; only (1,0) and (0,1)
			// remain, in that order.
			enemy.Grid.Cell = Cell(grid, 1, 1);
			finder.CreatePaths(player, 3);
			Assert.Equal(-1, finder.GetCost(Cell(grid, 1, 1)));
			Assert.Equal(-1, finder.GetCost(Cell(grid, 2, 0)));
			Assert.Equal(3, finder.GetCost(Cell(grid, 1, 0)));
			Assert.Equal(new List<BattleGridCellComponent> { Cell(grid, 1, 0), Cell(grid, 0, 1) }, finder.GetReachableCells());
		}

		[Fact]
		public void GridMoveTowardTheEnemyMovesThePlayerAndUsesItsMoveRange()
		{
			BattleGridComponent grid;
			Combatant enemy = SetUp(5, 1, out grid);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			// The move shortcut goes into slot 1 and gets a second battle menu item, next to the
			// attack item in slot 0.
			GridMoveShortcut move = new GridMoveShortcut(ORK.BattleSystem.gridSettings.moveCommand);
			BattleMenuItem moveItem = new BattleMenuItem();
			moveItem.settings = new ShortcutSlotBattleMenuItem();
			((ShortcutSlotBattleMenuItem)moveItem.settings).slot.index = 1;
			BattleMenu battleMenu = player.Battle.BattleMenu.Settings;
			battleMenu.menuItem = new BattleMenuItem[] { battleMenu.menuItem[0], moveItem };
			new ShortcutSlot { index = 1 }.SetShortcut(player, move);
			ORK.Battle.StartBattle(BattleSystemType.TurnBased, new List<Combatant> { enemy });
			ORK.Battle.Grid = grid;
			// On the 5 by 1 grid the cells are four apart; a range of 3 takes the player to (3,0),
			// next to the enemy, and leaves 0, so it can't move again.
			player.Grid.Cell = Cell(grid, 0, 0);
			enemy.Grid.Cell = Cell(grid, 4, 0);
			Assert.True(BattleTests.WaitForMenu(player));
			Assert.True(player.Battle.BattleMenu.Items[1].content.Active);

			Assert.True(move.Use(player, new List<Combatant> { enemy }, true));
			TestGame.Frames(3);

			Assert.Same(Cell(grid, 3, 0), player.Grid.Cell);
			Assert.Same(player, Cell(grid, 3, 0).Combatant);
			Assert.True(Cell(grid, 0, 0).IsEmpty);
			Assert.Equal(0, player.Battle.GridMoveRange);
			Assert.False(player.Grid.CanMove);
		}

		[Fact]
		public void ExamineFromTheBattleMenuSelectsTheUsersCell()
		{
			BattleGridComponent grid;
			Combatant enemy = SetUp(4, 1, out grid);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			ORK.Battle.StartBattle(BattleSystemType.TurnBased, new List<Combatant> { enemy });
			ORK.Battle.Grid = grid;
			player.Grid.Cell = Cell(grid, 0, 0);
			Assert.True(BattleTests.WaitForMenu(player));

			// An examine item built directly; accepting it switches the menu into examine mode and
			// highlights the user's own cell, after which the examine shortcut can't be used.
			BaseBMItem examine = new BaseBMItem(new ChoiceContent(new GUIContent("Examine")), BMItemType.GridExamine);
			examine.ActiveCheck(player);
			Assert.True(examine.content.Active);
			Assert.True(examine.Accepted(player));
			Assert.Equal(BattleMenuMode.GridExamine, player.Battle.BattleMenu.Mode);
			Assert.Equal(GridHighlightType.ExamineSelection, Cell(grid, 0, 0).CurrentHighlight);
			Assert.False(new GridExamineShortcut().CanUse(player, true, true));
		}

		[Fact]
		public void EventSetsTheCombatantOnTheNearestFreeCell()
		{
			BattleGridComponent grid;
			Combatant enemy = SetUp(4, 1, out grid);
			ORK.Battle.Grid = grid;
			// The enemy holds (0,0) and the player is spawned on that same cell's position, so the
			// step must pick the nearest free cell, (1,0), and leave the enemy in place.
			enemy.Grid.Cell = Cell(grid, 0, 0);
			ORK.Game.PlayerHandler.SpawnPlayer(Cell(grid, 0, 0).transform.position, false, 0, false, Vector3.one);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			GameEvent gameEvent = new GameEvent();
			EventActor actor = new EventActor();
			actor.type = ActorType.Player;
			gameEvent.actor = new EventActor[] { actor };
			gameEvent.next = 0;
			SetGridCellCombatantStep set = new SetGridCellCombatantStep();
			set.useNearestCell = true;
			set.placeAtCell = true;
			gameEvent.step = new BaseEventStep[] { set };

			gameEvent.StartEvent(null, null, null, null, null, false, null);
			Assert.Same(Cell(grid, 1, 0), player.Grid.Cell);
			Assert.Same(enemy, Cell(grid, 0, 0).Combatant);
			// standing on its cell, the combatant stays there
			gameEvent.StartEvent(null, null, null, null, null, false, null);
			Assert.Same(Cell(grid, 1, 0), player.Grid.Cell);
		}

		[Fact]
		public void FormationPositionsFollowTheLeader()
		{
			BattleGridComponent grid;
			SetUp(4, 3, out grid);
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			Combatant member = ORK.Combatants.Create(0, ORK.Game.ActiveGroup, false, false);
			member.Init();
			int formationID = ORK.BattleGridFormations.Add();
			// One formation position at offset (0,1) from the leader: with the leader on (1,0) the
			// member belongs on (1,1), and once the leader moves to (2,0) on (2,1).
			ORK.BattleGridFormations.Get(formationID).position = new GridShapeCell[] { new GridShapeCell(new CubeCoord(0, 1, 0)) };
			leader.Grid.Cell = Cell(grid, 1, 0);
			member.Grid.Cell = Cell(grid, 3, 2);

			ORK.Game.ActiveGroup.GridFormation.InitFormation(formationID, leader);
			Assert.True(ORK.Game.ActiveGroup.GridFormation.IsInFormation(member));
			Assert.False(ORK.Game.ActiveGroup.GridFormation.IsInPosition(member));
			Assert.False(ORK.Game.ActiveGroup.GridFormation.PositionsFilled(false, false, -1));

			member.Grid.Cell = Cell(grid, 1, 1);
			Assert.True(ORK.Game.ActiveGroup.GridFormation.PositionsFilled(false, false, -1));
			leader.Grid.Cell = Cell(grid, 2, 0);
			Assert.False(ORK.Game.ActiveGroup.GridFormation.IsInPosition(member));
			member.Grid.Cell = Cell(grid, 2, 1);
			Assert.True(ORK.Game.ActiveGroup.GridFormation.PositionsFilled(false, false, -1));
		}

		[Fact]
		public void ShowBattleGridStepHidesThePrefabsWithoutDestroyingThem()
		{
			BattleGridComponent grid;
			SetUp(2, 1, out grid);
			// With a cell prefab set, the show step creates a clone as a child of cell (0,0),
			// found by the engine's "(Clone)" name suffix.
			grid.cellPrefab = new GameObject("Cell Prefab");
			ORK.Battle.Grid = grid;
			GameEvent gameEvent = new GameEvent();
			gameEvent.next = 0;
			ShowBattleGridStep show = new ShowBattleGridStep();
			gameEvent.step = new BaseEventStep[] { show };
			gameEvent.StartEvent(null, null, null, null, null, false, null);
			Transform prefab = Cell(grid, 0, 0).transform.Find("Cell Prefab(Clone)");
			Assert.True(prefab.gameObject.activeSelf);

			// Running the same event with show off keeps the clone object but deactivates it.
			show.show = false;
			gameEvent.StartEvent(null, null, null, null, null, false, null);
			Assert.True(prefab != null);
			Assert.False(prefab.gameObject.activeSelf);
		}

		[Fact]
		public void DistancesCountDiagonalsOnSquareGridsAndStepsOnHexGrids()
		{
			TestGame.Start();
			// On the square grid with the flag false a diagonal counts as one step, so (2,1) is 2
			// away and (1,1) is 1; with the flag true (1,1) counts as 2.
			Assert.Equal(2, new CubeCoord(0, 0, 0).Distance(new CubeCoord(2, 1, 0), false));
			Assert.Equal(1, new CubeCoord(0, 0, 0).Distance(new CubeCoord(1, 1, 0), false));
			Assert.Equal(2, new CubeCoord(0, 0, 0).Distance(new CubeCoord(1, 1, 0), true));
			// The grid type is a global setting; on a hexagonal grid (1,1,-2) is 2 steps from the
			// origin and (1,-1,0) is 1.
			ORK.BattleSystem.gridSettings.type = BattleGridType.Hexagonal;
			Assert.Equal(2, new CubeCoord(0, 0, 0).Distance(new CubeCoord(1, 1, -2), false));
			Assert.Equal(1, new CubeCoord(0, 0, 0).Distance(new CubeCoord(1, -1, 0), false));
		}
	}
}
