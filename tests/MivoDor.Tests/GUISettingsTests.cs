using MivoDor.Events;
using MivoDor.Events.Steps;
using MivoDor.Menu;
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
	}
}
