/*
 * Exercises item collectors end to end: Collector points potion item 1's prefab at a new object
 * with local object variables and returns a collector of two potions with scene ID 3, placed in
 * front of the spawned player. Each test adjusts the collector's settings, advances frames and
 * checks the leader's potion count, whether the collector still exists and whether scene ID 3
 * counts as collected.
 */
using MivoDor.Behaviours;
using MivoDor.Events;
using MivoDor.Events.Steps;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace MivoDor.Tests
{
	public class ItemCollectorTests
	{
		private const int Potion = 1;

		/// <summary>
		/// A collector of 2 potions whose prefab (a "Potion" game object with local object variables)
		/// is spawned, in front of the spawned player.
		/// </summary>
		private static ItemCollector Collector()
		{
			TestGame.Start();
			ORK.Game.PlayerHandler.SpawnPlayer(Vector3.zero, false, 0, false, Vector3.one);
			GameObject prefab = new GameObject("Potion");
			prefab.AddComponent<ObjectVariablesComponent>().localVariables = true;
			ReferenceAssetSource<GameObject> source = new ReferenceAssetSource<GameObject>();
			source.asset = prefab;
			// Each spawned prefab is then a clone of this object; the tests find it as
			// "Potion(Clone)", and a start event can write to its ObjectVariablesComponent.
			ORK.Items.Get(Potion).prefabSettings.prefab.prefab.settings = source;
			ItemCollector collector = new GameObject("Herb").AddComponent<ItemCollector>();
			collector.transform.position = new Vector3(0, 0, 1.5f);
			collector.sceneID = 3;
			collector.item[0].id = Potion;
			collector.item[0].quantity = 2;
			collector.spawnPrefab = true;
			return collector;
		}

		[Fact]
		public void CollectingADropIntoAFullInventoryLeavesItLyingUntilThereIsRoom()
		{
			TestGame.Start();
			ORK.Game.PlayerHandler.SpawnPlayer(new Vector3(2, 0, 5), false, 0, false, Vector3.one);
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			Inventory inventory = leader.Inventory;
			inventory.Add(new ItemShortcut(Potion, 2), false, false, false);
			int count = inventory.GetCount(new ItemShortcut(Potion, 1));
			inventory.Drop(new ItemShortcut(Potion, 1), 2, false, false);
			TestGame.Frames(2);
			// With blockAdd, setting the space to one above what the inventory uses leaves no room
			// for both dropped potions; the asserts expect the drop to hand over neither and to
			// stay until a later call finds two units of room.
			ORK.InventorySettings.limit = true;
			ORK.InventorySettings.blockAdd = true;
			leader.Setting.inventorySpace = inventory.Space + 1;
			ItemCollector drop = Object.FindObjectOfType<ItemCollector>();

			drop.Interact();
			TestGame.Frames(2);
			// Unity's bool conversion of a component is false once it is destroyed, so this checks
			// that the drop still lies in the scene.
			Assert.True(drop);
			Assert.Equal(count - 2, inventory.GetCount(new ItemShortcut(Potion, 1)));

			leader.Setting.inventorySpace = inventory.Space + 2;
			Assert.True(drop.Interact());
			TestGame.Frames(2);
			Assert.False(drop);
			Assert.Equal(count, inventory.GetCount(new ItemShortcut(Potion, 1)));
		}

		[Fact]
		public void ACollectorOfTwoItemsWithRoomForOneLosesNothing()
		{
			ItemCollector collector = Collector();
			// A default second entry gives two entries against room for one; the asserts expect
			// Interact to return true yet take nothing, keep the collector and leave scene ID 3
			// unmarked.
			collector.item[0].quantity = 1;
			collector.item = new ItemGainSimple[] { collector.item[0], new ItemGainSimple() };
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			ORK.InventorySettings.limit = true;
			ORK.InventorySettings.blockAdd = true;
			leader.Setting.inventorySpace = leader.Inventory.Space + 1;
			int count = leader.Inventory.GetCount(new ItemShortcut(Potion, 1));
			TestGame.Frames(2);

			Assert.True(collector.Interact());
			TestGame.Frames(2);
			Assert.True(collector);
			Assert.Equal(count, leader.Inventory.GetCount(new ItemShortcut(Potion, 1)));
			Assert.False(ORK.Game.Scene.IsItemCollected(SceneManager.GetActiveScene().name, 3));
		}

		[Fact]
		public void PrefabIsMountedWhileTheConditionsHoldAndItsDespawnCountsAsCollected()
		{
			ItemCollector collector = Collector();
			collector.mount.offset = new Vector3(0, 1, 0);
			// Spawning waits for game variable "season" to equal "spring", rechecked every 0.5
			// seconds; the spawned prefab despawns after despawnTime 5, and that despawn counts as
			// collecting.
			collector.spawnUseConditions = true;
			collector.repeatCheckSpawn = true;
			collector.repeatCheckTime = 0.5f;
			VariableCheck check = new VariableCheck();
			check.key = "season";
			check.stringValue = "spring";
			collector.variableCondition.condition = new VariableCheck[] { check };
			collector.despawn = true;
			collector.despawnTime = 5;
			collector.despawnCollected = true;
			TestGame.Frames(2);
			Assert.Null(collector.transform.Find("Potion(Clone)"));

			ORK.Game.Variables.Set("season", "spring");
			TestGame.Frames(40);
			Transform spawned = collector.transform.Find("Potion(Clone)");
			Assert.NotNull(spawned);
			// Collector position (0, 0, 1.5) plus mount offset (0, 1, 0) gives (0, 1, 1.5).
			Assert.Equal(new Vector3(0, 1, 1.5f), spawned.position);
			ORK.Game.Variables.Set("season", "winter");
			TestGame.Frames(40);
			Assert.Null(collector.transform.Find("Potion(Clone)"));

			ORK.Game.Variables.Set("season", "spring");
			// The 300 frames are expected to outlast despawnTime 5, so the collector is destroyed
			// and scene ID 3 is marked collected.
			TestGame.Frames(300);
			Assert.False(collector);
			Assert.True(ORK.Game.Scene.IsItemCollected(SceneManager.GetActiveScene().name, 3));
		}

		[Fact]
		public void SpawnedPrefabIsTheEventObjectAndADialogueShowsTheCollectedItems()
		{
			ItemCollector collector = Collector();
			collector.doMount = false;
			collector.showDialogue = true;
			ChangeGameVariableStep change = new ChangeGameVariableStep();
			// The step writes bool "taken" into the event object's variables; with
			// startEventUsePrefab the spawned clone is that object, so the value lands in its
			// local ObjectVariablesComponent.
			change.variableOrigin.origin = VariableOrigin.Object;
			change.variableOrigin.fromObject = new EventObjectSetting();
			VariableChange variable = new VariableChange();
			variable.key = "taken";
			variable.type = VariableType.Bool;
			change.change.change = new VariableChange[] { variable };
			GameEvent gameEvent = new GameEvent();
			gameEvent.actor = new EventActor[] { new EventActor() };
			gameEvent.actor[0].isEventObject = true;
			gameEvent.step = new BaseEventStep[] { change };
			gameEvent.next = 0;
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			collector.startGameEvent = asset;
			collector.startEventUsePrefab = true;
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int count = leader.Inventory.GetCount(new ItemShortcut(Potion, 1));
			TestGame.Frames(2);
			GameObject spawned = GameObject.Find("Potion(Clone)");
			Assert.Null(spawned.transform.parent);

			Assert.True(collector.Interact());
			TestGame.Frames(3);
			Assert.True(ObjectVariablesComponent.GetInChildren(spawned).GetBool("taken"));
			Assert.Equal(count + 2, leader.Inventory.GetCount(new ItemShortcut(Potion, 1)));
			DialogueContent dialogue = (DialogueContent)ORK.GUI.Focus.Content;
			Assert.Contains(ORK.Items.Get(Potion).GetName(), dialogue.Choices[0].Content.text);
			// The collector and the clone stay while the dialogue is open, and both are destroyed
			// once ExternalOk closes it.
			Assert.True(collector);

			Assert.True(dialogue.ExternalOk());
			TestGame.Frames(2);
			Assert.False(collector);
			Assert.False(spawned);
		}
	}
}
