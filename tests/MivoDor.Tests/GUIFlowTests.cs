/*
 * Drives the game's GUI through simulated key presses, mouse moves and frame steps, then checks
 * which box holds focus, what its content shows, and what changed in the leader's inventory,
 * events or statistics. Every test that presses keys calls StartWithKeys first, either directly or
 * through OpenChest. SpawnAt binds interaction to the accept key and puts an interactable object
 * 1.5 units along z from a player at the origin. OpenChest, ItemPoint and DragFirstItem build on
 * each other: they open an exchange menu and drag the player's first item with the mouse. HUD
 * tests switch to the NewUI system and read rendered strings back through HUDTests.ShownTexts.
 */
using System.Collections.Generic;
using MivoDor.Behaviours;
using MivoDor.Events;
using MivoDor.Events.Steps;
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
		internal static void StartWithKeys()
		{
			TestGame.Start();
			BattleFlowTests.Keys();
			// The new left and right input keys are added on top of the keys set up by
			// BattleFlowTests.Keys, and the menu settings store the IDs that Add returns.
			KeyCode[] keys = new KeyCode[] { KeyCode.LeftArrow, KeyCode.RightArrow };
			int[] id = new int[keys.Length];
			for(int i = 0; i < keys.Length; i++)
			{
				id[i] = ORK.InputKeys.Add();
				ORK.InputKeys.Get(id[i]).keyCode = keys[i];
			}
			ORK.MenuSettings.leftKeyID = id[0];
			ORK.MenuSettings.rightKeyID = id[1];
		}

		/// <summary>
		/// Fails the test when no box has focus, so callers can cast the returned content straight
		/// away.
		/// </summary>
		private static GUIBoxContent Focused()
		{
			Assert.NotNull(ORK.GUI.Focus);
			return ORK.GUI.Focus.Content;
		}

		/// <summary>
		/// Spawns the player with an object in reach of its interaction; the accept key interacts.
		/// </summary>
		private static T SpawnAt<T>(string name) where T : Component
		{
			// Interaction uses the accept key's ID, so one Return press both triggers the object
			// and, afterwards, accepts in the boxes it opens.
			ORK.GameControls.interaction.interactKey = ORK.MenuSettings.acceptKeyID;
			SceneTests.SpawnPlayer(Vector3.zero);
			GameObject gameObject = new GameObject(name);
			gameObject.transform.position = new Vector3(0, 0, 1.5f);
			gameObject.AddComponent<SphereCollider>();
			return gameObject.AddComponent<T>();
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
			// With the buy question on, a purchase passes through a quantity box and then a
			// question dialogue, so each Return below should move exactly one box forward.
			layout.showBuyQuestion = true;
			layout.buyQuestion = new QuantityQuestionChoice();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int count = leader.Inventory.GetCount(new ItemShortcut(0, 1));

			new ShopScreen(null, shopID, "", -1);
			TestGame.Frames(2);
			// The first Return picks the first top-level choice (buy) and the second picks the
			// only shop item. If one press reached two boxes, the quantity box would be skipped
			// and the type assertion would fail.
			SceneTests.Press(KeyCode.Return);
			SceneTests.Press(KeyCode.Return);
			ValueInputContent quantity = Assert.IsType<ValueInputContent>(GUIFlowTests.Focused());
			SceneTests.Press(KeyCode.RightArrow);
			// Quantity starts at 1, so one right press gives 2.
			Assert.Equal(2, ((IntValueInput)quantity.Inputs[0]).value);
			SceneTests.Press(KeyCode.Return);
			Assert.IsType<DialogueContent>(GUIFlowTests.Focused());
			// Nothing is bought while the question is open; only accepting it adds the 2 potions.
			Assert.Equal(count, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
			SceneTests.Press(KeyCode.Return);
			Assert.Equal(count + 2, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
		}

		[Fact]
		public void AShopInteractionOpensOneShopBox()
		{
			GUIFlowTests.StartWithKeys();
			ORK.ShopLayouts.Add();
			GUIFlowTests.SpawnAt<ShopInteraction>("Shop").shopID = ORK.Shops.Add();
			TestGame.Frames(2);

			// Return triggers the shop interaction, and the shop's top-level box has three
			// choices.
			SceneTests.Press(KeyCode.Return);
			Assert.Equal(3, ((DialogueContent)GUIFlowTests.Focused()).Choices.Length);
			// Up from the first choice is expected to reach the last one, exit. Return on exit
			// closes the shop and leaves no box focused, which a second shop box left open would
			// prevent.
			SceneTests.Press(KeyCode.UpArrow);
			SceneTests.Press(KeyCode.Return);
			Assert.False(ORK.Menu.AnyShop);
			Assert.Null(ORK.GUI.Focus);
		}

		[Fact]
		public void AMemberListShowsTheMembersHUDElements()
		{
			TestGame.Start();
			// HUD texts are read from the NewUI system, so it is chosen and the GUI initialised
			// before any screen is built.
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			MenuScreen screen = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			MenuUserMenuPart members = new MenuUserMenuPart();
			// The expected strings show how the codes resolve: %n to the combatant name and %l to
			// its level in the info text, and %n to the status name and % to its value in the
			// status element.
			members.infoDisplay.page[0].text[0] = "%n level %l";
			HUDStatus hp = GUIFlowTests.Element(HUDStatusType.Status, "%n: %");
			hp.status.statusID = 2;
			members.infoDisplay.page[0].statusElement = new HUDStatus[] { hp };
			screen.part = new BaseMenuPart[] { members };
			Combatant leader = ORK.Game.ActiveGroup.Leader;

			screen.Show();
			TestGame.Frames(2);
			List<string> shown = HUDTests.ShownTexts();
			Assert.Contains(leader.GetName() + " level 1", shown);
			Assert.Contains("HP: " + leader.Status[2].GetValue(), shown);
		}

		/// <summary>
		/// Builds a HUD element whose per-type setting fields all point to one shared HUDStatusList
		/// with the given text, so the element shows that text whatever type it has. Because the
		/// list is shared, setting status.statusID afterwards changes atkAttr, defID and the other
		/// fields of the same element too.
		/// </summary>
		private static HUDStatus Element(HUDStatusType type, string text)
		{
			HUDStatus element = new HUDStatus();
			element.type = type;
			HUDStatusList values = new HUDStatusList();
			values.text.text[0] = text;
			element.status = element.atkAttr = element.defAttr = element.defID =
				element.effect = element.timebar = element.shortcut = values;
			return element;
		}

		[Fact]
		public void EachHUDElementKindShowsItsValues()
		{
			TestGame.Start();
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			// Names are set so the expected strings can be built: attack attribute 0 is "Fire",
			// the defence attribute setting is "Race" with attribute "Human", and the status
			// effect is "Poison".
			ORK.AttackAttributes.Get(ORK.AttackAttributes.Add()).attribute[0].languageInfo[0].name = "Fire";
			DefenceAttributeSetting race = ORK.DefenceAttributes.Get(ORK.DefenceAttributes.Add());
			race.languageInfo[0].name = "Race";
			race.attribute[0].languageInfo[0].name = "Human";
			ORK.StatusEffects.Get(ORK.StatusEffects.Add()).languageInfo[0].name = "Poison";
			// The new game starts after the names are set. The leader then gets the poison effect,
			// an action bar of 30, and a potion in the first slot of shortcut list -1 for the HUD
			// to show.
			ORK.Game.NewGame(false);
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			leader.Status.Effects.Add(0, leader, null, false, false, null);
			leader.Battle.ActionBar = 30;
			leader.Shortcuts.GetList(-1)[0] = new ItemShortcut(0, 1);

			CombatantHUDSetting combatant = (CombatantHUDSetting)HUDTests.AddHUD(HUDType.Combatant).settings;
			combatant.player = true;
			HUDStatus effect = GUIFlowTests.Element(HUDStatusType.Effect, "");
			effect.effect.effectLabel = new StatusEffectLabel[] { new StatusEffectLabel() };
			effect.effect.effectLabel[0].text.text[0] = "%n!";
			HUDStatus button = GUIFlowTests.Element(HUDStatusType.Button, "");
			button.slots = 1;
			button.slotLayout = new ShortcutSlotLayout();
			button.slotLayout.assigned.label = new ShortcutSlotLabel[] { new ShortcutSlotLabel() };
			button.slotLayout.assigned.label[0].text.text[0] = "[%n]";
			// The expected text treats %cn as the combatant's name, %n as the status name, % as
			// its value and %m as the value of status 1.
			HUDStatus status = GUIFlowTests.Element(HUDStatusType.Status, "%cn %n %/%m");
			status.status.statusID = 2;
			combatant.element = new HUDStatus[] { status, effect, button,
				GUIFlowTests.Element(HUDStatusType.Attribute, "%n: %"),
				GUIFlowTests.Element(HUDStatusType.Defend, "%n: %"),
				GUIFlowTests.Element(HUDStatusType.Resistance, "%n: %"),
				GUIFlowTests.Element(HUDStatusType.TimeBar, "ATB %") };
			// HUDs are recreated after their settings change, and three frames run before their
			// texts are read.
			ORK.GUI.RecreateHUDs();
			TestGame.Frames(3);

			List<string> shown = HUDTests.ShownTexts();
			int hp = leader.Status[2].GetValue();
			Assert.Contains(leader.GetName() + " HP " + hp + "/" + leader.Status[1].GetValue(), shown);
			Assert.Contains("Poison!", shown);
			Assert.Contains("[Potion]", shown);
			Assert.Contains("Fire: " + leader.Status.GetAttackAttribute(0).GetValue(0), shown);
			Assert.Contains("Human: " + leader.Status.GetDefenceAttribute(0).GetValue(0), shown);
			Assert.Contains("Race: Human", shown);
			// The action bar of 30 is shown with one decimal.
			Assert.Contains("ATB 30.0", shown);
		}

		[Fact]
		public void InteractionAndCombatantHUDsShowWithTheShippedData()
		{
			TestGame.Start();
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			// The interaction HUD uses one default element; the expected "Chest" is the name of
			// the object spawned in reach.
			InteractionHUDSetting interaction = (InteractionHUDSetting)HUDTests.AddHUD(HUDType.Interaction).settings;
			interaction.element = new HUDInteraction[] { new HUDInteraction() };
			CombatantHUDSetting combatant = (CombatantHUDSetting)HUDTests.AddHUD(HUDType.Combatant).settings;
			combatant.player = true;
			combatant.useTitle = true;
			combatant.title = new string[] { "%n" };
			// This status element keeps its default status ID; the assertion expects the name of
			// status value 0 followed by ": 10".
			combatant.element = new HUDStatus[] { GUIFlowTests.Element(HUDStatusType.Status, "%n: %") };
			ORK.GUI.RecreateHUDs();
			GUIFlowTests.SpawnAt<ItemCollector>("Chest");
			TestGame.Frames(3);
			Assert.Contains("Chest", HUDTests.ShownTexts());
			Assert.Contains(ORK.StatusValues.GetName(0) + ": 10", HUDTests.ShownTexts());
		}

		[Fact]
		public void SavedEventShowsItsDialogueAndSelectedDataChoiceAndGoesOnWithTheChosenOnes()
		{
			GUIFlowTests.StartWithKeys();
			ShowDialogueStep question = new ShowDialogueStep();
			question.dialogue.type = DialogueType.Choice;
			question.dialogue.message[0] = "Take one?";
			question.dialogue.choiceOption = new ChoiceOption[] { new ChoiceOption(), new ChoiceOption() };
			question.dialogue.choiceOption[0].button = new ContentButton("No");
			question.dialogue.choiceOption[1].button = new ContentButton("Yes");
			// Both arguments are 1, linking choice 1, "Yes", to step 1, the selected data choice.
			question.SetNext(1, 1);
			SelectedDataChoiceStep take = new SelectedDataChoiceStep();
			take.dialogue.originSelectedData.key = new EventString("offer");
			take.dialogue.storeSelectedData.key = new EventString("taken");
			GameEvent gameEvent = new GameEvent();
			gameEvent.step = new BaseEventStep[] { question, take };
			gameEvent.next = 0;
			// The event is written to data and loaded into an asset, so what runs is the event
			// read back from that data.
			ORKGameEvent asset = ScriptableObject.CreateInstance<ORKGameEvent>();
			asset.SetData(gameEvent.GetData().GetDataFile("gameEvent", false));
			// The "offer" key holds a potion and then an ether, giving the second dialogue two
			// choices.
			SelectedDataHandler data = new SelectedDataHandler("offer", new ItemShortcut(0, 1));
			data.Change("offer", new ItemShortcut(1, 1), ListChangeType.Add);
			bool ended = false;

			ORK.GameEventTicker.StartEvent(asset, null, data, false, delegate() { ended = true; });
			TestGame.Frames(1);
			DialogueContent content = (DialogueContent)GUIFlowTests.Focused();
			Assert.Equal("Take one?", content.Text);
			Assert.Equal("Yes", content.Choices[1].Content.text);
			// Down moves from "No" to "Yes"; Return accepts, and the next dialogue lists the
			// offered items.
			SceneTests.Press(KeyCode.DownArrow);
			SceneTests.Press(KeyCode.Return);
			content = (DialogueContent)GUIFlowTests.Focused();
			Assert.Equal("Ether", content.Choices[1].Content.text);
			// Picking the second item ends the event, runs the callback and stores the ether under
			// "taken".
			SceneTests.Press(KeyCode.DownArrow);
			SceneTests.Press(KeyCode.Return);
			Assert.True(ended);
			Assert.Equal("Ether", ((ItemShortcut)data.Get("taken")[0]).GetName());

			// stopped while the question shows: the question closes and the event ends
			gameEvent = new GameEvent();
			// A fresh GameEvent is loaded from the same asset and started without selected data or
			// a callback.
			gameEvent.LoadEvent(asset);
			gameEvent.StartEvent(null, null, null, null, null, false, null);
			TestGame.Frames(1);
			gameEvent.StopEvent();
			TestGame.Frames(1);
			Assert.False(gameEvent.Executing);
			Assert.Null(ORK.GUI.Focus);
		}

		[Fact]
		public void EventStoppedAtItsSelectedDataChoiceGoesOnWithTheChoicesNextStep()
		{
			GUIFlowTests.StartWithKeys();
			SceneTests.SpawnPlayer(Vector3.zero);
			// Statistics are turned on so the clear step and the value written below have
			// something to act on.
			ORK.BattleSettings.battleStatistics.useStatictics = true;
			ClearBattleStatisticStep clear = new ClearBattleStatisticStep();
			clear.clearAll = true;
			// Step 0 clears all statistics and hands over to step 1, the choice, which reads the
			// "offer" data passed at start.
			clear.next = 1;
			SelectedDataChoiceStep take = new SelectedDataChoiceStep();
			take.dialogue.originSelectedData.key = new EventString("offer");
			GameEvent gameEvent = new GameEvent();
			gameEvent.actor = new EventActor[] { new EventActor() };
			gameEvent.actor[0].type = ActorType.Player;
			gameEvent.step = new BaseEventStep[] { clear, take };
			gameEvent.next = 0;
			Combatant leader = ORK.Game.ActiveGroup.Leader;

			gameEvent.StartEvent(null, null, null, new SelectedDataHandler("offer", new ItemShortcut(0, 1)), null, false, null);
			TestGame.Frames(1);
			Assert.IsType<DialogueContent>(GUIFlowTests.Focused());
			// The choice is already showing, so the clear step has run before this value is
			// written; the value only survives if stopping does not run that step again.
			leader.Battle.Statistic["damage"].Total.SetValue(MivoDor.Combatants.ValueStatistic.Source.DecreaseGiven, 60);
			// the stop ends the event, it does not go back to the first step, which also runs on stop
			gameEvent.StopEvent();
			Assert.False(gameEvent.Executing);
			Assert.Equal(60, leader.Battle.Statistic["damage"].Total.DecreaseGiven);
		}

		[Fact]
		public void CollectedItemsNotifyThePlayer()
		{
			GUIFlowTests.StartWithKeys();
			ORK.InventorySettings.notifications.itemAdded.show = true;
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			ItemCollector collector = GUIFlowTests.SpawnAt<ItemCollector>("Chest");
			// The collector's first entry becomes two of item 2, so the notification should name
			// the antidote with a count of 2.
			collector.item[0].id = 2;
			collector.item[0].quantity = 2;
			TestGame.Frames(2);

			SceneTests.Press(KeyCode.Return);
			Assert.Contains("Antidote (2) added", HUDTests.ShownTexts());
		}

		[Fact]
		public void ShopItemShowsItsPriceOnceAndTheConsoleNamesTheGroup()
		{
			GUIFlowTests.StartWithKeys();
			ORK.ShopLayouts.Add();
			ORK.QuantitySelections.Add();
			int shopID = ORK.Shops.Add();
			ORK.Shops.Get(shopID).item = new ShopItem[] { new ShopItem() };
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			// The expected info is the item's buy price for the leader, formatted by currency 0.
			// The assertion requires an exact match, so a price shown twice would fail.
			string price = ORK.Currencies.Get(0).FormatQuantity(ORK.Items.Get(0).price.GetBuyPrice(leader, null, null));

			new ShopScreen(null, shopID, "", -1);
			TestGame.Frames(2);
			SceneTests.Press(KeyCode.Return);
			Assert.Equal(price, ((DialogueContent)GUIFlowTests.Focused()).Choices[0].Info);
			// Return picks the item and the next Return accepts the default quantity of 1; the
			// console line must then name the leader as the one who obtained it.
			SceneTests.Press(KeyCode.Return);
			SceneTests.Press(KeyCode.Return);
			Assert.Contains(leader.GetName() + " obtained 1 Potion.", ORK.Game.Console.GetLines(false));
		}

		/// <summary>
		/// Moves the mouse to a point of the GUI.
		/// </summary>
		internal static void MouseTo(Vector2 point)
		{
			// The GUI point is mapped through the UI matrix to screen pixels and y is flipped,
			// because Input.mousePosition counts from the bottom of the screen while GUI y grows
			// downward. One frame lets the GUI read the new position.
			Vector3 screen = ORK.Core.UIMatrix.Matrix.MultiplyPoint3x4(point);
			Input.mousePosition = new Vector3(screen.x, Screen.height - screen.y, 0);
			TestGame.Frames(1);
		}

		/// <summary>
		/// Opens a chest with the accept key: its menu exchanges the player's items (box 0) with the
		/// chest's (box 1), the player's can be dragged.
		/// </summary>
		internal static InventoryExchangeMenuPart OpenChest(System.Action<InventoryExchangeMenuPart> setUp = null)
		{
			GUIFlowTests.StartWithKeys();
			// This box setting is expected to get ID 1, the one itemBox2 uses, so the chest's list
			// sits at x 400 beside the player's box.
			ORK.GUIBoxes.Get(ORK.GUIBoxes.Add()).boxBounds = new Rect(400, 0, 300, 200);
			ORK.QuantitySelections.Add();
			MenuScreen screen = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			InventoryExchangeMenuPart exchange = new InventoryExchangeMenuPart();
			exchange.typeDisplay = MenuTypeDisplay.None;
			exchange.itemBox.enableDrag = true;
			exchange.itemBox2.guiBoxID = 1;
			screen.part = new BaseMenuPart[] { exchange };
			ItemCollector collector = GUIFlowTests.SpawnAt<ItemCollector>("Chest");
			// The chest starts empty and, collected as a box, opens the menu screen above as an
			// inventory exchange.
			collector.collectionType = CollectionType.Box;
			collector.item = new ItemGainSimple[0];
			collector.useInventoryExchangeMenu = true;
			collector.menuScreenID = screen.RealID;
			// setUp runs after the screen and chest exist but before the frames and the Return
			// press, so it can still change the screen's parts.
			setUp?.Invoke(exchange);
			TestGame.Frames(2);
			SceneTests.Press(KeyCode.Return);
			return exchange;
		}

		/// <summary>
		/// The point of the GUI at the center of a choice of the player's box (0 is the potion).
		/// </summary>
		internal static Vector2 ItemPoint(InventoryExchangeMenuPart exchange, int index)
		{
			// Adds the box window's position, its padding and the choice button's offset, then
			// half the button size to reach its centre. For example, a window at (0, 0), padding
			// (10, 10) and a button at (0, 20) sized (200, 30) give (110, 45).
			GUIBox from = exchange.itemBox.Box;
			ChoiceContent item = ((DialogueContent)from.Content).Choices[index];
			return from.windowRect.position + new Vector2(from.boxPadding.x, from.boxPadding.y) +
				item.buttonBounds.position + item.buttonBounds.size / 2;
		}

		/// <summary>
		/// Drags the first choice of the player's box with the mouse and releases it at the point of the GUI.
		/// </summary>
		internal static void DragFirstItem(InventoryExchangeMenuPart exchange, Vector2 to)
		{
			// The drag is only meaningful if the first choice is the potion, so that is checked
			// before moving.
			Assert.Equal("Potion", ((DialogueContent)exchange.itemBox.Box.Content).Choices[0].Content.text);
			GUIFlowTests.MouseTo(GUIFlowTests.ItemPoint(exchange, 0));
			// The button is held for one frame over the item so the drag starts there, then
			// released over the target; two frames let the drop be handled.
			Host.SetKey(KeyCode.Mouse0, true);
			TestGame.Frames(1);
			GUIFlowTests.MouseTo(to);
			Host.SetKey(KeyCode.Mouse0, false);
			TestGame.Frames(2);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void AnItemDroppedOnTheCraftingListIsAddedOnlyWhenItReceivesDrops(bool receiveDrops)
		{
			CraftingListMenuPart crafting = new CraftingListMenuPart();
			InventoryExchangeMenuPart exchange = GUIFlowTests.OpenChest(delegate(InventoryExchangeMenuPart part)
			{
				// Box setting 2 spans x 400 to 700 and y 300 to 500, so the drop point (550, 400)
				// is its centre.
				ORK.GUIBoxes.Get(ORK.GUIBoxes.Add()).boxBounds = new Rect(400, 300, 300, 200);
				crafting.guiBoxID = 2;
				crafting.receiveDrops = receiveDrops;
				// A quantity call is set only when drops are received.
				crafting.addQuantity = receiveDrops ? new QuantityCall() : null;
				// MenuScreens.Get(0) is expected to be the screen OpenChest added; its parts are
				// replaced so the crafting list shows beside the exchange.
				ORK.MenuScreens.Get(0).part = new BaseMenuPart[] { part, crafting };
			});
			Combatant leader = ORK.Game.ActiveGroup.Leader;

			GUIFlowTests.DragFirstItem(exchange, new Vector2(550, 400));
			SceneTests.Press(KeyCode.Return);
			Assert.Equal(receiveDrops ? 1 : 0, leader.Inventory.Crafting.GetCraftingItemList().Count);
		}

		[Fact]
		public void AnItemDraggedFromOneBoxToTheOtherIsPutIntoTheChest()
		{
			InventoryExchangeMenuPart exchange = GUIFlowTests.OpenChest();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int potions = leader.Inventory.GetCount(new ItemShortcut(0, 1));

			// The drop point is the middle of the chest box's window.
			GUIFlowTests.DragFirstItem(exchange, exchange.itemBox2.Box.windowRect.position + exchange.itemBox2.Box.windowRect.size / 2);
			SceneTests.Press(KeyCode.Return);
			// One potion leaves the leader's inventory and appears first in the chest's list.
			Assert.Equal(potions - 1, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
			Assert.Equal("Potion", ((DialogueContent)exchange.itemBox2.Box.Content).Choices[0].Content.text);
		}

		[Fact]
		public void APrefabViewPortraitIsClearedWhenItsNotificationCloses()
		{
			GUIFlowTests.StartWithKeys();
			ORK.InventorySettings.notifications.itemAdded.show = true;
			ORK.InventorySettings.notifications.itemAdded.showPortrait = true;
			TypePrefabViewPortrait portrait = new TypePrefabViewPortrait();
			portrait.usePrefabView = true;
			portrait.SetPrefab(new GameObject("Antidote Model"));
			// The prefab view's camera gets a render texture to draw the portrait model into.
			ORK.GUI.Settings.prefabView.camera.renderTexture = new RenderTexture(256, 256, 16);
			ORK.Items.Get(2).portrait = new TypePrefabViewPortrait[] { portrait };
			GUIFlowTests.SpawnAt<ItemCollector>("Chest").item[0].id = 2;
			TestGame.Frames(2);

			SceneTests.Press(KeyCode.Return);
			// The model is instanced while the notification shows; after further frames the
			// notification has closed and the instance must be gone.
			Assert.True(portrait.PrefabView.PrefabInstance);
			TestGame.Frames(5, 1);
			Assert.False(portrait.PrefabView.PrefabInstance);
		}
		[Fact]
		public void AColumnLayoutInvertedHorizontallyReversesTheColumnsNotTheirBoxes()
		{
			TestGame.Start();
			GUIColumnLayoutSettings settings = new GUIColumnLayoutSettings();
			// fillCount caps each column at two boxes, and invertHorizontal mirrors the order in
			// which columns are placed.
			settings.fillCount = 2;
			settings.invertHorizontal = true;
			GUIBaseLayout layout = settings.Create(new Rect(Vector2.zero, ORKCore.Instance.DefaultScreenSize));
			GUIBox[] box = new GUIBox[3];
			for(int i = 0; i < box.Length; i++)
			{
				box[i] = ORK.GUIBoxes.Create(0);
				box[i].Layout = layout;
				box[i].InitIn();
			}
			// Placement is computed once all three boxes are in the layout, so the assertions see
			// final positions.
			layout.UpdatePlacement();

			// columns [0, 1] and [2]: the second column is placed first, each keeps its order
			Assert.True(box[2].Bounds.x < box[0].Bounds.x);
			Assert.Equal(box[0].Bounds.x, box[1].Bounds.x);
			Assert.True(box[0].Bounds.y < box[1].Bounds.y);
		}
	}
}
