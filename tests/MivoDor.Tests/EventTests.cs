/*
 * Builds small game events and move events in code and runs them in a test game to check how steps
 * run, branch and wait. CreateEvent chains three steps through their next indices, 0 to 1 to 2. It
 * then saves them to an asset as the editor does, so loading that asset is tested too. AddRecipe
 * adds a recipe that turns item 0 into item 1. Most tests spawn the player first, because the
 * events name the player as their only actor, and read the results from game variables and the
 * leader's inventory.
 */
using MivoDor.Events;
using MivoDor.Events.Steps;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class EventTests
	{
		/// <summary>
		/// A game event on the player: sets the game variable "needed", checks the player has that
		/// many potions (item 0), then uses a recipe turning a potion into an ether (item 1).
		/// </summary>
		private static ORKGameEvent CreateEvent(float needed, int recipeID)
		{
			GameEvent gameEvent = new GameEvent();
			EventActor player = new EventActor();
			player.type = ActorType.Player;
			gameEvent.actor = new EventActor[] { player };
			gameEvent.next = 0;

			ChangeGameVariableStep change = new ChangeGameVariableStep();
			VariableChange variable = new VariableChange();
			variable.key = "needed";
			variable.type = VariableType.Float;
			variable.floatValue = needed;
			// The variable changes sit two levels down, in the step's change.change array.
			change.change.change = new VariableChange[] { variable };
			change.next = 1;

			HasInInventoryStep check = new HasInInventoryStep();
			// The required quantity is read from the game variable "needed" that step 0 has just
			// set, so the check compares against that number.
			check.item[0].quantityValue.type = NumberValueType.GameVariable;
			check.item[0].quantityValue.variableOrigin = new EventVariableOrigin();
			check.item[0].quantityValue.key = "needed";
			check.next = 2;
			check.nextFail = -1;

			UseRecipeStep recipe = new UseRecipeStep();
			recipe.recipeID = recipeID;

			gameEvent.step = new BaseEventStep[] { change, check, recipe };

			// saved the way the event editor saves it
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			// The event is turned into a data file named "gameEvent" and stored in the asset, the
			// same way the event editor saves it.
			asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			return asset;
		}

		private static int AddRecipe()
		{
			// The recipe's first ingredient is item 0 and its first outcome is item 1. The asserts
			// show one potion becoming one ether.
			int recipeID = ORK.CraftingRecipes.Add();
			CraftingRecipe recipe = ORK.CraftingRecipes.Get(recipeID);
			recipe.ingredient[0].id = 0;
			recipe.outcome[0].id = 1;
			return recipeID;
		}

		[Fact]
		public void GameEventRunsItsStepsFromStartToEnd()
		{
			TestGame.Start();
			ORK.Game.PlayerHandler.SpawnPlayer(Vector3.zero, false, 0, false, Vector3.one);
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			// The counts are read first, so the asserts work relative to whatever the player
			// starts with.
			int potions = leader.Inventory.GetCount(new ItemShortcut(0, 1));
			int ethers = leader.Inventory.GetCount(new ItemShortcut(1, 1));
			bool ended = false;

			// The event is started through the ticker, and the callback records its end. Two
			// frames must be enough for it to finish.
			ORK.GameEventTicker.StartEvent(EventTests.CreateEvent(potions, EventTests.AddRecipe()),
				null, null, null, null, false, delegate() { ended = true; });
			TestGame.Frames(2);

			Assert.True(ended);
			Assert.Equal(potions, ORK.Game.Variables.GetFloat("needed"));
			// needed equals the potion count, so the check passes and the recipe turns one potion
			// into one ether.
			Assert.Equal(potions - 1, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
			Assert.Equal(ethers + 1, leader.Inventory.GetCount(new ItemShortcut(1, 1)));
		}

		[Fact]
		public void FailedCheckTakesItsFailBranchAndDisabledStepsArePassedOver()
		{
			TestGame.Start();
			ORK.Game.PlayerHandler.SpawnPlayer(Vector3.zero, false, 0, false, Vector3.one);
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int potions = leader.Inventory.GetCount(new ItemShortcut(0, 1));
			int ethers = leader.Inventory.GetCount(new ItemShortcut(1, 1));

			// one potion more than the player has: the check fails, the recipe isn't used
			GameEvent gameEvent = new GameEvent();
			gameEvent.LoadEvent(EventTests.CreateEvent(potions + 1, EventTests.AddRecipe()));
			((BaseEventCheckStep)gameEvent.step[1]).nextFail = 3;
			ChangeGameVariableStep failed = new ChangeGameVariableStep();
			VariableChange variable = new VariableChange();
			variable.key = "result";
			variable.stringValue = "failed";
			failed.change.change = new VariableChange[] { variable };
			// The array is rebuilt so that index 3 exists for the fail branch.
			gameEvent.step = new BaseEventStep[] { gameEvent.step[0], gameEvent.step[1], gameEvent.step[2], failed };
			// The asserts follow directly without frames, so the event is expected to run to its
			// end inside this call.
			gameEvent.StartEvent(null, null, null, null, null, false, null);
			Assert.False(gameEvent.Executing);
			Assert.Equal(potions + 1, ORK.Game.Variables.GetFloat("needed"));
			Assert.Equal("failed", ORK.Game.Variables.GetString("result"));
			Assert.Equal(potions, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
			Assert.Equal(ethers, leader.Inventory.GetCount(new ItemShortcut(1, 1)));

			// a disabled step isn't executed, the event goes on with its next step
			gameEvent.step[0].active = false;
			((ChangeGameVariableStep)gameEvent.step[0]).change.change[0].floatValue = 1;
			gameEvent.StartEvent(null, null, null, null, null, false, null);
			Assert.Equal(potions + 1, ORK.Game.Variables.GetFloat("needed"));
			Assert.Equal(potions, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
		}

		/// <summary>
		/// A step that sets the game variable "result" to the text.
		/// </summary>
		private static ChangeGameVariableStep SetResult(string text)
		{
			ChangeGameVariableStep change = new ChangeGameVariableStep();
			VariableChange variable = new VariableChange();
			variable.key = "result";
			variable.stringValue = text;
			change.change.change = new VariableChange[] { variable };
			return change;
		}

		[Fact]
		public void InventoryForkGoesOnWithTheItemThePlayerHolds()
		{
			TestGame.Start();
			ORK.Game.PlayerHandler.SpawnPlayer(Vector3.zero, false, 0, false, Vector3.one);
			// The fork's first item entry has to match something the player holds, so the test
			// first checks that a potion is in the inventory.
			Assert.True(ORK.Game.ActiveGroup.Leader.Inventory.GetCount(new ItemShortcut(0, 1)) > 0);
			GameEvent gameEvent = new GameEvent();
			EventActor player = new EventActor();
			player.type = ActorType.Player;
			gameEvent.actor = new EventActor[] { player };
			gameEvent.next = 0;
			HasInInventoryForkStep fork = new HasInInventoryForkStep();
			// next is the fork's way on when nothing matches and leads to "failed". The first
			// item's next leads to "potion".
			fork.next = 1;
			fork.item[0].next = 2;
			gameEvent.step = new BaseEventStep[] { fork, EventTests.SetResult("failed"), EventTests.SetResult("potion") };

			gameEvent.StartEvent(null, null, null, null, null, false, null);
			Assert.Equal("potion", ORK.Game.Variables.GetString("result"));
		}

		[Fact]
		public void BattleStatisticChangeFromAnotherCombatantGoesOnToTheNextStep()
		{
			TestGame.Start();
			ORK.Game.PlayerHandler.SpawnPlayer(Vector3.zero, false, 0, false, Vector3.one);
			// Statistics and per-combatant statistics both have to be on for the per-combatant
			// value asserted below.
			ORK.Battle.Settings.battleStatistics.useStatictics = true;
			ORK.Battle.Settings.battleStatistics.usePerCombatant = true;
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			GameEvent gameEvent = new GameEvent();
			EventActor player = new EventActor();
			player.type = ActorType.Player;
			gameEvent.actor = new EventActor[] { player };
			gameEvent.next = 0;
			ChangeBattleStatisticStep change = new ChangeBattleStatisticStep();
			change.statisticKey = "hits";
			change.value = new EventFloat(5);
			change.useTotalChange = false;
			change.next = 1;
			gameEvent.step = new BaseEventStep[] { change, EventTests.SetResult("changed") };

			gameEvent.StartEvent(null, null, null, null, null, false, null);
			// The step must go on to step 1, and the 5 must be recorded under the leader's own
			// entry as a decrease received.
			Assert.Equal("changed", ORK.Game.Variables.GetString("result"));
			Assert.Equal(5, leader.Battle.Statistic["hits"].PerCombatant(leader).GetValue(MivoDor.Combatants.ValueStatistic.Source.DecreaseReceived));
		}

		[Fact]
		public void WaitingEventGoesOnAfterItsTimeButNotWhileTheGameIsPaused()
		{
			TestGame.Start();
			GameEvent gameEvent = new GameEvent();
			// A music volume fade that waits one second serves as a timed wait before the variable
			// step.
			ChangeMusicVolumeStep wait = new ChangeMusicVolumeStep();
			wait.fade = true;
			wait.wait = true;
			wait.time = new EventFloat(1);
			wait.next = 1;
			ChangeGameVariableStep change = new ChangeGameVariableStep();
			VariableChange variable = new VariableChange();
			variable.key = "waited";
			variable.type = VariableType.Bool;
			change.change.change = new VariableChange[] { variable };
			gameEvent.step = new BaseEventStep[] { wait, change };
			gameEvent.next = 0;
			bool ended = false;
			gameEvent.StartEvent(null, null, null, null, null, false, delegate() { ended = true; });

			// Three 0.25 second frames make 0.75 seconds, which is less than 1, so the event is
			// still waiting.
			TestGame.Frames(3, 0.25f);
			Assert.True(gameEvent.IsWaiting);
			ORK.Game.PauseGame(true, false, false);
			// While the game is paused, three more frames add no time, so the event still waits
			// and the variable isn't set.
			TestGame.Frames(3, 0.25f);
			Assert.True(gameEvent.IsWaiting);
			Assert.False(ORK.Game.Variables.GetBool("waited"));
			ORK.Game.PauseGame(false, false, false);
			// After the pause, two frames bring the total to 1.25 seconds, which is past the wait,
			// so the event sets the variable and ends.
			TestGame.Frames(2, 0.25f);
			Assert.True(ORK.Game.Variables.GetBool("waited"));
			Assert.True(ended);
		}

		[Fact]
		public void MoveEventRunsItsStepsOnTheMovingObject()
		{
			TestGame.Start();
			GameObject moving = new GameObject("Mover");
			MoveEvent moveEvent = new MoveEvent();
			ChangeGameVariableStep change = new ChangeGameVariableStep();
			VariableChange variable = new VariableChange();
			variable.key = "moved";
			variable.type = VariableType.Bool;
			change.change.change = new VariableChange[] { variable };
			moveEvent.step = new BaseEventStep[] { change };
			moveEvent.next = 0;
			ORKMoveEvent asset = ScriptableObject.CreateInstance<ORKMoveEvent>();
			// The move event goes through an asset the same way, so the run below uses loaded
			// data.
			asset.SetData(moveEvent.GetData().GetDataFile("moveEvent", false));

			MoveEvent loaded = new MoveEvent();
			loaded.LoadEvent(asset);
			bool ended = false;
			loaded.StartEvent(moving, delegate() { ended = true; });
			// The step runs inside StartEvent, and actor 0 is the moving object that was passed
			// in.
			Assert.True(ended);
			Assert.True(ORK.Game.Variables.GetBool("moved"));
			Assert.Same(moving, loaded.GetActorObject(0)[0]);
		}
	}
}
