using System.Collections.Generic;
using MivoDor.UI;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public class HUDTests
	{
		private static T AddHUD<T>(HUDType type) where T : BaseHUDSetting
		{
			HUDSetting hud = ORK.HUDs.Get(ORK.HUDs.Add());
			hud.type = type;
			hud.EditorAutoSetup("settings");
			return (T)hud.settings;
		}

		private static List<string> ShownTexts()
		{
			List<string> list = new List<string>();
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

			CombatantHUDSetting combatant = HUDTests.AddHUD<CombatantHUDSetting>(HUDType.Combatant);
			combatant.player = true;
			HUDStatus value = new HUDStatus();
			value.status = new HUDStatusList();
			combatant.element = new HUDStatus[] { value };

			HUDTests.AddHUD<ConsoleHUDSetting>(HUDType.Console);

			InformationHUDSetting information = HUDTests.AddHUD<InformationHUDSetting>(HUDType.Information);
			information.updateByVariables = true;
			HUDText text = new HUDText();
			text.text[0] = "Quest: #varstringquest#";
			information.element = new HUDText[] { text };

			ORK.GUI.RecreateHUDs();
			TestGame.Frames(3);
			string name = ORK.StatusValues.GetName(0);
			int before = leader.Status[0].GetValue();
			Assert.True(ORK.GUI.AnyHUD);
			Assert.Contains(name + ": " + before, HUDTests.ShownTexts());
			Assert.Contains("Quest: ", HUDTests.ShownTexts());

			// the HUDs follow the status value, the console and the variables
			leader.Status[0].SetBaseValue(leader.Status[0].GetBaseValue() + 5);
			ORK.Game.Console.AddLine("Found a potion", 0);
			ORK.Game.Variables.Set("quest", "Find the key");
			TestGame.Frames(3);
			List<string> shown = HUDTests.ShownTexts();
			Assert.Contains(name + ": " + (before + 5), shown);
			Assert.Contains("Found a potion", shown);
			Assert.Contains("Quest: Find the key", shown);
		}
	}
}
