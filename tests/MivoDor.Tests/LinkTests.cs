/*
 * Checks the link between the game and the Makinom framework in both directions. Start initializes
 * the game and Maki with one static plug-in settings object. RuntimePlugin creates the game-side
 * plug-in, initializes it and records it, so that Dispose, which xUnit runs after each test,
 * removes its handlers from ORK.Control and ORK.Core. Helpers build event assets, schematic assets
 * and single-string copy nodes and steps, whose next index chains them; the tests end an event
 * with an index past its last step and a schematic with -1. The tests cover machine,
 * tagged-machine and game-event starts with their waits, object variables, type conversions,
 * forwarding of control blocks and scene-change info, and save data.
 */
using System;
using System.Collections.Generic;
using Makinom;
using Makinom.Schematics;
using Makinom.Schematics.Nodes;
using MivoDor.Behaviours;
using MivoDor.Events;
using MivoDor.Events.Steps;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class LinkTests : IDisposable
	{
		// The framework's plug-in caches its first registered settings (one start per program): the
		// tests register the same settings each time.
		private static ORKPlugin.Settings makinomPlugin = new ORKPlugin.Settings();

		/// <summary>
		/// xUnit makes a new instance per test, so this list holds only the plug-ins the current
		/// test created, and Dispose detaches each of them.
		/// </summary>
		private List<MakinomPlugin.Settings> runtimePlugins = new List<MakinomPlugin.Settings>();

		/// <summary>
		/// Starts the game and the framework next to it with its plug-in, the way its host would.
		/// </summary>
		private static void Start(bool forwardBlockPlayer, bool forwardBlockCamera)
		{
			TestGame.Start();
			// The flags are written onto the cached settings before each Initialize, so every test
			// gets its own forwarding choice even though the object is shared.
			LinkTests.makinomPlugin.forwardBlockPlayer = forwardBlockPlayer;
			LinkTests.makinomPlugin.forwardBlockCamera = forwardBlockCamera;
			Maki.Initialize(LinkTests.makinomPlugin);
		}

		/// <summary>
		/// The runtime plug-in: the edition ships no plug-in entry, so the test sets it up and
		/// initializes it as the runtime would.
		/// </summary>
		private MakinomPlugin.Settings RuntimePlugin(bool forwardBlockPlayer, bool forwardBlockCamera, bool saveMakinom)
		{
			MakinomPlugin.Settings plugin = new MakinomPlugin.Settings();
			plugin.forwardBlockPlayer = forwardBlockPlayer;
			plugin.forwardBlockCamera = forwardBlockCamera;
			plugin.saveMakinom = saveMakinom;
			// The plug-in is initialized here by hand and recorded so that Dispose can remove the
			// handlers it adds.
			plugin.OnInitializeORK();
			this.runtimePlugins.Add(plugin);
			return plugin;
		}

		/// <summary>
		/// Removes the runtime plug-ins' calls again (the game's control handler outlives a test).
		/// </summary>
		public void Dispose()
		{
			foreach(MakinomPlugin.Settings plugin in this.runtimePlugins)
			{
				ORK.Control.BlockPlayerChanged -= plugin.BlockPlayerChanged;
				ORK.Control.BlockCameraChanged -= plugin.BlockCameraChanged;
				ORK.Control.SceneChangeInfo -= plugin.SceneChangeInfo;
				ORK.Core.Tick -= plugin.RegisterSaveTick;
			}
		}

		/// <summary>
		/// Starts the game event on a new event object.
		/// </summary>
		private static void StartEvent(ORKGameEvent asset)
		{
			GameObject eventObject = new GameObject("Event");
			// The new object is passed as the event object, which EventAsset makes actor 0.
			eventObject.AddComponent<GameEventTicker>().StartEvent(asset, eventObject, null);
		}

		/// <summary>
		/// A game event asset with the steps (the start node leads to the first) and the event object
		/// as actor 0, saved the way the event editor saves it.
		/// </summary>
		private static ORKGameEvent EventAsset(params BaseEventStep[] steps)
		{
			GameEvent gameEvent = new GameEvent();
			gameEvent.step = steps;
			gameEvent.next = 0;
			gameEvent.actor = new EventActor[] { new EventActor() };
			gameEvent.actor[0].isEventObject = true;
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			asset.SetData(gameEvent.GetData().GetDataFile("event", false));
			return asset;
		}

		/// <summary>
		/// A schematic asset with the nodes (run from the first).
		/// </summary>
		private static MakinomSchematicAsset Schematic(params BaseSchematicNode[] nodes)
		{
			MakinomSchematicAsset asset = ScriptableObject.CreateInstance<MakinomSchematicAsset>();
			asset.nodes = nodes;
			return asset;
		}

		/// <summary>
		/// A schematic node that copies a string from the framework's variables into the game's.
		/// </summary>
		private static ORKSetVariablesNode ToGame(string makinomKey, string orkKey, int next)
		{
			ORKSetVariablesNode node = new ORKSetVariablesNode();
			ORKPlugin.ORKSetVariable variable = new ORKPlugin.ORKSetVariable();
			// In ORKSetVariable, variable.key is the framework key that is read and orkKey the
			// game key that is written; ORKGetVariable uses the same fields the other way round.
			variable.variable.key.value = makinomKey;
			variable.orkKey.value = orkKey;
			node.variable = new ORKPlugin.ORKSetVariable[] { variable };
			node.next = next;
			return node;
		}

		/// <summary>
		/// A schematic node that copies a string from the game's variables into the framework's.
		/// </summary>
		private static ORKGetVariablesNode FromGame(string orkKey, string makinomKey, int next)
		{
			ORKGetVariablesNode node = new ORKGetVariablesNode();
			ORKPlugin.ORKGetVariable variable = new ORKPlugin.ORKGetVariable();
			variable.variable.key.value = makinomKey;
			variable.orkKey.value = orkKey;
			node.variable = new ORKPlugin.ORKGetVariable[] { variable };
			node.next = next;
			return node;
		}

		/// <summary>
		/// An event step that copies a string from the game's variables into the framework's.
		/// </summary>
		private static MakinomSetVariablesStep ToMakinom(string orkKey, string makinomKey, int next)
		{
			MakinomSetVariablesStep step = new MakinomSetVariablesStep();
			MakinomPlugin.MakinomSetVariable variable = new MakinomPlugin.MakinomSetVariable();
			// In this step, key is the game key that is read and makinomKey the framework key that
			// is written.
			variable.key.value = orkKey;
			variable.makinomKey.value = makinomKey;
			step.variable = new MakinomPlugin.MakinomSetVariable[] { variable };
			step.next = next;
			return step;
		}

		[Fact]
		public void MachineStepRunsSchematicAndEventGoesOnWhenMachineEnds()
		{
			LinkTests.Start(false, false);
			Maki.Game.Variables.Set("m", "from makinom");

			MakinomMachineStep machine = new MakinomMachineStep();
			machine.schematicAsset = LinkTests.Schematic(LinkTests.ToGame("m", "k", -1));
			// Starting and waiting without objects lets the step run the schematic with no machine
			// object and hold the event until the schematic ends.
			machine.startWithoutObjects = true;
			machine.waitWithoutObjects = true;
			machine.next = 1;
			ORKGameEvent asset = LinkTests.EventAsset(machine, LinkTests.ToMakinom("k", "back", 2));

			LinkTests.StartEvent(asset);
			// the machine starts with the framework's next update; the event waits for its end
			Assert.Equal("", ORK.Game.Variables.GetString("k"));
			Assert.Equal("", Maki.Game.Variables.GetString("back"));
			TestGame.Frames(3);

			// Both values arriving shows that the schematic wrote "k" before step 1 read it, so
			// the event waited for the machine.
			Assert.Equal("from makinom", ORK.Game.Variables.GetString("k"));
			Assert.Equal("from makinom", Maki.Game.Variables.GetString("back"));
		}

		[Fact]
		public void GameEventNodeStartsEventAndSchematicGoesOnWhenEventEnds()
		{
			LinkTests.Start(false, false);
			Maki.Game.Variables.Set("m", "inner");

			// the game event runs a machine of its own, so it ends a frame later
			MakinomMachineStep machine = new MakinomMachineStep();
			machine.schematicAsset = LinkTests.Schematic(LinkTests.ToGame("m", "k", -1));
			machine.startWithoutObjects = true;
			machine.next = 1;
			ORKGameEventNode eventNode = new ORKGameEventNode();
			eventNode.eventAsset = LinkTests.EventAsset(machine);
			eventNode.next = 1;
			// The node's next 1 runs FromGame, which reads "k" only after the inner event and its
			// machine have finished.
			MakinomSchematicAsset asset = LinkTests.Schematic(eventNode, LinkTests.FromGame("k", "after", -1));

			GameObject machineObject = new GameObject("Machine");
			// Playing the schematic on a plain object with Update makes it advance with the frames
			// that follow.
			new Makinom.Schematics.Schematic(asset).PlaySchematic(null, machineObject, null, false,
				MachineUpdateType.Update, 0);
			TestGame.Frames(5);

			Assert.Equal("inner", ORK.Game.Variables.GetString("k"));
			Assert.Equal("inner", Maki.Game.Variables.GetString("after"));
		}

		[Fact]
		public void GameEventNodeWithoutWaitBetweenLetsTheMachineEndAndTheCallingEventGoOn()
		{
			LinkTests.Start(false, false);
			ORK.Game.Variables.Set("k", "done");

			// the node starts an event that ends at once and hands on without waiting
			ORKGameEventNode eventNode = new ORKGameEventNode();
			eventNode.eventAsset = LinkTests.EventAsset(LinkTests.ToMakinom("k", "inner", -1));
			eventNode.waitBetween = false;
			MakinomMachineStep machine = new MakinomMachineStep();
			machine.schematicAsset = LinkTests.Schematic(eventNode);
			machine.next = 1;
			LinkTests.StartEvent(LinkTests.EventAsset(machine, LinkTests.ToMakinom("k", "after", 2)));
			TestGame.Frames(5);

			// Both copies finding "done" show that the inner event ran and that the calling event
			// got past the machine step.
			Assert.Equal("done", Maki.Game.Variables.GetString("inner"));
			Assert.Equal("done", Maki.Game.Variables.GetString("after"));
		}

		[Fact]
		public void SchematicNodesMoveObjectVariablesOfTheMachineObject()
		{
			LinkTests.Start(false, false);
			GameObject door = new GameObject("Door");
			// Both variable components share object ID "door", so the framework's and the game's
			// object variables resolve to the same door by that ID.
			door.AddComponent<Makinom.Behaviours.ObjectVariablesComponent>().objectID = "door";
			door.AddComponent<MivoDor.Behaviours.ObjectVariablesComponent>().objectID = "door";
			Maki.Game.GetObjectVariables("door").Set("hp", 3);
			ORK.Game.Scene.GetObjectVariables("door").Set("name", "Oak Door");

			// the door's framework variable into its game variables (same object on both sides)
			ORKSetVariablesNode toGame = new ORKSetVariablesNode();
			ORKPlugin.ORKSetVariable hp = new ORKPlugin.ORKSetVariable();
			// Default selections pick the machine object, the door, so "hp" moves between its two
			// variable sets; as asserted, the game reads it as float 3 and the global "hp" stays
			// 0.
			hp.type = Makinom.VariableType.Int;
			hp.variable.key.value = "hp";
			hp.variable.objectSelection = new SchematicObjectSelection();
			hp.orkKey.value = "hp";
			hp.orkOrigin = ORKPlugin.ORKVariableOrigin.Object;
			hp.orkObject = new SchematicObjectSelection();
			toGame.variable = new ORKPlugin.ORKSetVariable[] { hp };
			toGame.next = 1;
			// the door's game variable (by object ID) into a global framework variable
			ORKGetVariablesNode fromGame = new ORKGetVariablesNode();
			ORKPlugin.ORKGetVariable name = new ORKPlugin.ORKGetVariable();
			name.variable.key.value = "doorName";
			name.orkKey.value = "name";
			name.orkOrigin = ORKPlugin.ORKVariableOrigin.ObjectID;
			name.orkObjectID = new SchematicString();
			name.orkObjectID.value = "door";
			fromGame.variable = new ORKPlugin.ORKGetVariable[] { name };
			new Makinom.Schematics.Schematic(LinkTests.Schematic(toGame, fromGame)).PlaySchematic(null, door, null,
				false, MachineUpdateType.Update, 0);
			TestGame.Frames(2);

			Assert.Equal(3.0f, ORK.Game.Scene.GetObjectVariables("door").GetFloat("hp"));
			Assert.Equal(0.0f, ORK.Game.Variables.GetFloat("hp"));
			Assert.Equal("Oak Door", Maki.Game.Variables.GetString("doorName"));
		}

		[Fact]
		public void VariableStepsConvertIntsAndSingleAxesBothWays()
		{
			LinkTests.Start(false, false);
			Maki.Game.Variables.Set("n", 7);
			Maki.Game.GetObjectVariables("chest").Set("pos", new Vector3(1, 2, 3));
			Maki.Game.Variables.Set("v", new Vector3(1, 1, 1));
			ORK.Game.Variables.Set("f", 2.9f);

			MakinomGetVariablesStep get = new MakinomGetVariablesStep();
			MakinomPlugin.MakinomGetVariable intToFloat = new MakinomPlugin.MakinomGetVariable();
			// Framework int 7 arrives in the game as float 7.
			intToFloat.type = Makinom.VariableType.Int;
			intToFloat.makinomKey.value = "n";
			intToFloat.key.value = "n";
			MakinomPlugin.MakinomGetVariable axisY = new MakinomPlugin.MakinomGetVariable();
			// Only the Y axis of the chest's pos (1, 2, 3) is copied, giving game float "y" = 2.
			axisY.type = Makinom.VariableType.AxisVector3;
			axisY.axisType = Makinom.AxisType.Y;
			axisY.makinomOrigin = MakinomPlugin.MakinomVariableOrigin.ObjectID;
			axisY.makinomObjectID = new StringValue();
			axisY.makinomObjectID.value = "chest";
			axisY.makinomKey.value = "pos";
			axisY.key.value = "y";
			get.variable = new MakinomPlugin.MakinomGetVariable[] { intToFloat, axisY };
			get.next = 1;

			MakinomSetVariablesStep set = new MakinomSetVariablesStep();
			MakinomPlugin.MakinomSetVariable floatToInt = new MakinomPlugin.MakinomSetVariable();
			// Game float 2.9 stored as a framework int gives 2, so the conversion drops the
			// fraction rather than rounding to 3.
			floatToInt.type = Makinom.VariableType.Int;
			floatToInt.key.value = "f";
			floatToInt.makinomKey.value = "fi";
			MakinomPlugin.MakinomSetVariable axisZ = new MakinomPlugin.MakinomSetVariable();
			// Writing 2.9 into the Z axis of framework vector "v" replaces only Z, turning (1, 1,
			// 1) into (1, 1, 2.9).
			axisZ.type = Makinom.VariableType.AxisVector3;
			axisZ.axisType = Makinom.AxisType.Z;
			axisZ.key.value = "f";
			axisZ.makinomKey.value = "v";
			set.variable = new MakinomPlugin.MakinomSetVariable[] { floatToInt, axisZ };
			set.next = 2;
			LinkTests.StartEvent(LinkTests.EventAsset(get, set));

			// No frames pass after StartEvent, so these asserts expect both steps to have run
			// inside that call.
			Assert.Equal(7.0f, ORK.Game.Variables.GetFloat("n"));
			Assert.Equal(2.0f, ORK.Game.Variables.GetFloat("y"));
			Assert.Equal(2, Maki.Game.Variables.GetInt("fi"));
			Assert.Equal(new Vector3(1, 1, 2.9f), Maki.Game.Variables.GetVector3("v"));
		}

		[Fact]
		public void TaggedMachineStepStartsOnlyMachinesWithMatchingTagAndWaits()
		{
			LinkTests.Start(false, false);
			Maki.Game.Variables.Set("m", "door opened");
			Maki.Game.Variables.Set("m2", "wrong machine");
			Makinom.Behaviours.TaggedMachineComponent door =
				new GameObject("Door").AddComponent<Makinom.Behaviours.TaggedMachineComponent>();
			door.startSetting.tags = new string[] { "door" };
			door.schematicAsset = LinkTests.Schematic(LinkTests.ToGame("m", "k", -1));
			Makinom.Behaviours.TaggedMachineComponent other =
				new GameObject("Other").AddComponent<Makinom.Behaviours.TaggedMachineComponent>();
			other.startSetting.tags = new string[] { "other" };
			other.schematicAsset = LinkTests.Schematic(LinkTests.ToGame("m2", "k2", -1));

			MakinomTaggedMachineStep tagged = new MakinomTaggedMachineStep();
			// Only machines tagged "door" start, so the other machine's "k2" stays empty, and the
			// event waits for the door's machine before running step 1.
			tagged.all = true;
			tagged.tag = new string[] { "door" };
			tagged.next = 1;
			ORKGameEvent asset = LinkTests.EventAsset(tagged, LinkTests.ToMakinom("k", "back", 2));
			LinkTests.StartEvent(asset);
			Assert.Equal("", Maki.Game.Variables.GetString("back"));
			TestGame.Frames(3);

			Assert.Equal("door opened", ORK.Game.Variables.GetString("k"));
			Assert.Equal("", ORK.Game.Variables.GetString("k2"));
			Assert.Equal("door opened", Maki.Game.Variables.GetString("back"));
		}

		[Fact]
		public void RuntimePluginForwardsControlBlocksAndSceneChangesAsSet()
		{
			LinkTests.Start(false, false);
			// The framework-side plug-in forwards nothing back here, while the runtime plug-in
			// forwards player blocks but not camera blocks, as the next asserts show.
			this.RuntimePlugin(true, false, false);
			List<string> info = new List<string>();
			Maki.Control.SceneChangeInfo += delegate(bool inOldScene, bool beforeFade)
			{
				info.Add(inOldScene + "/" + beforeFade);
			};

			ORK.Control.SetBlockPlayer(1, true);
			ORK.Control.SetBlockCamera(1, true);
			Assert.True(Maki.Control.PlayerBlocked);
			Assert.False(Maki.Control.CameraBlocked);
			ORK.Control.SetBlockPlayer(-1, true);
			Assert.False(Maki.Control.PlayerBlocked);

			// The handler records the two bools as passed; the load type argument has no
			// counterpart in the framework's event.
			ORK.Control.FireSceneChangeInfo(true, false, SceneLoadType.SceneChange);
			ORK.Control.FireSceneChangeInfo(false, true, SceneLoadType.LoadGame);
			Assert.Equal(new string[] { "True/False", "False/True" }, info.ToArray());
		}

		[Fact]
		public void MakinomPluginForwardsControlBlocksBackWithoutEcho()
		{
			// Here the framework plug-in forwards both blocks to the game and the runtime plug-in
			// forwards player blocks back, so a player block can travel both ways.
			LinkTests.Start(true, true);
			this.RuntimePlugin(true, false, false);

			Maki.Control.SetBlockPlayer(1, true);
			Assert.True(ORK.Control.Blocked);
			Assert.True(Maki.Control.PlayerBlocked);
			Maki.Control.SetBlockCamera(1, true);
			Assert.True(ORK.Control.CameraBlocked);

			// removing the block in the game reaches the framework once
			ORK.Control.SetBlockPlayer(-1, true);
			// With +1 and -1 passed as changes, a change echoed back would leave one side blocked;
			// both sides being free after the single -1 shows that it did not come back.
			Assert.False(Maki.Control.PlayerBlocked);
			Assert.False(ORK.Control.Blocked);
		}

		[Fact]
		public void GameSaveCarriesMakinomVariablesWhenSaveMakinomIsSet()
		{
			LinkTests.Start(false, false);
			this.RuntimePlugin(false, false, true);
			// One frame passes after the plug-in is set up, since the plug-in has a
			// RegisterSaveTick handler on ORK.Core.Tick.
			TestGame.Frames(1);
			Maki.Game.Variables.Set("m", 5);
			Maki.Game.GetObjectVariables("chest").Set("open", true);

			// The save is taken before the values change, so after loading and three frames the
			// old int 5 and object bool true are expected back.
			DataObject save = ORK.SaveGame.GetSaveData();
			Maki.Game.Variables.Set("m", 9);
			Maki.Game.GetObjectVariables("chest").Set("open", false);
			ORK.SaveGame.SetLoadData(save);
			TestGame.Frames(3);

			Assert.Equal(5, Maki.Game.Variables.GetInt("m"));
			Assert.True(Maki.Game.GetObjectVariables("chest").GetBool("open"));
		}

		[Fact]
		public void MakinomSaveDataCarriesGameVariables()
		{
			LinkTests.Start(false, false);
			MakinomPlugin.Settings plugin = this.RuntimePlugin(false, false, false);
			ORK.Game.Variables.Set("quest", "started");

			// The framework-side save comes from the plug-in, and loading it restores game
			// variable "quest" and leaves the game running.
			Makinom.DataObject save = plugin.SaveGame();
			ORK.Game.Variables.Set("quest", "changed");
			plugin.LoadGame(save);
			TestGame.Frames(3);

			Assert.Equal("started", ORK.Game.Variables.GetString("quest"));
			Assert.True(ORK.Game.Running);
		}
	}
}
