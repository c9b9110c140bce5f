/*
 * Checks that saving and loading bring game state back. Each test sets state, saves to a slot,
 * changes or clears that state, loads, and runs frames so the load can finish before comparing.
 * Slots are addressed by index: the retry index acts as an in-memory slot beside the file slots,
 * and loading an empty slot leaves the game as it is. The last test saves and loads game variables
 * directly to show how the save menu's selector and variable list decide which names are kept.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class SaveGameTests
	{
		[Fact]
		public void LoadedGameBringsBackGroupInventoryVariablesItemBoxesAndPosition()
		{
			TestGame.Start();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			// The player is spawned at (3, 0, 4) facing 90 degrees, so position and rotation can
			// be compared after loading.
			ORK.Game.PlayerHandler.SpawnPlayer(new Vector3(3, 0, 4), true, 90, false, Vector3.one);
			leader.Inventory.Add(new ItemShortcut(0, 3), false, false, false);
			// Money and item counts are taken after the 3 items are added, so the compared values
			// include them.
			int money = leader.Inventory.GetMoney(0);
			int items = leader.Inventory.GetCount(new ItemShortcut(0, 1));
			ORK.Game.Variables.Set("door", "open");
			ORK.Game.Variables.Set("count", 5.0f);
			ORK.Game.Scene.AddToItemBox("chest", new List<IShortcut> { new ItemShortcut(1, 2) }, false);

			ORK.SaveGame.Save(0);

			// Every saved value is changed before loading, so each assertion below only passes if
			// the load restored it.
			ORK.Game.Variables.Set("door", "closed");
			ORK.Game.Variables.Set("count", 1.0f);
			leader.Inventory.AddMoney(0, 50, false, false);
			leader.Inventory.Remove(new ItemShortcut(0, 1), 3, false, false);
			ORK.Game.Scene.SetItemBox("chest").Items.Clear();
			leader.GameObject.transform.position = Vector3.zero;

			ORK.SaveGame.Load(0);
			// 60 frames give the load time to finish, including placing the player again.
			TestGame.Frames(60);

			Assert.True(ORK.Game.Running);
			Assert.False(ORK.SaveGame.IsLoading);
			Combatant loaded = ORK.Game.ActiveGroup.Leader;
			Assert.NotNull(loaded);
			Assert.Same(loaded, ORK.Game.PlayerHandler.Player);
			// The loaded leader is compared to the old one by name, level and inventory values,
			// not by reference.
			Assert.Equal(leader.GetName(), loaded.GetName());
			Assert.Equal(leader.Status.Level, loaded.Status.Level);
			Assert.Equal(money, loaded.Inventory.GetMoney(0));
			Assert.Equal(items, loaded.Inventory.GetCount(new ItemShortcut(0, 1)));
			Assert.Equal("open", ORK.Game.Variables.GetString("door"));
			Assert.Equal(5.0f, ORK.Game.Variables.GetFloat("count"));
			ItemBoxData box = ORK.Game.Scene.GetItemBox("chest");
			Assert.Single(box.Items);
			Assert.Equal(2, box.Items[0].Quantity);
			Assert.NotNull(loaded.GameObject);
			Assert.Equal(new Vector3(3, 0, 4), loaded.GameObject.transform.position);
			// The rotation is compared to 3 decimal places.
			Assert.Equal(90, loaded.GameObject.transform.eulerAngles.y, 3);
		}

		[Fact]
		public void EncryptedSaveHoldsNoPlainTextAndBringsBackSceneState()
		{
			TestGame.Start();
			// With encryption on, the string stored in PlayerPrefs must not contain the scene name
			// that is saved in it.
			ORK.SaveGameMenu.encryptData = true;
			ORK.Game.Scene.ItemCollected("Forest", 4, true);
			ORK.Game.Scene.BattleFinished("Forest", 2, true);
			SceneTarget position = new SceneTarget("Forest", -1);
			position.type = SceneTargetType.Position;
			position.position = new Vector3(1, 2, 3);
			ORK.Game.Scene.SetScenePosition("Forest", position);

			ORK.SaveGame.Save(1);
			string stored = PlayerPrefs.GetString(ORK.SaveGame.GetFileName(1));
			// The scene state is cleared, so the load is the only way the collected item can come
			// back.
			ORK.Game.Scene.Clear();

			Assert.DoesNotContain("Forest", stored);
			Assert.False(ORK.Game.Scene.IsItemCollected("Forest", 4));
			ORK.SaveGame.Load(1);
			TestGame.Frames(60);

			Assert.True(ORK.Game.Running);
			Assert.True(ORK.Game.Scene.IsItemCollected("Forest", 4));
			// Only item 4 was collected, so item 5 checks that the load does not mark other IDs.
			Assert.False(ORK.Game.Scene.IsItemCollected("Forest", 5));
			Assert.True(ORK.Game.Scene.IsBattleFinished("Forest", 2));
			Assert.Equal(new Vector3(1, 2, 3), ORK.Game.Scene.GetScenePosition("Forest").position);
		}

		[Fact]
		public void RetrySaveStaysInMemoryAndEmptySlotLoadsNothing()
		{
			TestGame.Start();
			ORK.Game.Variables.Set("door", "open");
			// The retry index is saved, and the checks below show it is kept in memory rather than
			// as a file.
			ORK.SaveGame.Save(SaveGameHandler.RETRY_INDEX);
			ORK.Game.Variables.Set("door", "closed");

			// Slot 3 was never saved: the load leaves the game running and the variable at its
			// changed value.
			ORK.SaveGame.Load(3);
			TestGame.Frames(60);
			Assert.False(ORK.SaveGame.FileExists(3));
			Assert.True(ORK.Game.Running);
			Assert.Equal("closed", ORK.Game.Variables.GetString("door"));

			// No file exists for the default slot, yet the retry save is available.
			Assert.False(ORK.SaveGame.FileExists());
			Assert.True(ORK.SaveGame.RetryAvailable());
			ORK.SaveGame.Load(SaveGameHandler.RETRY_INDEX);
			TestGame.Frames(60);
			Assert.True(ORK.Game.Running);
			Assert.Equal("open", ORK.Game.Variables.GetString("door"));
		}

		[Fact]
		public void SaveGameMenuSelectsWhichGameVariablesAreSaved()
		{
			TestGame.Start();
			ORK.Game.Variables.Set("kept", "yes");
			ORK.Game.Variables.Set("dropped", "yes");
			ORK.SaveGameMenu.gameVariableList = new string[] { "kept" };

			// Select saves only the listed names. LoadGame replaces the whole variable set, so
			// dropped becomes empty.
			ORK.SaveGameMenu.gameVariableSelector = Selector.Select;
			ORK.Game.Variables.LoadGame(ORK.Game.Variables.SaveGame());
			Assert.Equal("yes", ORK.Game.Variables.GetString("kept"));
			Assert.Equal("", ORK.Game.Variables.GetString("dropped"));

			ORK.Game.Variables.Set("dropped", "yes");
			// Under All, the listed name is the one left out: kept is lost and dropped survives.
			ORK.SaveGameMenu.gameVariableSelector = Selector.All;
			ORK.Game.Variables.LoadGame(ORK.Game.Variables.SaveGame());
			Assert.Equal("", ORK.Game.Variables.GetString("kept"));
			Assert.Equal("yes", ORK.Game.Variables.GetString("dropped"));

			// None saves no variables, so loading empties them.
			ORK.SaveGameMenu.gameVariableSelector = Selector.None;
			ORK.Game.Variables.LoadGame(ORK.Game.Variables.SaveGame());
			Assert.Equal("", ORK.Game.Variables.GetString("dropped"));
		}
	}
}
