/*
 * Exercises scene components with the player spawned in: interaction, scene changes, teleports,
 * areas, music, scene object names and spawn points. SpawnPlayer gives the player a rigidbody and
 * a trigger sphere in front, so Unity's trigger events fire for interaction, doors and areas.
 * ChangeScene runs a scene changer and waits for the new scene. Tests that load scenes add a
 * sceneLoaded handler that builds spawn points and objects in the loaded scene, and remove it in
 * finally. Results are read after running frames: inventory counts, the active scene, the player's
 * transform, and the scene and area state.
 */
using MivoDor.Behaviours;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace MivoDor.Tests
{
	public class SceneTests
	{
		/// <summary>
		/// Adds an input key for a key code and returns its index.
		/// </summary>
		private static int AddKey(KeyCode keyCode)
		{
			int index = ORK.InputKeys.Add();
			ORK.InputKeys.Get(index).keyCode = keyCode;
			return index;
		}

		/// <summary>
		/// Spawns the player at a spawn point with a rigidbody and an interaction controller (trigger)
		/// one unit in front of it.
		/// </summary>
		internal static GameObject SpawnPlayer(Vector3 position)
		{
			GameObject spawn = new GameObject("Spawn");
			spawn.transform.position = position;
			// Scene ID 0 is the spawn point ID passed to SpawnPlayer on the next line.
			spawn.AddComponent<SpawnPoint>().sceneID = 0;
			ORK.Game.PlayerHandler.SpawnPlayer(0);
			GameObject player = ORK.Game.GetPlayer();
			// Unity only sends trigger events when one of the two colliders has a rigidbody. The
			// player needs one for its own trigger sphere and for entering trigger doors and
			// areas.
			player.AddComponent<Rigidbody>();
			GameObject front = new GameObject("Interaction");
			front.transform.SetParent(player.transform, false);
			// One unit ahead along local z with radius 0.5, the trigger reaches from 0.5 to 1.5
			// units in front of the player.
			front.transform.localPosition = new Vector3(0, 0, 1);
			front.AddComponent<InteractionController>();
			SphereCollider trigger = front.AddComponent<SphereCollider>();
			trigger.isTrigger = true;
			trigger.radius = 0.5f;
			return player;
		}

		/// <summary>
		/// Presses a key for a frame, then releases it.
		/// </summary>
		internal static void Press(KeyCode key)
		{
			Host.SetKey(key, true);
			TestGame.Frames(1);
			Host.SetKey(key, false);
			// The wait after release is one frame here, unlike the menu tests' helper.
			TestGame.Frames(1);
		}

		[Fact]
		public void ItemCollectorInFrontOfPlayerAddsItemsWhenPlayerInteracts()
		{
			TestGame.Start();
			ORK.GameControls.interaction.interactKey = SceneTests.AddKey(KeyCode.E);
			SceneTests.SpawnPlayer(Vector3.zero);
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int before = leader.Inventory.GetCount(new ItemShortcut(2, 1));

			GameObject chest = new GameObject("Antidotes");
			// The chest's sphere collider, centred at z 1.5, overlaps the player's trigger centred
			// at z 1, so the chest is in range without moving.
			chest.transform.position = new Vector3(0, 0, 1.5f);
			chest.AddComponent<SphereCollider>();
			ItemCollector collector = chest.AddComponent<ItemCollector>();
			collector.sceneID = 7;
			collector.item[0].id = 2;
			collector.item[0].quantity = 2;
			TestGame.Frames(2);
			// Being in range alone adds nothing, but one interaction is now available.
			Assert.Equal(before, leader.Inventory.GetCount(new ItemShortcut(2, 1)));
			Assert.Equal(1, ORK.Control.InteractionController.AvailableCount);

			// no interaction while the player's control is blocked
			ORK.Control.SetBlockPlayer(1, true);
			SceneTests.Press(KeyCode.E);
			Assert.Equal(before, leader.Inventory.GetCount(new ItemShortcut(2, 1)));
			// A change of -1 lifts the block, so the next press reaches the chest.
			ORK.Control.SetBlockPlayer(-1, true);
			SceneTests.Press(KeyCode.E);

			// The chest's 2 antidotes are added and the chest object is destroyed; Unity's bool
			// check on a destroyed object is false. Scene ID 7 is marked collected for the active
			// scene.
			Assert.Equal(before + 2, leader.Inventory.GetCount(new ItemShortcut(2, 1)));
			Assert.False(chest);
			Assert.True(ORK.Game.Scene.IsItemCollected(SceneManager.GetActiveScene().name, 7));
		}

		[Fact]
		public void SceneChangerLoadsTargetSceneAndPlacesPlayerAtSpawnPoint()
		{
			TestGame.Start();
			GameObject player = SceneTests.SpawnPlayer(Vector3.zero);
			UnityEngine.Events.UnityAction<Scene, LoadSceneMode> forest = delegate(Scene scene, LoadSceneMode mode)
			{
				// the target scene holds two spawn points
				if(scene.name == "Forest")
				{
					GameObject spawn1 = new GameObject("Spawn1");
					spawn1.transform.position = new Vector3(10, 0, 5);
					spawn1.transform.eulerAngles = new Vector3(0, 90, 0);
					spawn1.AddComponent<SpawnPoint>().sceneID = 1;
					// Spawn0 is a second point, so arriving at Spawn1's position shows that
					// spawnID 1 chose the point.
					new GameObject("Spawn0").AddComponent<SpawnPoint>().sceneID = 0;
				}
			};
			SceneManager.sceneLoaded += forest;
			System.Collections.Generic.List<string> info = new System.Collections.Generic.List<string>();
			// Records each scene change notice as inOldScene/beforeFade/loadType, so the order
			// they come in can be compared.
			ORK.Control.SceneChangeInfo += delegate(bool inOldScene, bool beforeFade, SceneLoadType loadType)
			{
				info.Add(inOldScene + "/" + beforeFade + "/" + loadType);
			};
			try
			{
				GameObject door = new GameObject("Door");
				door.transform.position = new Vector3(0, 0, 3);
				door.AddComponent<BoxCollider>().isTrigger = true;
				SceneChanger changer = door.AddComponent<SceneChanger>();
				// OnEnter starts the change when the player enters the door's trigger.
				changer.startType = EventStartType.OnEnter;
				changer.target[0].sceneName = "Forest";
				changer.target[0].spawnID = 1;
				TestGame.Frames(2);
				// The player is 3 units away and has not touched the door, so the scene is still
				// Main.
				Assert.Equal("Main", SceneManager.GetActiveScene().name);

				// the player walks into the door
				player.transform.position = new Vector3(0, 0, 3);
				TestGame.Frames(3);
				Assert.True(ORK.Control.ChangingScene);
				// During the change the changing-scene flag is up and control is blocked.
				Assert.True(ORK.Control.Blocked);
				TestGame.Frames(30, 0.1f);

				Assert.Equal("Forest", SceneManager.GetActiveScene().name);
				GameObject placed = ORK.Game.GetPlayer();
				Assert.NotNull(placed);
				// The player stands at Spawn1's position with its 90 degree rotation, and the door
				// from the old scene is gone.
				Assert.Equal(new Vector3(10, 0, 5), placed.transform.position);
				Assert.Equal(90, placed.transform.eulerAngles.y, 3);
				Assert.False(ORK.Control.ChangingScene);
				Assert.False(door);
				// Expected order: before and after the fade in the old scene, then before and
				// after in the new one.
				Assert.Equal(new string[] { "True/True/SceneChange", "True/False/SceneChange",
					"False/True/SceneChange", "False/False/SceneChange" }, info.ToArray());
			}
			finally
			{
				// sceneLoaded is a static event, so the handler must come off, or it would run on
				// scene loads in later tests.
				SceneManager.sceneLoaded -= forest;
			}
		}

		/// <summary>
		/// Changes to the scene (spawn point 0) through a scene changer, clearing the collected items
		/// of the next scene if set.
		/// </summary>
		private static void ChangeScene(string sceneName, bool clearCollects)
		{
			SceneChanger changer = new GameObject("Door").AddComponent<SceneChanger>();
			changer.target[0].sceneName = sceneName;
			changer.target[0].spawnID = 0;
			// Clearing on Next with clearCollects set wipes the collected state of the scene being
			// entered, so a collected chest appears again there.
			changer.clear = clearCollects ? SceneChangeClear.Next : SceneChangeClear.None;
			changer.clearCollects = clearCollects;
			// The changer is started directly with no starting object, and 20 frames run before
			// the helper returns.
			changer.StartEvent(null);
			TestGame.Frames(20, 0.1f);
		}

		[Fact]
		public void CollectedItemStaysCollectedOnReturnUntilSceneChangerClearsCollects()
		{
			TestGame.Start();
			SceneTests.SpawnPlayer(Vector3.zero);
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int antidotes = leader.Inventory.GetCount(new ItemShortcut(2, 1));
			// the scene holds a spawn point and the chest with scene ID 7
			UnityEngine.Events.UnityAction<Scene, LoadSceneMode> town = delegate(Scene scene, LoadSceneMode mode)
			{
				// Runs on each load of Town, so a chest with scene ID 7 is built every time.
				// Whether it stays is decided by its collected state.
				new GameObject("Spawn").AddComponent<SpawnPoint>().sceneID = 0;
				ItemCollector chest = new GameObject("Chest").AddComponent<ItemCollector>();
				chest.sceneID = 7;
				chest.item[0].id = 2;
			};
			SceneManager.sceneLoaded += town;
			try
			{
				SceneTests.ChangeScene("Town", false);
				Assert.True(Object.FindObjectOfType<ItemCollector>().Interact());
				TestGame.Frames(1);
				// The chest's quantity is left unset, and it adds 1 antidote.
				Assert.Equal(antidotes + 1, leader.Inventory.GetCount(new ItemShortcut(2, 1)));

				// back in the scene: the chest is gone
				SceneTests.ChangeScene("Town", false);
				// Scene ID 7 is marked collected, so no collector remains on return.
				Assert.Null(Object.FindObjectOfType<ItemCollector>());

				SceneTests.ChangeScene("Town", true);
				Assert.True(Object.FindObjectOfType<ItemCollector>().Interact());
				TestGame.Frames(1);
				// With the collected state cleared, the chest can be taken again, for 2 in total.
				Assert.Equal(antidotes + 2, leader.Inventory.GetCount(new ItemShortcut(2, 1)));
			}
			finally
			{
				SceneManager.sceneLoaded -= town;
			}
		}

		[Fact]
		public void PlayerGroupStaysRegisteredAfterSceneChangeUntilMemberLeaves()
		{
			TestGame.Start();
			SceneTests.SpawnPlayer(Vector3.zero);
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			Combatant member = ORK.Combatants.Create(0, ORK.Game.ActiveGroup, false, false);
			// The enemy is placed in group 1, apart from the player's group.
			Combatant enemy = ORK.Combatants.Create(0, new Group(1), false, false);
			UnityEngine.Events.UnityAction<Scene, LoadSceneMode> town = delegate(Scene scene, LoadSceneMode mode)
			{
				new GameObject("Spawn").AddComponent<SpawnPoint>().sceneID = 0;
			};
			SceneManager.sceneLoaded += town;
			try
			{
				SceneTests.ChangeScene("Town", false);
				Assert.Same(leader, ORK.Game.Combatants.Get(leader.GUID));
				Assert.Same(member, ORK.Game.Combatants.Get(member.GUID));
				// After the change the player group's members are still registered by GUID, and
				// the enemy is not.
				Assert.Null(ORK.Game.Combatants.Get(enemy.GUID));

				// a member who left the group is dropped with the next scene
				ORK.Game.ActiveGroup.Leave(member, false, false);
				// Only on this next change is the member who left dropped; the leader stays.
				SceneTests.ChangeScene("Town", false);
				Assert.Same(leader, ORK.Game.Combatants.Get(leader.GUID));
				Assert.Null(ORK.Game.Combatants.Get(member.GUID));
			}
			finally
			{
				SceneManager.sceneLoaded -= town;
			}
		}

		[Fact]
		public void TeleportStepTeleportsPlayerToTargetPositionAfterEventEnds()
		{
			TestGame.Start();
			SceneTests.SpawnPlayer(Vector3.zero);
			int teleport = ORK.Teleports.Add();
			ORK.Teleports.Get(teleport).target[0].sceneName = "Cave";
			ORK.Teleports.Get(teleport).target[0].type = SceneTargetType.Position;
			ORK.Teleports.Get(teleport).target[0].position = new Vector3(4, 0, -2);
			ORK.Teleports.Get(teleport).target[0].yRot = 180;

			MivoDor.Events.GameEvent gameEvent = new MivoDor.Events.GameEvent();
			MivoDor.Events.Steps.TeleportToStep step = new MivoDor.Events.Steps.TeleportToStep();
			step.teleport = teleport;
			gameEvent.step = new MivoDor.Events.BaseEventStep[] { step };
			gameEvent.next = 0;
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			// The event is turned into data and loaded into an event asset, so the step runs from
			// stored data through the event ticker.
			asset.SetData(gameEvent.GetData().GetDataFile("event", false));
			ORK.GameEventTicker.StartEvent(asset, null, null);
			TestGame.Frames(20, 0.1f);

			// The player ends in Cave at the target's position and 180 degree rotation, with no
			// scene change in progress.
			Assert.Equal("Cave", SceneManager.GetActiveScene().name);
			GameObject player = ORK.Game.GetPlayer();
			Assert.NotNull(player);
			Assert.Equal(new Vector3(4, 0, -2), player.transform.position);
			Assert.Equal(180, player.transform.eulerAngles.y, 3);
			Assert.False(ORK.Control.ChangingScene);
		}

		[Fact]
		public void AreaIsSetOnlyWhenPlayerEntersIt()
		{
			TestGame.Start();
			GameObject player = SceneTests.SpawnPlayer(Vector3.zero);
			// Two areas are added, and the area component is set to the second, forest.
			ORK.Areas.Add();
			int forest = ORK.Areas.Add();
			GameObject area = new GameObject("Forest");
			area.transform.position = new Vector3(0, 0, 10);
			area.AddComponent<BoxCollider>().isTrigger = true;
			area.AddComponent<AreaComponent>().areaID = forest;
			int before = ORK.Game.AreaID;

			// another object walks in
			GameObject other = new GameObject("Wolf");
			// The wolf has a rigidbody and a collider, so it does trigger the area. The area ID
			// must stay unchanged because it is not the player.
			other.AddComponent<Rigidbody>();
			other.AddComponent<SphereCollider>();
			other.transform.position = new Vector3(0, 0, 10);
			TestGame.Frames(2);
			Assert.Equal(before, ORK.Game.AreaID);

			player.transform.position = new Vector3(0, 0, 10);
			TestGame.Frames(2);
			Assert.Equal(forest, ORK.Game.AreaID);
		}

		[Fact]
		public void MusicPlayerPlaysItsClipAndFadesToAnother()
		{
			TestGame.Start();
			SceneTests.SpawnPlayer(Vector3.zero);
			// Two 60-second stereo clips at 44100 Hz are added in order as music clip IDs 0 and 1.
			AudioClip[] clips = new AudioClip[] { AudioClip.Create("Town", 44100 * 60, 2, 44100, false),
				AudioClip.Create("Battle", 44100 * 60, 2, 44100, false) };
			for(int i = 0; i < clips.Length; i++)
			{
				int id = ORK.MusicClips.Add();
				ReferenceAssetSource<AudioClip> source = new ReferenceAssetSource<AudioClip>();
				source.asset = clips[i];
				ORK.MusicClips.Get(id).clip.settings = source;
			}

			MusicPlayer town = new GameObject("Town Music").AddComponent<MusicPlayer>();
			town.startType = EventStartType.Auto;
			town.musicID = 0;
			// An auto-started player plays on its own start, so after two frames clip 0 is
			// current.
			TestGame.Frames(2);
			MusicChannel channel = ORK.Audio.GetMusicChannel(0);
			Assert.Same(ORK.MusicClips.Get(0), channel.Current);

			MusicPlayer battle = new GameObject("Battle Music").AddComponent<MusicPlayer>();
			battle.startType = EventStartType.Auto;
			battle.playType = MusicPlayType.FadeTo;
			battle.musicID = 1;
			// FadeTo with a fade time of 1 replaces the current clip only after fading it out.
			battle.fadeTime = 1;
			TestGame.Frames(3, 0.1f);
			// fading out the playing clip first
			Assert.Same(ORK.MusicClips.Get(0), channel.Current);
			TestGame.Frames(10, 0.1f);
			// After ten more frames the fade is over and clip 1 is current.
			Assert.Same(ORK.MusicClips.Get(1), channel.Current);
		}

		[Fact]
		public void SceneObjectNameUsesItsTextCodesAndObjectVariables()
		{
			TestGame.Start();
			int id = ORK.SceneObjects.Add();
			// %place is a custom text code filled from the component. #varstringowner# is replaced
			// by the string object variable named owner.
			ORK.SceneObjects.Get(id).languageInfo[0].name = "%place chest of #varstringowner#";
			ORK.SceneObjects.Get(id).useObjectVariableTextCodes = true;
			// The variable is set under object ID chest1 before the object exists; the
			// ObjectVariablesComponent below links to it by that ID.
			ORK.Game.Scene.GetObjectVariables("chest1").Set("owner", "Mara");

			GameObject chest = new GameObject("Chest");
			chest.AddComponent<ObjectVariablesComponent>().objectID = "chest1";
			SceneObjectComponent sceneObject = chest.AddComponent<SceneObjectComponent>();
			sceneObject.sceneObjectID = id;
			SceneObjectTextCode place = new SceneObjectTextCode(1);
			place.textCode = "%place";
			place.value[0] = "Old";
			sceneObject.customTextCode = new SceneObjectTextCode[] { place };
			// One frame lets the components start, after which the name reads with both codes
			// replaced.
			TestGame.Frames(1);

			Assert.Same(sceneObject, sceneObject.GetSceneObject());
			Assert.Equal("Old chest of Mara", sceneObject.GetName());
		}

		[Fact]
		public void InteractionRefusesSidesItDoesNotAllow()
		{
			TestGame.Start();
			GameObject player = SceneTests.SpawnPlayer(new Vector3(0, 0, -2));
			ItemCollector collector = new GameObject("Chest").AddComponent<ItemCollector>();
			// Interaction from the back and left is turned off, while the front stays allowed.
			collector.useBack = false;
			collector.useLeft = false;
			TestGame.Frames(1);

			// the chest faces +z: the player stands behind it, then left of it, then in front
			Assert.False(collector.CanInteract(player));
			// (-2, 0, 0.5) is on the -x side of the chest, its left.
			player.transform.position = new Vector3(-2, 0, 0.5f);
			Assert.False(collector.CanInteract(player));
			// (0.5, 0, 2) is on the +z side, in front.
			player.transform.position = new Vector3(0.5f, 0, 2);
			Assert.True(collector.CanInteract(player));
		}

		[Fact]
		public void SpawnPointOnGroundPlacesPlayerOnGroundWithItsRotation()
		{
			TestGame.Start();
			GameObject ground = new GameObject("Ground");
			ground.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
			// set up as a scene holds it: the fields are set before it wakes
			GameObject spawn = new GameObject("Spawn");
			// Unity runs Awake as soon as AddComponent is called on an active object. While the
			// object is inactive, Awake waits until SetActive(true), after sceneID and onGround
			// are set.
			spawn.SetActive(false);
			spawn.transform.position = new Vector3(2, 5, 3);
			spawn.transform.eulerAngles = new Vector3(0, 45, 0);
			SpawnPoint point = spawn.AddComponent<SpawnPoint>();
			point.sceneID = 3;
			point.onGround = true;
			spawn.SetActive(true);

			ORK.Game.PlayerHandler.SpawnPlayer(3);
			GameObject player = ORK.Game.GetPlayer();
			// The ground box is 1 unit high at the origin, so its top is at y 0.5. The player is
			// placed from the spawn's y of 5 onto it, keeping x, z and the 45 degree rotation.
			Assert.Equal(new Vector3(2, 0.5f, 3), player.transform.position);
			Assert.Equal(45, player.transform.eulerAngles.y, 3);
		}
	}
}
