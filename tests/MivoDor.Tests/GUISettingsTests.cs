using MivoDor.Events;
using MivoDor.Events.Steps;
using MivoDor.Menu;
using MivoDor.Menu.Parts;
using MivoDor.UI;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	/// <summary>
	/// GUI settings reached by the player's keys and mouse.
	/// </summary>
	public class GUISettingsTests
	{
		/// <summary>
		/// Starts a game event of steps with the player as actor 0.
		/// </summary>
		private static void RunEvent(params BaseEventStep[] steps)
		{
			SceneTests.SpawnPlayer(Vector3.zero);
			GameEvent gameEvent = new GameEvent();
			gameEvent.actor = new EventActor[] { new EventActor() };
			gameEvent.actor[0].type = ActorType.Player;
			gameEvent.step = steps;
			gameEvent.next = 0;
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			ORK.GameEventTicker.StartEvent(asset, null, null, null, null, false, null);
			TestGame.Frames(1);
		}

		[Fact]
		public void AnEventsCombatantSelectionThatCantBeCanceledStaysOnCancel()
		{
			GUIFlowTests.StartWithKeys();
			ORK.CombatantSelections.Add();
			CallMenuScreenStep call = new CallMenuScreenStep();
			call.screenID = ORK.MenuScreens.Add();
			call.setUser = true;
			call.selectCombatant = true;
			call.canCancelSelection = false;
			call.userObject = new EventObjectSetting();
			GUISettingsTests.RunEvent(call);

			GUIBox selection = ORK.GUI.Focus;
			Assert.NotNull(selection);
			GUIFlowTests.Press(KeyCode.Escape);
			Assert.Same(selection, ORK.GUI.Focus);
			GUIFlowTests.Press(KeyCode.Return);
			Assert.True(ORK.Menu.AnyMenu);
		}

		[Fact]
		public void NewUIChoiceButtonsOfACustomSkinStartTheirSelectDeselectAndAcceptEvents()
		{
			GUIFlowTests.StartWithKeys();
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			MenuScreen screen = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			CraftingListMenuPart crafting = new CraftingListMenuPart();
			crafting.button = new CraftingListMenuItem[] { new CraftingListMenuItem(), new CraftingListMenuItem() };
			crafting.button[0].type = CraftingListMenuItemType.Clear;
			crafting.button[1].type = CraftingListMenuItemType.Cancel;
			ChoiceSkin skin = new ChoiceSkin();
			skin.buttonEvents.selectEvent.settings = AbilityTests.SetVariable("selected", 1);
			skin.buttonEvents.deselectEvent.settings = AbilityTests.SetVariable("deselected", 1);
			skin.buttonEvents.acceptEvent.settings = AbilityTests.SetVariable("accepted", 1);
			for(int i = 0; i < crafting.button.Length; i++)
			{
				crafting.button[i].customSkin.useCustomSkin = true;
				crafting.button[i].customSkin.customSkin = skin;
			}
			screen.part = new BaseMenuPart[] { crafting };
			screen.Show();
			TestGame.Frames(2);

			GUIFlowTests.Press(KeyCode.DownArrow);
			Assert.Equal(1, ORK.Game.Variables.GetFloat("selected"));
			Assert.Equal(1, ORK.Game.Variables.GetFloat("deselected"));
			Assert.Equal(0, ORK.Game.Variables.GetFloat("accepted"));
			GUIFlowTests.Press(KeyCode.Return);
			Assert.Equal(1, ORK.Game.Variables.GetFloat("accepted"));
		}
	}
}
