/*
 * Checks that combatant HUD elements of many kinds and a quest HUD show data in a running new-UI
 * game, and that they update after the data changes. Each test sets up its data, builds the HUD
 * through ShowHUD or HUDTests.AddHUD, waits some frames and reads the texts through
 * HUDTests.ShownTexts. Element and Text fill in an element's type and its text. NewUI runs before
 * each HUD is added.
 */
using System.Collections.Generic;
using MivoDor.UI;
using Xunit;

namespace MivoDor.Tests
{
	/// <summary>
	/// The combatant HUD's console, equipment, AI, chance, research and battle value elements and
	/// the quest HUD's task requirements, shown in a running game.
	/// </summary>
	public class HUDElementKindTests
	{
		private static void NewUI()
		{
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
		}

		private static void ShowHUD(params HUDStatus[] element)
		{
			// Shows the elements for the player's combatants and waits three frames so their texts
			// are built.
			CombatantHUDSetting hud = (CombatantHUDSetting)HUDTests.AddHUD(HUDType.Combatant).settings;
			hud.player = true;
			hud.element = element;
			ORK.GUI.RecreateHUDs();
			TestGame.Frames(3);
		}

		private static HUDStatus Element(HUDStatusType type)
		{
			HUDStatus element = new HUDStatus();
			element.type = type;
			return element;
		}

		private static StatusTextHUD Text(string text)
		{
			StatusTextHUD statusText = new StatusTextHUD();
			// Only the first language's text is set.
			statusText.text[0] = text;
			return statusText;
		}

		[Fact]
		public void ConsoleEquipmentAIChanceAndResearchElementsFollowTheCombatant()
		{
			TestGame.Start();
			HUDElementKindTests.HUDStatusElementsSetup();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			leader.AI.AddAIBehaviourSlots(1);
			leader.AI.AddAIRulesetSlots(1);
			// Research tree 0 is added to the leader; its one item is started later.
			leader.Research.Add(0);
			leader.Abilities.Learn(0, 1, false, false);

			HUDStatus console = HUDElementKindTests.Element(HUDStatusType.Console);
			console.console = new CombatantConsoletHUD();
			HUDStatus equipment = HUDElementKindTests.Element(HUDStatusType.Equipment);
			equipment.equipment = new EquipmentHUD();
			equipment.equipment.text = HUDElementKindTests.Text("%pn: %n");
			HUDStatus behaviour = HUDElementKindTests.Element(HUDStatusType.AIBehaviour);
			behaviour.aiBehaviour = new AIBehaviourHUD();
			behaviour.aiBehaviour.text = HUDElementKindTests.Text("Behaviour %: %n");
			HUDStatus ruleset = HUDElementKindTests.Element(HUDStatusType.AIRuleset);
			ruleset.aiRuleset = new AIRulesetHUD();
			ruleset.aiRuleset.text = HUDElementKindTests.Text("Ruleset %: %n");
			HUDStatus chance = HUDElementKindTests.Element(HUDStatusType.HitChance);
			chance.chance = new ChanceHUD();
			chance.chance.text = new ChanceDisplay("Hit %");
			HUDStatus critical = HUDElementKindTests.Element(HUDStatusType.CriticalChance);
			critical.chance = new ChanceHUD();
			critical.chance.text = new ChanceDisplay("Critical %");
			HUDStatus research = HUDElementKindTests.Element(HUDStatusType.Research);
			research.research = new ResearchItemHUD();
			research.research.display.informationText = new TextHUD();
			// %n is the research item's name, %p its progress and %pm its duration, giving
			// "Smithing 0/5".
			research.research.display.informationText.text[0] = "%n %p/%pm";
			HUDElementKindTests.ShowHUD(console, equipment, behaviour, ruleset, chance, critical, research);
			List<string> shown = HUDTests.ShownTexts();
			// Before any change each slot shows Empty, and the chance and research texts aren't
			// shown yet.
			Assert.Contains("Hand: Empty", shown);
			Assert.Contains("Behaviour 0: Empty", shown);
			Assert.Contains("Ruleset 0: Empty", shown);
			Assert.DoesNotContain("Hit 75", shown);
			Assert.DoesNotContain("Smithing 0/5", shown);

			leader.Console.AddLine("Leader hit", 0);
			// Weapon 0, the sword, is added with quantity 1 and then equipped into part 0.
			leader.Inventory.Add(new EquipShortcut(EquipSet.Weapon, 0, 1, 1), false, false, false);
			Assert.True(leader.Equipment.EquipAccess(0, leader.Inventory.Weapons.Get(0), leader, leader, true));
			Assert.True(leader.AI.EquipAIBehaviourAccess(0, 0, false, false, false));
			Assert.True(leader.AI.EquipAIRulesetAccess(0, 0, false, false, false));
			Assert.True(leader.Research.Get(0).GetItems()[0].StartResearch());
			// A preview of the leader using ability 0 on itself shows the hit and critical chances
			// of 75 and 10 set on the heal.
			ORK.GUI.Tooltip.Preview = new PreviewSelection(leader, null, leader.Abilities.Get(0), false);
			TestGame.Frames(3);
			shown = HUDTests.ShownTexts();
			Assert.Contains("Leader hit", shown);
			Assert.Contains("Hand: Sword", shown);
			Assert.Contains("Behaviour 0: Careful", shown);
			Assert.Contains("Ruleset 0: Healer", shown);
			Assert.Contains("Hit 75", shown);
			Assert.Contains("Critical 10", shown);
			Assert.Contains("Smithing 0/5", shown);
		}

