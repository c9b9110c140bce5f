using System.Collections.Generic;
using UnityEngine;
using MivoDor.Menu;
using MivoDor.Shop;

namespace MivoDor
{
	/// <summary>
	/// Keeps the open menu screens and shops: ticks the screens, opens screens by their open keys,
	/// changes the menu user and closes menus and shops.
	/// </summary>
	public class MenuHandler
	{
		private static MenuHandler instance;

		private List<MenuScreen> screens = new List<MenuScreen>();

		private List<ShopScreen> shops = new List<ShopScreen>();

		private int generalShopBG = 0;

		private GUIBox[] generalShopBGBox;

		private MenuScreen lastScreen;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.MenuHandler"/> class.
		/// </summary>
		private MenuHandler()
		{
		}

		/// <summary>
		/// Gets the menu handler, created on first use.
		/// </summary>
		/// <returns>The menu handler.</returns>
		public static MenuHandler Instance()
		{
			if(instance == null)
			{
				instance = new MenuHandler();
			}
			return instance;
		}

		#region Menu screens

		/// <summary>
		/// Gets whether a menu screen is open.
		/// </summary>
		public bool AnyMenu
		{
			get
			{
				return this.screens.Count > 0;
			}
		}

		/// <summary>
		/// Adds an opened menu screen.
		/// </summary>
		/// <param name="screen">The menu screen.</param>
		public void Add(MenuScreen screen)
		{
			if(!this.screens.Contains(screen))
			{
				this.screens.Add(screen);
			}
			this.lastScreen = screen;
		}

		/// <summary>
		/// Removes a closed menu screen.
		/// </summary>
		/// <param name="screen">The menu screen.</param>
		public void Remove(MenuScreen screen)
		{
			this.screens.Remove(screen);
			if(this.lastScreen == screen)
			{
				this.lastScreen = this.screens.Count > 0 ? this.screens[this.screens.Count - 1] : null;
			}
		}

		/// <summary>
		/// Gets the user of the latest open menu screen, null if no screen is open.
		/// </summary>
		/// <returns>The user.</returns>
		public Combatant GetMenuUser()
		{
			return this.lastScreen != null ? this.lastScreen.Combatant : null;
		}

		/// <summary>
		/// Gets the current sort option of the latest open menu screen, null if it has none.
		/// </summary>
		/// <returns>The sort option.</returns>
		public SortOption GetCurrentSortOption()
		{
			return this.lastScreen != null ? this.lastScreen.CurrentSortOption : null;
		}

		/// <summary>
		/// Changes the user of the open menu screens and shops.
		/// </summary>
		/// <param name="combatant">The new user.</param>
		/// <param name="menus">Change the user of menu screens.</param>
		/// <param name="shops">Change the user of shops.</param>
		public void ChangeUser(Combatant combatant, bool menus, bool shops)
		{
			if(menus)
			{
				for(int i = 0; i < this.screens.Count; i++)
				{
					if(this.screens[i].allowComChange)
					{
						this.screens[i].Combatant = combatant;
					}
				}
			}
			if(shops)
			{
				for(int i = 0; i < this.shops.Count; i++)
				{
					this.shops[i].User = combatant;
				}
			}
		}

		/// <summary>
		/// Closes all open menu screens.
		/// </summary>
		/// <param name="closeImmediately">Close without the closing animations.</param>
		public void CloseAllMenus(bool closeImmediately)
		{
			MenuScreen[] open = this.screens.ToArray();
			for(int i = 0; i < open.Length; i++)
			{
				open[i].Close(closeImmediately);
			}
		}

		#endregion

		#region Shops

		/// <summary>
		/// Gets whether a shop is open.
		/// </summary>
		public bool AnyShop
		{
			get
			{
				return this.shops.Count > 0;
			}
		}

		/// <summary>
		/// Adds an opened shop.
		/// </summary>
		/// <param name="shop">The shop.</param>
		public void AddShop(ShopScreen shop)
		{
			if(!this.shops.Contains(shop))
			{
				this.shops.Add(shop);
			}
		}

