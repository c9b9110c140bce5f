using System.Collections.Generic;
using MivoDor.Behaviours;
using MivoDor.Menu;
using MivoDor.Menu.Parts;
using MivoDor.Shop;
using MivoDor.UI;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	/// <summary>
	/// Boxes, HUDs and dialogues reached by the player's keys.
	/// </summary>
	public class GUIFlowTests
	{
		/// <summary>
		/// Starts the game with the menu keys: Return accepts, Escape cancels, the arrows move.
		/// </summary>
		private static void StartWithKeys()
		{
			TestGame.Start();
			KeyCode[] keys = new KeyCode[] { KeyCode.Return, KeyCode.Escape, KeyCode.UpArrow,
				KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow };
			int[] id = new int[keys.Length];
			for(int i = 0; i < keys.Length; i++)
			{
				id[i] = ORK.InputKeys.Add();
				ORK.InputKeys.Get(id[i]).keyCode = keys[i];
			}
			ORK.MenuSettings.acceptKeyID = id[0];
			ORK.MenuSettings.cancelKeyID = id[1];
			ORK.MenuSettings.upKeyID = id[2];
			ORK.MenuSettings.downKeyID = id[3];
			ORK.MenuSettings.leftKeyID = id[4];
			ORK.MenuSettings.rightKeyID = id[5];
		}

		private static void Press(KeyCode key)
		{
			Host.SetKey(key, true);
			TestGame.Frames(1);
			Host.SetKey(key, false);
			TestGame.Frames(1);
		}

		private static GUIBoxContent Focused()
		{
			Assert.NotNull(ORK.GUI.Focus);
			return ORK.GUI.Focus.Content;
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
		public void OneKeyPressAnswersOneBox()
		{
			GUIFlowTests.StartWithKeys();
			ORK.ShopLayouts.Add();
			ORK.QuantitySelections.Add();
			int shopID = ORK.Shops.Add();
			ORK.Shops.Get(shopID).item = new ShopItem[] { new ShopItem() };
			ShopLayout layout = ORK.ShopLayouts.Get(ORK.Shops.Get(shopID).layoutID);
			layout.showBuyQuestion = true;
			layout.buyQuestion = new QuantityQuestionChoice();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int count = leader.Inventory.GetCount(new ItemShortcut(0, 1));

			new ShopScreen(null, shopID, "", -1);
			TestGame.Frames(2);
			GUIFlowTests.Press(KeyCode.Return);
			GUIFlowTests.Press(KeyCode.Return);
			ValueInputContent quantity = Assert.IsType<ValueInputContent>(GUIFlowTests.Focused());
			GUIFlowTests.Press(KeyCode.RightArrow);
			Assert.Equal(2, ((MivoDor.UI.IntValueInput)quantity.Inputs[0]).value);
			GUIFlowTests.Press(KeyCode.Return);
			Assert.IsType<DialogueContent>(GUIFlowTests.Focused());
			Assert.Equal(count, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
			GUIFlowTests.Press(KeyCode.Return);
			Assert.Equal(count + 2, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
		}

		[Fact]
		public void AShopInteractionOpensOneShopBox()
		{
			GUIFlowTests.StartWithKeys();
			ORK.GameControls.interaction.interactKey = ORK.InputKeys.Add();
			ORK.InputKeys.Get(ORK.GameControls.interaction.interactKey).keyCode = KeyCode.E;
			ORK.ShopLayouts.Add();
			SceneTests.SpawnPlayer(Vector3.zero);
			GameObject shop = new GameObject("Shop");
			shop.transform.position = new Vector3(0, 0, 1.5f);
			shop.AddComponent<SphereCollider>();
			shop.AddComponent<ShopInteraction>().shopID = ORK.Shops.Add();
			TestGame.Frames(2);

			GUIFlowTests.Press(KeyCode.E);
			Assert.Equal(3, ((DialogueContent)GUIFlowTests.Focused()).Choices.Length);
			GUIFlowTests.Press(KeyCode.UpArrow);
			GUIFlowTests.Press(KeyCode.Return);
			Assert.False(ORK.Menu.AnyShop);
			Assert.Null(ORK.GUI.Focus);
		}

		[Fact]
		public void AMemberListShowsTheMembersHUDElements()
		{
			GUIFlowTests.StartWithKeys();
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			MenuScreen screen = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			MenuUserMenuPart members = new MenuUserMenuPart();
			members.infoDisplay.page[0].text[0] = "%n level %l";
			HUDStatus hp = new HUDStatus();
			hp.status = new HUDStatusList();
			hp.status.statusID = 2;
			members.infoDisplay.page[0].statusElement = new HUDStatus[] { hp };
			screen.part = new BaseMenuPart[] { members };
			Combatant leader = ORK.Game.ActiveGroup.Leader;

			screen.Show();
			TestGame.Frames(2);
			List<string> shown = GUIFlowTests.ShownTexts();
			Assert.Contains(leader.GetName() + " level 1", shown);
			Assert.Contains("HP: " + leader.Status[2].GetValue(), shown);
		}
	}
}