		/// <summary>
		/// A hand part with a sword for the hero's class, an AI behaviour and ruleset, a research
		/// tree with one item, a heal with a hit chance, then a new game.
		/// </summary>
		private static void HUDStatusElementsSetup()
		{
			HUDElementKindTests.NewUI();
			ORK.EquipmentParts.Get(ORK.EquipmentParts.Add()).languageInfo[0].name = "Hand";
			Weapon sword = ORK.Weapons.Get(ORK.Weapons.Add());
			sword.languageInfo[0].name = "Sword";
			// The sword fits equipment part 0, and class 0 allows both that part and weapon 0.
			sword.partSet[0].equipPart[0] = true;
			AvailableEquipment available = new AvailableEquipment();
			available.equipPart = new bool[] { true };
			available.weapon = new bool[] { true };
			ORK.Classes.Get(0).availableEquipment = available;
			ORK.AITypes.Add();
			ORK.AIBehaviours.Get(ORK.AIBehaviours.Add()).languageInfo[0].name = "Careful";
			ORK.AIRulesets.Get(ORK.AIRulesets.Add()).languageInfo[0].name = "Healer";
			ResearchItemSetting item = new ResearchItemSetting();
			((NoneResearchItem)item.settings).languageInfo[0].name = "Smithing";
			item.durationType = ResearchItemDuration.Time;
			// A time duration of 5 gives the "/5" of "Smithing 0/5".
			item.duration = new FloatValue(5);
			ORK.ResearchTrees.Get(ORK.ResearchTrees.Add()).item = new ResearchItemSetting[] { item };
			Ability heal = ORK.Abilities.Get(0);
			heal.level[0].active = new ActiveAbility();
			heal.level[0].active.targetSettings.type = TargetType.Ally;
			heal.level[0].active.useHitChance = true;
			heal.level[0].active.hitChance = new FloatValue(75);
			heal.level[0].active.hasCritical = true;
			heal.level[0].active.criticalChance = new FloatValue(10);
			// The new game starts only after all settings above are changed.
			ORK.Game.NewGame(false);
		}

		[Fact]
		public void BattleValueElementsShowTheTurnsActionTimeActionsAndMoveRange()
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			HUDElementKindTests.NewUI();
			ORK.BattleSystem.turnBased.actionsPerTurn.useActionTime = true;
			// An action time of 2 per turn is shown as "Time 2.0/2.0" at the start.
			ORK.BattleSystem.turnBased.actionsPerTurn.actionTime = new FloatValue(2);
			player.Setting.bonus.useCustomBonus = true;
			player.Setting.bonus.custom = new MivoDor.Bonus.StatusBonusSetting();
			// A bonus of 3 on the grid move range, which ResetStatus applies, giving "Move 3/3".
			player.Setting.bonus.custom.gridMoveRangeBonus = 3;
			player.Status.ResetStatus();
			HUDStatus time = HUDElementKindTests.Element(HUDStatusType.ActionTime);
			time.actionTime = new ActionTimeHUD();
			time.actionTime.text = HUDElementKindTests.Text("Time %/%m");
			HUDStatus actions = HUDElementKindTests.Element(HUDStatusType.ActionsPerTurn);
			actions.actionsPerTurn = new ActionsPerTurnHUD();
			// %u is the actions used and % the actions per turn: 0 used of 1.
			actions.actionsPerTurn.text = HUDElementKindTests.Text("Actions %u/%");
			HUDStatus move = HUDElementKindTests.Element(HUDStatusType.GridMoveRange);
			move.gridMoveRange = new GridMoveRangeHUD();
			move.gridMoveRange.text = HUDElementKindTests.Text("Move %/%m");
			HUDElementKindTests.ShowHUD(time, actions, move);

			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			Assert.True(BattleTests.WaitForMenu(player));
			TestGame.Frames(2);
			List<string> shown = HUDTests.ShownTexts();
			Assert.Contains("Time 2.0/2.0", shown);
			Assert.Contains("Actions 0/1", shown);
			Assert.Contains("Move 3/3", shown);

