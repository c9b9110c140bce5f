/*
 * Builds crafting recipes and research trees in code on a freshly started test game and checks
 * what they do to the leader's inventory and to item states. Gain makes a recipe ingredient or
 * outcome entry with a fixed quantity, and ItemCost makes an item learn cost for research.
 * SetCount sets an item to an exact count before a test runs. The tests cover crafting that needs
 * every ingredient, a chance that fails, a timed and limited research that refunds on cancel, and
 * quest research that completes at once.
 */
using Xunit;

namespace MivoDor.Tests
{
	public class CraftingTests
	{
		private const int Potion = 0;

		private const int Antidote = 2;

		private static ItemGain Gain(int itemID, int quantity)
		{
			ItemGain gain = new ItemGain();
			gain.id = itemID;
			gain.quantityValue = new FloatValue(quantity);
			return gain;
		}

		private static LearnCost ItemCost(int itemID, int quantity)
		{
			LearnCost cost = new LearnCost();
			cost.type = LearnCostType.Item;
			cost.item = new ItemCost();
			cost.item.id = itemID;
			cost.item.quantityValue = new FloatValue(quantity);
			return cost;
		}

		private static void SetCount(Inventory inventory, int itemID, int quantity)
		{
			// The whole current count is removed first, so the Add that follows sets an exact
			// count instead of adding to what the started game already holds.
			inventory.Remove(new ItemShortcut(itemID, 1), inventory.GetCount(new ItemShortcut(itemID, 1)), false, false);
			inventory.Add(new ItemShortcut(itemID, quantity), false, false, false);
		}

		[Fact]
		public void RecipeTurnsIngredientsIntoOutcomeOnlyWhenAllAreThere()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			CraftingRecipe recipe = ORK.CraftingRecipes.Get(ORK.CraftingRecipes.Add());
			// Both ingredients are the same item, so their quantities add up to 3. With 2 in the
			// inventory CanCreate is false; after adding 2 more (4 in all), crafting leaves 4 - 3
			// = 1.
			recipe.ingredient = new ItemGain[] { CraftingTests.Gain(Potion, 2), CraftingTests.Gain(Potion, 1) };
			recipe.outcome = new ItemGain[] { CraftingTests.Gain(Antidote, 1) };
			// With consume set, crafting also uses up the recipe itself, so its shortcut count
			// drops to 0 after the successful craft.
			recipe.consume = true;
			player.Inventory.Add(new CraftingRecipeShortcut(0, 1), false, false, false);
			CraftingTests.SetCount(player.Inventory, Potion, 2);
			CraftingTests.SetCount(player.Inventory, Antidote, 0);

			// Starts true so that the assert below only passes if the callback actually ran and
			// reported false.
			bool crafted = true;
			Assert.False(recipe.CanCreate(player));
			recipe.CreateItem(player, delegate(bool ok) { crafted = ok; });
			Assert.False(crafted);
			// A refused craft leaves the ingredients untouched.
			Assert.Equal(2, player.Inventory.GetCount(new ItemShortcut(Potion, 1)));

			player.Inventory.Add(new ItemShortcut(Potion, 2), false, false, false);
			Assert.True(recipe.CanCreate(player));
			recipe.CreateItem(player, delegate(bool ok) { crafted = ok; });
			Assert.True(crafted);
			Assert.Equal(1, player.Inventory.GetCount(new ItemShortcut(Potion, 1)));
			Assert.Equal(1, player.Inventory.GetCount(new ItemShortcut(Antidote, 1)));
			Assert.Equal(0, player.Inventory.GetCount(new CraftingRecipeShortcut(0, 1)));
		}

		[Fact]
		public void FailedChanceUsesUpIngredientsWithoutOutcome()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			CraftingRecipe recipe = ORK.CraftingRecipes.Get(ORK.CraftingRecipes.Add());
			recipe.ingredient = new ItemGain[] { CraftingTests.Gain(Potion, 1) };
			recipe.outcome = new ItemGain[] { CraftingTests.Gain(Antidote, 1) };
			// A chance of 0 makes every attempt fail after the check for ingredients.
			recipe.useChance = true;
			recipe.chance = new FloatValue(0);
			CraftingTests.SetCount(player.Inventory, Potion, 1);
			CraftingTests.SetCount(player.Inventory, Antidote, 0);