		/// <summary>
		/// Removes a closed shop.
		/// </summary>
		/// <param name="shop">The shop.</param>
		public void RemoveShop(ShopScreen shop)
		{
			this.shops.Remove(shop);
		}

		/// <summary>
		/// Whether a shop is open.
		/// </summary>
		/// <returns><c>true</c> if the shop is open.</returns>
		/// <param name="shopID">The shop ID.</param>
		public bool IsShopOpen(int shopID)
		{
			for(int i = 0; i < this.shops.Count; i++)
			{
				if(this.shops[i].Setting.RealID == shopID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gets the user of the latest open shop, null if no shop is open.
		/// </summary>
		/// <returns>The user.</returns>
		public Combatant GetShopUser()
		{
			return this.shops.Count > 0 ? this.shops[this.shops.Count - 1].User : null;
		}

		/// <summary>
		/// Closes the open shops of a shop.
		/// </summary>
		/// <param name="shopID">The shop ID.</param>
		public void CloseShop(int shopID)
		{
			ShopScreen[] open = this.shops.ToArray();
			for(int i = 0; i < open.Length; i++)
			{
				if(open[i].Setting.RealID == shopID)
				{
					open[i].Close();
				}
			}
		}

		/// <summary>
		/// Closes all open shops.
		/// </summary>
		public void CloseAllShops()
		{
			ShopScreen[] open = this.shops.ToArray();
			for(int i = 0; i < open.Length; i++)
			{
				open[i].Close();
			}
		}

		/// <summary>
		/// Counts a shop showing its background; the first one fades the screen's general
		/// shop background in.
		/// </summary>
		public void ShowGeneralShopBG()
		{
			this.generalShopBG++;
			if(this.generalShopBG == 1 && this.generalShopBGBox == null &&
				ORK.MenuSettings.generalShopBG.Length > 0)
			{
				this.generalShopBGBox = BackgroundImage.Init(ORK.MenuSettings.generalShopBG);
			}
		}

		/// <summary>
		/// Counts a shop closing its background; the last one closes the general shop background.
		/// </summary>
		public void CloseGeneralShopBG()
		{
			this.generalShopBG--;
			if(this.generalShopBG <= 0)
			{
				this.generalShopBG = 0;
				if(this.generalShopBGBox != null)
				{
					for(int i = 0; i < this.generalShopBGBox.Length; i++)
					{
						if(this.generalShopBGBox[i] != null)
						{
							this.generalShopBGBox[i].InitOut();
						}
					}
					this.generalShopBGBox = null;
				}
			}
		}

		#endregion

		#region Tick and clear

		/// <summary>
		/// Ticks the open menu screens and opens or closes screens with their open keys.
		/// </summary>
		public void Tick()
		{
			MenuScreen[] open = this.screens.ToArray();
			for(int i = 0; i < open.Length; i++)
			{
				open[i].Tick();
			}
			if(ORK.Game.Running && !ORK.GUI.FocusBlocked)
			{
				// an open screen's own pause and control block don't keep its key from closing it
				bool canOpen = !ORK.Control.MenuBlocked && !this.AnyShop;
				for(int i = 0; i < ORK.MenuScreens.Count; i++)
				{
					MenuScreen screen = ORK.MenuScreens.Get(i);
					if(screen.useOpenKey && ORK.InputKeys.Get(screen.openKeyID).GetButton())
					{
						if(MenuStatus.Opened == screen.Status)
						{
							screen.Close();
						}
						else if(canOpen && MenuStatus.Closed == screen.Status)
						{
							screen.Combatant = ORK.Game.ActiveGroup.Leader;
							screen.Show();
						}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Closes all menu screens and shops and forgets them.
		/// </summary>
		public void Clear()
		{
			MenuScreen[] open = this.screens.ToArray();
			for(int i = 0; i < open.Length; i++)
			{
				open[i].Clear();
			}
			this.screens.Clear();
			this.CloseAllShops();
			this.shops.Clear();
			this.lastScreen = null;
		}

		#endregion
	}
}
