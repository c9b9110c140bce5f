/*
 * Runs shops through their dialogue boxes without key input. Choose sets the focused box's
 * selection and accepts it, and Quantity moves the focused value input by a number of steps and
 * accepts it. Both then run two frames so the next box can take focus. The top-level shop box has
 * three choices, used here as buy (0), sell (1) and exit (2). Assertions compare money and item
 * counts with values read before the shop opened. Stock sums the quantities the shop screen lists,
 * so a limited stock can be followed across closing and reopening.
 */
using System.Collections.Generic;
using MivoDor.Menu;
using MivoDor.Shop;
using Xunit;

namespace MivoDor.Tests
{
	public class ShopTests
	{
		private static DialogueContent Focused()
		{
			Assert.NotNull(ORK.GUI.Focus);
			return (DialogueContent)ORK.GUI.Focus.Content;
		}

		/// <summary>
		/// Returns whether ExternalOk accepted the choice. False means the choice could not be
		/// taken, as with an item the player can no longer afford.
		/// </summary>
		private static bool Choose(int index)
		{
			DialogueContent content = ShopTests.Focused();
			content.Selection = index;
			bool accepted = content.ExternalOk();
			TestGame.Frames(2);
			return accepted;
		}

		private static void Quantity(int add)
		{
			ValueInputContent content = (ValueInputContent)ShopTests.Focused();
			// The value starts at 1, so Quantity(1) trades 2 and Quantity(0) trades 1.
			content.Inputs[0].HorizontalChange(add);
			Assert.True(content.ExternalOk());
			TestGame.Frames(2);
		}

		private static int Stock(ShopScreen shop)
		{
			List<IInventoryShortcut> list = new List<IInventoryShortcut>();
			// The GetAll flags are passed as they stand, and the quantities of all listed
			// shortcuts are summed.
			shop.GetAll(false, false, true, true, true, true, true, true, -1, false, ref list);
			int quantity = 0;
			for(int i = 0; i < list.Count; i++)
			{
				quantity += list[i].Quantity;
			}
			return quantity;
		}

		/// <summary>
		/// Adds a shop layout, then a shop holding the given items, and returns the new shop's ID.
		/// </summary>
		private static int AddShop(params ShopItem[] items)
		{
			ORK.ShopLayouts.Add();
			int shopID = ORK.Shops.Add();
			ORK.Shops.Get(shopID).item = items;
			return shopID;
		}

