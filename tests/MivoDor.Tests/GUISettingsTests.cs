/*
 * Drives combatant selections started by an event, choice button events, item clicks and drags,
 * action and target previews and bestiary entries through simulated keys, mouse and GUI buttons.
 * Each test checks the GUI focus, game variables, inventory counts or shown texts.
 * SelectBeforeMenu, ClickAt, EtherAddsStrength, PreviewHUD and PreviewBattle hold setup shared by
 * several tests. EtherAddsStrength, PreviewHUD and PreviewBattle are also used by GUIJoinTests.
 */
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
		/// Runs an event (the player is actor 0) that selects a combatant before calling a menu screen.
		/// </summary>
		private static void SelectBeforeMenu(bool canCancel)
		{
			GUIFlowTests.StartWithKeys();
			SceneTests.SpawnPlayer(Vector3.zero);
			ORK.CombatantSelections.Add();
			CallMenuScreenStep call = new CallMenuScreenStep();
			// The menu screen is added empty; the tests only check whether a menu opens.
			call.screenID = ORK.MenuScreens.Add();
			call.setUser = true;
			call.selectCombatant = true;
			call.canCancelSelection = canCancel;
			call.userObject = new EventObjectSetting();
			GameEvent gameEvent = new GameEvent();
			gameEvent.actor = new EventActor[] { new EventActor() };
			gameEvent.actor[0].type = ActorType.Player;
			gameEvent.step = new BaseEventStep[] { call };
			gameEvent.next = 0;
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			// The event is stored as a data file and loaded into an ORKGameEvent asset, the form
			// StartEvent takes.
			asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			ORK.GameEventTicker.StartEvent(asset, null, null, null, null, false, null);
			// One frame starts the event, so the combatant selection already has focus when the
			// method returns.
			TestGame.Frames(1);
		}

		[Fact]
		public void AnEventsCombatantSelectionThatCantBeCanceledStaysOnCancel()
		{
			GUISettingsTests.SelectBeforeMenu(false);

			GUIBox selection = ORK.GUI.Focus;
			Assert.NotNull(selection);
			// Escape is ignored: the same selection box still has focus afterwards.
			SceneTests.Press(KeyCode.Escape);
			Assert.Same(selection, ORK.GUI.Focus);
			// Accepting the selected combatant lets the step call the menu screen.
			SceneTests.Press(KeyCode.Return);
			Assert.True(ORK.Menu.AnyMenu);
		}

		[Fact]
		public void AGUIBoxShowsTheOkAndCancelButtonsItsContentAsksFor()
		{
			GUISettingsTests.SelectBeforeMenu(true);
			// The box's Cancel button ends the selection without opening the screen.
			Host.PressButton("Cancel");
			TestGame.Frames(2);
			Assert.Null(ORK.GUI.Focus);
			Assert.False(ORK.Menu.AnyMenu);

			// The event is run again from the start for the Ok button.
			GUISettingsTests.SelectBeforeMenu(true);
			Host.PressButton("Ok");
			TestGame.Frames(2);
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
			// One skin object is shared by both buttons, so every button's events set the same
			// three variables.
			ChoiceSkin skin = new ChoiceSkin();
			// Each event sets its variable to 1, so the checks show whether an event ran at all,
			// not how often.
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

			// Moving from choice 0 to choice 1 deselects one and selects the other without
			// accepting either.
			SceneTests.Press(KeyCode.DownArrow);
			Assert.Equal(1, ORK.Game.Variables.GetFloat("selected"));
			Assert.Equal(1, ORK.Game.Variables.GetFloat("deselected"));
			Assert.Equal(0, ORK.Game.Variables.GetFloat("accepted"));
			// a click on a choice's button selects and accepts it
			Host.Click(System.Array.Find(ORK.GUI.Canvas.GetComponentsInChildren<Transform>(false),
				t => t.name == "Choice 0").gameObject);
			TestGame.Frames(1);
			Assert.Equal(1, ORK.Game.Variables.GetFloat("accepted"));
		}

		/// <summary>
		/// Clicks the mouse at a point of the GUI.
		/// </summary>
		private static void ClickAt(Vector2 point)
		{
			GUIFlowTests.MouseTo(point);
			// The button is held for one frame and released for the next, so the GUI sees both a
			// press and a release.
			Host.SetKey(KeyCode.Mouse0, true);
			TestGame.Frames(1);
			Host.SetKey(KeyCode.Mouse0, false);
			TestGame.Frames(1);
		}

		[Fact]
		public void AnItemDoubleClickedInOneBoxIsPutIntoTheChestClickedNext()
		{
			InventoryExchangeMenuPart exchange = GUIFlowTests.OpenChest(delegate(InventoryExchangeMenuPart e)
			{
				// Dragging is off and clicking is on, so items move only by clicking an item and
				// then the target box.
				e.itemBox.enableDrag = false;
				e.itemBox.enableClick = true;
			});
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			// The count of item 0 before the exchange, compared at the end.
			int potions = leader.Inventory.GetCount(new ItemShortcut(0, 1));
			Rect box = exchange.itemBox2.Box.windowRect;
			// The centre of the chest's box serves as the drop point.
			Vector2 chest = box.position + box.size / 2;

			// one click and a click elsewhere drop nothing
			GUISettingsTests.ClickAt(GUIFlowTests.ItemPoint(exchange, 0));
			GUISettingsTests.ClickAt(chest);
			// A single click followed by a click on the chest leaves a dialogue box in focus.
			Assert.IsType<DialogueContent>(ORK.GUI.Focus.Content);
			TestGame.Frames(1, 1);
			GUISettingsTests.ClickAt(GUIFlowTests.ItemPoint(exchange, 0));
			GUISettingsTests.ClickAt(GUIFlowTests.ItemPoint(exchange, 0));
			GUISettingsTests.ClickAt(chest);
			// Return confirms the drop, and one potion leaves the leader's inventory.
			SceneTests.Press(KeyCode.Return);
			Assert.Equal(potions - 1, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
		}

		/// <summary>
		/// Using the ether (item 1) adds 5 strength to the user.
		/// </summary>
		internal static void EtherAddsStrength()
		{
			ValueChange strength = new ValueChange();
			strength.simpleOperator = SimpleOperator.Add;
			strength.value = new FloatValue(5);
			// The consume list is replaced, so using the ether does nothing but add 5.
			ORK.Items.Get(1).userChange.consume = new ValueChange[] { strength };
		}

		/// <summary>
		/// Switches to the new UI with a combatant HUD (also shown while the control is blocked)
		/// showing the preview value of a status value.
		/// </summary>
		internal static CombatantHUDSetting PreviewHUD(int statusID, string text)
		{
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			CombatantHUDSetting hud = (CombatantHUDSetting)HUDTests.AddHUD(HUDType.Combatant).settings;
			// Ignoring the blocked player control keeps the HUD shown while a menu or battle
			// blocks it.
			hud.gameState.playerControlBlocked = Consider.Ignore;
			HUDStatus preview = new HUDStatus();
			preview.origin = HUDStatusOrigin.Preview;
			preview.status = new HUDStatusList();
			preview.status.statusID = statusID;
			preview.status.text.text[0] = text;
			// One element only; the callers choose whose values it shows through the returned
			// settings.
			hud.element = new HUDStatus[] { preview };
			ORK.GUI.RecreateHUDs();
			return hud;
		}

		[Fact]
		public void DraggingAnItemPreviewsItForThePlayer()
		{
			InventoryExchangeMenuPart exchange = GUIFlowTests.OpenChest(delegate(InventoryExchangeMenuPart e)
			{
				GUISettingsTests.EtherAddsStrength();
				GUISettingsTests.PreviewHUD(0, "Preview %").player = true;
				// The drag preview previews a dragged item even though another item is selected.
				ORK.GUI.Settings.preview.dragPreview = true;
			});
			int value = ORK.Game.ActiveGroup.Leader.Status[0].GetValue();
			Assert.Contains("Preview " + value, HUDTests.ShownTexts());

			// the selected potion changes nothing, the dragged ether adds 5
			GUIFlowTests.MouseTo(GUIFlowTests.ItemPoint(exchange, 1));
			// Pressing on the ether and then moving the mouse away starts a drag.
			Host.SetKey(KeyCode.Mouse0, true);
			TestGame.Frames(1);
			GUIFlowTests.MouseTo(Vector2.zero);
			TestGame.Frames(2, 1);
			Assert.Contains("Preview " + (value + 5), HUDTests.ShownTexts());
			Host.SetKey(KeyCode.Mouse0, false);
			// After the release the drag ends and the preview returns to the unchanged value.
			TestGame.Frames(6, 1);
			Assert.Contains("Preview " + value, HUDTests.ShownTexts());
		}

		/// <summary>
		/// Starts a battle against one enemy (whose HP HUD shows the previewed HP) with the battle
		/// menu's attack and item entries.
		/// </summary>
		internal static Combatant PreviewBattle()
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			Combatant player = ORK.Game.ActiveGroup.Leader;
			BattleFlowTests.Keys();
			BattleFlowTests.ItemSlot(player);
			GUISettingsTests.PreviewHUD(BattleTests.HP, "Enemy %").enemy = true;
			// Interacting with the enemy's battle component starts the turn-based battle.
			Assert.True(BattleFlowTests.Component(enemy, BattleSystemType.TurnBased, 1).Interact());
			Assert.True(BattleTests.WaitForMenu(player));
			// Previews are also allowed on combatants outside the player's group, as the enemy HUD
			// needs.
			ORK.GUI.Settings.preview.onlyPlayerGroup = false;
			return ORK.Battle.Combatants.Find(c => c.Group != ORK.Game.ActiveGroup);
		}

		[Fact]
		public void SelectingAnActionInTheBattleMenuPreviewsIt()
		{
			Combatant enemy = GUISettingsTests.PreviewBattle();
			ORK.GUI.Settings.preview.actionSelectionPreview = true;
			int hp = enemy.Status[BattleTests.HP].GetValue();
			// Down and then up moves the cursor away and back to the attack, so the selection
			// changes and its preview is shown.
			SceneTests.Press(KeyCode.DownArrow);
			SceneTests.Press(KeyCode.UpArrow);
			TestGame.Frames(6, 1);
			// The attack previews 30 damage on the enemy.
			Assert.Contains("Enemy " + (hp - 30), HUDTests.ShownTexts());
		}

		[Fact]
		public void SelectingATargetPreviewsTheActionOnIt()
		{
			Combatant enemy = GUISettingsTests.PreviewBattle();
			ORK.GUI.Settings.preview.targetSelectionPreview = true;
			int hp = enemy.Status[BattleTests.HP].GetValue();
			// Return chooses the attack and opens the target selection with the enemy selected.
			SceneTests.Press(KeyCode.Return);
			TestGame.Frames(6, 1);
			Assert.Contains("Enemy " + (hp - 30), HUDTests.ShownTexts());
			// Canceling the target selection clears the preview.
			SceneTests.Press(KeyCode.Escape);
			TestGame.Frames(6, 1);
			Assert.Contains("Enemy " + hp, HUDTests.ShownTexts());
		}

		[Fact]
		public void APreviewThatDoesntChangeAStatusValueShowsTheNoChangeTexts()
		{
			GUIFlowTests.OpenChest(delegate(InventoryExchangeMenuPart e)
			{
				GUISettingsTests.EtherAddsStrength();
				GUISettingsTests.PreviewHUD(0, "Strength % %c").player = true;
				PreviewSettings preview = ORK.GUI.Settings.preview;
				preview.svUseNoChangeValueText = true;
				// % is replaced by the value, so an unchanged value shows in brackets, and %c
				// shows "none" in place of a change.
				preview.svNoChangeValueText = new string[] { "(%)" };
				preview.svUseNoChangeChangeText = true;
				preview.svNoChangeChangeText = new string[] { "none" };
			});
			int value = ORK.Game.ActiveGroup.Leader.Status[0].GetValue();

			// the selected potion doesn't change strength, the ether adds 5
			TestGame.Frames(6, 1);
			// The first selected item is a potion, which doesn't change strength.
			Assert.Contains("Strength (" + value + ") none", HUDTests.ShownTexts());
			SceneTests.Press(KeyCode.DownArrow);
			TestGame.Frames(6, 1);
			Assert.Contains("Strength " + (value + 5) + " 5", HUDTests.ShownTexts());
		}

		[Fact]
		public void ABestiaryEntryShowsUnknownStatusValuesWithoutValueBars()
		{
			Combatant enemy = BattleTests.SetUp(30, 5);
			BattleFlowTests.Keys();
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			ORK.GameSettings.bestiary.useBestiary = true;
			// Status values are learned only on the combatant's death, so the values of an enemy
			// that was only encountered stay unknown.
			ORK.GameSettings.bestiary.statusValue.learnOn = BestiaryLearnType.Death;
			// Unknown values show no value bar.
			ORK.GameSettings.bestiary.statusValue.noValueBars = true;
			ORK.Areas.Add();
			ORK.Game.Bestiary.Encounter(enemy);
			MenuScreen screen = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			BestiaryTypeMenuPart bestiary = new BestiaryTypeMenuPart();
			HUDStatus hp = new HUDStatus();
			hp.status = new HUDStatusList();
			hp.status.statusID = BattleTests.HP;
			hp.status.text.text[0] = "HP %/%m";
			hp.status.useBar = true;
			hp.status.bar = new ValueBar();
			ReferenceAssetSource<Texture> image = new ReferenceAssetSource<Texture>();
			image.asset = new Texture2D(8, 8);
			hp.status.bar.barImage.settings = image;
			bestiary.entryInfo.page[0].statusElement = new HUDStatus[] { hp };
			screen.part = new BaseMenuPart[] { bestiary };
			screen.Show();
			TestGame.Frames(2);

			// The first Return selects the type, the second the enemy's entry.
			SceneTests.Press(KeyCode.Return);
			SceneTests.Press(KeyCode.Return);
			TestGame.Frames(2);
			Assert.Contains("HP ???/???", HUDTests.ShownTexts());
			// No raw image on the canvas shows the bar texture.
			Assert.DoesNotContain(ORK.GUI.Canvas.GetComponentsInChildren<UnityEngine.UI.RawImage>(false),
				shown => shown.texture == image.asset);
		}
	}
}
