/*
 * Runs step, fork, formula and equipment classes through the systems that hold them. Run saves a
 * game event with the player as actor the way the editor does, resets game variable "result" to 0,
 * plays the event for two frames and returns "result". RunFork links fork outputs 0, 1 and 2 to
 * steps setting "result" to 0, 1 and 2, so the returned value names the output taken. The
 * remaining tests check scene IDs, reflected field changes, an equipment ability learned through
 * experience and a formula reading a component field.
 */
using MivoDor.Events;
using MivoDor.Events.Steps;
using MivoDor.Formulas;
using MivoDor.Formulas.Steps;
using MivoDor.Reflection;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	/// <summary>
	/// A game's own component that a formula reads.
	/// </summary>
	public class ShieldScript : MonoBehaviour
	{
		/// <summary>
		/// The formula test subtracts this 4 from a start value of 10 and expects 6.
		/// </summary>
		public int strength = 4;
	}

	/// <summary>
	/// First-commit classes that nothing joined, reached through the parts that now hold them.
	/// </summary>
	public class JoinedClassesTests
	{
		/// <summary>
		/// A step setting the float game variable "result".
		/// </summary>
		private static ChangeGameVariableStep Result(float value)
		{
			ChangeGameVariableStep change = new ChangeGameVariableStep();
			VariableChange variable = new VariableChange();
			variable.key = "result";
			variable.type = VariableType.Float;
			variable.floatValue = value;
			change.change.change = new VariableChange[] { variable };
			return change;
		}

		/// <summary>
		/// Runs a game event with the player as actor, saved as the event editor saves it, and
		/// returns the game variable "result" it left.
		/// </summary>
		private static float Run(params BaseEventStep[] steps)
		{
			GameEvent gameEvent = new GameEvent();
			EventActor player = new EventActor();
			player.type = ActorType.Player;
			gameEvent.actor = new EventActor[] { player };
			gameEvent.step = steps;
			gameEvent.next = 0;
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			ORK.Game.Variables.Set("result", 0.0f);
			ORK.GameEventTicker.StartEvent(asset, null, null, null, null, false, null);
			TestGame.Frames(2);
			return ORK.Game.Variables.GetFloat("result");
		}

		/// <summary>
		/// A fork whose outputs 0, 1 and 2 go to steps setting "result" 0, 1 and 2.
		/// </summary>
		private static float RunFork(BaseEventForkStep fork)
		{
			// Step 0 is the fork and steps 1 to 3 set "result", so SetNext(n, n + 1) sends output
			// n to the step that writes n.
			fork.SetNext(0, 1);
			fork.SetNext(1, 2);
			fork.SetNext(2, 3);
			return JoinedClassesTests.Run(fork, Result(0), Result(1), Result(2));
		}

		[Fact]
		public void ChanceForkGoesOnWithTheRangeHoldingTheChance()
		{
			TestGame.Start();
			ChanceForkStep fork = new ChanceForkStep();
			fork.range[0].maximum = new EventFloat(20);
			fork.range = new ChanceEventNextNode[] { fork.range[0], new ChanceEventNextNode() };
			fork.range[1].minimum = new EventFloat(20);
			fork.range[1].maximum = new EventFloat(40);
			// The test pins the random value to 30, which lies inside range 1 (20 to 40), and
			// expects output 2, reading range i as output i + 1. At 50 no range holds the value
			// and output 0 is taken.
			ORK.GameSettings.minRandomRange = 30;
			ORK.GameSettings.maxRandomRange = 30;
			Assert.Equal(2, JoinedClassesTests.RunFork(fork));
			ORK.GameSettings.minRandomRange = 50;
			ORK.GameSettings.maxRandomRange = 50;
			Assert.Equal(0, JoinedClassesTests.RunFork(fork));
		}

		[Fact]
		public void QuestForksGoOnWithTheFirstValidQuestAndTaskStatus()
		{
			TestGame.Start();
			ORK.QuestTypes.Add();
			ORK.Quests.Add();
			ORK.QuestTasks.Add();
			CheckQuestStatusForkStep quest = new CheckQuestStatusForkStep();
			quest.check[0].type = QuestCheckType.Finished;
			quest.check = new CheckQuestStatusNextNode[] { quest.check[0], new CheckQuestStatusNextNode() };
			CheckQuestTaskStatusForkStep task = new CheckQuestTaskStatusForkStep();
			task.check[0].type = QuestCheckType.NotAdded;
			// Before the quest is added, no quest check holds (output 0) while task check 0,
			// NotAdded, holds (output 1). After AddQuest the default second quest check holds
			// (output 2) and no task check does (output 0).
			Assert.Equal(0, JoinedClassesTests.RunFork(quest));
			Assert.Equal(1, JoinedClassesTests.RunFork(task));

			Assert.True(ORK.Game.Quests.AddQuest(0, true, false, false));
			Assert.Equal(2, JoinedClassesTests.RunFork(quest));
			Assert.Equal(0, JoinedClassesTests.RunFork(task));
		}

		[Fact]
		public void InputKeyForkGoesOnWithThePressedKey()
		{
			TestGame.Start();
			InputKeyForkStep fork = new InputKeyForkStep();
			fork.key[0].inputKeyID = ORK.InputKeys.Add();
			ORK.InputKeys.Get(fork.key[0].inputKeyID).keyCode = KeyCode.Q;
			fork.key = new InputKeyNextNode[] { fork.key[0], new InputKeyNextNode() };
			fork.key[1].inputKeyID = ORK.InputKeys.Add();
			ORK.InputKeys.Get(fork.key[1].inputKeyID).keyCode = KeyCode.E;
			Assert.Equal(0, JoinedClassesTests.RunFork(fork));
			// Pressing E, the second key, and letting a frame pass sends the fork to output 2;
			// with no key down it takes output 0.
			Host.SetKey(KeyCode.E, true);
			TestGame.Frames(1);
			Assert.Equal(2, JoinedClassesTests.RunFork(fork));
			// E is released here so no later test sees it held.
			Host.SetKey(KeyCode.E, false);
		}

		[Fact]
		public void ChangeSceneIDsMarksAndRemovesCollectedItemsAndFinishedBattles()
		{
			TestGame.Start();
			ChangeSceneIDsStep change = new ChangeSceneIDsStep();
			change.name = new EventString("Forest");
			change.change[0].sceneID = new EventInteger(5);
			change.change = new EventSceneIDChange[] { change.change[0], new EventSceneIDChange() };
			// The first entry keeps its default type and marks item 5 collected; the second marks
			// battle 7 finished in the same scene and leaves item 7 untouched.
			change.change[1].type = SceneIDChangeType.Battle;
			change.change[1].sceneID = new EventInteger(7);
			JoinedClassesTests.Run(change);
			Assert.True(ORK.Game.Scene.IsItemCollected("Forest", 5));
			Assert.True(ORK.Game.Scene.IsBattleFinished("Forest", 7));
			Assert.False(ORK.Game.Scene.IsItemCollected("Forest", 7));

			// Setting remove on the first entry clears item 5 again, while battle 7 stays
			// finished.
			change.change[0].remove = true;
			JoinedClassesTests.Run(change);
			Assert.False(ORK.Game.Scene.IsItemCollected("Forest", 5));
			Assert.True(ORK.Game.Scene.IsBattleFinished("Forest", 7));
		}

		[Fact]
		public void ChangeFieldsSetsTheFieldsOfTheActorsComponent()
		{
			TestGame.Start();
			ORK.Game.PlayerHandler.SpawnPlayer(Vector3.zero, false, 0, false, Vector3.one);
			ChangeFieldsStep change = new ChangeFieldsStep();
			// The component is found by its full type name, and position is set as a property on
			// the player actor's Transform.
			change.name = "UnityEngine.Transform";
			EventChangeField position = new EventChangeField();
			position.fieldName = "position";
			position.isProperty = true;
			position.type = ParameterType.Vector3;
			position.vectorValue = new EventVector3();
			position.vectorValue.value = new Vector3(1, 2, 3);
			change.fields.field = new EventChangeField[] { position };
			JoinedClassesTests.Run(change);
			Assert.Equal(new Vector3(1, 2, 3), ORK.Game.GetPlayer().transform.position);
		}
		[Fact]
		public void EquipmentAbilityIsLearnedWithTheWearersExperience()
		{
			TestGame.Start();
			ORK.EquipmentParts.Add();
			Weapon sword = ORK.Weapons.Get(ORK.Weapons.Add());
			sword.partSet[0].equipPart[0] = true;
			EquipmentAbility taught = new EquipmentAbility();
			taught.ability.abilityID = BattleTests.AddAttack(1);
			taught.learnType = LevelUpType.Auto;
			taught.expID = BattleTests.EXP;
			taught.learnPoints = 5;
			sword.level[0].equipmentAbility = new EquipmentAbility[] { taught };
			AvailableEquipment available = new AvailableEquipment();
			available.equipPart = new bool[] { true };
			available.weapon = new bool[] { true };
			ORK.Classes.Get(0).availableEquipment = available;
			Combatant wearer = ORK.Combatants.Create(0, new Group(), false, false);
			wearer.Init();

			// While the sword is worn the ability is available but not yet learned; learnPoints 5
			// is met by 3 and then 2 experience (3 + 2 = 5), after which it counts as learned.
			wearer.Equipment.EquipAccess(0, new EquipShortcut(EquipSet.Weapon, 0, 1, 1), null, wearer, true);
			Assert.True(wearer.Abilities.Has(taught.ability.abilityID, 1));
			wearer.Status[BattleTests.EXP].AddValue(3, false, false, false, false, false, false, null);
			Assert.False(wearer.Abilities.HasLearned(taught.ability.abilityID, 1));
			wearer.Status[BattleTests.EXP].AddValue(2, false, false, false, false, false, false, null);
			Assert.True(wearer.Abilities.HasLearned(taught.ability.abilityID, 1));
			Assert.Equal(5, wearer.Equipment[0].Equipment.AbilityLearnPoints[0]);
		}

		[Fact]
		public void FieldValueFormulaStepUsesTheFieldOfTheCombatantsComponent()
		{
			TestGame.Start();
			ORK.Game.PlayerHandler.SpawnPlayer(Vector3.zero, false, 0, false, Vector3.one);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			player.GameObject.AddComponent<ShieldScript>();
			FieldValueStep shield = new FieldValueStep();
			shield.formulaOperator = FormulaOperator.Sub;
			shield.name = "MivoDor.Tests.ShieldScript";
			shield.field.fieldName = "strength";
			Formula formula = ORK.Formulas.Get(ORK.Formulas.Add());
			formula.step = new BaseFormulaStep[] { shield };
			formula.next = 0;

			// Sub takes ShieldScript.strength from the start value, 10 - 4 = 6; with null as the
			// first combatant the test expects 10 unchanged.
			Assert.Equal(6, formula.Calculate(new FormulaCall(10, player, player)));
			Assert.Equal(10, formula.Calculate(new FormulaCall(10, null, player)));
		}
	}
}
