/*
 * Drives the editor window without a screen by handing it button presses and redraws, then checks
 * the game data those presses changed. Press passes a button name to the host and runs one OnGUI
 * pass, so that pass can react to the press. Each test first picks a setting with EditSetting, so
 * the next press acts on whatever that setting's view draws. The checks cover arrays kept per data
 * entry that must follow adds and removes, foldouts that hide what follows them, and fields that
 * redraws create or clear as their conditions change.
 */
using System;
using MivoDor.Editor;
using MivoDor.Events;
using MivoDor.Events.Steps;
using MivoDor.Shop;
using UnityEngine;
using Xunit;

namespace MivoDor.Tests
{
	public partial class EditorTests
	{
		private static void Press(ORKEditorWindow window, string button)
		{
			Host.PressButton(button);
			window.OnGUI();
		}

		[Fact]
		public void AddingAndRemovingEntriesKeepsTheDataHeldPerEntryInStep()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			StatusDevelopment development = ORK.StatusDevelopments.Get(0);
			LearnStatusValue maxHP = development.statusValue[1];
			// Status value 0 is removed, so each development's per-value array has to drop its
			// entry 0. The former entry 1, held as maxHP, must be the one left, as the same
			// object.
			window.EditSetting(ORKDataType.StatusValue, 0);
			EditorTests.Press(window, "Remove");
			Assert.Same(maxHP, Assert.Single(development.statusValue));
			// Adding a status value grows the array back to two, with a new entry at the end.
			EditorTests.Press(window, "Add");
			Assert.Equal(2, development.statusValue.Length);
			Assert.NotNull(development.statusValue[1]);

			// Adding a faction benefit, a weapon or an equipment part must lengthen the arrays
			// that factions, class equipment and weapon part sets keep per entry, so each length
			// equals the new count.
			window.EditSetting(ORKDataType.FactionBenefits, 0);
			EditorTests.Press(window, "Add");
			Assert.Equal(ORK.FactionBenefits.Count, ORK.Factions.Get(0).benefits.Length);
			window.EditSetting(ORKDataType.Weapon, 0);
			EditorTests.Press(window, "Add");
			Assert.Equal(ORK.Weapons.Count, ORK.Classes.Get(0).availableEquipment.weapon.Length);
			window.EditSetting(ORKDataType.EquipmentParts, 0);
			EditorTests.Press(window, "Add");
			Assert.Equal(ORK.EquipmentParts.Count, ORK.Weapons.Get(0).partSet[0].blockPart.Length);

			// learning a removed ability leaves the ability development, the others follow their ability
			window.EditSetting(ORKDataType.Ability, 0);
			EditorTests.Press(window, "Add");
			window.EditSetting(ORKDataType.AbilityDevelopments, 0);
			EditorTests.Press(window, "Add");
			// CurrentTab.index is the index of the development that the Add press just created.
			AbilityDevelopment abilities = ORK.AbilityDevelopments.Get(window.CurrentTab.index);
			EditorTests.Press(window, "Add Ability");
			EditorTests.Press(window, "Add Ability");
			// Both lists get two entries, and the second one points at ability 1. After ability 0
			// is removed, one entry is left and its ID is 0, because the entry for ability 1
			// follows that ability down to ID 0.
			abilities.atLevel[1].ability.abilityID = 1;
			LearnAbilitySetting learn = ORK.Classes.Get(0).abilityDevelopment;
			// The class's list is replaced by two fresh entries, so its content doesn't depend on
			// the shipped data.
			learn.atLevel = new LearnAbility[] { new LearnAbility(), new LearnAbility() };
			learn.atLevel[1].ability.abilityID = 1;
			// The ability view is selected again so that Remove removes ability 0 and not the
			// development.
			window.EditSetting(ORKDataType.Ability, 0);
			EditorTests.Press(window, "Remove");
			Assert.Equal(0, Assert.Single(abilities.atLevel).ability.abilityID);
			Assert.Equal(0, Assert.Single(learn.atLevel).ability.abilityID);
		}