		[Fact]
		public void BuyAndSellThroughTheShopBoxesExchangeItemsForMoney()
		{
			TestGame.Start();
			int shopID = ShopTests.AddShop(new ShopItem());
			ORK.Items.Get(0).price.sellable = true;
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int money = leader.Inventory.GetMoney(0);
			int count = leader.Inventory.GetCount(new ItemShortcut(0, 1));
			int price = ORK.Items.Get(0).price.GetBuyPrice(leader, null, null);

			new ShopScreen(null, shopID, "", -1);
			TestGame.Frames(2);
			Assert.True(ORK.Menu.AnyShop);
			Assert.True(ORK.Control.InShop);
			Assert.Equal(3, ShopTests.Focused().Choices.Length);

			// buy 2
			Assert.True(ShopTests.Choose(0));
			Assert.Equal("Potion", ShopTests.Focused().Choices[0].Content.text);
			Assert.True(ShopTests.Choose(0));
			ShopTests.Quantity(1);
			Assert.Equal(count + 2, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
			Assert.Equal(money - 2 * price, leader.Inventory.GetMoney(0));

			// back to buy/sell, sell 1 at half the buy price
			ShopTests.Focused().Cancel();
			TestGame.Frames(2);
			Assert.Equal(3, ShopTests.Focused().Choices.Length);
			Assert.True(ShopTests.Choose(1));
			Assert.True(ShopTests.Choose(0));
			// Selling pays half the buy price with integer division; a price of 25 returns 12.
			ShopTests.Quantity(0);
			Assert.Equal(count + 1, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
			Assert.Equal(money - 2 * price + price / 2, leader.Inventory.GetMoney(0));

			// the sell list follows the inventory
			Assert.Single(ShopTests.Focused().Choices);
			ORK.Items.Get(2).price.sellable = true;
			// Adding a sellable antidote while the sell list is open grows the list to two choices
			// after the next frames.
			leader.Inventory.Add(new ItemShortcut(2, 1), false, false, false);
			TestGame.Frames(2);
			Assert.Equal(2, ShopTests.Focused().Choices.Length);

			// exit closes the shop
			ShopTests.Focused().Cancel();
			TestGame.Frames(2);
			Assert.True(ShopTests.Choose(2));
			TestGame.Frames(2);
			Assert.False(ORK.Menu.AnyShop);
			Assert.False(ORK.Control.InShop);
		}

		[Fact]
		public void StockAndMoneyCapTheQuantityAndASavedShopKeepsItsStock()
		{
			TestGame.Start();
			ShopItem stock = new ShopItem();
			stock.limitQuantity = true;
			stock.quantityValue = new FloatValue(3);
			int shopID = ShopTests.AddShop(stock);
			ShopSetting setting = ORK.Shops.Get(shopID);
			setting.saveShop = true;
			setting.saveSold = true;
			ORK.Items.Get(0).price.sellable = true;
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int price = ORK.Items.Get(0).price.GetBuyPrice(leader, null, null);
			// SubMoney takes all but 2 × price, leaving money for exactly two.
			leader.Inventory.SubMoney(0, leader.Inventory.GetMoney(0) - 2 * price, false, false);

			// money for 2 of the 3 in stock: the selection stops at 2, then the item is inactive
			ShopScreen shop = new ShopScreen(null, shopID, "town", -1);
			TestGame.Frames(2);
			Assert.True(ShopTests.Choose(0));
			Assert.True(ShopTests.Choose(0));
			// Asking for 6 (1 plus 5 steps) is capped at 2 by money, which leaves 1 of the 3 in
			// stock and no money. The next Choose then fails because nothing can be afforded.
			ShopTests.Quantity(5);
			Assert.Equal(0, leader.Inventory.GetMoney(0));
			Assert.Equal(1, ShopTests.Stock(shop));
			Assert.False(ShopTests.Choose(0));
			ShopTests.Focused().Cancel();
			TestGame.Frames(2);
			Assert.True(ShopTests.Choose(2));
			Assert.False(ORK.Menu.AnyShop);

			// reopened in the same scene: 1 left; a sold item joins the stock
			shop = new ShopScreen(null, shopID, "town", -1);
			TestGame.Frames(2);
			// Reopening under the same name "town" finds the saved stock of 1. With saveSold on,
			// selling one adds it back, giving 2.
			Assert.Equal(1, ShopTests.Stock(shop));
			Assert.True(ShopTests.Choose(1));
			Assert.True(ShopTests.Choose(0));
			ShopTests.Quantity(0);
			ShopTests.Focused().Cancel();
			TestGame.Frames(2);
			Assert.Equal(2, ShopTests.Stock(shop));
			Assert.Equal(price / 2, leader.Inventory.GetMoney(0));
		}

		[Fact]
		public void ModifiedPriceIsTakenOnlyAfterTheBuyQuestionIsAccepted()
		{
			TestGame.Start();
			int shopID = ShopTests.AddShop(new ShopItem());
			ShopSetting setting = ORK.Shops.Get(shopID);
			setting.useBuyPriceModifier = true;
			setting.buyPriceModifier = new FloatValue(1.5f);
			ShopLayout layout = ORK.ShopLayouts.Get(setting.layoutID);
			layout.showBuyQuestion = true;
			layout.buyQuestion = new QuantityQuestionChoice();
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			// The expected price is the base buy price times 1.5 in integer math, for example 25 ×
			// 3 / 2 = 37, and the leader keeps that plus 10.
			int price = ORK.Items.Get(0).price.GetBuyPrice(leader, null, null) * 3 / 2;
			leader.Inventory.SubMoney(0, leader.Inventory.GetMoney(0) - price - 10, false, false);
			int count = leader.Inventory.GetCount(new ItemShortcut(0, 1));

			// money for one: no quantity selection, the question comes at once; cancel buys nothing
			new ShopScreen(null, shopID, "", -1);
			TestGame.Frames(2);
			Assert.True(ShopTests.Choose(0));
			Assert.True(ShopTests.Choose(0));
			// While the buy question is open, FocusBlocked is set.
			Assert.True(ORK.GUI.FocusBlocked);
			ShopTests.Focused().Cancel();
			TestGame.Frames(2);
			Assert.Equal(price + 10, leader.Inventory.GetMoney(0));
			Assert.Equal(count, leader.Inventory.GetCount(new ItemShortcut(0, 1)));

			// accepted: one bought at the modified price
			Assert.True(ShopTests.Choose(0));
			// Choose(0) opened the question again; accepting it takes the modified price and
			// leaves 10.
			Assert.True(ShopTests.Focused().ExternalOk());
			TestGame.Frames(2);
			Assert.Equal(10, leader.Inventory.GetMoney(0));
			Assert.Equal(count + 1, leader.Inventory.GetCount(new ItemShortcut(0, 1)));
		}
		[Fact]
		public void TheBuyQuestionShowsTheMoneyInInventoryWithAndWithoutTheTotal()
		{
			TestGame.Start();
			int shopID = ShopTests.AddShop(new ShopItem());
			ShopLayout layout = ORK.ShopLayouts.Get(ORK.Shops.Get(shopID).layoutID);
			layout.showBuyQuestion = true;
			layout.buyQuestion = new QuantityQuestionChoice();
			layout.buyQuestion.message[0] = "%cis/%cia/%ci";
			Combatant leader = ORK.Game.ActiveGroup.Leader;
			int price = ORK.Items.Get(0).price.GetBuyPrice(leader, null, null);
			leader.Inventory.SubMoney(0, leader.Inventory.GetMoney(0) - price - 10, false, false);

			new ShopScreen(null, shopID, "", -1);
			TestGame.Frames(2);
			Assert.True(ShopTests.Choose(0));
			Assert.True(ShopTests.Choose(0));
			// With a price of 25 the leader holds 35, so the message reads "10/60/35": %cis is
			// money minus the total, %cia is money plus the total, and %ci is the money held.
			Assert.Equal("10/" + (2 * price + 10) + "/" + (price + 10), ShopTests.Focused().Text);
		}
	}
}
