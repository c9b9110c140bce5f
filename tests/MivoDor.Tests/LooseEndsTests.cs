/*
 * Checks random battle areas placing enemies at battle spots, a status change playing the target's
 * sound by sound type, an event step counting toward a quest task, and the turn order preview
 * honouring status effects that block turn changes. Setup comes from the BattleTests,
 * BattleFlowTests and SceneTests helpers, and the two theories run once for each bool.
 */
using MivoDor.Behaviours;
using MivoDor.Events;
using MivoDor.Events.Steps;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	/// <summary>
	/// Parts that nothing joined: random battle spots, combatant sounds by status changes, quest task
	/// counters and the turn order preview.
	/// </summary>
	public class LooseEndsTests
	{
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ARandomBattlePlacesTheCombatantsAtItsArenasSpots(bool ownArena)
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			GameObject player = SceneTests.SpawnPlayer(Vector3.zero);
			BattleComponent arena = new GameObject("Arena").AddComponent<BattleComponent>();
			// The arena has its own single enemy spot at (20, 0, 0), which is used when ownArena
			// passes the arena as the area's battle component object.
			arena.ownSpots = true;
			arena.enemySpot = new GameObject[] { new GameObject("Enemy Spot") };
			arena.enemySpot[0].transform.position = new Vector3(20, 0, 0);
			// without an arena, a battle component is made at the player for the default spots
			ORK.BattleSpots.enemySpot = new GroupSpots[] { new GroupSpots() };
			ORK.BattleSpots.enemySpot[0].spot = new Vector3[] { new Vector3(0, 0, 3) };
			RandomBattleArea area = new GameObject("Random").AddComponent<RandomBattleArea>();
			area.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			// A zero check interval and move distance, with a battle chance of 100, let the area
			// start a battle within the three frames the test waits.
			area.checkInterval = 0;
			area.minMoveCheckDistance = 0;
			area.battleChance = 100;
			area.combatant[0].combatantID = enemy.Setting.RealID;
			area.combatant[0].factionID = 1;
			area.battleComponentObject = ownArena ? arena.gameObject : null;
			TestGame.Frames(3);

			Assert.True(ORK.Battle.IsBattleRunning());
			Combatant target = ORK.Battle.Combatants.Find(c => c.Group != ORK.Game.ActiveGroup);
			Assert.Equal(ownArena ? new Vector3(20, 0, 0) : new Vector3(0, 0, 3), target.GameObject.transform.position);
		}

		[Fact]
		public void AHitPlaysTheTargetsSoundOfTheStatusChangesSoundType()
		{
			Combatant enemy = BattleTests.SetUp(0, 0);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleFlowTests.Keys();
			AnimationSetting animations = ORK.Animations.Get(ORK.Animations.Add());
			animations.sound = new MivoDor.Animations.Sound[] { new MivoDor.Animations.Sound() };
			animations.sound[0].audioClip = AudioClip.Create("Ouch", 100, 1, 100, false);
			// The enemy's animation setting becomes the one just added, at the last index, whose
			// single sound is the test clip.
			enemy.Setting.animationID = new int[] { ORK.Animations.Count - 1 };
			StatusChange hit = ORK.Abilities.Get(player.Setting.baseAttack[0].abilityID).level[0].active.targetChange[0];
			// The first target change of the player's base attack now plays the target's sound by
			// its sound type, so the hit is expected to start the enemy's audio source.
			hit.audioSetting.useSoundType = true;
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			Combatant target = ORK.Battle.Combatants.Find(c => c != player);
			Assert.False(target.Object.GetAudioSource().isPlaying);

			BattleFlowTests.Attack(player);
			TestGame.Frames(3);
			Assert.True(target.Object.GetAudioSource().isPlaying);
		}

		[Fact]
		public void AnEventStepCountsTheQuestTasksCountRequirement()
		{
			TestGame.Start();
			ORK.Quests.Add();
			QuestTaskSetting task = ORK.QuestTasks.Get(ORK.QuestTasks.Add());
			task.autoActivate = true;
			task.autoFinish = true;
			QuestCountRequirement wolves = new QuestCountRequirement();
			// The task activates and finishes on its own once the count tagged "wolf" reaches 2;
			// the step adds 2 to that tag, and the Auto event runs it within three frames.
			wolves.tag = "wolf";
			wolves.targetCount = 2;
			task.finishRequirements.count = new QuestCountRequirement[] { wolves };
			Assert.True(ORK.Game.Quests.AddQuest(0, false, false, false));
			ChangeQuestTaskCountStep step = new ChangeQuestTaskCountStep();
			step.tag = "wolf";
			step.changeValue.value = 2;
			GameEvent gameEvent = new GameEvent();
			gameEvent.step = new BaseEventStep[] { step };
			gameEvent.next = 0;
			EventInteraction interaction = new GameObject("Hunt").AddComponent<EventInteraction>();
			interaction.startType = EventStartType.Auto;
			interaction.eventAsset = ScriptableObject.CreateInstance<ORKGameEvent>();
			interaction.eventAsset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			TestGame.Frames(3);

			Assert.True(ORK.Game.Quests.GetTask(0).IsFinished());
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void TheTurnOrderPreviewLeavesAnImmuneTargetsTurnAlone(bool remove)
		{
			Combatant enemy = BattleTests.SetUp(10, 1);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			TurnBasedOrderChanges changes = ORK.Abilities.Get(player.Setting.baseAttack[0].abilityID).level[0].active.turnBasedOrderChanges;
			// The theory either removes the target's turn or moves its order by 1, and the effect
			// blocks exactly that change, so in both cases the preview is expected to show no
			// removed turn and a change of 0.
			changes.removeTurnOrder = remove;
			changes.changeOrder = !remove;
			changes.changeValue = new FloatValue(1);
			StatusEffectSetting effect = ORK.StatusEffects.Get(ORK.StatusEffects.Add());
			effect.noTurnRemove = remove;
			effect.noTurnOrderChange = !remove;
			BattleFlowTests.Keys();
			ORK.GUI.Settings.preview.targetSelectionPreview = true;
			ORK.GUI.Settings.preview.onlyPlayerGroup = false;
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			Assert.True(BattleTests.WaitForMenu(player));
			Combatant target = ORK.Battle.Combatants.Find(c => c != player);
			// The effect is added after the menu opens and before Return is pressed, so the
			// preview sees it.
			target.Status.Effects.Add(effect.RealID, null, null, true, false, null);
			SceneTests.Press(KeyCode.Return);

			Assert.True(target.Status.PreviewAvailable);
			Assert.False(target.Status.Preview.removeTurn);
			Assert.Equal(0, target.Status.Preview.turnValueChange);
		}
	}
}
