/*
 * Builds four HUDs (combatant, console, information and quest) on the new UI system and checks
 * what they display by reading the active Text components under the GUI canvas. The test registers
 * each HUD through AddHUD and recreates the HUDs. It then changes the leader's first status value,
 * the console, a game variable and the quests, and expects the shown texts to follow within a few
 * frames. Finally it taps the console's toggle key twice, hiding and then showing that HUD.
 */
using System.Collections.Generic;
using MivoDor.UI;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class HUDTests
	{
		internal static HUDSetting AddHUD(HUDType type)
		{
			// Add returns the new HUD's index, which Get turns into the setting. The type is set
			// before EditorAutoSetup, and the test later casts settings to the class of that type.
			HUDSetting hud = ORK.HUDs.Get(ORK.HUDs.Add());
			hud.type = type;
			hud.EditorAutoSetup("settings");
			return hud;
		}

		internal static List<string> ShownTexts()
		{
			List<string> list = new List<string>();
			// Passing false leaves out Text components on inactive objects, so a hidden HUD's
			// texts are missing from the list.
			foreach(UnityEngine.UI.Text text in ORK.GUI.Canvas.GetComponentsInChildren<UnityEngine.UI.Text>(false))
			{
				list.Add(text.text);
			}
			return list;
		}

		[Fact]
		public void HUDsAreCreatedAndShowTheirContent()
		{
			TestGame.Start();
			// the HUDs are checked through the texts of the new UI
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			Combatant leader = ORK.Game.ActiveGroup.Leader;

			CombatantHUDSetting combatant = (CombatantHUDSetting)HUDTests.AddHUD(HUDType.Combatant).settings;
			combatant.player = true;
			HUDStatus value = new HUDStatus();
			value.status = new HUDStatusList();
			// One element showing a status list; the test expects it to render as "name: value"
			// for status 0 of the leader.
			combatant.element = new HUDStatus[] { value };

			HUDSetting console = HUDTests.AddHUD(HUDType.Console);
			InputKey key = ORK.InputKeys.Get(ORK.InputKeys.Add());
			key.keyCode = KeyCode.H;
			console.toggleKey.useKey = true;
			// The console toggles with H, linked through the real ID of the newly added input key.
			console.toggleKey.keyID = key.RealID;

			InformationHUDSetting information = (InformationHUDSetting)HUDTests.AddHUD(HUDType.Information).settings;
			information.updateByVariables = true;
			HUDText text = new HUDText();
			// The variable is still unset here, so the first check finds only "Quest: " and no
			// quest name.
			text.text[0] = "Quest: #varstringquest#";
			information.element = new HUDText[] { text };

			QuestHUDSetting quest = (QuestHUDSetting)HUDTests.AddHUD(HUDType.Quest).settings;
			quest.element = new HUDQuest[] { new HUDQuest() };
			int questID = ORK.Quests.Add();
			ORK.Quests.Get(questID).languageInfo[0].name = "Find the key";

			ORK.GUI.RecreateHUDs();
			TestGame.Frames(3);
			string name = ORK.StatusValues.GetName(0);
			int before = leader.Status[0].GetValue();
			Assert.True(ORK.GUI.AnyHUD);
			// Three frames after RecreateHUDs give the new HUDs time to build their texts before
			// they are read.
			Assert.Contains(name + ": " + before, HUDTests.ShownTexts());
			Assert.Contains("Quest: ", HUDTests.ShownTexts());
			Assert.DoesNotContain("Find the key", HUDTests.ShownTexts());

			// the HUDs follow the status value, the console, the variables and the quests
			leader.Status[0].SetBaseValue(leader.Status[0].GetBaseValue() + 5);
			ORK.Game.Console.AddLine("Found a potion", 0);
			ORK.Game.Variables.Set("quest", "Find the key");
			ORK.Game.Quests.AddQuest(questID, true, false, false);
			TestGame.Frames(3);
			List<string> shown = HUDTests.ShownTexts();
			// The base value rose by 5, so if before is 20 the expected text ends in ": 25".
			Assert.Contains(name + ": " + (before + 5), shown);
			Assert.Contains("Found a potion", shown);
			Assert.Contains("Quest: Find the key", shown);
			Assert.Contains("Find the key", shown);

			// the console HUD's toggle key hides and shows it
			Host.SetKey(KeyCode.H, true);
			TestGame.Frames(1);
			Host.SetKey(KeyCode.H, false);
			TestGame.Frames(2);
			Assert.DoesNotContain("Found a potion", HUDTests.ShownTexts());
			Assert.Contains("Quest: Find the key", HUDTests.ShownTexts());
			Host.SetKey(KeyCode.H, true);
			TestGame.Frames(1);
			Host.SetKey(KeyCode.H, false);
			TestGame.Frames(2);
			Assert.Contains("Found a potion", HUDTests.ShownTexts());
		}
	}
}