		[Fact]
		public void EquipmentSettingsFoldUnderTheirTitles()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			window.EditSetting(ORKDataType.Weapon, 0);
			EditorTests.Press(window, "Add");
			Weapon weapon = ORK.Weapons.Get(window.CurrentTab.index);
			// the notification settings fold alone, the portraits after them stay open
			EditorTests.Press(window, "Notification Settings");
			// While only the notification fold is closed, Add Portrait is still drawn and adds one
			// portrait.
			EditorTests.Press(window, "Add Portrait");
			Assert.Single(weapon.portrait);
			// Once Portraits is folded, its Add Portrait button is no longer drawn, so the second
			// press leaves the count at one.
			EditorTests.Press(window, "Portraits");
			EditorTests.Press(window, "Add Portrait");
			Assert.Single(weapon.portrait);
		}

		[Fact]
		public void LayoutConditionsReadPropertiesAndTheBackButtonType()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			window.EditSetting(ORKDataType.CraftingRecipes, 0);
			EditorTests.Press(window, "Add");
			CraftingRecipe recipe = ORK.CraftingRecipes.Get(window.CurrentTab.index);
			// Each condition is checked on a redraw. Setting an event asset creates the pre-event
			// requirement, and clearing the asset sets it back to null.
			recipe.preGameEvent.settings.EditorAsset = ScriptableObject.CreateInstance<ORKGameEvent>();
			window.OnGUI();
			Assert.NotNull(recipe.preEventRequirement);
			recipe.preGameEvent.settings.EditorAsset = null;
			window.OnGUI();
			Assert.Null(recipe.preEventRequirement);

			// the back button's own layout needs a back button
			window.EditSetting(ORKDataType.ShopLayouts, 0);
			EditorTests.Press(window, "Add");
			ShopListPart list = ORK.ShopLayouts.Get(window.CurrentTab.index).listPart;
			// With its own back layout switched on but the back button type as the new layout has
			// it, the layout stays null. Only after the type becomes First does a redraw create
			// it.
			list.ownBackLayout = true;
			window.OnGUI();
			Assert.Null(list.backLayout);
			list.backButton.type = AddButtonType.First;
			window.OnGUI();
			Assert.NotNull(list.backLayout);
		}

		[Fact]
		public void DialogueAndVectorSettingsDrawForTheirTypes()
		{
			ORKEditorWindow window = EditorTests.OpenWindow();
			// The section is chosen by its position in SECTIONS, looked up by name.
			window.section = Array.IndexOf(ORKEditorWindow.SECTIONS, "Events");
			EditorTests.Press(window, "New Game Event");
			EventsTab tab = Assert.IsType<EventsTab>(window.CurrentTab);
			// The nodes are placed 400 units apart, so the clicks at (310, 5) and (310, 405) each
			// land on a single node.
			ShowDialogueStep dialogue = new ShowDialogueStep { nodePosition = new Vector2(300, 0) };
			GridCellFromCoordinateStep cell = new GridCellFromCoordinateStep { nodePosition = new Vector2(300, 400) };
			tab.AddNode(dialogue);
			tab.AddNode(cell);

			// a message shows whether the event waits for it
			EditorTests.Click(window, new Vector2(310, 5));
			// The test stores the value before the press and expects it to flip, so it doesn't
			// depend on the starting value.
			bool wait = dialogue.dialogue.waitClose;
			EditorTests.Press(window, "Wait");
			Assert.NotEqual(wait, dialogue.dialogue.waitClose);

			// a vector from a game object's position has the game object's settings
			EditorTests.Click(window, new Vector2(310, 405));
			// Changing the type only takes effect on the next redraw, which must create the game
			// object settings.
			cell.coordinate.type = EventVector3ValueType.GameObjectPosition;
			window.OnGUI();
			Assert.NotNull(cell.coordinate.gameObject);
		}
	}
}
