using MivoDor.Behaviours;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class ControlTests
	{
		/// <summary>
		/// Adds an input key for a key code (and a negative key for its axis) and returns its index.
		/// </summary>
		private static int AddKey(KeyCode keyCode, KeyCode negativeKeyCode)
		{
			int index = ORK.InputKeys.Add();
			ORK.InputKeys.Get(index).keyCode = keyCode;
			ORK.InputKeys.Get(index).negativeKeyCode = negativeKeyCode;
			return index;
		}

		/// <summary>
		/// Starts the game with movement keys and a main camera, and spawns the player at the origin.
		/// </summary>
		private static GameObject StartWithPlayer()
		{
			TestGame.Start();
			ORK.GameControls.playerControl.horizontalKey = ControlTests.AddKey(KeyCode.D, KeyCode.A);
			ORK.GameControls.playerControl.verticalKey = ControlTests.AddKey(KeyCode.W, KeyCode.S);
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			new GameObject("Spawn").AddComponent<SpawnPoint>().sceneID = 0;
			ORK.Game.PlayerHandler.SpawnPlayer(0);
			TestGame.Frames(1);
			return ORK.Game.GetPlayer();
		}

		/// <summary>
		/// Holds a key for the frames (10 frames per second), then releases it.
		/// </summary>
		private static void Hold(KeyCode key, int frames)
		{
			Host.SetKey(key, true);
			TestGame.Frames(frames, 0.1f);
			Host.SetKey(key, false);
			TestGame.Frames(1, 0.1f);
		}

		[Fact]
		public void MoveKeysMovePlayerAndCameraFollows()
		{
			GameObject player = ControlTests.StartWithPlayer();

			ControlTests.Hold(KeyCode.W, 10);
			Assert.Equal(5.0f, player.transform.position.z, 3);
			Assert.Equal(0.0f, player.transform.position.x, 3);
			ControlTests.Hold(KeyCode.A, 4);
			Assert.Equal(-2.0f, player.transform.position.x, 3);

			Camera camera = ORK.Game.Camera;
			Assert.Equal(player.transform.position + new Vector3(0, 10, -10), camera.transform.position);
		}

		[Fact]
		public void ControlBlocksStopPlayerAndCameraUntilEveryBlockIsRemoved()
		{
			GameObject player = ControlTests.StartWithPlayer();
			Camera camera = ORK.Game.Camera;

			ORK.Control.SetBlockPlayer(1, true);
			ORK.Control.SetBlockPlayer(1, true);
			ORK.Control.SetBlockCamera(1, true);
			ControlTests.Hold(KeyCode.W, 4);
			Assert.Equal(Vector3.zero, player.transform.position);

			// one of two player blocks removed: still blocked; the camera stays where it was
			ORK.Control.SetBlockPlayer(-1, true);
			player.transform.position = new Vector3(3, 0, 0);
			ControlTests.Hold(KeyCode.W, 4);
			Assert.Equal(new Vector3(3, 0, 0), player.transform.position);
			Assert.Equal(new Vector3(0, 10, -10), camera.transform.position);

			// a surplus removal clamps at none, a later block blocks again at once
			ORK.Control.SetBlockPlayer(-5, true);
			ORK.Control.SetBlockCamera(-1, true);
			ControlTests.Hold(KeyCode.W, 4);
			Assert.Equal(new Vector3(3, 0, 2), player.transform.position);
			Assert.Equal(new Vector3(3, 10, -8), camera.transform.position);
			ORK.Control.SetBlockPlayer(1, true);
			ControlTests.Hold(KeyCode.W, 4);
			Assert.Equal(new Vector3(3, 0, 2), player.transform.position);
		}

		[Fact]
		public void ControlMapKeyUsesItemOncePerPressUnlessControlMapsAreBlocked()
		{
			ControlTests.StartWithPlayer();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int map = ORK.ControlMaps.Add();
			ControlMapKey key = new ControlMapKey();
			key.inputKeyID = ControlTests.AddKey(KeyCode.Q, KeyCode.None);
			key.type = ShortcutType.Item;
			key.id = 0;
			ORK.ControlMaps.Get(map).key = new ControlMapKey[] { key };
			leader.Setting.controlMapID = new int[] { map };
			leader.ClearControlMaps();
			ORK.Items.Get(0).targetSettings.type = TargetType.Ally;
			int potions = leader.Inventory.GetCount(new ItemShortcut(0, 1));

			// the key is held for several frames: it is used once (down)
			ControlTests.Hold(KeyCode.Q, 3);
			Assert.Equal(potions - 1, leader.Inventory.GetCount(new ItemShortcut(0, 1)));

			ORK.Control.SetBlockControlMaps(1);
			ControlTests.Hold(KeyCode.Q, 1);
			Assert.Equal(potions - 1, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
			ORK.Control.SetBlockControlMaps(-1);
			ControlTests.Hold(KeyCode.Q, 1);
			Assert.Equal(potions - 2, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
		}

		[Fact]
		public void RealTimeBattleUsesThePlayersControlMapWhileThePlayerIsNotInAction()
		{
			Combatant enemy = BattleTests.SetUp(10, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			int map = ORK.ControlMaps.Add();
			ControlMapKey key = new ControlMapKey();
			key.inputKeyID = ControlTests.AddKey(KeyCode.Q, KeyCode.None);
			key.type = ShortcutType.Attack;
			ORK.ControlMaps.Get(map).key = new ControlMapKey[] { key };
			player.Setting.controlMapID = new int[] { map };
			player.ClearControlMaps();
			ORK.Battle.StartBattle(BattleSystemType.RealTime, new System.Collections.Generic.List<Combatant> { enemy });

			ORK.Battle.DoPlayerActionsBlock(1);
			ControlTests.Hold(KeyCode.Q, 1);
			Assert.Equal(50, enemy.Status[BattleTests.HP].GetValue());
			ORK.Battle.DoPlayerActionsBlock(-1);
			ControlTests.Hold(KeyCode.Q, 1);
			TestGame.Frames(5);
			Assert.Equal(40, enemy.Status[BattleTests.HP].GetValue());
			// the player's finished action no longer blocks it
			Assert.False(ORK.Battle.PlayerActionsBlocked);
			ControlTests.Hold(KeyCode.Q, 1);
			TestGame.Frames(5);
			Assert.Equal(30, enemy.Status[BattleTests.HP].GetValue());
		}
	}
}