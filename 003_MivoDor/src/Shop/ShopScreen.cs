using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;
using MivoDor.Events;
using MivoDor.Menu;

using System.Collections.Generic;

namespace MivoDor.Shop
{
	/// <summary>
	/// A screen for the choice displaying the buy/sell box to enter the shop.
	/// </summary>
	public class ShopScreen : 
		IChoice, IChoiceSimple, IDragOrigin, IQuantityCallback, IInventoryExchange, IEventStarter
	{
		/// <summary>
		/// Starter of the Shop.
		/// </summary>
		protected IEventStarter starter = null;
		
		/// <summary>
		/// User of the Shop.
		/// </summary>
		protected Combatant combatant = null;
		/// <summary>
		/// Setting used for the Shop.
		/// </summary>
		protected ShopSetting setting = null;
		/// <summary>
		/// Layout used for the Shop.
		/// </summary>
		protected ShopLayout layout = null;
		
		/// <summary>
		/// The current Menu screen.
		/// </summary>
		protected MenuScreen menuScreen = null;
		
		/// <summary>
		/// The background boxes displayed behind the shop.
		/// </summary>
		protected GUIBox[] bgBox = null;
		/// <summary>
		/// The name box of the shop holder.
		/// </summary>
		protected GUIBox nameBox = null;
		/// <summary>
		/// The buy/sell box displayed in the beginning of the shopping process.
		/// </summary>
		protected GUIBox buySellBox = null;
		/// <summary>
		/// The box with the item types, displayed after entering buy or sell mode.
		/// </summary>
		protected GUIBox typeBox = null;
		/// <summary>
		/// The box with the items.
		/// </summary>
		protected GUIBox listBox = null;
		/// <summary>
		/// The description box.
		/// </summary>
		protected GUIBox descriptionBox = null;
		/// <summary>
		/// The box with additional information about the shopping process.
		/// </summary>
		protected GUIBox infoBox = null;
		/// <summary>
		/// The box with additional infomation about the user combatant.
		/// </summary>
		protected GUIBox userInfoBox = null;
		/// <summary>
		/// The box with additional information about the selected combatant, to buy.
		/// </summary>
		protected GUIBox buyCombatantInfoBox = null;
		
		/// <summary>
		/// Data of the shop.
		/// </summary>
		protected ShopData shopData = null;
		/// <summary>
		/// A list of all items in sorted in the current order.
		/// </summary>
		protected List<ShopWrapperShortcut> itemList = null;
		/// <summary>
		/// A list of item types the holder can sell, or null, if he is accepting all types.
		/// </summary>
		protected List<int> sellItemTypes = null;
		
		/// <summary>
		/// The choice contents for the item types.
		/// </summary>
		protected ChoiceContent[] typeChoice = null;
		/// <summary>
		/// The item type actions.
		/// </summary>
		protected int[] typeAction = null;
		/// <summary>
		/// The choice contents.
		/// </summary>
		protected ChoiceContent[] itemChoice = null;
		/// <summary>
		/// The items in the item box.
		/// </summary>
		protected List<ShopWrapperShortcut> items = null;

		/// <summary>
		/// The currently opened quantity selection.
		/// </summary>
		protected QuantitySelection openQuantitySelection = null;

		/// <summary>
		/// Event notification handler.
		/// </summary>
		protected Notify changedHandler = null;

		/// <summary>
		/// The ID of the scene the shop was opened in.
		/// </summary>
		protected string shopSceneID = "";

		/// <summary>
		/// Was true, if inputs are blocked.
		/// </summary>
		protected bool locked = false;
		/// <summary>
		/// Modifier for the buy price.
		/// </summary>
		protected float buyMod = 1.0f;
		/// <summary>
		/// Modifier for the sell price.
		/// </summary>
		protected float sellMod = 1.0f;
		/// <summary>
		/// Was true, if the current item list is sorted.
		/// </summary>
		protected bool itemListSorted = false;
		/// <summary>
		/// The currently selected buy or sell index.
		/// </summary>
		protected int currentBS = 0;
		/// <summary>
		/// The current shopping mode, buying or selling.
		/// </summary>
		protected ShopMode mode = ShopMode.Buy;
		/// <summary>
		/// Was true, if the shop is closing or to close.
		/// </summary>
		protected bool closeFlag = false;
		/// <summary>
		/// Was true, if the item selection is closed when entering buy or sell mode with type box or destroy description box.
		/// </summary>
		protected bool closeItemSel = false;
		/// <summary>
		/// The current selected type.
		/// </summary>
		protected int currentType = 0;
		/// <summary>
		/// The current selected item.
		/// </summary>
		protected int currentItem = 0;
		
		/// <summary>
		/// The occupied space of the shop.
		/// </summary>
		private float occupiedSpace = 0.0f;
		/// <summary>
		/// The maximum space of the shop.
		/// </summary>
		private float totalSpace = 0.0f;

		/// <summary>
		/// The current page of the info box.
		/// </summary>
		protected int infoPage = 0;
		/// <summary>
		/// The current page of the user info box.
		/// </summary>
		protected int userInfoPage = 0;
		/// <summary>
		/// The current page of the buy a combatant info box.
		/// </summary>
		protected int buyCombatantInfoPage = 0;
		
		/// <summary>
		/// Was true, if a transaction happened.
		/// </summary>
		protected bool transactionHappened = false;
		
		/// <summary>
		/// The last timestamp set.
		/// </summary>
		private float lastTimestamp = -1.0f;
		/// <summary>
		/// The current selected sorting option.
		/// </summary>
		private int currentSorting = 0;
		
		
		/// <summary>
		/// Creates a new ShopScreen.
		/// </summary>
		/// <param name="starter">The starter of the event.</param>
		/// <param name="shopID">The ID of the shop.</param>
		/// <param name="shopSceneID">The ID of the scene the shop is initialized in.</param>
		/// <param name="factionID">The ID of the faction who owns the shop.</param>
		public ShopScreen(IEventStarter starter, int shopID, string shopSceneID, int factionID)
		{
			this.starter = starter;
			this.shopSceneID = shopSceneID;

			// get setting
			this.setting = ORK.Shops.Get(shopID);
			this.layout = ORK.ShopLayouts.Get(this.setting.layoutID);
			
			// get sell item types
			this.sellItemTypes = (this.setting.sellAllItemTypes
				? null : new List<int>(this.setting.sellItemTypeID));

			// unregister
			if(this.combatant != null)
			{
				this.Unregister();
			}
			
			// get combatant
			this.combatant = ORK.Game.ActiveGroup.Leader;
			
			// register
			this.Register();
			
			// modifiers
			if(factionID >= 0)
			{
				// The ref parameters come in sell, buy order. Without a faction both stay at 1,
				// which means no change.
				ORK.Game.Faction.GetPriceModifiers(factionID, ORK.Game.ActiveGroup.FactionID,
					ref this.sellMod, ref this.buyMod);
			}
			else
			{
				this.buyMod = 1.0f;
				this.sellMod = 1.0f;
			}

			// init item lists
			this.itemList = new List<ShopWrapperShortcut>();
			
			// saved items
			if(this.setting.saveShop && this.shopSceneID != "")
			{
				this.shopData = ORK.Game.Scene.GetShop(this.shopSceneID);
			}
			
			// new item list
			if(this.shopData == null)
			{
				List<ShopWrapperShortcut> l = new List<ShopWrapperShortcut>();
				this.setting.GetItemList(ref l);
				
				// add timestamps
				for(int i = 0; i < l.Count; ++i)
				{
					// Freshly generated stock is marked as new and stamped in list order, so
					// timestamp sorting keeps the generated order.
					l[i].IsNewContent = true;
					this.SetTimestamp(l[i]);
				}
				
				// limit
				this.shopData = new ShopData(this.setting.useSpaceLimit
					&& !this.setting.recalculateLimit
					? this.setting.spaceLimit.GetValue(this.combatant) : 0.0f, l);
			}
			
			// space limit
			if(this.setting.useSpaceLimit)
			{
				// With recalculateLimit the saved data stores 0 as its limit, so the total comes
				// from the user's current value plus that stored part. Without it, the limit stays
				// as it was taken when the stock was first created.
				this.totalSpace = (this.setting.recalculateLimit
					? this.setting.spaceLimit.GetValue(this.combatant)
						+ this.shopData.SpaceLimit : this.shopData.SpaceLimit);
			}
			
			// add items
			for(int i = 0; i < this.shopData.Items.Count; ++i)
			{
				// Each saved entry goes through AddToList, so space is counted and entries that no
				// longer fit under the limit are dropped.
				this.AddToList(this.shopData.Items[i]);
			}
			
			// block controls
			if(this.setting.blockControl)
			{
				// The block counters are incremented here and decremented in CloseShop. Every flag
				// checked here must be checked again there, or the counters stay unbalanced.
				ORK.Control.SetShopBlock(1);
			}
			
			// block ai move
			if(this.setting.blockMoveAI)
			{
				// Either every move AI is blocked through the counter, or only the starter's own
				// component is blocked. CloseShop mirrors this same choice to undo it.
				ORK.Control.SetBlockMoveAI(1);
			}
			else if(this.setting.blockOwnerMoveAI && this.starter != null
				&& this.starter.GameObject != null)
			{
				MoveAIComponent cms = this.starter.GameObject.GetComponentInChildren<MoveAIComponent>();
				
				if(cms != null)
				{
					cms.blocked = true;
				}
			}
			
			// block maps
			if(this.setting.blockControlMaps)
			{
				ORK.Control.SetBlockControlMaps(1);
			}

			// game or time scale
			if(this.setting.pauseGame)
			{
				// Pause and time scale are exclusive. CloseShop undoes whichever one was applied
				// here, using the same setting flags.
				ORK.Game.PauseGame(true, this.setting.pauseTime, this.setting.freezePause);
			}
			else if(this.setting.setTimeScale)
			{
				if(this.setting.setORKScale)
				{
					ORK.Game.TimeScale = this.setting.timeScale;
				}
				else
				{
					ORK.Game.UnityTimeScale = this.setting.timeScale;
				}
			}

			this.Show();
		}
		
		/// <summary>
		/// Gets or sets whether the shop is locked.
		/// </summary>
		/// <value>If true, inputs are not allowed. (Closing will still work)</value>
		public virtual bool Locked
		{
			get
			{
				return this.locked;
			}
			set
			{
				this.locked = value;
			}
		}

		/// <summary>
		/// Gets or sets the User combatant.
		/// </summary>
		/// <value>The user of the shop.</value>
		public virtual Combatant User
		{
			get
			{
				return this.combatant;
			}
			set
			{
				// Only a real change swaps the inventory subscription, so Refresh is never
				// subscribed twice.
				if(this.combatant != value)
				{
					this.Unregister();
					this.combatant = value;
					this.Register();
					
					// refresh
					this.Refresh();
				}
			}
		}
		
		/// <summary>
		/// Registers the user.
		/// </summary>
		protected virtual void Register()
		{
			// Refresh follows the user's inventory while registered. Unregister must run before
			// the user changes, or the old inventory keeps calling this shop.
			this.combatant.Inventory.Changed += this.Refresh;
		}
		
		/// <summary>
		/// Unregisters the user.
		/// </summary>
		protected virtual void Unregister()
		{
			this.combatant.Inventory.Changed -= this.Refresh;
		}
		
		/// <summary>
		/// Gets the setting.
		/// </summary>
		/// <value>The shop setting.</value>
		public virtual ShopSetting Setting
		{
			get
			{
				return this.setting;
			}
		}
		
		/// <summary>
		/// Gets the layout.
		/// </summary>
		/// <value>The shop layout.</value>
		public virtual ShopLayout Layout
		{
			get
			{
				return this.layout;
			}
		}
		
		/// <summary>
		/// Gets whether the shop is using the buy all option.
		/// </summary>
		/// <value>If true, user is buying all items until he can't.</value>
		public virtual bool IsBuyAll
		{
			get
			{
				return QuantityType.All == this.layout.buyQuantity.type;
			}
		}

		/// <summary>
		/// Gets whether the shop is using the sell all option.
		/// </summary>
		/// <value>If true, user is selling all items until he can't.</value>
		public virtual bool IsSellAll
		{
			get
			{
				return QuantityType.All == this.layout.sellQuantity.type;
			}
		}

		/// <summary>
		/// Gets the modified buy price.
		/// </summary>
		/// <returns>The modified buy price.</returns>
		/// <param name="combatant">The user of the shop.</param>
		/// <param name="buyPrice">The price of the selected item/unit.</param>
		public virtual int GetModifiedBuyPrice(Combatant combatant, int buyPrice)
		{
			// The unit price is multiplied by the setting's modifier or the faction modifier, then
			// exchanged and rounded. Example: 100 at 1.2 gives 120 before exchange and rounding.
			return (int)ValueHelper.GetRounded(this.setting.ExchangeCurrency(buyPrice * (
						this.setting.useBuyPriceModifier ? this.setting.buyPriceModifier.GetValue(combatant, combatant) : this.buyMod)),
				this.setting.buyPriceRounding);
		}
		
		/// <summary>
		/// Gets the modified sell price.
		/// </summary>
		/// <returns>The modified sell price.</returns>
		/// <param name="combatant">The user of the shop.</param>
		/// <param name="sellPrice">The price of the selected item/unit.</param>
		public virtual int GetModifiedSellPrice(Combatant combatant, int sellPrice)
		{
			// This works the same as the buy price, with the sell modifier and sell rounding.
			return (int)ValueHelper.GetRounded(this.setting.ExchangeCurrency(sellPrice * (
						this.setting.useSellPriceModifier ? this.setting.sellPriceModifier.GetValue(combatant, combatant) : this.sellMod)),
				this.setting.sellPriceRounding);
		}

		/// <summary>
		/// Sets the shop for all items.
		/// </summary>
		/// <param name="list">The shortcuts.</param>
		public virtual void SetItemShop(List<ShopWrapperShortcut> list)
		{
			for(int i = 0; i < list.Count; ++i)
			{
				list[i].SetShop(this);
			}
		}
		
		/// <summary>
		/// Gets and Sets the LastTimestamp.
		/// </summary>
		/// <value>The last timestamp.</value>
		public float LastTimestamp
		{
			get
			{
				return this.lastTimestamp;
			}
			set
			{
				this.lastTimestamp = value;
			}
		}

		/// <summary>
		/// Sets a new timestamp for a shortcut.
		/// </summary>
		/// <param name="shortcut">The shortcut.</param>
		public void SetTimestamp(ITimestamp shortcut)
		{
			float t = ORK.Game.GameTime;
			
			// add time, if it is the same on this game time
			if(t <= this.lastTimestamp)
			{
				t = this.lastTimestamp + 0.01f;
			}
			
			this.lastTimestamp = t;
			shortcut.Timestamp = t;
		}
		
		/// <summary>
		/// Gets the current selected sorting option.
		/// </summary>
		/// <returns>The current selected sorting option.</returns>
		public virtual SortOption GetCurrentSortingOption()
		{
			if(this.currentSorting >= 0 && this.currentSorting < this.layout.sorting.sortOption.Length)
			{
				return this.layout.sorting.sortOption[this.currentSorting];
			}
			return null;
		}
		
		/// <summary>
		/// Gets a list of all shop sellable items and sets the Shop of all items to this shop.
		/// </summary>
		/// <returns>A list of all shop sellable items.</returns>
		/// <remarks>Do not <tt>cancel</tt> the returning list, use a copy.</remarks>
		public virtual List<ShopWrapperShortcut> GetSellable()
		{
			List<ShopWrapperShortcut> list = new List<ShopWrapperShortcut>();
			
			// get sellable
			this.combatant.Inventory.GetSellable(ref list, true, true, true, true, true, true, this.sellItemTypes);
			
			this.SetItemShop(list);
			return list;
		}
		
		/// <summary>
		/// Only checks whether the user has sellable.
		/// </summary>
		/// <returns>True, if the shop has something to sell.</returns>
		public virtual bool HasSellable()
		{
			return this.combatant.Inventory.HasSellable(true, true, true, true,
				true, true, this.sellItemTypes);
		}

		/// <summary>
		/// Checks whether the shop has buyable items.
		/// </summary>
		/// <returns></returns>
		public virtual bool HasBuyable()
		{
			return this.itemList.Count > 0;
		}

		#region IChoice
		/// <summary>
		/// Whether the OK button will be visible in the GUIBox.
		/// </summary>
		/// <returns>True, if the ok button will be visible.</returns>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual bool ShowOKButton(GUIBox origin)
		{
			return this.buyCombatantInfoBox == origin ? this.layout.buyCombatantInfo.asDialogue : false;
		}
		
		/// <summary>
		/// Whether the cancel button will be visible in the GUIBox.
		/// </summary>
		/// <returns>True, if the ok button will be visible.</returns>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual bool ShowCancelButton(GUIBox origin)
		{
			return this.buyCombatantInfoBox == origin ? this.layout.buyCombatantInfo.asDialogue : false;
		}
		
		/// <summary>
		/// Whether the OK button can be used.
		/// </summary>
		/// <returns>The OK button active.</returns>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Whether the cancel button can be used.
		/// </summary>
		/// <returns>The OK button active.</returns>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Handles the key inputs.
		/// </summary>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual bool Tick(GUIBox origin)
		{
			// user interface locked
			if(this.locked)
			{
				// Reporting the tick as used while locked stops the box from handling input
				// itself.
				return true;
			}
			// close key
			else if(this.layout.useCloseKey
				&& ORK.InputKeys.Get(layout.closeKeyID).GetButton())
			{
				// The key is consumed so it does not also act on a box opened next.
				ORK.InputKeys.Get(layout.closeKeyID).Received = false;
				ORK.GUI.Settings.audio.Play(this.layout.closeAudioType);
				this.Close();
				return true;
			}
			// type or list box
			else if(typeBox == origin || listBox == origin)
			{
				// change sorting
				if(this.layout.sorting.ChangeSorting(ref this.currentSorting))
				{
					// A changed sorting clears the sorted flag, so the buy list is re-sorted on
					// refresh.
					this.itemListSorted = false;
					this.Refresh();
					return true;
				}
				// info page change
				else if(this.layout.showInfo
					&& this.layout.infoPart.pageKeys.UsePageKeys(origin,
						this.layout.infoPart.page.Length, this.ChangeInfoPage))
				{
					return true;
				}
				else if(this.layout.showComInfo
					&& this.layout.comInfoPart.pageKeys.UsePageKeys(origin,
						this.layout.comInfoPart.page.Length, this.ChangeUserInfoPage))
				{
					return true;
				}
				// buy combatant
				else if(this.layout.showBuyCombatantInfo
					&& this.layout.buyCombatantInfo.pageKeys.UsePageKeys(origin,
						this.layout.buyCombatantInfo.page.Length, this.ChangeBuyCombatantInfoPage))
				{
					return true;
				}
			}
			// change user
			if(this.layout.allowComChange)
			{
				if(ORK.InputKeys.Get(this.layout.prevKeyID).GetButton())
				{
					origin.Audio.PlayUserChange();
					// The user cycles through the scope the layout picks. The User setter
					// re-registers and refreshes.
					this.User = ORK.Game.ActiveGroup.GetOffset(combatant, -1,
						this.layout.changeOnlyBattle
						? MenuCombatantScope.Battle
							: this.layout.changeBattleSorted
							? MenuCombatantScope.GroupBattleSorted
							: MenuCombatantScope.Group);
				}
				else if(ORK.InputKeys.Get(this.layout.nextKeyID).GetButton())
				{
					origin.Audio.PlayUserChange();
					this.User = ORK.Game.ActiveGroup.GetOffset(combatant, 1,
						this.layout.changeOnlyBattle
						? MenuCombatantScope.Battle
							: this.layout.changeBattleSorted
							? MenuCombatantScope.GroupBattleSorted
							: MenuCombatantScope.Group);
				}
			}
			return false;
		}
		
		/// <summary>
		/// Handles the inputs, if the box is not in focus.
		/// </summary>
		/// <returns>True, if the event has been used.</returns>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// Handles the tick, if the box is marked as not controlable.
		/// </summary>
		/// <returns>True, if the event has been used.</returns>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual bool NotControlableTick(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// Changes the info page.
		/// </summary>
		/// <param name="change">The page change.</param>
		protected virtual void ChangeInfoPage(int change)
		{
			if(this.infoBox != null)
			{
				this.infoPage = this.infoPage + change;
				if(this.infoPage < 0)
				{
					// Page numbers wrap around in both directions. Example: with 3 pages, stepping
					// back from 0 gives 2.
					this.infoPage = this.layout.infoPart.page.Length - 1;
				}
				else if(!(this.infoPage < this.layout.infoPart.page.Length))
				{
					this.infoPage = 0;
				}
				this.infoBox.Content = this.layout.infoPart.page[this.infoPage].GetContent(this);
			}
		}
		
		/// <summary>
		/// Changes the user info page.
		/// </summary>
		/// <param name="change">The page change.</param>
		protected virtual void ChangeUserInfoPage(int change)
		{
			if(this.userInfoBox != null)
			{
				this.userInfoPage = this.userInfoPage + change;
				if(this.userInfoPage < 0)
				{
					this.userInfoPage = this.layout.comInfoPart.page.Length - 1;
				}
				else if(!(this.userInfoPage < this.layout.comInfoPart.page.Length))
				{
					this.userInfoPage = 0;
				}
				// The page object is created once and then updated in place.
				if(this.userInfoBox.Content == null)
				{
					this.userInfoBox.Content = this.layout.comInfoPart.GetPage(
						this, this.combatant, this.userInfoPage);
				}
				else
				{
					this.layout.comInfoPart.UpdatePage(
						(DialogueContent)this.userInfoBox.Content,
						this.combatant, this.userInfoPage);
				}
			}
		}
		
		/// <summary>
		/// Changes the buy combatant info page.
		/// </summary>
		/// <param name="change">The page change.</param>
		protected virtual void ChangeBuyCombatantInfoPage(int change)
		{
			if(this.buyCombatantInfoBox != null)
			{
				this.buyCombatantInfoPage = this.buyCombatantInfoPage + change;
				if(this.buyCombatantInfoPage < 0)
				{
					this.buyCombatantInfoPage = this.layout.buyCombatantInfo.page.Length - 1;
				}
				else if(!(this.buyCombatantInfoPage < this.layout.buyCombatantInfo.page.Length))
				{
					this.buyCombatantInfoPage = 0;
				}
				this.ShowBuyCombatantInfo();
			}
		}

		/// <summary>
		/// Called, if the box gained the focus.
		/// </summary>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual void FocusGained(GUIBox origin)
		{
			if(this.buySellBox == origin)
			{
				this.SelectionChanged(this.currentBS, this.buySellBox);
			}
			else if(typeBox == origin)
			{
				// check if set focus while closing
				if(!typeBox.IsClosing && !typeBox.IsClosed)
				{
					SelectionChanged(this.currentType, this.typeBox);
					// In Sequence display, returning focus to the types closes the list shown for
					// the previous type.
					if(this.listBox != null && !this.listBox.IsClosing &&
						MenuBoxDisplay.Sequence == this.layout.display)
					{
						this.listBox.InitOut();
					}
				}
			}
			else if(listBox == origin)
			{
				// check if set focus while closing
				if(!listBox.IsClosing && !listBox.IsClosed)
				{
					SelectionChanged(this.currentItem, this.listBox);
				}
			}
		}
		
		/// <summary>
		/// Called, if the box lost the focus.
		/// </summary>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual void FocusLost(GUIBox origin)
		{
			// remove preview
			if(origin == this.listBox)
			{
				// The preview belongs to the list selection, so it is cleared when the list loses
				// focus.
				ORK.GUI.Tooltip.Preview = null;
			}
		}
		
		/// <summary>
		/// Gets whether the box is in focus.
		/// </summary>
		/// <returns>True, if the event box is in focus.</returns>
		public virtual bool IsFocused()
		{
			return this.nameBox != null && this.nameBox.Focused
				|| this.buySellBox != null && this.buySellBox.Focused
				|| this.typeBox != null && this.typeBox.Focused
				|| this.listBox != null && this.listBox.Focused
				|| this.buyCombatantInfoBox != null && this.buyCombatantInfoBox.Focused;
		}
		
		/// <summary>
		/// Called, when the user clicked out of any box.
		/// </summary>
		/// <param name="origin">Component this DialogueBox belongs to. Can be null, if the DialogueBox does not belong to a Component.</param>
		public virtual void OutOfBoxClick(GUIBox origin)
		{
		}

		#region Shop Control
		/// <summary>
		/// Shows the shop background.
		/// </summary>
		protected virtual void ShowBackground()
		{
			ORK.Menu.ShowGeneralShopBG();
			
			// no box found
			if(this.bgBox == null)
			{
				// use shop setting
				if(this.setting.ownBG && this.setting.background != null
					&& this.setting.background.Length > 0)
				{
					// The shop's own background comes first, then the layout's. The default is
					// used only when neither asks for its own.
					this.bgBox = BackgroundImage.Init(this.setting.background);
				}
				// use layout
				else if(this.layout.ownBG && this.layout.background != null
					&& this.layout.background.Length > 0)
				{
					this.bgBox = BackgroundImage.Init(this.layout.background);
				}
				// default
				else if(!this.setting.ownBG && !this.layout.ownBG
					&& ORK.GUI.Settings.defaultShopBG.Length > 0)
				{
					this.bgBox = BackgroundImage.Init(ORK.GUI.Settings.defaultShopBG);
				}
			}
		}
		
		/// <summary>
		/// Closes the shop background.
		/// </summary>
		protected virtual void CloseBackground()
		{
			if(this.bgBox != null)
			{
				for(int i = 0; i < this.bgBox.Length; ++i)
				{
					if(this.bgBox[i] != null)
					{
						this.bgBox[i].InitOut();
					}
				}
				// Clearing the reference lets the next ShowBackground create the boxes again.
				this.bgBox = null;
			}
			ORK.Menu.CloseGeneralShopBG();
		}

		/// <summary>
		/// Shows the first box of the shop.
		/// </summary>
		public virtual void Show()
		{
			if(this.setting.pauseNotifications)
			{
				ORK.GUI.PauseNotifications = true;
			}

			// play music
			if(this.setting.ownMusic)
			{
				// store current
				ORK.Audio.GetMusicChannel(this.setting.playMusic.channel)
					.StoreCurrent(this.setting.musicStoreID);
				
				// play music
				this.setting.playMusic.Play();
			}
			
			// add opened shop
			ORK.Menu.AddShop(this);
			
			// use menu screen
			if(this.setting.useInventoryExchangeMenu)
			{
				// The menu screen takes the place of the shop boxes. This object serves as the
				// inventory on the other side of the exchange.
				this.menuScreen = ORK.MenuScreens.Get(this.setting.menuScreenID);
				this.menuScreen.Combatant = this.combatant;
				this.menuScreen.ShowInventoryExchange(this, this.combatant.Inventory, this);
			}
			// use shop
			else
			{
				this.ShowBuySell();
			}
		}
		
		/// <summary>
		/// Refreshes the shop layout.
		/// </summary>
		public virtual void Refresh()
		{
			// While the buy/sell box is open, only it is refreshed. The other boxes are rebuilt
			// once a mode is shown.
			if(this.buySellBox != null)
			{
				this.buySellBox.Content = this.layout.buySellPart.GetContent(this,
					this.setting.RealID, this.currentBS);
				this.SelectionChanged(this.currentBS, this.buySellBox);
			}
			else
			{
				// update info
				if(this.infoBox != null)
				{
					this.infoBox.Content = this.layout.infoPart.page[this.infoPage].GetContent(this);
				}
				// update user info
				if(this.userInfoBox != null)
				{
					if(this.userInfoBox.Content == null)
					{
						this.userInfoBox.Content = this.layout.comInfoPart.GetPage(
							this, this.combatant, this.userInfoPage);
					}
					else
					{
						this.layout.comInfoPart.UpdatePage(
							(DialogueContent)this.userInfoBox.Content,
							this.combatant, this.userInfoPage);
					}
				}
				// update buy com info
				if(this.buyCombatantInfoBox != null && !this.buyCombatantInfoBox.IsClosing
					&& !this.buyCombatantInfoBox.IsClosed)
				{
					this.ShowBuyCombatantInfo();
				}
				// update boxes
				if(this.typeBox != null)
				{
					this.ShowTypes();
				}
				if(this.listBox != null)
				{
					this.ShowItems();
				}
			}
		}

		/// <summary>
		/// Closes the shop.
		/// </summary>
		protected virtual void CloseShop()
		{
			this.Unregister();
			ORK.Menu.RemoveShop(this);

			for(int i = 0; i < this.itemList.Count; ++i)
			{
				this.itemList[i].SetShop(null);
			}

			// play music
			if(this.setting.ownMusic)
			{
				this.setting.playStored.Play();
			}

			// save
			if(this.setting.saveShop && this.shopSceneID != "")
			{
				// The live list, including sold and bought changes, replaces the saved items, so
				// the next opening in this scene shows the current stock.
				this.shopData.Items = this.itemList;
				ORK.Game.Scene.SetShop(this.shopSceneID, this.shopData);
			}

			// The starter may already have been destroyed with its scene, so it is only notified
			// while it is alive. A GameEvent also receives whether anything was bought or sold.
			if(ComponentHelper.IsAlive(this.starter))
			{
				if(this.starter is GameEvent)
				{
					((GameEvent)this.starter).CloseShop(this.transactionHappened);
				}
				else
				{
					// event finished
					this.starter.EventEnded();
				}
			}

			if(this.setting.blockControl)
			{
				ORK.Control.SetShopBlock(-1);
			}
			
			// block ai move
			if(this.setting.blockMoveAI)
			{
				ORK.Control.SetBlockMoveAI(-1);
			}
			else if(this.setting.blockOwnerMoveAI && this.starter != null
				&& this.starter.GameObject != null)
			{
				MoveAIComponent cms = this.starter.GameObject.GetComponentInChildren<MoveAIComponent>();
				
				if(cms != null)
				{
					cms.blocked = false;
				}
			}
			
			if(this.setting.blockControlMaps)
			{
				ORK.Control.SetBlockControlMaps(-1);
			}
			
			// game or time scale
			if(this.setting.pauseGame)
			{
				ORK.Game.PauseGame(false, this.setting.pauseTime, this.setting.freezePause);
			}
			else if(this.setting.setTimeScale)
			{
				if(this.setting.setORKScale)
				{
					ORK.Game.ResetTimeScale();
				}
				else
				{
					ORK.Game.ResetUnityTimeScale();
				}
			}
			
			// The starter is released only after the move AI unblock above, which still needs its
			// GameObject.
			this.starter = null;
			
			if(this.setting.pauseNotifications)
			{
				ORK.GUI.PauseNotifications = false;
			}
		}

		/// <summary>
		/// Shows the name box.
		/// </summary>
		protected virtual void ShowNameBox()
		{
			if(this.layout.showName && !GUIBox.IsActive(this.nameBox))
			{
				this.nameBox = this.layout.namePart.GetBox(this, this.setting);
				this.nameBox.inPause = this.setting.pauseGame;
				this.nameBox.InitIn();
			}
		}
		
		/// <summary>
		/// Shows the buy and sell box.
		/// </summary>
		protected virtual void ShowBuySell()
		{
			if(this.layout.showBuySell)
			{
				// try show background
				if(this.layout.buySellPart.showBackgrounds)
				{
					this.ShowBackground();
				}
				else
				{
					this.CloseBackground();
				}
				
				// show name box
				if(this.layout.showName && this.layout.namePart.inBuySell)
				{
					this.ShowNameBox();
				}
				
				this.buySellBox = this.layout.buySellPart.GetBox(this,
					this.setting.RealID, this.currentBS);
				this.buySellBox.inPause = this.setting.pauseGame;
				this.buySellBox.InitIn();
				SelectionChanged(this.currentBS, this.buySellBox);
			}
			else
			{
				// Without a buy/sell box the shop opens straight in the configured mode.
				this.ShowMode(this.layout.useSellMode ? ShopMode.Sell : ShopMode.Buy);
			}
		}

		/// <summary>
		/// Shows the shop in a buy or sell mode.
		/// </summary>
		/// <param name="mode">The shopping mode.</param>
		protected virtual void ShowMode(ShopMode mode)
		{
			ShowBackground();
			this.mode = mode;
			
			// name box
			if(this.layout.showName && !this.layout.namePart.inBuySell)
			{
				this.ShowNameBox();
			}
	
			// show info
			if(this.layout.showInfo)
			{
				// create new box
				if(!(this.infoBox != null && !this.infoBox.IsClosing) || this.infoBox.IsClosed)
				{
					this.infoBox = ORK.GUIBoxes.Create(this.layout.infoPart.guiBoxID);
					this.infoBox.controlable = false;
					this.infoBox.disableChoice = true;
					this.infoBox.inPause = this.setting.pauseGame;
					this.infoBox.InitIn();
				}
				
				// update info
				this.infoBox.Content = this.layout.infoPart.page[this.infoPage].GetContent(this);
			}
			// show user info
			if(this.layout.showComInfo)
			{
				// create new box
				if(!(this.userInfoBox != null && !this.userInfoBox.IsClosing) || this.userInfoBox.IsClosed)
				{
					this.userInfoBox = ORK.GUIBoxes.Create(this.layout.comInfoPart.guiBoxID);
					this.userInfoBox.controlable = false;
					this.userInfoBox.disableChoice = true;
					this.userInfoBox.inPause = this.setting.pauseGame;
					this.userInfoBox.InitIn();
				}
				
				// update info
				if(this.userInfoBox.Content == null)
				{
					this.userInfoBox.Content = this.layout.comInfoPart.GetPage(
						this, this.combatant, this.userInfoPage);
				}
				else
				{
					this.layout.comInfoPart.UpdatePage(
						(DialogueContent)this.userInfoBox.Content,
						this.combatant, this.userInfoPage);
				}
			}
			
			// add type
			if(this.layout.showType)
			{
				this.ShowTypes();
				// single window with type or list window, show items
				if(MenuBoxDisplay.Multi == this.layout.display)
				{
					this.ShowItems();
				}
				
				// Focus starts on the types in every display that shows them.
				this.typeBox.SetFocus();
				this.SelectionChanged(this.currentType, this.typeBox);
			}
			else
			{
				this.ShowItems();
				this.listBox.SetFocus();
				this.SelectionChanged(this.currentItem, this.listBox);
			}
		}
		
		/// <summary>
		/// Shows the types.
		/// </summary>
		protected virtual void ShowTypes()
		{
			// item type shop or selling is possible
			if(ShopMode.Buy == this.mode)
			{
				// create choice
				this.CreateTypeChoices(this.itemList);
			}
			else if(ShopMode.Sell == this.mode)
			{
				this.CreateTypeChoices(this.GetSellable());
			}

			// This keeps the type index inside the choices after the list shrank, for example
			// after the last item of a type was sold.
			ValueHelper.Limit(ref this.currentType, 0, this.typeChoice.Length - 1);

			if(!GUIBox.IsActive(this.typeBox))
			{
				if(this.layout.display == MenuBoxDisplay.Same)
				{
					this.typeBox = ORK.GUIBoxes.Create(this.layout.listPart.guiBoxID);
				}
				else
				{
					this.typeBox = ORK.GUIBoxes.Create(this.layout.typeBoxID);
				}
				this.typeBox.inPause = this.setting.pauseGame;
				this.typeBox.InitIn();

				// auto select
				if(this.layout.typePart.autoSelectType)
				{
					// Auto select skips the back button. If it sits at index 0 or at the end and
					// is selected, the first real type is chosen instead.
					if(AddButtonType.First == this.layout.typePart.backButton.type)
					{
						// This only applies when there is more than the back button, so a list
						// that holds only the back button keeps it selected.
						if(this.currentType == 0 && this.typeChoice.Length > 1)
						{
							this.currentType = 1;
						}
					}
					else if(AddButtonType.Last == this.layout.typePart.backButton.type)
					{
						if(this.currentType == this.typeChoice.Length - 1
							&& this.typeChoice.Length > 1)
						{
							this.currentType = 0;
						}
					}
				}
			}
			// reset content, reset current item
			if(this.typeBox.Content == null)
			{
				this.typeBox.Content = new DialogueContent(
					"", this.layout.typePart.GetTitle(this.layout.showBuySell
						? this.layout.buySellPart.GetName(mode) : ""),
					this.typeChoice, this, this.currentType);
				((DialogueContent)this.typeBox.Content).Header
					= this.layout.typePart.headerTexts.GetContent();
			}
			else
			{
				((DialogueContent)this.typeBox.Content).Update(
					"", this.layout.typePart.GetTitle(this.layout.showBuySell
						? this.layout.buySellPart.GetName(mode) : ""),
					this.typeChoice, this.currentType);
			}
		}
		
		/// <summary>
		/// Shows the items.
		/// </summary>
		protected virtual void ShowItems()
		{
			if(ShopMode.Buy == this.mode)
			{
				// create choice
				this.CreateItemChoices(this.itemList, !this.itemListSorted);
				// The buy list is sorted only when it was marked unsorted, after an add or a
				// sorting change. The sell list is rebuilt from the inventory every time, so it is
				// always sorted.
				this.itemListSorted = true;
			}
			else if(ShopMode.Sell == this.mode)
			{
				// create choice
				this.CreateItemChoices(this.GetSellable(), true);
			}
			
			// A null itemChoice means no list was built, so the index is reset instead of limited.
			if(this.itemChoice == null)
			{
				this.currentItem = 0;
			}
			else
			{
				ValueHelper.Limit(ref this.currentItem, 0, this.itemChoice.Length - 1);
			}

			if(!GUIBox.IsActive(this.listBox))
			{
				this.listBox = ORK.GUIBoxes.Create(this.layout.listPart.guiBoxID);
				this.listBox.inPause = this.setting.pauseGame;
				this.listBox.InitIn();
			}
			// auto select
			if(this.layout.listPart.autoSelectItem && this.itemChoice != null)
			{
				if(AddButtonType.First == this.layout.listPart.backButton.type)
				{
					if(this.currentItem == 0 && this.itemChoice.Length > 1)
					{
						this.currentItem = 1;
					}
				}
				else if(AddButtonType.Last == this.layout.listPart.backButton.type)
				{
					if(this.currentItem == this.itemChoice.Length - 1
						&& this.itemChoice.Length > 1)
					{
						this.currentItem = 0;
					}
				}
			}

			string title = "";
			if(this.layout.listPart.useTitle)
			{
				// %n in the list title is replaced with the selected type's name, or with nothing
				// when the type index is out of range.
				title = this.layout.listPart.title[ORK.Game.Language].Replace("%n",
					(this.typeChoice != null && !(this.currentType < 0
						|| this.currentType >= this.typeChoice.Length))
					? this.typeChoice[this.currentType].Content.text : "");
			}
			
			// create new content
			if(this.listBox.Content == null)
			{
				this.listBox.Content = new DialogueContent(
					"", title, this.itemChoice, this, this.currentItem);
				((DialogueContent)this.listBox.Content).Header
					= this.layout.listPart.headerTexts.GetContent();
			}
			else
			{
				((DialogueContent)this.listBox.Content).Update("", title,
					this.itemChoice, this.currentItem);
			}
			this.SelectionChanged(this.currentItem, this.listBox);
		}

		/// <summary>
		/// Shows a description or destroys the box with a description.
		/// </summary>
		/// <param name="desc">Description to show.</param>
		/// <param name="name">Name of the Item or etc.</param>
		/// <param name="origin">Bound GUIBox or etc.</param>
		protected virtual void ShowDescription(string desc, string name, GUIBox origin)
		{
			// No description is created while the shop or the item selection is closing, because a
			// new box would keep the close from completing.
			if(this.layout.showDesc && !this.closeFlag && !this.closeItemSel)
			{
				// close desc
				if((desc == "" && !this.layout.descPart.always)
					|| (this.buySellBox == origin && !this.layout.descPart.showInBuySell)
					|| (this.typeBox == origin && !this.layout.descPart.showInType)
					|| (this.listBox == origin && !this.layout.descPart.showInList))
				{
					if(this.descriptionBox != null)
					{
						this.descriptionBox.InitOut();
					}
				}
				else if(desc != "" || this.layout.descPart.always)
				{
					// This reuses the same rule as the info boxes: a closing or closed box is
					// replaced.
					if(!(this.descriptionBox != null && !this.descriptionBox.IsClosing)
						|| this.descriptionBox.IsClosed)
					{
						this.descriptionBox = ORK.GUIBoxes.Create(
							this.layout.descPart.guiBoxID);
						this.descriptionBox.controlable = false;
						this.descriptionBox.inPause = this.setting.pauseGame;
						this.descriptionBox.InitIn();
					}
					if(this.descriptionBox.Content == null)
					{
						this.descriptionBox.Content = new DialogueContent(
							desc, this.layout.descPart.useTitle
							? this.layout.descPart.title[ORK.Game.Language].Replace(
								"%n", name) : "", null, this);
					}
					else
					{
						((DialogueContent)this.descriptionBox.Content).Update(desc,
							this.layout.descPart.useTitle ? this.layout.descPart.title[ORK.Game.Language].Replace("%n", name) : "",
							null, 0);
					}
				}
			}
		}
		
		/// <summary>
		/// Shows or closes the buy combatant info.
		/// </summary>
		protected virtual void ShowBuyCombatantInfo()
		{
			// The info shows only for a combatant entry at a valid index. Anything else closes an
			// open box.
			if(this.layout.showBuyCombatantInfo && this.currentItem >= 0
				&& this.currentItem < this.items.Count
				&& this.items[this.currentItem] != null
				&& this.items[this.currentItem].IsCombatant)
			{
				if(!(this.buyCombatantInfoBox != null 
					&& !this.buyCombatantInfoBox.IsClosing)
					|| this.buyCombatantInfoBox.IsClosed)
				{
					this.buyCombatantInfoBox = ORK.GUIBoxes.Create(this.layout.buyCombatantInfo.guiBoxID);
					// As a dialogue the box takes input, and ChoiceSelected then buys from it.
					// Otherwise it only displays.
					if(!this.layout.buyCombatantInfo.asDialogue)
					{
						this.buyCombatantInfoBox.controlable = false;
						this.buyCombatantInfoBox.disableChoice = true;
					}
					this.buyCombatantInfoBox.inPause = this.setting.pauseGame;
					this.buyCombatantInfoBox.InitIn();
				}
				if(this.buyCombatantInfoBox.Content == null)
				{
					this.buyCombatantInfoBox.Content = this.layout.buyCombatantInfo.GetPage(
						this, ((CombatantShortcut)this.items[this.currentItem].Shortcut).Combatant,
						this.buyCombatantInfoPage);
				}
				else
				{
					this.layout.buyCombatantInfo.UpdatePage(
						(DialogueContent)this.buyCombatantInfoBox.Content,
						((CombatantShortcut)this.items[this.currentItem].Shortcut).Combatant,
						this.buyCombatantInfoPage);
				}
			}
			else if(this.buyCombatantInfoBox != null
				&& !this.buyCombatantInfoBox.IsClosing && !this.buyCombatantInfoBox.IsClosed)
			{
				this.buyCombatantInfoBox.InitOut();
			}
		}
		
		/// <summary>
		/// Closes all boxes and closes the shop.
		/// </summary>
		public virtual void Close()
		{
			// With the inventory exchange menu no shop boxes exist, so closing goes through the
			// menu screen.
			if(this.menuScreen != null)
			{
				this.menuScreen.Close();
			}
			else
			{
				// Setting closeFlag first makes Closed collect every box and then call CloseShop
				// once.
				this.closeFlag = true;
	
				// close sell box
				if(GUIBox.IsActive(this.buySellBox))
				{
					this.buySellBox.InitOut();
				}
	
				// close name
				if(GUIBox.IsActive(this.nameBox))
				{
					this.nameBox.InitOut();
				}
				
				// close description
				if(GUIBox.IsActive(this.descriptionBox))
				{
					this.descriptionBox.InitOut();
				}
				
				// close type box
				if(GUIBox.IsActive(this.typeBox))
				{
					this.typeBox.InitOut();
				}
	
				// close item box
				if(GUIBox.IsActive(this.listBox))
				{
					this.listBox.InitOut();
				}
	
				// close info box
				if(GUIBox.IsActive(this.infoBox))
				{
					this.infoBox.InitOut();
				}
	
				// close user info box
				if(GUIBox.IsActive(this.userInfoBox))
				{
					this.userInfoBox.InitOut();
				}
				
				// close buy combatan tinfo box
				if(GUIBox.IsActive(this.buyCombatantInfoBox))
				{
					this.buyCombatantInfoBox.InitOut();
				}
	
				// close questions
				if(this.layout.showBuyQuestion)
				{
					this.layout.buyQuestion.Close();
				}
				if(this.layout.showSellQuestion)
				{
					this.layout.sellQuestion.Close();
				}
	
				// close quantity selection
				if(this.openQuantitySelection != null)
				{
					this.openQuantitySelection.Close();
					this.openQuantitySelection = null;
				}

				this.CloseBackground();
			}
		}
		
		/// <summary>
		/// Called, after the box is closed.
		/// </summary>
		/// <param name="origin">Component this DialogueBox belongs to. Can be null, if the DialogueBox does not belong to a Component.</param>
		public virtual void Closed(GUIBox origin)
		{
			// While closing, each box reports here once it is closed. The shop is torn down only
			// when the last one reports. closeFlag is cleared first, so CloseShop runs only once.
			if(this.closeFlag)
			{
				// get closed
				if(this.buySellBox == origin)
				{
					this.buySellBox = null;
				}
				else if(this.nameBox == origin)
				{
					this.nameBox = null;
				}
				else if(this.descriptionBox == origin)
				{
					this.descriptionBox = null;
				}
				else if(this.typeBox == origin)
				{
					this.typeBox = null;
				}
				else if(this.listBox == origin)
				{
					this.listBox = null;
				}
				else if(this.infoBox == origin)
				{
					this.infoBox = null;
				}
				else if(this.userInfoBox == origin)
				{
					this.userInfoBox = null;
				}
				else if(this.buyCombatantInfoBox == origin)
				{
					this.buyCombatantInfoBox = null;
				}
				if(this.buySellBox == null && this.nameBox == null && this.descriptionBox == null
					&& this.typeBox == null && this.listBox == null && this.infoBox == null
					&& this.userInfoBox == null && this.buyCombatantInfoBox == null)
				{
					this.closeFlag = false;
					this.CloseShop();
				}
			}
			else
			{
				// When not closing, a closed box leads to the next step: the buy/sell box opens
				// the chosen mode, and in One display the type and list boxes hand over to each
				// other.
				if(origin != null)
				{
					if(this.buySellBox == origin)
					{
						this.buySellBox = null;
						// next call
						this.ShowMode(this.layout.buySellPart.button[this.currentBS].type);
					}
					else if(this.typeBox == origin)
					{
						this.typeBox = null;
						if(MenuBoxDisplay.One == this.layout.display)
						{
							this.typeBox = null;
							this.ShowItems();
						}
	
					}
					else if(this.listBox == origin)
					{
						this.listBox = null;
						if(this.layout.showType && MenuBoxDisplay.One == this.layout.display)
						{
							this.listBox = null;
							this.ShowTypes();
						}
					}
					else if(this.infoBox == origin)
					{
						this.infoBox = null;
					}
					else if(this.userInfoBox == origin)
					{
						this.userInfoBox = null;
					}
					else if(this.buyCombatantInfoBox == origin)
					{
						this.buyCombatantInfoBox = null;
					}
					else if(this.nameBox == origin)
					{
						this.nameBox = null;
					}
					else if(this.descriptionBox == origin)
					{
						this.descriptionBox = null;
					}
				}
				
				// After CloseItemSelection, once every selection box has finished closing, the
				// screen returns to the buy/sell box. If there is no buy/sell box, the shop is
				// closed.
				if(this.closeItemSel && this.typeBox == null && this.listBox == null
					&& this.infoBox == null && this.userInfoBox == null && this.buyCombatantInfoBox == null
					&& (this.layout.showBuySell || this.nameBox == null))
				{
					if(this.descriptionBox != null)
					{
						// The description box is finished immediately instead of waiting for its
						// close event, so it cannot hold the return to the buy/sell box back.
						this.descriptionBox.SetOutDone();
						this.descriptionBox = null;
					}
					this.closeItemSel = false;

					// show buy sell box
					if(this.layout.showBuySell)
					{
						this.ShowBuySell();
					}
					else
					{
						// close shop
						this.CloseShop();
					}
				}
			}
		}
		
		/// <summary>
		/// Called, if a selection is made.
		/// </summary>
		/// <param name="index">The selected index.</param>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual void ChoiceSelected(int index, GUIBox origin)
		{
			// locked
			if(this.locked)
			{
				return;
			}
			// buy/sell
			if(this.buySellBox == origin)
			{
				if(this.currentBS != index)
				{
					this.SelectionChanged(index, origin);
				}
				
				// The exit button closes the shop. Other buttons close the box, and Closed opens
				// the chosen mode.
				if(ShopMode.Exit == this.layout.buySellPart.button[this.currentBS].type)
				{
					this.Cancel(this.buySellBox);
				}
				else
				{
					this.buySellBox.InitOut();
				}
			}
			// select type or item, or back
			else if(this.typeBox == origin)
			{
				if(this.currentType != index)
				{
					this.SelectionChanged(index, origin);
				}

				// An index past the types, for example after a shrink, does nothing.
				if(this.currentType >= 0 && this.currentType < this.typeAction.Length)
				{
					// go back
					if(this.typeAction[this.currentType] == -1)
					{
						this.Cancel(this.typeBox);
					}
					// select item
					else
					{
						if(this.layout.display == MenuBoxDisplay.Same)
						{
							// replace current type box with item box
							this.listBox = this.typeBox;
							this.typeBox = null;
							this.ShowItems();
						}
						// single
						else if(MenuBoxDisplay.One == this.layout.display)
						{
							// close, wait for closing event
							// in closing event show items
							this.typeBox.InitOut();
						}
						// multi
						else if(MenuBoxDisplay.Multi == this.layout.display)
						{
							// keep this box, just set the focus
							this.listBox.SetFocus();
						}
						// sequence
						else if(MenuBoxDisplay.Sequence == this.layout.display)
						{
							// item list already shown
							this.ShowItems();
						}
					}
				}
			}
			// select a item to buy or go back
			else if(this.listBox == origin)
			{
				if(this.currentItem != index)
				{
					this.SelectionChanged(index, origin);
				}

				// The index can be past the items if the list changed, so it is checked first.
				if(this.currentItem >= 0 && this.currentItem < this.items.Count)
				{
					// go back
					if(this.items[this.currentItem] == null)
					{
						this.Cancel(this.listBox);
					}
					// buy item
					else
					{
						if(this.mode == ShopMode.Buy)
						{
							if(this.items[this.currentItem].CanBuy(this.combatant))
							{
								int bp = this.items[this.currentItem].BuyPrice(this.combatant);
								
								// A negative price is treated as free, so money is never added
								// when buying.
								if(bp < 0)
								{
									bp = 0;
								}
								
								// Integer division gives the most units the user can afford.
								// Example: 250 money at a unit price of 30 allows 8. A price of 0
								// would divide by zero, so it means no money limit instead.
								int allow = bp == 0 ? int.MaxValue : (this.combatant.Inventory.GetMoney(this.setting.currencyID) / bp);
								
								// ability
								if(this.items[this.currentItem].IsAbility)
								{
									new QuantityData(
										// user
										this.combatant,
										// use game pause
										this.setting.pauseGame,
										// shop callback
										this,
										// shortcut
										this.items[this.currentItem],
										// no quantity
										1,
										// no internal reduction on buy
										1,
										// currency
										this.setting.currencyID,
										// user money
										this.combatant.Inventory.GetMoney(
											this.setting.currencyID),
										// price for 1
										bp,
										// mode
										QuantitySelectionMode.Buy,
										// add callback
										BuyAbility,
										// no change
										this.RemoveAccess,
										// no add
										null,
										// remove money
										new MoneyQuantity(this.combatant.Inventory.SubMoneyAccess),
										// question
										this.layout.showBuyQuestion ? this.layout.buyQuestion : null)
											.Execute();
								}
								// combatant
								else if(this.items[this.currentItem].IsCombatant)
								{
									// instant add
									if(this.layout.showBuyCombatantInfo && this.layout.buyCombatantInfo.asDialogue)
									{
										this.ShowBuyCombatantInfo();
									}
									else
									{
										this.openQuantitySelection = this.layout.buyQuantity.Call(new QuantityData(
											// user
											this.combatant,
											// use game pause
											this.setting.pauseGame,
											// shop callback
											this,
											// shortcut
											this.items[this.currentItem],
											// quantity
											this.items[this.currentItem].Quantity == -1
												? allow : Mathf.Min(
													this.items[this.currentItem].Quantity, allow),
											// no internal reduction on buy
											0,
											// currency
											this.setting.currencyID,
											// user money
											this.combatant.Inventory.GetMoney(
												this.setting.currencyID),
											// price for 1
											bp,
											// mode
											QuantitySelectionMode.Buy,
											// add callback
											BuyCombatant,
											// no change
											this.RemoveAccess,
											// no add
											null,
											// remove money
											new MoneyQuantity(this.combatant.Inventory.SubMoneyAccess),
											// question
											this.layout.showBuyQuestion ? this.layout.buyQuestion : null));
									}
								}
								// quest
								else if(this.items[this.currentItem].IsQuest)
								{
									new QuantityData(
										// user
										this.combatant,
										// use game pause
										this.setting.pauseGame,
										// shop callback
										this,
										// shortcut
										this.items[this.currentItem],
										// no quantity
										1,
										// no internal reduction on buy
										1,
										// currency
										this.setting.currencyID,
										// user money
										this.combatant.Inventory.GetMoney(
											this.setting.currencyID),
										// price for 1
										bp,
										// mode
										QuantitySelectionMode.Buy,
										// add callback
										BuyQuest,
										// no change
										this.RemoveAccess,
										// no add
										null,
										// remove money
										new MoneyQuantity(this.combatant.Inventory.SubMoneyAccess),
										// question
										this.layout.showBuyQuestion ? this.layout.buyQuestion : null)
											.Execute();
								}
								// other items
								else
								{
									QuantityData qd = new QuantityData(
										// user
										this.combatant,
										// use game pause
										this.setting.pauseGame,
										// shop callback
										this,
										// shortcut
										this.items[this.currentItem],
										// quantity
										this.combatant.Inventory.GetAllowedQuantity(
											this.items[this.currentItem], (
												this.items[this.currentItem].Quantity == -1
												? allow : Mathf.Min(
													this.items[this.currentItem].Quantity, allow))),
										// internal
										this.combatant.Inventory.GetCount(
											this.items[this.currentItem]),
										// currency
										this.setting.currencyID,
										// user money
										this.combatant.Inventory.GetMoney(
											this.setting.currencyID),
										// price for 1
										bp,
										// mode
										QuantitySelectionMode.Buy,
										// add callback
										this.combatant.Inventory.AddAccess,
										// no remove
										this.RemoveAccess,
										// no add money
										null,
										// remove money
										new MoneyQuantity(this.combatant.Inventory.SubMoneyAccess),
										// question
										this.layout.showBuyQuestion ? this.layout.buyQuestion : null);
									if(this.items[this.currentItem].IsSingleQuantity())
									{
										qd.quantity = 1;
										qd.Execute();
									}
									else
									{
										this.openQuantitySelection = this.layout.buyQuantity.Call(qd);
									}
								}
							}
						}
						// sell
						else if(ShopMode.Sell == this.mode)
						{
							QuantityData qd = new QuantityData(
								// user
								this.combatant,
								// use game pause
								this.setting.pauseGame,
								// shop callback
								this,
								// shortcut
								this.items[this.currentItem],
								// quantity
								this.GetAllowedQuantity(this.items[this.currentItem],
									-1),
								// internal
								this.combatant.Inventory.GetCount(
									this.items[this.currentItem]),
								// currency
								this.setting.currencyID,
								// user money
								this.combatant.Inventory.GetMoney(
									this.setting.currencyID),
								// price for 1
								this.items[this.currentItem].SellPrice(
									this.combatant),
								// mode
								QuantitySelectionMode.Sell,
								// add
								this.AddAccess,
								// remove
								this.combatant.Inventory.RemoveAccess,
								// add money
								new MoneyQuantity(
									this.combatant.Inventory.AddMoneyAccess),
								// remove money
								null,
								// question
								this.layout.showSellQuestion
									? this.layout.sellQuestion : null
							);
							if(this.items[this.currentItem].IsSingleQuantity())
							{
								// Single quantity items are sold one at a time without the
								// quantity dialogue.
								qd.quantity = 1;
								qd.Execute();
							}
							else
							{
								this.openQuantitySelection = this.layout.sellQuantity.Call(qd);
							}
						}
					}
				}
			}
			// buy combatant info
			else if(this.buyCombatantInfoBox == origin)
			{
				// This path is reached by accepting in the combatant info dialogue, and it repeats
				// the quantity setup of the list path.
				if(this.items[this.currentItem].IsCombatant)
				{
					int bp = this.items[this.currentItem].BuyPrice(this.combatant);
					
					if(bp < 0)
					{
						bp = 0;
					}
					
					int allow = bp == 0 ? int.MaxValue : (this.combatant.Inventory.GetMoney(this.setting.currencyID) / bp);
					
					this.openQuantitySelection = this.layout.buyQuantity.Call(new QuantityData(
						// user
						this.combatant,
						// use game pause
						this.setting.pauseGame,
						// shop callback
						this,
						// shortcut
						this.items[this.currentItem],
						// quantity
						this.items[this.currentItem].Quantity == -1
							? allow : Mathf.Min(this.items[this.currentItem].Quantity, allow),
						// no internal reduction on buy
						0,
						// currency
						this.setting.currencyID,
						// user money
						this.combatant.Inventory.GetMoney(this.setting.currencyID),
						// price for 1
						bp,
						// mode
						QuantitySelectionMode.Buy,
						// add callback
						BuyCombatant,
						// no change
						this.RemoveAccess,
						// no add
						null,
						// remove money
						new MoneyQuantity(this.combatant.Inventory.SubMoneyAccess),
						// question
						this.layout.showBuyQuestion ? this.layout.buyQuestion : null));
				}
			}
		}
		
		/// <summary>
		/// Called, if the selection changed.
		/// </summary>
		/// <param name="index">The selection index.</param>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual void SelectionChanged(int index, GUIBox origin)
		{
			if(this.locked)
			{
				return;
			}
			
			if(this.buySellBox == origin)
			{
				this.currentBS = index;
				this.ShowDescription(this.layout.buySellPart.button[this.currentBS].button.button[ORK.Game.Language].GetDescription(),
					this.layout.buySellPart.button[this.currentBS].button.button[ORK.Game.Language].GetName(), origin);
			}
			else if(this.typeBox == origin)
			{
				this.currentType = index;
				// An index outside the choices clears the description instead of reading past the
				// array.
				if(this.currentType >= 0 && this.currentType < this.typeChoice.Length)
				{
					this.ShowDescription(this.typeChoice[this.currentType].description,
						this.typeChoice[this.currentType].Content.text, origin);
				}
				else
				{
					this.ShowDescription("", "", origin);
				}
				// single window with type or list window, show items
				if(MenuBoxDisplay.Multi == this.layout.display)
				{
					this.ShowItems();
				}
			}
			else if(this.listBox == origin)
			{
				this.currentItem = index;
				// The preview is built from items with the same index as itemChoice, which relies
				// on the matching back button entries.
				if(this.currentItem >= 0 && this.currentItem < this.itemChoice.Length)
				{
					this.ShowDescription(this.itemChoice[this.currentItem].description,
						this.itemChoice[this.currentItem].Content.text, origin);
					ORK.GUI.Tooltip.Preview = new PreviewSelection(this.combatant, null,
						this.items[this.currentItem], false, this.listBox);
					
					// Outside dialogue mode the combatant info follows the list selection.
					if(this.layout.showBuyCombatantInfo && !this.layout.buyCombatantInfo.asDialogue)
					{
						this.ShowBuyCombatantInfo();
					}
				}
				else
				{
					this.ShowDescription("", "", origin);
					ORK.GUI.Tooltip.Preview = null;
				}
			}
			
			// update other windows
			if(this.infoBox != null && this.infoBox.Content != null)
			{
				// The info box is flagged so it redraws for the new selection.
				this.infoBox.Content.NewContent = true;
			}
		}
		
		/// <summary>
		/// Called, if the box got canceled.
		/// </summary>
		/// <param name="origin">If not null, bound component to the event.</param>
		public virtual void Canceled(GUIBox origin)
		{
			if(this.locked)
			{
				return;
			}

			// The cancel sound plays here, because Cancel is also called internally without sound.
			origin.Audio.PlayCancel();
			this.Cancel(origin);
		}
		
		/// <summary>
		/// Cancels the box.
		/// </summary>
		/// <param name="origin">If not null, bound component to the event.</param>
		protected virtual void Cancel(GUIBox origin)
		{
			if(buySellBox == origin)
			{
				// Cancelling the buy/sell box is a full close, driven by Closed. The background is
				// removed right away.
				closeFlag = true;
				this.buySellBox.InitOut();

				// close event name
				if(this.nameBox != null)
				{
					this.nameBox.InitOut();
				}
				
				// close description
				if(this.descriptionBox != null)
				{
					this.descriptionBox.InitOut();
				}
				
				this.CloseBackground();
			}
			// close type box
			else if(typeBox == origin)
			{
				this.CloseItemSelection();
			}
			// close item box or other info box
			else if(this.listBox == origin)
			{
				// types are shown
				if(this.layout.showType)
				{
					if(this.layout.display == MenuBoxDisplay.Same)
					{
						// This is the reverse of the Same display swap in ChoiceSelected. The
						// reused box gets the type choices back, and the list reference is
						// cleared.
						this.typeBox = this.listBox;
						this.typeBox.Content = new DialogueContent("", "", this.typeChoice, this);
						((DialogueContent)this.typeBox.Content).Header
							= this.layout.typePart.headerTexts.GetContent();
						this.listBox = null;
					}
					// list needs to be closed
					else if(MenuBoxDisplay.One == this.layout.display)
					{
						// close item list, wait for close event, in close show type box
						this.listBox.InitOut();
					}
					// type is still visible
					else if(MenuBoxDisplay.Multi == this.layout.display)
					{
						this.typeBox.SetFocus();
					}
					// both need to be closed
					else if(MenuBoxDisplay.Sequence == this.layout.display)
					{
						// close item list, wait for close event, in close show type box
						this.listBox.InitOut();
						// types are still visible
						this.typeBox.SetFocus();
					}
				}
				// types are not shown
				else
				{
					this.CloseItemSelection();
				}
			}
			// buy combatant info cancel
			else if(this.buyCombatantInfoBox == origin)
			{
				// close buy combatant info
				this.buyCombatantInfoBox.InitOut();
				
				// item list is still there
				this.ShowItems();
				// Cancelling the combatant dialogue returns to the still visible list, rebuilt for
				// current money.
				this.listBox.SetFocus();
			}
		}
		
		/// <summary>
		/// Closes the item selection.
		/// </summary>
		protected virtual void CloseItemSelection()
		{
			// This flag makes Closed go back to the buy/sell box, or close the shop, once these
			// boxes are gone.
			this.closeItemSel = true;
			
			// close type box
			if(this.typeBox != null)
			{
				this.typeBox.InitOut();
			}

			// close item list
			if(this.listBox != null)
			{
				this.listBox.InitOut();
			}
			
			// close info box
			if(this.infoBox != null)
			{
				this.infoBox.InitOut();
			}
			
			// close user info box
			if(this.userInfoBox != null)
			{
				this.userInfoBox.InitOut();
			}
			
			// close buy combatant info box
			if(this.buyCombatantInfoBox != null)
			{
				this.buyCombatantInfoBox.InitOut();
			}

			// close description
			if(!this.layout.showBuySell)
			{
				if(this.descriptionBox != null)
				{
					this.descriptionBox.InitOut();
				}
				
				// name box
				if(this.nameBox != null)
				{
					this.nameBox.InitOut();
				}

				// close background
				this.CloseBackground();
			}
			// only name box
			else
			{
				// close name
				if(this.nameBox != null && !this.layout.namePart.inBuySell)
				{
					this.nameBox.InitOut();
				}
			}
		}
		#endregion
		
		
		/// <summary>
		/// Creates the type choices.
		/// </summary>
		/// <param name="list">List with the shortcuts of the item types.</param>
		protected virtual void CreateTypeChoices(List<ShopWrapperShortcut> list)
		{
			this.typeChoice = null;
			this.typeAction = null;
			
			List<ChoiceContent> cl = new List<ChoiceContent>();
			List<int> act = new List<int>();
			
			// get types
			List<int> types = new List<int>();
			for(int i = 0; i < list.Count; ++i)
			{
				int tid = list[i].ItemTypeID;

				if(!types.Contains(tid))
				{
					types.Add(tid);
				}
			}

			// Types are collected once each in list order and then sorted by the layout.
			this.layout.typePart.typeSorter.Sort(ref types, ORKDataType.ItemType);

			// create content
			for(int i = 0; i < types.Count; ++i)
			{
				ItemType type = ORK.ItemTypes.Get(types[i]);
				ChoiceContent cc = this.layout.typePart.contentLayout.GetChoiceContent(type);
				
				if(this.layout.typePart.enableTooltip)
				{
					cc.isTooltip = true;
					cc.Data = new TooltipHUDWrapper(type,
						this.combatant);
				}
				
				cl.Add(cc);

				act.Add(types[i]);
			}
			
			// add button
			this.layout.typePart.backButton.AddButton(this.layout.typePart.contentLayout,
				cl, act);
			
			this.typeChoice = cl.ToArray();
			this.typeAction = act.ToArray();
		}
		
		/// <summary>
		/// Creates the item choices.
		/// </summary>
		/// <param name="list">List with the shortcuts of the items.</param>
		/// <param name="sort">If true, the items are sorted.</param>
		protected virtual void CreateItemChoices(List<ShopWrapperShortcut> list, bool sort)
		{
			this.items = new List<ShopWrapperShortcut>();
			this.itemChoice = null;
			
			if(sort)
			{
				// own sorting
				if(this.currentSorting >= 0
					&& this.currentSorting < this.layout.sorting.sortOption.Length
					&& !this.layout.sorting.sortOption[this.currentSorting].isDefault)
				{
					this.layout.sorting.sortOption[this.currentSorting].sorter.Sort<ShopWrapperShortcut>(this.combatant, ref list);
				}
				else
				{
					this.layout.listPart.contentSorter.Sort<ShopWrapperShortcut>(this.combatant, ref list);
				}
			}

			List<ChoiceContent> ccl = new List<ChoiceContent>();
			for(int i = 0; i < list.Count; ++i)
			{
				// invalid shortcut, will probably automatically removed after next call
				if(list[i] == null)
				{
					continue;
				}
				
				ContentLayout cl = null;
				ChoiceContent cc = null;
				
				// combatant
				if(list[i].IsCombatant)
				{
					// no type or type is current type
					if(!this.layout.showType || list[i].ItemTypeID == this.typeAction[this.currentType])
					{
						// combatant layout
						if(this.layout.listPart.useCombatantLayout)
						{
							CombatantChoiceLayout choice = this.layout.listPart.ownCombatantChoice
								? this.layout.listPart.combatantChoice : ORK.TextDisplaySettings.combatantChoice;
							
							cc = choice.contentLayout.GetChoiceContent(
								list[i], this.combatant);
							cl = choice.contentLayout;
							
							if(choice.addHUDElements)
							{
								cc.Data = new CombatantHUDWrapper(
									((CombatantShortcut)list[i].Shortcut).Combatant,
									choice.GetStatusElements());
								cc.Data.placement = choice.hudPlacement;
							}
						}
						// list layout
						else
						{
							cc = this.layout.listPart.contentLayout.GetChoiceContent(
								list[i], this.combatant);
							cl = this.layout.listPart.contentLayout;
						}
					}
				}
				// no combatant
				else if(!this.layout.showType || list[i].ItemTypeID == this.typeAction[this.currentType])
				{
					// create content
					cc = this.layout.listPart.contentLayout.GetChoiceContent(
						list[i], this.combatant);
					cl = this.layout.listPart.contentLayout;
	
					if(this.mode == ShopMode.Buy)
					{
						cc.isDragable = this.layout.listPart.enableDrag;
						cc.clickCount = this.layout.listPart.enableClick
							? this.layout.listPart.clickCount : 0;
						cc.isTooltip = this.layout.listPart.enableTooltip;
	
						// add data
						if(cc.isDragable || cc.clickCount > 0 || cc.isTooltip)
						{
							// Drag, click and tooltip data are only added in buy mode. Sell mode
							// gets tooltip data only.
							cc.Data = list[i].GetDrag(this.combatant);
						}
					}
					else if(ShopMode.Sell == this.mode)
					{
						cc.isTooltip = this.layout.listPart.enableTooltip;
	
						// add drag + tooltip data
						if(cc.isTooltip)
						{
							cc.Data = list[i].GetDrag(this.combatant);
						}
					}
				}
	
				// add content
				if(cc != null)
				{
					// modify content
					if(this.mode == ShopMode.Buy)
					{
						// Negative prices are shown and checked as 0, the same as when buying.
						int buyPrice = list[i].BuyPrice(this.combatant);
						if(buyPrice < 0)
						{
							buyPrice = 0;
						}
						// With buy all, the shown price covers the whole stack. Example: a unit
						// price of 40 with 3 in stock shows 120. Unlimited stock (-1) keeps the
						// unit price.
						if(this.IsBuyAll && list[i].Quantity != -1)
						{
							buyPrice *= list[i].Quantity;
						}
						cc.Info = cl.GetInfoContent(list[i],
							ORK.Currencies.Get(this.setting.currencyID).FormatQuantity(buyPrice),
							this.combatant);
						// An entry is selectable only if the displayed price is affordable and the
						// entry allows buying.
						cc.Active = this.combatant.Inventory.HasEnoughMoney(this.setting.currencyID, buyPrice)
							&& list[i].CanBuy(this.combatant);
					}
					else if(ShopMode.Sell == this.mode)
					{
						int sellPrice = list[i].SellPrice(this.combatant);
						// With sell all, the shown price covers the whole stack held.
						if(this.IsSellAll && list[i].Quantity != -1)
						{
							sellPrice *= list[i].Quantity;
						}
	
						// set active
						if(this.setting.useSpaceLimit)
						{
							int cnt = this.GetAllowedCount(list[i]);
							// -1 means unlimited. With a space limit, an entry that fits zero
							// units is shown inactive.
							cc.Active = cnt == -1 || cnt > 0;
						}
	
						cc.Info = cl.GetInfoContent(list[i],
							ORK.Currencies.Get(this.setting.currencyID).FormatQuantity(sellPrice),
							this.combatant);
					}
					
					if(this.layout.listPart.showPortraits)
					{
						cc.portrait = list[i].GetPortrait(this.layout.listPart.portraitTypeID);
					}
	
					ccl.Add(cc);
					
					this.items.Add(list[i]);
				}
			}
			
			// The back button is added to both the choices and items, with a null entry in items.
			// Indices therefore stay aligned, and a null item means back in ChoiceSelected.
			this.layout.listPart.backButton.AddButton<ShopWrapperShortcut>(
				this.layout.listPart.ownBackLayout
				? this.layout.listPart.backLayout : this.layout.listPart.contentLayout,
				ccl, this.items);
			this.itemChoice = ccl.ToArray();
		}
		#endregion

		#region IDragOrigin
		/// <summary>
		/// Called, if the drag was dropped somewhere.
		/// </summary>
		/// <param name="drag">Drag data.</param>
		public virtual void Dropped(DragInfo drag)
		{
		}
		
		/// <summary>
		/// Called, if the drag was dropped on a combatant.
		/// </summary>
		/// <returns>True, if the drop was allowed.</returns>
		/// <param name="c">The dropped combatant.</param>
		/// <param name="drag">Drag data.</param>
		public virtual bool DroppedOnCombatant(Combatant c, DragInfo drag)
		{
			return false;
		}
		
		/// <summary>
		/// Called, if the drag was dropped on a world object.
		/// </summary>
		/// <returns>True, if the drop was allowed.</returns>
		/// <param name="position">The dropped position.</param>
		/// <param name="drag">Drag data.</param>
		public virtual bool DroppedToWorld(Vector3 position, DragInfo drag)
		{
			return false;
		}
		#endregion
		
		#region IQuantityCallback
		/// <summary>
		/// Called after selecting a quantity.
		/// </summary>
		/// <param name="shortcut">The shortcut or null.</param>
		/// <param name="quantity">The selected quantity.</param>
		/// <param name="mode">The selection mode.</param>
		public virtual void QuantityCallback(IShortcut shortcut, int quantity,
			QuantitySelectionMode mode)
		{
			// The dialogue has finished, so Close no longer has to close it.
			this.openQuantitySelection = null;
			if(!this.closeFlag)
			{
				// get type first sell
				if((ShopMode.Buy == this.mode && this.layout.buyAutoClose && !this.HasBuyable())
					|| (ShopMode.Sell == this.mode && this.layout.sellAutoClose && !this.HasSellable()))
				{
					this.CloseItemSelection();
				}
				else
				{
					// show again
					if(this.typeBox != null)
					{
						this.ShowTypes();
					}
					if(this.listBox != null)
					{
						this.ShowItems();
						this.listBox.SetFocus();
					}
					
					// close buy info
					if(this.layout.showBuyCombatantInfo && this.layout.buyCombatantInfo.asDialogue
						&& this.buyCombatantInfoBox != null)
					{
						// close buy combatant info
						if(quantity > 0)
						{
							if(!this.buyCombatantInfoBox.IsClosing && !this.buyCombatantInfoBox.IsClosed)
							{
								this.buyCombatantInfoBox.InitOut();
							}
						}
						else
						{
							this.buyCombatantInfoBox.SetFocus();
						}
					}
					
					// update other windows
					if(this.infoBox != null && this.infoBox.Content != null)
					{
						// Flagging new content makes the info box redraw after money or stock
						// changed.
						this.infoBox.Content.NewContent = true;
					}
				}
			}
		}
		
		/// <summary>
		/// Called to buy an ability.
		/// </summary>
		/// <returns><c>true</c>, if the item was added, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">The buyed shortcut.</param>
		/// <param name="showNotification">If true, a notification is shown.</param>
		/// <param name="showConsole">If true a console message is logged.</param>
		/// <param name="markNewContent">If true, the added item is marked as NewContent.</param>
		public virtual bool BuyAbility(IShortcut shortcut, bool showNotification,
			bool showConsole, bool markNewContent)
		{
			// Only ability entries are handled. The wrapped shortcut is cast to the ability
			// shortcut it is expected to hold.
			if(shortcut is ShopWrapperShortcut && ((ShopWrapperShortcut)shortcut).IsAbility)
			{
				ShopAbilityShortcut sas = (ShopAbilityShortcut)((ShopWrapperShortcut)shortcut).Shortcut;
				ORK.Access.Combatant.LearnAbility(this.combatant,
					sas.IsGroupAbility, sas.ID, sas.Level, showNotification, showConsole);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Called to buy a combatant.
		/// </summary>
		/// <returns><c>true</c>, if the item was added, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">The buyed shortcut.</param>
		/// <param name="showNotification">If true, a notification is shown.</param>
		/// <param name="showConsole">If true a console message is logged.</param>
		/// <param name="markNewContent">If true, the added item is marked as NewContent.</param>
		public virtual bool BuyCombatant(IShortcut shortcut, bool showNotification,
			bool showConsole, bool markNewContent)
		{
			if(shortcut is ShopWrapperShortcut && ((ShopWrapperShortcut)shortcut).IsCombatant)
			{
				CombatantShortcut cs = (CombatantShortcut)((ShopWrapperShortcut)shortcut).Shortcut;
				
				// Each unit joins as a new combatant built from the template's save data, so every
				// purchase is its own instance with its own group before it joins.
				for(int i = 0; i < cs.Quantity; ++i)
				{
					ORK.Access.Group.Join(this.combatant.Group,
						new Combatant(cs.Combatant.SaveGame(), false, new Group()),
						showNotification, showConsole);
				}
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Called to buy a quest.
		/// </summary>
		/// <returns><c>true</c>, if the item was added, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">The buyed shortcut.</param>
		/// <param name="showNotification">If true, a notification is shown.</param>
		/// <param name="showConsole">If true a console message is logged.</param>
		/// <param name="markNewContent">If true, the added item is marked as NewContent.</param>
		public virtual bool BuyQuest(IShortcut shortcut, bool showNotification,
			bool showConsole, bool markNewContent)
		{
			if(shortcut is ShopWrapperShortcut && ((ShopWrapperShortcut)shortcut).IsQuest)
			{
				QuestShortcut qs = (QuestShortcut)((ShopWrapperShortcut)shortcut).Shortcut;
				// The quest is added with the shortcut's own requirement setting.
				ORK.Game.Quests.AddQuest(qs.ID, qs.IgnoreRequirements,
					showNotification, showConsole);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the new content for sort an other uses.
		/// </summary>
		/// <param name="shortcut"></param>
		protected virtual void MarkNewContent(ShopWrapperShortcut shortcut)
		{
			for(int i = 0; i < this.itemList.Count; ++i)
			{
				// A matching type and ID already in the list means the stock grew. Otherwise the
				// entry counts as a first addition.
				if(this.itemList[i].IsSameType(shortcut)
					&& this.itemList[i].ID == shortcut.ID)
				{
					shortcut.MarkEachAdd();
					return;
				}
			}
			shortcut.MarkFirstAdd();
		}
		#endregion

		#region IDataDisplay
		/// <summary>
		/// Gets the owner, if any.
		/// </summary>
		/// <returns>The owner or null.</returns>
		public virtual Combatant GetOwner()
		{
			return null;
		}
		
		/// <summary>
		/// Gets the data content.
		/// </summary>
		/// <returns>The content.</returns>
		public virtual IContentSimple GetContent()
		{
			return this.setting;
		}
		#endregion

		#region Data Manager
		/// <summary>
		/// Checks, if a currently used data has been deleted and removes it.
		/// </summary>
		/// <param name="checkItems">If true, check used items.</param>
		/// <param name="checkWeapons">If true, check used weapons.</param>
		/// <param name="checkArmors">If true, check used armors.</param>
		/// <param name="checkAIBehaviours">If true, check used AI behaviours.</param>
		/// <param name="checkAIRulesets">If true, check used AI rulesets.</param>
		/// <param name="checkCraftingRecipes">If true, check used crafting recipes.</param>
		public virtual void CheckDataChanged(bool checkItems, bool checkWeapons, bool checkArmors, bool checkAIBehaviours, bool checkAIRulesets, bool checkCraftingRecipes)
		{
			// nothing to do, recheck not needed
		}
		#endregion

		#region Inventory
		/// <summary>
		/// Gets the ocuppied space.
		/// </summary>
		/// <value>The ocuppied space.</value>
		public float Space
		{
			get
			{
				return this.occupiedSpace;
			}
		}

		/// <summary>
		/// Gets the total space.
		/// </summary>
		/// <value>The maximal space.</value>
		public float TotalSpace
		{
			get
			{
				return this.totalSpace;
			}
		}
		
		/// <summary>
		/// Gets whether the shop is empty.
		/// </summary>
		/// <value>If true, the shop has no shortcuts in it.</value>
		public virtual bool IsEmpty
		{
			get
			{
				return this.itemList.Count == 0;
			}
		}
		
		/// <summary>
		/// Called, if the content changes.
		/// </summary>
		public event Notify Changed
		{
			add
			{
				this.changedHandler += value;
			}
			remove
			{
				this.changedHandler -= value;
			}
		}
		
		/// <summary>
		/// Pushes the Changed event.
		/// </summary>
		public virtual void FireChanged()
		{
			if(this.changedHandler != null)
			{
				this.changedHandler.Invoke();
			}
		}
		
		/// <summary>
		/// Checks the allowed space.
		/// </summary>
		/// <returns><c>true</c>, if space was checked, <c>false</c> otherwise.</returns>
		/// <param name="space">The ocuppied space.</param>
		/// <param name="add">If true and the quantity fits, add the space.</param>
		protected virtual bool CheckSpace(float space, bool add)
		{
			bool b = true;
			if(this.setting.useSpaceLimit)
			{
				if(this.occupiedSpace + space > this.totalSpace)
				{
					// If the space would overflow, only a zero or negative change, meaning a
					// removal, passes. Freeing space is always allowed, even when the shop is
					// already over its limit.
					b = space <= 0;
				}
				if(b && add)
				{
					this.occupiedSpace += space;
				}
			}
			else if(add)
			{
				this.occupiedSpace += space;
			}
			
			// A removal can push the running total below zero, so it is clamped. Checks against
			// totalSpace therefore never start from a negative value.
			if(this.occupiedSpace < 0)
			{
				this.occupiedSpace = 0;
			}
			return b;
		}
		
		/// <summary>
		/// Recalculates the space.
		/// </summary>
		protected virtual void RecalculateSpace()
		{
			this.occupiedSpace = 0.0f;
			for(int i = 0; i < this.itemList.Count; ++i)
			{
				if(this.itemList[i] != null)
				{
					this.occupiedSpace += this.itemList[i].GetOccupiedSpace(
						this.itemList[i].Quantity);
				}
			}
		}
		
		/// <summary>
		/// Gets a list of all inventory items sorted by type.
		/// </summary>
		/// <param name="parentType">If not 0, only ids of child types of this id are added.</param>
		/// <param name="list">List to add the item types to.</param>
		/// <param name="onlySellable">If true, only sellable items are added.</param>
		/// <param name="addMoney">If true, add currencies.</param>
		/// <param name="addEmptyMoney">If true, add currencies with no quantity.</param>
		/// <param name="addItems">If true, add usable items.</param>
		/// <param name="addWeapons">If true, add weapons.</param>
		/// <param name="addArmor">If true, add armor.</param>
		/// <param name="addAIBehaviours">If true, add AI behaviours.</param>
		/// <param name="addAIRulesets">If true, add AI rulesets.</param>
		/// <param name="addCraftingRecipes">If true, add crafting recipes.</param>
		public virtual void GetItemTypes(int parentType, ref List<int> list, bool onlySellable, bool addMoney, bool addEmptyMoney, bool addItems, bool addWeapons, bool addArmor, bool addAIBehaviours, bool addAIRulesets, bool addCraftingRecipes)
		{
			for(int i = 0; i < this.itemList.Count; ++i)
			{
				if((addItems && itemList[i].IsItem) || (addWeapons && itemList[i].IsWeapon)
					|| (addArmor && itemList[i].IsArmor)
					|| (addAIBehaviours && itemList[i].IsAIBehaviour)
					|| (addAIRulesets && itemList[i].IsAIRuleset)
					|| (addCraftingRecipes && itemList[i].IsCraftingRecipe)
					|| itemList[i].IsAbility || itemList[i].IsCombatant || itemList[i].IsQuest)
				{
					// Only entry kinds enabled by the flags are listed. Abilities, combatants and
					// quests always are.
					itemList[i].ItemType.AddTypeToList(parentType, ref list);
				}
			}
		}
		
		/// <summary>
		/// Checks whether inventory has items of a list of item types.
		/// </summary>
		/// <returns>True, if one of the items exists in the inventory.</returns>
		/// <param name="checkParent">Also checks for child types of the item type.</param>
		/// <param name="types">List of item type IDs.</param>
		/// <param name="onlySellable">Checks only sellable items.</param>
		/// <param name="addItems">If true, check usable items.</param>
		/// <param name="addWeapons">If true, check weapons.</param>
		/// <param name="addArmor">If true, check armor.</param>
		/// <param name="addAIBehaviours">If true, check AI behaviours.</param>
		/// <param name="addAIRulesets">If true, check AI rulesets.</param>
		/// <param name="addCraftingRecipes">If true, check crafting recipes.</param>
		public virtual bool HasNewItemTypes(bool checkParent, List<int> types,
			bool onlySellable, bool addItems, bool addWeapons, bool addArmor,
			bool addAIBehaviours, bool addAIRulesets, bool addCraftingRecipes)
		{
			for(int i = 0; i < types.Count; ++i)
			{
				if(this.HasItemType(checkParent, types[i], onlySellable, false,
						false, addItems, addWeapons, addArmor, addAIBehaviours, addAIRulesets,
						addCraftingRecipes, true))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Checks whether inventory has items of a item type.
		/// </summary>
		/// <returns>True, if the inventory has the item with the item type.</returns>
		/// <param name="checkParent">Also checks for child types of the item type.</param>
		/// <param name="typeID">The type ID.</param>
		/// <param name="onlySellable">If true, only sellable items are checked.</param>
		/// <param name="addMoney">If true, checks currencies.</param>
		/// <param name="addEmptyMoney">If true, check currencies with no quantity.</param>
		/// <param name="addItems">If true, checks usable items.</param>
		/// <param name="addWeapons">if true, checks weapons.</param>
		/// <param name="addArmor">If true, checks armor.</param>
		/// <param name="addAIBehaviours">If true, checks AI behaviours.</param>
		/// <param name="addAIRulesets">If true, checks AI rulesets.</param>
		/// <param name="addCraftingRecipes">If true, checks crafting recipes.</param>
		/// <param name="checkNewContent">Also checks if the item has at least been updated once.</param>
		public virtual bool HasItemType(bool checkParent, int typeID,
			bool onlySellable, bool addMoney, bool addEmptyMoney,
			bool addItems, bool addWeapons, bool addArmor, bool addAIBehaviours, bool addAIRulesets, bool addCraftingRecipes, bool checkNewContent)
		{
			for(int i = 0; i < this.itemList.Count; ++i)
			{
				if((!checkNewContent || itemList[i].IsNewContent)
					&& ((addItems && itemList[i].IsItem)
						|| (addWeapons && itemList[i].IsWeapon) || (addArmor && itemList[i].IsArmor)
						|| (addAIBehaviours && itemList[i].IsAIBehaviour) || (addAIRulesets && itemList[i].IsAIRuleset)
						|| (addCraftingRecipes && itemList[i].IsCraftingRecipe) || (itemList[i].IsAbility || itemList[i].IsCombatant || itemList[i].IsQuest))
					&& (!(typeID != -1 && itemList[i].ItemTypeID != typeID)
						|| checkParent && itemList[i].ItemType.IsSubTypeOf(typeID)))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gets all inventory items sorted by type.
		/// </summary>
		/// <param name="addMoney">If true, add currencies.</param>
		/// <param name="addEmptyMoney">If true, add currencies with no quantity.</param>
		/// <param name="addItems">If true, add usable items.</param>
		/// <param name="addWeapons">If true, add weapons.</param>
		/// <param name="addArmor">If true, add armor.</param>
		/// <param name="addAIBehaviours">If true, add AI behaviours.</param>
		/// <param name="addAIRulesets">If true, add AI rulesets.</param>
		/// <param name="addCraftingRecipes">If true, add crafting recipes.</param>
		/// <param name="typeID">The item type ID.</param>
		/// <param name="checkParent">Also checks for child types of the item type.</param>
		/// <param name="list">List to add the shortcuts to.</param>
		public virtual void GetAll(bool addMoney, bool addEmptyMoney,
			bool addItems, bool addWeapons, bool addArmor, bool addAIBehaviours, bool addAIRulesets, bool addCraftingRecipes,
			int typeID, bool checkParent, ref List<IInventoryShortcut> list)
		{
			for(int i = 0; i < this.itemList.Count; ++i)
			{
				if(((addItems && itemList[i].IsItem) || (addWeapons && itemList[i].IsWeapon)
						|| (addArmor && itemList[i].IsArmor) || (addAIBehaviours && itemList[i].IsAIBehaviour)
						|| (addAIRulesets && itemList[i].IsAIRuleset) || (addCraftingRecipes && itemList[i].IsCraftingRecipe) || (itemList[i].IsAbility || itemList[i].IsCombatant || itemList[i].IsQuest))
					&& (!(typeID != -1 && itemList[i].ItemTypeID != typeID)
						|| checkParent && itemList[i].ItemType.IsSubTypeOf(typeID)))
				{
					list.Add(itemList[i]);
				}
			}
		}
		
		/// <summary>
		/// Adds an item to the shop.
		/// </summary>
		/// <returns><c>true</c>, if the item was added, <c>false</c> otherwise.</returns>
		/// <param name="item">The item to add.</param>
		protected virtual bool AddToList(ShopWrapperShortcut item)
		{
			if(item != null && this.CheckSpace(item.GetOccupiedSpace(item.Quantity), true))
			{
				item.SetShop(this);
				ShortcutHelper.Add(this.itemList, item,
					this.setting.useInventoryAddType);

				// mark as not sorted
				this.itemListSorted = false;
				
				// The space is rebuilt from the whole list after adding. If ShortcutHelper merged
				// the item into an existing stack, the running sum from CheckSpace is replaced by
				// the real total.
				this.RecalculateSpace();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Adds an Item to the shop.
		/// </summary>
		/// <returns><c>true</c>, if added, <c>false</c> otherwise.</returns>
		/// <param name="shortcut">The added item.</param>
		/// <param name="showNotification">If true, a notification is shown.</param>
		/// <param name="showConsole">If true a console message is logged.</param>
		/// <param name="markNewContent">If true, the added item is marked as NewContent.</param>
		public virtual bool AddAccess(IShortcut shortcut, bool showNotification,
			bool showConsole, bool markNewContent)
		{
			if(shortcut is ShopWrapperShortcut)
			{
				// selling
				if(this.setting.saveSold)
				{
					// add item to shop
					ShopWrapperShortcut newShortcut = (ShopWrapperShortcut)shortcut.GetCopy(shortcut.Quantity);
					// Sold items are copied into the shop's stock only with saveSold. AddToList
					// can still refuse them for space, and then the sale fails.
					if(this.AddToList(newShortcut))
					{
						this.MarkNewContent(newShortcut);
						this.SetTimestamp(newShortcut);
						
						this.transactionHappened = true;
						this.FireChanged();
						return true;
					}
				}
				// just stored
				else
				{
					// Without saveSold the sale succeeds, but the shop keeps nothing.
					this.transactionHappened = true;
					this.FireChanged();
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Removes an item from the shop.
		/// </summary>
		/// <param name="shortcut">The item to remove.</param>
		/// <param name="quantity">The quantity to remove.</param>
		/// <param name="showNotification">If true, a notification is shown.</param>
		/// <param name="showConsole">If true a console message is logged.</param>
		public virtual void RemoveAccess(IShortcut shortcut, int quantity,
			bool showNotification, bool showConsole)
		{
			// Zero or negative removals and foreign shortcuts are ignored, so no transaction is
			// recorded for them.
			if(quantity > 0 && shortcut is ShopWrapperShortcut)
			{
				this.transactionHappened = true;
				if(shortcut.Quantity > 0)
				{
					// The removal is clamped to the stack size so Quantity never goes negative.
					// Example: removing 5 from a stack of 3 removes 3.
					if(quantity > shortcut.Quantity)
					{
						quantity = shortcut.Quantity;
					}
	
					ShopWrapperShortcut s = (ShopWrapperShortcut)shortcut;
					
					// remove space
					this.CheckSpace(-s.GetOccupiedSpace(quantity), true);
					
					shortcut.Quantity -= quantity;
	
					// An emptied stack is unlinked from the shop and dropped from the list. Only
					// then do listeners get told, because the list's membership has changed.
					if(shortcut.Quantity <= 0)
					{
						s.SetShop(null);
						this.itemList.Remove(s);
						
						this.RecalculateSpace();
	
						this.FireChanged();
					}
					else
					{
						this.RecalculateSpace();
					}
				}
			}
		}

		/// <summary>
		/// Drops an item access.
		/// </summary>
		/// <param name="shortcut">The item added to the drop inventory.</param>
		/// <param name="quantity">The added quantity.</param>
		/// <param name="showNotification">If true, a notification is shown.</param>
		/// <param name="showConsole">If true a console message is logged.</param>
		public virtual void DropAccess(IShortcut shortcut, int quantity,
			bool showNotification, bool showConsole)
		{
			// nothing happens, since nothing is dropped
		}
		
		/// <summary>
		/// Checks whether an item shortcut can be collected.
		/// </summary>
		/// <returns>True, if the item can be collected.</returns>
		/// <param name="item">Item.</param>
		/// <param name="quantity">Quantity of the item.</param>
		public virtual bool CanCollect(IShortcut item, int quantity)
		{
			if(item != null && (this.sellItemTypes == null
				|| (item is IInventoryShortcut
					&& this.sellItemTypes.Contains(((IInventoryShortcut)item).ItemTypeID))))
			{
				// no quantity defined
				if(quantity == -1)
				{
					quantity = item.Quantity;
				}
				
				// get shortcut
				if(item is ShopWrapperShortcut)
				{
					item = ((ShopWrapperShortcut)item).Shortcut;
				}
				
				// These kinds are accepted without a space check.
				if(item is MoneyShortcut || item is AIBehaviourShortcut
					|| item is AIRulesetShortcut || item is CraftingRecipeShortcut)
				{
					return true;
				}
				// item
				else if(item is ItemShortcut)
				{
					return this.CheckSpace(((ItemShortcut)item).GetOccupiedSpace(
							quantity), false)
						&& !(this.GetAllowedQuantity(item, quantity) < quantity);  
				}
				else if(item is EquipShortcut)
				{
					EquipShortcut es = (EquipShortcut)item;
					if(es.IsType(EquipSet.Weapon))
					{
						return this.CheckSpace(es.GetOccupiedSpace(
								quantity), false)
							&& !(this.GetAllowedQuantity(item, quantity) < quantity);
					}
					else if(((EquipShortcut)item).IsType(EquipSet.Armor))
					{
						return this.CheckSpace(es.GetOccupiedSpace(
								quantity), false)
							&& !(this.GetAllowedQuantity(item, quantity) < quantity);
					}
				}
			}
			
			// not allowed
			return false;
		}
		
		/// <summary>
		/// Gets the allowed quantity which can be added.
		/// </summary>
		/// <returns>The quantity that is allowed.</returns>
		/// <param name="shortcut">The shortcut.</param>
		/// <param name="quantity">Quantity to add.</param>
		public virtual int GetAllowedQuantity(IShortcut shortcut, int quantity)
		{
			if(quantity == -1 && shortcut != null)
			{
				quantity = shortcut.Quantity;
			}
			// A negative count means unlimited. Example: 10 asked with 4 allowed returns 4, and 10
			// asked with -1 allowed returns 10.
			int allow = this.GetAllowedCount(shortcut);
			if(allow >= 0 && quantity > allow)
			{
				return allow;
			}
			else
			{
				return quantity;
			}
		}
		
		/// <summary>
		/// Gets the allowed count.
		/// </summary>
		/// <returns>The allowed count, or -1, if unlimited.</returns>
		/// <param name="shortcut">Shortcut.</param>
		protected virtual int GetAllowedCount(IShortcut shortcut)
		{
			if(shortcut is ShopWrapperShortcut)
			{
				shortcut = ((ShopWrapperShortcut)shortcut).Shortcut;
			}
			
			if(shortcut is MoneyShortcut || shortcut is AIBehaviourShortcut
				|| shortcut is AIRulesetShortcut || shortcut is CraftingRecipeShortcut)
			{
				// Currencies, AI data and recipes take no space, so they are unlimited.
				return -1;
			}
			// item
			else if(shortcut is ItemShortcut)
			{
				ItemShortcut item = (ItemShortcut)shortcut;
				int cnt = setting.useSpaceLimit ? item.GetQuantityForSpace(
					this.totalSpace - this.occupiedSpace) : -1;
				// A negative count from GetQuantityForSpace, or no space limit at all, is reported
				// as -1, which means unlimited.
				return cnt >= 0 ? cnt : -1;
			}
			else if(shortcut is EquipShortcut)
			{
				EquipShortcut item = (EquipShortcut)shortcut;
				int cnt = setting.useSpaceLimit ? item.GetQuantityForSpace(
					this.totalSpace - this.occupiedSpace) : -1;
				return cnt >= 0 ? cnt : -1;
			}
			
			// not allowed
			return 0;
		}
		
		/// <summary>
		/// Gets the count of a shortcut in the inventory.
		/// </summary>
		/// <returns>The count of an item.</returns>
		/// <param name="shortcut">Shortcut to search for.</param>
		public virtual int GetCount(IShortcut shortcut)
		{
			return 0;
		}
		
		/// <summary>
		/// Checks, if the internal inventory has enough quantity of an item.
		/// </summary>
		/// <returns>True, if enough quantity of item is stored.</returns>
		/// <param name="id">The currency ID.</param>
		/// <param name="quantity">The currency quantity.</param>
		public virtual bool HasEnoughMoney(int id, int quantity)
		{
			return true;
		}
		
		/// <summary>
		/// Gets the quantity of currency.
		/// </summary>
		/// <returns>The quantity of currency.</returns>
		/// <param name="id">The currency ID.</param>
		public virtual int GetMoney(int id)
		{
			return 0;
		}
		
		/// <summary>
		/// Checks the allowed space and adds the money.
		/// </summary>
		/// <param name="id">The currency ID.</param>
		/// <param name="quantity">The currency quantity.</param>
		/// <param name="showNotification">If true, show a notification.</param>
		/// <param name="showConsole">If true, show a console message.</param>
		public virtual void AddMoneyAccess(int id, int quantity, bool showNotification,
			bool showConsole)
		{
		}
		
		/// <summary>
		/// Subtracts money.
		/// </summary>
		/// <param name="id">The currency ID.</param>
		/// <param name="quantity">The currency quantity.</param>
		/// <param name="showNotification">If true, show a notification.</param>
		/// <param name="showConsole">If true, show a console message.</param>
		public virtual void SubMoneyAccess(int id, int quantity, bool showNotification, bool showConsole)
		{
		}
		
		#endregion
		
		#region Event
		/// <summary>
		/// Called, when the event is ending.
		/// </summary>
		public virtual void EventEnded()
		{
			// Ending the event closes the shop and drops the menu screen.
			this.CloseShop();
			this.menuScreen = null;
		}
		
		/// <summary>
		/// For OnLevelWasLoaded usage, to prevent this event from being destroyed.
		/// </summary>
		public virtual void DontDestroy()
		{
			// The starter may already be destroyed, so it is only forwarded to while alive.
			if(ComponentHelper.IsAlive(this.starter))
			{
				this.starter.DontDestroy();
			}
		}
		
		/// <summary>
		/// Gets called after a new scene was loaded, if this event is executed in a multiple scene mode.
		/// </summary>
		public virtual void OnSceneLoaded()
		{
			if(ComponentHelper.IsAlive(this.starter))
			{
				this.starter.OnSceneLoaded();
			}
		}
		
		/// <summary>
		/// Gets the GameObject of the event.
		/// </summary>
		/// <value>The GameObject of the event.</value>
		public virtual GameObject GameObject
		{
			get
			{
				if(ComponentHelper.IsAlive(this.starter))
				{
					return this.starter.GameObject;
				}
				return null;
			}
		}
		#endregion
	}
}