			TestGame.Frames(30);
			// After 30 frames the shown time is the current action time, which has dropped below
			// 2.0.
			Assert.Contains("Time " + player.Battle.ActionTime.ToString("0.0") + "/2.0", HUDTests.ShownTexts());
			Assert.DoesNotContain("Time 2.0/2.0", HUDTests.ShownTexts());
		}

		[Fact]
		public void TimeBarAndCastTimeElementsFollowAnActiveTimeBattle()
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			HUDElementKindTests.NewUI();
			ORK.BattleSystem.activeTime.timebarSpeed = 1000;
			ActiveAbility attack = ORK.Abilities.Get(player.Abilities.GetCurrentBaseAttack().ID).level[0].active;
			attack.ownCastTime = true;
			attack.castTime = new CastTimeSettings();
			attack.castTime.useCastTime = true;
			// The base attack gets its own cast time of 2, shown as the maximum "/2.0".
			attack.castTime.castTimeValue = new FloatValue(2);
			HUDStatus bar = HUDElementKindTests.Element(HUDStatusType.TimeBar);
			bar.timebar = new HUDStatusList();
			bar.timebar.text = HUDElementKindTests.Text("ATB %/%m");
			HUDStatus cast = HUDElementKindTests.Element(HUDStatusType.CastTime);
			cast.castTime = new HUDStatusList();
			cast.castTime.text = HUDElementKindTests.Text("Cast %/%m");
			HUDElementKindTests.ShowHUD(bar, cast);

			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.ActiveTime, 1).Interact());
			// the HUD shows a frame's values in the next frame
			TestGame.Frames(20);
			// The bar value is read one frame before the HUD shows it.
			string shown = "ATB " + player.Battle.ActionBar.ToString("0.0") + "/1000.0";
			TestGame.Frames(1);
			Assert.Contains(shown, HUDTests.ShownTexts());
			Assert.True(BattleTests.WaitForMenu(player));
			BattleTests.ChooseAttack(player);
			TestGame.Frames(30);
			// Thirty frames into the cast the value is read, again one frame before the HUD shows
			// it, and it differs from 0.0.
			shown = "Cast " + player.Actions.CastTime.ToString("0.0") + "/2.0";
			TestGame.Frames(1);
			Assert.Contains(shown, HUDTests.ShownTexts());
			Assert.DoesNotContain("Cast 0.0/2.0", HUDTests.ShownTexts());
		}

		[Fact]
		public void QuestHUDShowsEachTaskRequirementAndItsProgress()
		{
			TestGame.Start();
			HUDElementKindTests.NewUI();
			ORK.QuestTypes.Add();
			QuestSetting quest = ORK.Quests.Get(ORK.Quests.Add());
			quest.languageInfo[0].name = "Herbs";
			QuestTaskSetting task = ORK.QuestTasks.Get(ORK.QuestTasks.Add());
			task.languageInfo[0].name = "Collect";
			// The task activates with the quest, so its requirement shows as soon as the quest is
			// added.
			task.autoActivate = true;
			QuestItemRequirement antidotes = new QuestItemRequirement();
			// Item 2 is the antidote, and the task needs 3 of them.
			antidotes.id = 2;
			antidotes.quantity = 3;
			task.finishRequirements.item = new QuestItemRequirement[] { antidotes };
			QuestHUDSetting hud = (QuestHUDSetting)HUDTests.AddHUD(HUDType.Quest).settings;
			hud.element = new HUDQuest[] { new HUDQuest() };
			ORK.GUI.RecreateHUDs();
			// Quest 0 is the one added above.
			Assert.True(ORK.Game.Quests.AddQuest(0, false, false, false));
			TestGame.Frames(3);
			Assert.Contains("- Collect", HUDTests.ShownTexts());
			Assert.Contains("Antidote 0/3", HUDTests.ShownTexts());

			// One antidote raises the shown progress to 1/3.
			ORK.Game.ActiveGroup.Leader.Inventory.Add(new ItemShortcut(2, 1), false, false, false);
			TestGame.Frames(3);
			Assert.Contains("Antidote 1/3", HUDTests.ShownTexts());
		}
	}
}
