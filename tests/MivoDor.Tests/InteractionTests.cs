/*
 * Runs field and battle scenarios against interactions, control map keys, damage dealers and
 * events, each starting a fresh game through TestGame.Start or a helper that calls it. The helpers
 * build the pieces in code: SetVariableEvent and Animation serialize a one-step event into an
 * event asset, SpawnPlayer gives the player physics components, AddInteraction and AddSword place
 * colliders, and MapKey binds Q to an action. Tests advance time with TestGame.Frames and key
 * presses, then check game variables, status values, inventory counts and positions.
 */
using System.Collections.Generic;
using MivoDor.Behaviours;
using MivoDor.Events;
using MivoDor.Events.Steps;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace MivoDor.Tests
{
	public class InteractionTests
	{
		/// <summary>
		/// A game event asset setting the game variable (bool) to true.
		/// </summary>
		private static ORKGameEvent SetVariableEvent(string key)
		{
			// The variable change names only the key and the bool type; the tests read the key
			// back with GetBool and expect true once the event has run.
			ChangeGameVariableStep change = new ChangeGameVariableStep();
			VariableChange variable = new VariableChange();
			variable.key = key;
			variable.type = VariableType.Bool;
			change.change.change = new VariableChange[] { variable };
			GameEvent gameEvent = new GameEvent();
			gameEvent.step = new BaseEventStep[] { change };
			// next = 0 makes the event begin at its only step.
			gameEvent.next = 0;
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			// The event is serialized to a data file and loaded into a fresh asset, which is how
			// interactions receive it through eventAsset.
			asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			return asset;
		}

		/// <summary>
		/// Spawns the player at the origin with a rigidbody and a collider.
		/// </summary>
		private static GameObject SpawnPlayer()
		{
			// SpawnPlayer(0) looks for a spawn point with scene ID 0, so one is created first.
			new GameObject("Spawn").AddComponent<SpawnPoint>().sceneID = 0;
			ORK.Game.PlayerHandler.SpawnPlayer(0);
			GameObject player = ORK.Game.GetPlayer();
			// Unity sends trigger and collision messages only when one of the objects has a
			// rigidbody, so the player gets one along with a 0.5 radius sphere.
			player.AddComponent<Rigidbody>();
			player.AddComponent<SphereCollider>().radius = 0.5f;
			return player;
		}

		[Fact]
		public void AutoInteractionsStartInSceneReachedThroughDoor()
		{
			TestGame.Start();
			GameObject player = InteractionTests.SpawnPlayer();
			int music = ORK.MusicClips.Add();
			ReferenceAssetSource<AudioClip> source = new ReferenceAssetSource<AudioClip>();
			// 44100 * 60 samples at 44100 Hz make a 60-second stereo clip.
			source.asset = AudioClip.Create("Cave", 44100 * 60, 2, 44100, false);
			ORK.MusicClips.Get(music).clip.settings = source;
			// The Cave scene's contents are built in code whenever a scene loads: a spawn point,
			// an auto-started event setting "intro" and an auto-started music player.
			UnityEngine.Events.UnityAction<Scene, LoadSceneMode> cave = delegate(Scene scene, LoadSceneMode mode)
			{
				new GameObject("Spawn").AddComponent<SpawnPoint>().sceneID = 0;
				EventInteraction intro = new GameObject("Intro").AddComponent<EventInteraction>();
				intro.startType = EventStartType.Auto;
				intro.eventAsset = InteractionTests.SetVariableEvent("intro");
				MusicPlayer player = new GameObject("Music").AddComponent<MusicPlayer>();
				player.startType = EventStartType.Auto;
				player.musicID = music;
			};
			// The handler is removed in finally, so later tests that load scenes don't get the
			// cave objects.
			SceneManager.sceneLoaded += cave;
			try
			{
				GameObject door = new GameObject("Door");
				door.transform.position = new Vector3(0, 0, 3);
				// A default box collider is one unit wide; as a trigger it starts the changer when
				// the player enters it.
				door.AddComponent<BoxCollider>().isTrigger = true;
				SceneChanger changer = door.AddComponent<SceneChanger>();
				changer.startType = EventStartType.OnEnter;
				changer.target[0].sceneName = "Cave";
				// Two frames let the door's components set up before the player is moved into the
				// trigger.
				TestGame.Frames(2);
				player.transform.position = new Vector3(0, 0, 3);
				// Thirty frames of 0.1 seconds give the scene change and the cave's auto starts
				// three seconds of game time.
				TestGame.Frames(30, 0.1f);

				Assert.Equal("Cave", SceneManager.GetActiveScene().name);
				Assert.True(ORK.Game.Variables.GetBool("intro"));
				Assert.Same(ORK.MusicClips.Get(music), ORK.Audio.GetMusicChannel(0).Current);
			}
			finally
			{
				SceneManager.sceneLoaded -= cave;
			}
		}
		/// <summary>
		/// Animates an action with a battle event of one step.
		/// </summary>
		private static BattleAnimationSetting Animation(BaseEventStep step)
		{
			BattleEvent battleEvent = new BattleEvent();
			battleEvent.step = new BaseEventStep[] { step };
			// The battle event starts at its only step, and the asset is built the same way as in
			// SetVariableEvent.
			battleEvent.next = 0;
			ORKBattleEvent asset = ScriptableObject.CreateInstance<ORKBattleEvent>();
			asset.SetData(battleEvent.GetData().GetDataFile("battleEvent", false));
			BattleAnimationSetting animation = new BattleAnimationSetting();
			animation.animate = true;
			animation.animation = new ORKBattleEvent[] { asset };
			return animation;
		}

		/// <summary>
		/// The key Q uses the base attack or the potion (item 0, on the player) through the player's
		/// control map.
		/// </summary>
		private static void MapKey(Combatant player, ShortcutType type)
		{
			// An ally target lets the potion be used on the player's own group.
			ORK.Items.Get(0).targetSettings.type = TargetType.Ally;
			int map = ORK.ControlMaps.Add();
			ControlMapKey key = new ControlMapKey();
			key.inputKeyID = ORK.InputKeys.Add();
			ORK.InputKeys.Get(key.inputKeyID).keyCode = KeyCode.Q;
			key.type = type;
			ORK.ControlMaps.Get(map).key = new ControlMapKey[] { key };
			// The combatant's setting is pointed at the new map, then its control maps are cleared
			// before the test presses Q.
			player.Setting.controlMapID = new int[] { map };
			player.ClearControlMaps();
		}

		[Fact]
		public void ItemAndAbilityWithBattleEventChangeTheTargetAndArePaidFor()
		{
			Combatant enemy = BattleTests.SetUp(10, 0);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			InteractionTests.SpawnPlayer();
			// the potion heals 10 HP, used by a control map key in the field
			Item potion = ORK.Items.Get(0);
			potion.battleAnimation = InteractionTests.Animation(new DetermineActionOutcomeStep());
			TargetStatusChange heal = new TargetStatusChange();
			heal.consume = new ValueChange[] { new ValueChange() };
			heal.consume[0].statusID = BattleTests.HP;
			heal.consume[0].simpleOperator = SimpleOperator.Add;
			heal.consume[0].value = new FloatValue(10);
			potion.targetChange = new TargetStatusChange[] { heal };
			InteractionTests.MapKey(player, ShortcutType.Item);
			// HP is set to 30, so the potion's +10 should give 40, and one potion should leave the
			// inventory.
			player.Status[BattleTests.HP].SetValue(30, false, true, false, true, null);
			int potions = player.Inventory.GetCount(new ItemShortcut(0, 1));
			SceneTests.Press(KeyCode.Q);
			Assert.Equal(40, player.Status[BattleTests.HP].GetValue());
			Assert.Equal(potions - 1, player.Inventory.GetCount(new ItemShortcut(0, 1)));

			// the base attack costs 5 HP, chosen in a turn based battle's menu
			ActiveAbility attack = player.Abilities.GetCurrentBaseAttack().GetActiveLevel();
			// With only DetermineActionOutcomeStep in its animation, the attack's outcome and the
			// 5 HP use cost are applied within that single step.
			attack.battleAnimation = InteractionTests.Animation(new DetermineActionOutcomeStep());
			ValueChange cost = new ValueChange();
			cost.statusID = BattleTests.HP;
			cost.value = new FloatValue(5);
			attack.useCost.consume = new ValueChange[] { cost };
			ORK.Battle.StartBattle(BattleSystemType.TurnBased, new List<Combatant> { enemy });
			// The first wait is for the player's turn; after ChooseAttack the second wait returns
			// once the attack has resolved and the menu appears again.
			Assert.True(BattleTests.WaitForMenu(player));
			BattleTests.ChooseAttack(player);
			Assert.True(BattleTests.WaitForMenu(player));
			Assert.Equal(40, enemy.Status[BattleTests.HP].GetValue());
			// The player's HP falls from 40 (after the potion) by the 5 HP cost to 35.
			Assert.Equal(35, player.Status[BattleTests.HP].GetValue());
		}

		/// <summary>
		/// An object at the position with a collider and an event interaction setting the variable.
		/// </summary>
		private static EventInteraction AddInteraction(string key, EventStartType startType, Vector3 position)
		{
			GameObject gameObject = new GameObject(key);
			gameObject.transform.position = position;
			// The default box collider is a one-unit cube centred on the position, so its faces
			// lie half a unit from it.
			gameObject.AddComponent<BoxCollider>();
			EventInteraction interaction = gameObject.AddComponent<EventInteraction>();
			interaction.startType = startType;
			interaction.eventAsset = InteractionTests.SetVariableEvent(key);
			return interaction;
		}

		/// <summary>
		/// Adds a sword with a damage dealer (trigger) one unit in front of the player.
		/// </summary>
		private static DamageDealer AddSword(GameObject player)
		{
			GameObject sword = new GameObject("Sword");
			sword.transform.SetParent(player.transform, false);
			// The sword sits one unit along the player's local z axis.
			sword.transform.localPosition = new Vector3(0, 0, 1);
			SphereCollider blade = sword.AddComponent<SphereCollider>();
			blade.isTrigger = true;
			blade.radius = 0.2f;
			return sword.AddComponent<DamageDealer>();
		}

		/// <summary>
		/// Animates an action with a battle event that takes a second.
		/// </summary>
		private static BattleAnimationSetting WaitAnimation()
		{
			// The music volume step is used only for its wait: fading with wait on and a time of 1
			// keeps the action running for that second.
			ChangeMusicVolumeStep wait = new ChangeMusicVolumeStep();
			wait.fade = true;
			wait.wait = true;
			wait.time = new EventFloat(1);
			return InteractionTests.Animation(wait);
		}

		[Fact]
		public void AttackDamagesTheCombatantItsDamageDealerHitsOnce()
		{
			Combatant enemy = BattleTests.SetUp(10, 0);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			InteractionTests.AddSword(InteractionTests.SpawnPlayer());
			player.Abilities.GetCurrentBaseAttack().GetActiveLevel().battleAnimation = InteractionTests.WaitAnimation();
			InteractionTests.MapKey(player, ShortcutType.Attack);
			// The enemy first stands at z = 5, beyond the sword's reach at z = 1.
			enemy.Object.Spawn(new Vector3(0, 0, 5), false, 0, false, Vector3.one);
			enemy.GameObject.AddComponent<DamageZone>();
			// The DamageZone and collider make the enemy's object one the damage dealer can hit.
			enemy.GameObject.AddComponent<BoxCollider>();
			ORK.Battle.StartBattle(BattleSystemType.RealTime, new List<Combatant> { enemy });

			// the enemy steps into the swinging sword
			SceneTests.Press(KeyCode.Q);
			// Moving the enemy to z = 1 puts it inside the sword's trigger while the attack runs.
			enemy.GameObject.transform.position = new Vector3(0, 0, 1);
			TestGame.Frames(2);
			Assert.Equal(40, enemy.Status[BattleTests.HP].GetValue());
			// Fifteen frames of 0.1 seconds outlast the one-second attack; HP stays at 40 while
			// the enemy remains in the blade, so it is hit only once.
			TestGame.Frames(15, 0.1f);
			Assert.Equal(40, enemy.Status[BattleTests.HP].GetValue());
		}

		[Fact]
		public void PlayersActionStartsInteractionsItsDamageDealerReachesByKindOfAction()
		{
			TestGame.Start();
			GameObject player = InteractionTests.SpawnPlayer();
			// The damage dealer gets item ID 0, the potion the Q key uses.
			InteractionTests.AddSword(player).itemID = new int[] { 0 };
			// using the potion takes a second
			ORK.Items.Get(0).battleAnimation = InteractionTests.WaitAnimation();
			InteractionTests.MapKey(ORK.Game.ActiveGroup.Leader, ShortcutType.Item);
			Vector3 blow = new Vector3(0, 0, 1);
			// "idle" overlaps the sword before Q is pressed, and the test expects it never to
			// start.
			InteractionTests.AddInteraction("idle", EventStartType.ActionOrSpellItem, blow);
			TestGame.Frames(2);

			SceneTests.Press(KeyCode.Q);
			// These interactions are added after Q, while the potion's one-second action runs, all
			// at the sword's position.
			InteractionTests.AddInteraction("chest", EventStartType.ActionOrSpellItem, blow);
			InteractionTests.AddInteraction("door", EventStartType.ActionOrAttack, blow);
			// "well" and "pit" use a different start type and check the starting object's name;
			// only "well" names the sword.
			EventInteraction well = InteractionTests.AddInteraction("well", EventStartType.DifferentAction, blow);
			well.useOtherObject = true;
			well.startObjectCheck = new EventStartObject();
			well.startObjectCheck.checkName = true;
			well.startObjectCheck.name = "Sword";
			EventInteraction pit = InteractionTests.AddInteraction("pit", EventStartType.DifferentAction, blow);
			pit.useOtherObject = true;
			pit.startObjectCheck = new EventStartObject();
			pit.startObjectCheck.checkName = true;
			pit.startObjectCheck.name = "Axe";
			TestGame.Frames(2);
			Assert.True(ORK.Game.Variables.GetBool("chest"));
			Assert.True(ORK.Game.Variables.GetBool("well"));
			// "door" starts only on an attack, and the action here is an item use, so it stays
			// false.
			Assert.False(ORK.Game.Variables.GetBool("door"));
			Assert.False(ORK.Game.Variables.GetBool("pit"));
			Assert.False(ORK.Game.Variables.GetBool("idle"));

			// after the action the damage dealer is inactive
			TestGame.Frames(15, 0.1f);
			InteractionTests.AddInteraction("late", EventStartType.ActionOrSpellItem, blow);
			TestGame.Frames(2);
			Assert.False(ORK.Game.Variables.GetBool("late"));
		}

		/// <summary>
		/// Starts the game with a main camera (following the player from above), spawns the player
		/// and puts the cursor in the middle of the screen.
		/// </summary>
		private static GameObject StartWithCamera()
		{
			TestGame.Start();
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			// The cursor is set to the middle of the screen.
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			return InteractionTests.SpawnPlayer();
		}

		[Fact]
		public void ItemDroppedOnObjectStartsItsDropInteractionWithTheItem()
		{
			Menu.Parts.InventoryExchangeMenuPart exchange = GUIFlowTests.OpenChest();
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			// The camera looks along +z from (0, 5, -10), so the altar at (0, 5, -5) lies in the
			// middle of the screen and the ether's object at (3, 0, 0) does not.
			camera.transform.position = new Vector3(0, 5, -10);
			camera.AddComponent<Camera>();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			int potions = player.Inventory.GetCount(new ItemShortcut(0, 1));
			EventInteraction ether = InteractionTests.AddInteraction("ether", EventStartType.DropItemAbility, new Vector3(3, 0, 0));
			// The ether's interaction takes item 1, the altar's takes item 0, the potion.
			ether.dropItem.id = 1;
			EventInteraction altar = InteractionTests.AddInteraction("altar", EventStartType.DropItemAbility, new Vector3(0, 5, -5));
			altar.dropItem.id = 0;
			// inBlockedControl is set on the altar, and the drop happens while the chest's menu is
			// open.
			altar.inBlockedControl = true;
			TestGame.Frames(2);

			// the potion is dragged out of the chest's menu onto the altar in the middle of the screen
			GUIFlowTests.DragFirstItem(exchange, new Vector2(Screen.width / 2, Screen.height / 2));
			Assert.True(ORK.Game.Variables.GetBool("altar"));
			// The event's selected action data holds the dropped potion, whose ID is 0.
			Assert.Equal(0, ((IShortcut)altar.gameEvent.SelectedData.Get(SelectedDataHelper.Action)[0]).ID);
			Assert.Equal(potions - 1, player.Inventory.GetCount(new ItemShortcut(0, 1)));

			// the altar doesn't take an ether, the ether's interaction isn't under the cursor
			Assert.False(ORK.Game.Interactions.Drop(new DragInfo(new ItemShortcut(1, 1).GetDrag(player), null, 0)));
			Assert.False(ORK.Game.Variables.GetBool("ether"));

			// where nothing takes it, the menu drops it into the world
			exchange.dropToWorld = true;
			exchange.dropQuantity = new Menu.QuantityCall();
			ORK.Items.Get(0).dropable = true;
			// The drag ends at a screen point where no object takes it; Return confirms the
			// quantity, and one more potion leaves the inventory.
			GUIFlowTests.DragFirstItem(exchange, new Vector2(100, 650));
			SceneTests.Press(KeyCode.Return);
			Assert.Equal(potions - 2, player.Inventory.GetCount(new ItemShortcut(0, 1)));
			// Exactly one item collector other than the chest must exist: the one that was
			// dropped.
			Assert.Single(Object.FindObjectsOfType<ItemCollector>(), c => c.gameObject.name != "Chest");
		}

		[Fact]
		public void KeyStartsInteractionOnlyWhilePlayerCollidesWithItsObject()
		{
			TestGame.Start();
			GameObject player = InteractionTests.SpawnPlayer();
			EventInteraction lever = InteractionTests.AddInteraction("lever", EventStartType.ActionKey, new Vector3(0, 0, 3));
			lever.keyToPress = ORK.InputKeys.Add();
			ORK.InputKeys.Get(lever.keyToPress).keyCode = KeyCode.K;
			// The key works not inside a trigger but only while the colliders touch.
			lever.keyPressInTrigger = false;
			lever.keyPressWhileColliding = true;
			TestGame.Frames(2);
			SceneTests.Press(KeyCode.K);
			// At the origin the player's sphere reaches z = 0.5 and the lever's box starts at z =
			// 2.5, so K does nothing.
			Assert.False(ORK.Game.Variables.GetBool("lever"));

			// the player walks against the lever
			player.transform.position = new Vector3(0, 0, 2);
			TestGame.Frames(2);
			SceneTests.Press(KeyCode.K);
			Assert.True(ORK.Game.Variables.GetBool("lever"));
		}

		[Fact]
		public void ClickedInteractionMovesThePlayerToItBeforeItStarts()
		{
			GameObject player = InteractionTests.StartWithCamera();
			ORK.GameControls.interaction.interactKey = ORK.InputKeys.Add();
			ORK.InputKeys.Get(ORK.GameControls.interaction.interactKey).keyCode = KeyCode.E;
			// keyStartClick lets E start the interaction under the cursor.
			ORK.GameControls.interaction.keyStartClick = true;
			// the camera follows the player from above, the sign lies diagonally ahead under the cursor
			player.transform.position = new Vector3(54, 0, 20);
			EventInteraction sign = InteractionTests.AddInteraction("sign", EventStartType.OnClick, new Vector3(57, 0, 24));
			sign.useMoveToInteraction = true;
			sign.overrideMoveToSpeed = true;
			sign.moveToSpeed = new MoveSpeed(MoveSpeedType.Value, 10);
			TestGame.Frames(2);
			// The cursor is placed on the sign's screen position, so E targets it.
			Input.mousePosition = Camera.main.WorldToScreenPoint(sign.transform.position);
			TestGame.Frames(2);

			SceneTests.Press(KeyCode.E);
			Assert.False(ORK.Game.Variables.GetBool("sign"));
			// Right after E the event hasn't run yet, but the player has started moving toward the
			// sign.
			Assert.True(player.transform.position.z > 20);
			// At speed 10 the one second of these frames covers up to 10 units, more than the 5 to
			// the sign.
			TestGame.Frames(10, 0.1f);
			Assert.True(ORK.Game.Variables.GetBool("sign"));
			// into the interaction radius (1), then he walks on freely
			Assert.True(Vector3.Distance(player.transform.position, sign.transform.position) <= 1);
			player.transform.position = new Vector3(50, 0, 20);
			TestGame.Frames(2);
			// Once the event has started, the player moved to (50, 0, 20) stays there and isn't
			// pulled back to the sign.
			Assert.Equal(new Vector3(50, 0, 20), player.transform.position);
		}

		/// <summary>
		/// Spawns the event's prefab 0 at an object of the event, one unit further along z.
		/// </summary>
		private static SpawnPrefabStep SpawnAt(EventObjectType type)
		{
			SpawnPrefabStep spawn = new SpawnPrefabStep();
			spawn.spawnAt.type = type;
			// The offset moves each spawned copy one unit along z from the chosen object.
			spawn.offset = new Vector3(0, 0, 1);
			return spawn;
		}

		[Fact]
		public void EventSpawnsTheInteractionsPrefabAndUsesItsInstances()
		{
			TestGame.Start();
			GameEvent gameEvent = new GameEvent();
			gameEvent.actor = new EventActor[] { new EventActor() };
			// Actor 0 is the event object, the Hall the interaction is on.
			gameEvent.actor[0].isEventObject = true;
			gameEvent.prefab = new EventPrefab[] { new EventPrefab() };
			// a torch in front of the event object, then one in front of each spawned torch
			gameEvent.step = new BaseEventStep[] { InteractionTests.SpawnAt(EventObjectType.Actor),
				InteractionTests.SpawnAt(EventObjectType.Prefab) };
			// Step 0 chains to step 1, and the event begins at step 0.
			gameEvent.step[0].next = 1;
			gameEvent.next = 0;
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			GameObject torch = new GameObject("Torch");
			// The template torch stays at (20, 0, 0); spawned copies are named "Torch(Clone)",
			// which the later filter uses to leave the template out.
			torch.transform.position = new Vector3(20, 0, 0);
			torch.AddComponent<SphereCollider>();

			GameObject hall = new GameObject("Hall");
			hall.transform.position = new Vector3(5, 0, 0);
			EventInteraction interaction = hall.AddComponent<EventInteraction>();
			interaction.startType = EventStartType.Auto;
			interaction.eventAsset = asset;
			interaction.prefab = new GameObject[] { torch };
			TestGame.Frames(2);

			SphereCollider[] torches = System.Array.FindAll(Object.FindObjectsOfType<SphereCollider>(),
				c => c.name == "Torch(Clone)");
			Assert.Equal(2, torches.Length);
			// The first torch is one unit along z from the hall at (5, 0, 0); the second is one
			// unit along z from that torch.
			Assert.Equal(new Vector3(5, 0, 1), torches[0].transform.position);
			Assert.Equal(new Vector3(5, 0, 2), torches[1].transform.position);
		}
	}
}
