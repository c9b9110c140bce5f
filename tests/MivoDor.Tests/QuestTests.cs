/*
 * Checks quest progress through adding, finishing, failing and saving. Each test builds quest and
 * task settings in code through the helpers and adds the quest to the running game. It then
 * changes inventory, counts, variables or event steps and reads task and quest state. AddTask
 * makes tasks that activate and finish on their own, so a task finishes as soon as its finish
 * requirements are met, with no separate call. Quests and tasks are looked up by index, so the
 * order in which settings are added decides which ID a test refers to.
 */
using MivoDor.Events;
using MivoDor.Events.Steps;
using MivoDor.UI;
using Xunit;

namespace MivoDor.Tests
{
	public class QuestTests
	{
		/// <summary>
		/// Item IDs used by the tests: Ether is the reward item and Antidote the collected one.
		/// </summary>
		private const int Ether = 1;

		private const int Antidote = 2;

		private static QuestSetting AddQuest(string name)
		{
			QuestSetting quest = ORK.Quests.Get(ORK.Quests.Add());
			quest.languageInfo[0].name = name;
			return quest;
		}

		private static QuestTaskSetting AddTask(int questID)
		{
			QuestTaskSetting task = ORK.QuestTasks.Get(ORK.QuestTasks.Add());
			task.questID = questID;
			// Auto activation and finishing let the tests see a task change state from inventory
			// or count changes alone.
			task.autoActivate = true;
			task.autoFinish = true;
			return task;
		}

		private static QuestItemRequirement Needs(ItemDropType type, int id, int quantity)
		{
			QuestItemRequirement item = new QuestItemRequirement();
			item.type = type;
			item.id = id;
			item.quantity = quantity;
			return item;
		}

		private static ItemGain Gain(int itemID, int quantity)
		{
			ItemGain gain = new ItemGain();
			gain.id = itemID;
			gain.quantityValue = new FloatValue(quantity);
			return gain;
		}

		[Fact]
		public void CollectingTheItemsFinishesTaskAndQuestWithRewardsAndNotification()
		{
			TestGame.Start();
			Inventory inventory = ORK.Game.ActiveGroup.Leader.Inventory;
			ORK.QuestTypes.Add();
			QuestSetting setting = QuestTests.AddQuest("Herbs");
			setting.reward.item = new ItemGain[] { QuestTests.Gain(Ether, 2) };
			QuestTaskSetting task = QuestTests.AddTask(0);
			task.finishRequirements.item = new QuestItemRequirement[] { QuestTests.Needs(ItemDropType.Item, Antidote, 3) };
			task.reward.item = new ItemGain[] { QuestTests.Gain(Ether, 1) };
			ORK.QuestSettings.questNotifications.questAdded.show = true;
			ORK.QuestSettings.questNotifications.questAdded.canAccept = true;
			// All antidotes are removed and one is added, so the count starts at exactly 1 of the
			// 3 needed, whatever the starting inventory held.
			inventory.Remove(new ItemShortcut(Antidote, 1), inventory.GetCount(new ItemShortcut(Antidote, 1)), false, false);
			inventory.Add(new ItemShortcut(Antidote, 1), false, false, false);
			int ethers = inventory.GetCount(new ItemShortcut(Ether, 1));

			Assert.True(ORK.Game.Quests.AddQuest(0, false, true, false));
			// Adding a quest the game already holds returns false.
			Assert.False(ORK.Game.Quests.AddQuest(0, false, true, false));
			// A frame passes so the quest-added notification is shown as the focused dialogue.
			TestGame.Frames(1);
			Assert.Equal("Herbs added", ((DialogueContent)ORK.GUI.Focus.Content).Text);
			Quest quest = ORK.Game.Quests.GetQuest(0);
			Assert.True(quest.IsActive());
			Assert.True(ORK.Game.Quests.GetTask(0).IsActive());

			inventory.Add(new ItemShortcut(Antidote, 1), false, false, false);
			Assert.True(ORK.Game.Quests.GetTask(0).IsActive());
			// The third antidote meets the need of 3, so the task finishes. With its only task
			// done, the quest finishes too.
			inventory.Add(new ItemShortcut(Antidote, 1), false, false, false);

			Assert.True(ORK.Game.Quests.GetTask(0).IsFinished());
			Assert.True(quest.IsFinished());
			// Rewards are 1 Ether from the task plus 2 from the quest, so the count rises by 3
			// over the value taken before.
			Assert.Equal(ethers + 3, inventory.GetCount(new ItemShortcut(Ether, 1)));

			// The finished states must survive a save, a Clear and a load.
			DataObject data = ORK.Game.Quests.SaveGame();
			ORK.Game.Quests.Clear();
			Assert.False(ORK.Game.Quests.HasQuest(0));
			ORK.Game.Quests.LoadGame(data);
			Assert.True(ORK.Game.Quests.GetQuest(0).IsFinished());
			Assert.True(ORK.Game.Quests.GetTask(0).IsFinished());
		}