			bool crafted = true;
			recipe.CreateItem(player, delegate(bool ok) { crafted = ok; });

			Assert.False(crafted);
			// On a failed chance the ingredient is still used up, and no outcome is added.
			Assert.Equal(0, player.Inventory.GetCount(new ItemShortcut(Potion, 1)));
			Assert.Equal(0, player.Inventory.GetCount(new ItemShortcut(Antidote, 1)));
		}

		[Fact]
		public void ResearchTakesCostsRunsItsTimeAndRefundsWhenCanceled()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			ResearchTreeSetting setting = ORK.ResearchTrees.Get(ORK.ResearchTrees.Add());
			// Only one item of the tree may be in research at a time, so the second item reports
			// LimitFail while the first is running.
			setting.limitResearch = true;
			setting.researchLimit = 1;
			setting.item = new ResearchItemSetting[] { new ResearchItemSetting(), new ResearchItemSetting() };
			setting.item[0].durationType = ResearchItemDuration.Time;
			setting.item[0].duration = new FloatValue(2);
			// Starting costs 2 of the 3 set below, which leaves 1; cancelling brings the count
			// back to 3.
			setting.item[0].cost = new LearnCost[] { CraftingTests.ItemCost(Potion, 2) };
			CraftingTests.SetCount(player.Inventory, Potion, 3);

			Assert.True(player.Research.Add(0));
			// Adding a tree the combatant already has returns false.
			Assert.False(player.Research.Add(0));
			ResearchItem item = player.Research.Get(0).GetItems()[0];
			ResearchItem other = player.Research.Get(0).GetItems()[1];
			Assert.True(item.StartResearch());
			Assert.Equal(ResearchItemState.InResearch, item.State);
			Assert.Equal(1, player.Inventory.GetCount(new ItemShortcut(Potion, 1)));
			Assert.Equal(ResearchDisplayType.LimitFail, other.GetResearchDisplayType());

			Assert.True(item.CancelResearch());
			Assert.Equal(ResearchItemState.Unresearched, item.State);
			Assert.Equal(3, player.Inventory.GetCount(new ItemShortcut(Potion, 1)));

			Assert.True(item.StartResearch());
			// The test expects 60 frames to fall short of the duration of 2 and 130 frames in all
			// to reach it.
			TestGame.Frames(60);
			Assert.Equal(ResearchItemState.InResearch, item.State);
			TestGame.Frames(70);
			Assert.Equal(ResearchItemState.Complete, item.State);
			Assert.Equal(1, item.ResearchCount);
			// A completed item here can't be started again, and no second cost is taken: 1 item is
			// left.
			Assert.False(item.StartResearch());
			Assert.Equal(1, player.Inventory.GetCount(new ItemShortcut(Potion, 1)));
			// Once the first item is complete, the limit of one no longer blocks the other item.
			Assert.True(other.CanResearch());
		}

		[Fact]
		public void QuestResearchAddsTheQuestAndIsResearchedOnlyOnce()
		{
			TestGame.Start();
			Combatant player = ORK.Game.ActiveGroup.Leader;
			ORK.QuestTypes.Add();
			ORK.Quests.Add();
			ResearchTreeSetting setting = ORK.ResearchTrees.Get(ORK.ResearchTrees.Add());
			ResearchItemSetting questItem = new ResearchItemSetting();
			questItem.settings = new QuestResearchItem();
			// The times limit is switched off, yet the test expects that a quest item can't be
			// researched again after it is complete.
			questItem.limitResearchTimes = false;
			setting.item = new ResearchItemSetting[] { questItem };
			player.Research.Add(0);
			ResearchItem item = player.Research.Get(0).GetItems()[0];

			// No duration is set, and the test expects the quest to be added and the item to be
			// complete right after the start.
			Assert.True(item.StartResearch());

			Assert.True(ORK.Game.Quests.HasQuest(0));
			Assert.Equal(ResearchItemState.Complete, item.State);
			Assert.False(item.CanResearch());
		}
	}
}
