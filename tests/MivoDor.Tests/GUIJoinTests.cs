/*
 * Each test switches to the new UI or starts a grid battle, builds menu screens, HUDs or preview
 * settings in code, and drives input through SceneTests.Press, Host and mouse positions. It then
 * checks the texts on the canvas through HUDTests.ShownTexts, or finds GUI objects by their child
 * names. MoveRangeBattle is shared by two tests: it returns the grid battle's player after
 * asserting the HUD's starting text, so the later steps compare against "Move 3".
 */
using MivoDor.Behaviours;
using MivoDor.Menu;
using MivoDor.Menu.Parts;
using MivoDor.UI;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	/// <summary>
	/// Number formats, custom choice skins, previews and the combatant under the cursor, reached by
	/// the player's keys and mouse.
	/// </summary>
	public class GUIJoinTests
	{
		[Fact]
		public void LevelsAndAIQuantitiesShowInTheTextDisplaySettingsFormats()
		{
			GUIFlowTests.StartWithKeys();
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			NumberFormatSettings formats = ORK.TextDisplaySettings.numberFormatting;
			// "00" pads the level to two digits (1 becomes 01); "00" and "000" pad the AI
			// behaviour and ruleset quantities (2 becomes 02, 3 becomes 003).
			formats.baseLevelFormat = "00";
			formats.aiBehaviourQuantityFormat = "00";
			formats.aiRulesetQuantityFormat = "000";
			ORK.AITypes.Add();
			ORK.AIBehaviours.Get(ORK.AIBehaviours.Add()).languageInfo[0].name = "Careful";
			ORK.AIRulesets.Get(ORK.AIRulesets.Add()).languageInfo[0].name = "Healer";
			// Interaction uses the accept key, so pressing Return beside the chest collects it.
			ORK.GameControls.interaction.interactKey = ORK.MenuSettings.acceptKeyID;
			SceneTests.SpawnPlayer(Vector3.zero);
			ItemCollector chest = new GameObject("Chest").AddComponent<ItemCollector>();
			// The chest stands 1.5 units in front of the player at the origin and gets a collider.
			chest.transform.position = new Vector3(0, 0, 1.5f);
			chest.gameObject.AddComponent<SphereCollider>();
			chest.item = new ItemGainSimple[] { new ItemGainSimple(), new ItemGainSimple() };
			chest.item[0].type = ItemDropType.AIBehaviour;
			chest.item[0].quantity = 2;
			chest.item[1].type = ItemDropType.AIRuleset;
			chest.item[1].quantity = 3;
			TestGame.Frames(2);
			SceneTests.Press(KeyCode.Return);
			string console = ORK.Game.Console.GetLines(false);
			// Each console line uses the quantity format of its item type.
			Assert.Contains("Obtained 02 Careful.", console);
			Assert.Contains("Obtained 003 Healer.", console);

			MenuScreen screen = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			MenuUserMenuPart members = new MenuUserMenuPart();
			// %n is the combatant's name and %l its level, which is shown through the base level
			// format.
			members.infoDisplay.page[0].text[0] = "%n level %l";
			screen.part = new BaseMenuPart[] { members };
			screen.Show();
			TestGame.Frames(2);
			Assert.Contains(ORK.Game.ActiveGroup.Leader.GetName() + " level 01", HUDTests.ShownTexts());
		}

		[Fact]
		public void ANewUIChoiceOfACustomSkinIsMadeFromItsButtonPrefab()
		{
			TestGame.Start();
			ORK.MenuSettings.guiSystemType = GUISystemType.NewUI;
			ORK.GUI.Init();
			// A prefab whose child "Gold Frame" marks every button built from it.
			GameObject prefab = new GameObject("Gold Button");
			new GameObject("Gold Frame").transform.SetParent(prefab.transform, false);
			ReferenceAssetSource<GameObject> source = new ReferenceAssetSource<GameObject>();
			source.asset = prefab;
			CraftingListMenuPart crafting = new CraftingListMenuPart();
			crafting.button = new CraftingListMenuItem[] { new CraftingListMenuItem(), new CraftingListMenuItem() };
			crafting.button[0].type = CraftingListMenuItemType.Clear;
			crafting.button[1].type = CraftingListMenuItemType.Cancel;
			crafting.button[1].customSkin.useCustomSkin = true;
			crafting.button[1].customSkin.customSkin = new ChoiceSkin();
			// Only the second button, Cancel, uses the custom skin; the first keeps the default
			// skin.
			crafting.button[1].customSkin.customSkin.button.prefab.settings = source;
			MenuScreen screen = ORK.MenuScreens.Get(ORK.MenuScreens.Add());
			screen.part = new BaseMenuPart[] { crafting };
			screen.Show();
			TestGame.Frames(2);

			Transform[] shown = ORK.GUI.Canvas.GetComponentsInChildren<Transform>(false);
			// Choices are named by their index, so Choice 0 has no frame child and Choice 1 has
			// one.
			Assert.Null(System.Array.Find(shown, t => t.name == "Choice 0").Find("Gold Frame"));
			Assert.NotNull(System.Array.Find(shown, t => t.name == "Choice 1").Find("Gold Frame"));
		}

		/// <summary>
		/// A grid battle (the player's move range 3) with a HUD that shows the previewed move range
		/// of the player; grid moves preview their move cost.
		/// </summary>
		private static Combatant MoveRangeBattle()
		{
			Combatant player;
			BattleFlowTests.GridBattle(out player, 4, 2);
			// Move cost preview makes a selected move cell preview the range left after paying its
			// cost.
			ORK.GUI.Settings.preview.gridMoveMoveCost = true;
			CombatantHUDSetting hud = (CombatantHUDSetting)HUDTests.AddHUD(HUDType.Combatant).settings;
			hud.player = true;
			HUDStatus move = new HUDStatus();
			move.type = HUDStatusType.GridMoveRange;
			move.gridMoveRange = new GridMoveRangeHUD();
			// The preview origin shows the previewed value, which equals the current range until a
			// cell is selected.
			move.gridMoveRange.origin = HUDStatusOrigin.Preview;
			move.gridMoveRange.text = new StatusTextHUD();
			move.gridMoveRange.text.text[0] = "Move %";
			hud.element = new HUDStatus[] { move };
			ORK.GUI.RecreateHUDs();
			TestGame.Frames(2);
			// The starting text that the callers compare against.
			Assert.Contains("Move 3", HUDTests.ShownTexts());
			return player;
		}

		[Fact]
		public void SelectingAGridMoveCellPreviewsTheMoveRangeLeft()
		{
			GUIJoinTests.MoveRangeBattle();
			// The selected move cell costs 1 move here, so 3 - 1 = 2 is previewed.
			BattleFlowTests.Choose(1);
			Assert.Contains("Move 2", HUDTests.ShownTexts());
			// Escape leaves the cell selection, and the preview falls back to the full range.
			SceneTests.Press(KeyCode.Escape);
			Assert.Contains("Move 3", HUDTests.ShownTexts());
		}

		[Fact]
		public void APreviewHUDShowsTheSelectedItemsPreviewAsTheKeyIsReleasedAfterAProjectReload()
		{
			// the battle menu's action preview of a game before the project was loaded again
			GUISettingsTests.PreviewBattle();
			ORK.GUI.Settings.preview.actionSelectionPreview = true;
			SceneTests.Press(KeyCode.DownArrow);
			// Moving the battle menu's cursor forces a preview of the selected action.
			Assert.NotNull(ORK.GUI.Tooltip.ForcedPreview);

			// The OpenChest callback makes the ether add strength and adds the preview HUD before
			// the chest menu shows.
			GUIFlowTests.OpenChest(delegate(InventoryExchangeMenuPart e)
			{
				GUISettingsTests.EtherAddsStrength();
				GUISettingsTests.PreviewHUD(0, "Strength %").player = true;
			});
			int value = ORK.Game.ActiveGroup.Leader.Status[0].GetValue();
			Assert.Contains("Strength " + value, HUDTests.ShownTexts());

			// the ether's preview shows in the tick after the selection changed
			SceneTests.Press(KeyCode.DownArrow);
			// Moving from the first item to the ether adds the ether's 5 to the previewed
			// strength.
			Assert.Contains("Strength " + (value + 5), HUDTests.ShownTexts());
		}

		[Fact]
		public void TheCombatantUnderTheMouseResetsThePreviewBlinkAndIsExaminedByTheCallKey()
		{
			Combatant player = GUIJoinTests.MoveRangeBattle();
			Combatant enemy = ORK.Battle.Combatants.Find(c => c != player);
			// A collider lets the mouse ray hit the enemy.
			enemy.GameObject.AddComponent<SphereCollider>();
			GameObject camera = new GameObject("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			// The camera stands 5 units behind the enemy on z and faces +z by default, so the
			// screen centre lies on the enemy.
			camera.transform.position = enemy.GameObject.transform.position + new Vector3(0, 0, -5);
			ORK.GUI.Settings.preview.blinkPreview = true;
			// A long blink time keeps the preview from blinking on its own in the two frames
			// checked below, so the switch to "Move 3" comes from the cursor-over reset.
			ORK.GUI.Settings.preview.blinkTime = 100;
			ORK.GUI.Settings.preview.blinkTargetCursorOverReset = true;
			GridExamineBestiaryChoice info = ORK.BattleSystem.gridSettings.examine.combatantInfo;
			// The info isn't shown for the player's own combatants, but the call key and the
			// cursor-over call let it open for the enemy under the mouse.
			info.showForPlayer = false;
			info.useCallKey = true;
			info.callCursorOver = true;
			InputKey rightClick = ORK.InputKeys.Get(ORK.InputKeys.Add());
			rightClick.keyCode = KeyCode.Mouse1;
			// A new input key on the right mouse button becomes the call key.
			info.callKey = rightClick.RealID;

			// the move preview blinks back to the current range when the mouse is over the enemy
			BattleFlowTests.Choose(1);
			Assert.Contains("Move 2", HUDTests.ShownTexts());
			// The mouse is set to the screen centre, over the enemy.
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			TestGame.Frames(2);
			Assert.Contains("Move 3", HUDTests.ShownTexts());

			// examining the grid, a right click on the enemy shows its info
			SceneTests.Press(KeyCode.Escape);
			BattleFlowTests.Choose(2);
			Assert.False(info.IsOpen);
			SceneTests.Press(KeyCode.Mouse1);
			Assert.True(info.IsOpen);
			Assert.Same(enemy, info.Combatant);
			// The examined enemy's cell is highlighted as the examine selection.
			Assert.Equal(GridHighlightType.ExamineSelection, enemy.Grid.Cell.CurrentHighlight);
		}
	}
}