		[Fact]
		public void QuestConditionRefusesUntilMetAndFailingTaskFailsTheQuest()
		{
			TestGame.Start();
			ORK.QuestTypes.Add();
			QuestTests.AddQuest("First");
			QuestSetting second = QuestTests.AddQuest("Second");
			CheckQuestStatus firstFinished = new CheckQuestStatus();
			firstFinished.questID = 0;
			firstFinished.type = QuestCheckType.Finished;
			// The second quest may only be added once quest 0 is finished.
			second.questRequirement.questStatus = new CheckQuestStatus[] { firstFinished };
			QuestTaskSetting task = QuestTests.AddTask(1);
			// autoFail together with failQuest makes a failed task fail its quest as well.
			task.autoFail = true;
			task.failQuest = true;
			QuestCountRequirement wolves = new QuestCountRequirement();
			wolves.tag = "wolf";
			wolves.targetCount = 2;
			task.finishRequirements.count = new QuestCountRequirement[] { wolves };
			VariableCheck escaped = new VariableCheck();
			escaped.key = "escaped";
			escaped.type = VariableType.Bool;
			task.failRequirements.variables.condition = new VariableCheck[] { escaped };

			// Quest 1 is refused before quest 0 exists, and refused while quest 0 is only added.
			// It is accepted after SetFinished.
			Assert.False(ORK.Game.Quests.AddQuest(1, false, false, false));
			ORK.Game.Quests.AddQuest(0, false, false, false);
			Assert.False(ORK.Game.Quests.AddQuest(1, false, false, false));
			ORK.Game.Quests.GetQuest(0).SetFinished(ORK.Game.ActiveGroup.Leader, false, false, true, true, true);
			Assert.True(ORK.Game.Quests.AddQuest(1, false, false, false));

			// The second quest's task is task setting 0, since it is the only task added.
			QuestTask wolfTask = ORK.Game.Quests.GetTask(0);
			wolfTask.ChangeCount("wolf", 1, FormulaOperator.Add);
			Assert.True(wolfTask.IsActive());
			// Setting the variable meets the fail requirement while only one of two wolves is
			// counted. The task fails and takes quest 1 with it.
			ORK.Game.Variables.Set("escaped", true);
			Assert.True(wolfTask.IsFailed());
			Assert.True(ORK.Game.Quests.GetQuest(1).IsFailed());
			// A failed task stays failed even when the count then reaches its target of 2.
			wolfTask.ChangeCount("wolf", 1, FormulaOperator.Add);
			Assert.True(wolfTask.IsFailed());
		}

		/// <summary>
		/// Builds one event step that changes the wolf count by the operator and value and then
		/// goes to step next. The last step below uses -1 as next.
		/// </summary>
		private static ChangeQuestTaskCountStep CountStep(FormulaOperator op, int value, int next)
		{
			ChangeQuestTaskCountStep step = new ChangeQuestTaskCountStep();
			step.tag = "wolf";
			step.countOperator = op;
			step.changeValue = new EventInteger(value);
			step.next = next;
			return step;
		}

		[Fact]
		public void AnEventTakingTheCountModuloZeroKeepsTheCountAndGoesOn()
		{
			TestGame.Start();
			ORK.QuestTypes.Add();
			QuestTests.AddQuest("Wolves");
			QuestCountRequirement wolves = new QuestCountRequirement();
			wolves.tag = "wolf";
			wolves.targetCount = 2;
			QuestTests.AddTask(0).finishRequirements.count = new QuestCountRequirement[] { wolves };
			ORK.Game.Quests.AddQuest(0, false, false, false);

			GameEvent gameEvent = new GameEvent();
			// Trace: add 1 gives count 1, modulo 0 must leave it at 1 and go on, and the last add
			// gives 2, the target, so the task finishes. If the modulo step stopped the event or
			// reset the count, the count would end at 1 and the task would stay active.
			gameEvent.step = new BaseEventStep[] { QuestTests.CountStep(FormulaOperator.Add, 1, 1),
				QuestTests.CountStep(FormulaOperator.Modulo, 0, 2), QuestTests.CountStep(FormulaOperator.Add, 1, -1) };
			gameEvent.next = 0;
			gameEvent.StartEvent(null, null, null, null, null, false, null);
			// The whole event runs inside StartEvent, with no frames passing, and is done when it
			// returns.
			Assert.False(gameEvent.Executing);
			Assert.True(ORK.Game.Quests.GetTask(0).IsFinished());
		}

		[Fact]
		public void EquipmentBelowTheMinimumLevelDoesNotCount()
		{
			TestGame.Start();
			Inventory inventory = ORK.Game.ActiveGroup.Leader.Inventory;
			Weapon weapon = ORK.Weapons.Get(ORK.Weapons.Add());
			// The weapon gets a second level so that a level-2 copy can be added. blade.level 2 is
			// the minimum level that counts.
			weapon.level = new EquipmentLevel[] { weapon.level[0], new EquipmentLevel() };
			ORK.QuestTypes.Add();
			QuestTests.AddQuest("Blade");
			QuestTaskSetting task = QuestTests.AddTask(0);
			QuestItemRequirement blade = QuestTests.Needs(ItemDropType.Weapon, 0, 1);
			blade.level = 2;
			blade.collect = true;
			task.finishRequirements.item = new QuestItemRequirement[] { blade };
			ORK.Game.Quests.AddQuest(0, false, false, false);

			// The only difference between the two adds is the third shortcut argument, 1 then 2.
			// Only the second weapon meets the minimum and finishes the task.
			inventory.Add(new EquipShortcut(EquipSet.Weapon, 0, 1, 1), false, false, false);
			Assert.True(ORK.Game.Quests.GetTask(0).IsActive());
			inventory.Add(new EquipShortcut(EquipSet.Weapon, 0, 2, 1), false, false, false);
			Assert.True(ORK.Game.Quests.GetTask(0).IsFinished());
		}
	}
}
