using System.Collections.Generic;
using UnityEngine;
using MivoDor.Events;
using MivoDor.Menu.Parts;

namespace MivoDor.Menu
{
	/// <summary>
	/// A menu screen: shows its menu parts for a user (combatant), e.g. a button list, the
	/// inventory and the status of the user. The menu handler ticks open screens.
	/// </summary>
	public class MenuScreen : BaseLanguageData
	{
		[ORKEditorHelp("Pause Game", "The game is paused while the menu screen is open.", "")]
		[ORKEditorInfo("Base Settings", "The base settings of the menu screen.", "")]
		public bool pauseGame = true;

		[ORKEditorHelp("Block Controls", "The player and camera controls are blocked while the menu screen is open.", "")]
		public bool blockControls = true;

		[ORKEditorHelp("Single Screen", "Opening the menu screen closes all other menu screens.", "")]
		public bool singleScreen = true;

		[ORKEditorHelp("Remember Selection", "The parts keep their selection when the screen opens again.", "")]
		public bool rememberSelection = false;

		[ORKEditorHelp("Alive User", "Only a combatant that isn't dead can be the user of the screen.", "")]
		public bool aliveUser = false;

		[ORKEditorHelp("Allow User Change", "The user of the screen can be changed to another member of the player group.", "")]
		public bool allowComChange = true;

		[ORKEditorHelp("Only Battle Group", "Only members of the battle group can become the user.", "")]
		[ORKEditorLayout("allowComChange", true, endCheckGroup = true)]
		public bool changeOnlyBattle = false;

		[ORKEditorHelp("Use Open Key", "An input key opens or closes the menu screen.", "")]
		public bool useOpenKey = false;

		[ORKEditorHelp("Open Key", "The input key opening or closing the menu screen.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout("useOpenKey", true, endCheckGroup = true)]
		public int openKeyID = 0;

		[ORKEditorHelp("Show Description", "A GUI box shows the description of the selected choice.", "")]
		public bool useDescription = false;

		[ORKEditorHelp("Description Box", "The GUI box showing the description.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		[ORKEditorLayout("useDescription", true, endCheckGroup = true)]
		public int descriptionBoxID = 0;

		[ORKEditorArray(false, "Add Sort Option", "Adds a sort option of the screen's lists.", "",
			"Remove", "Removes this sort option.", "", foldout = true,
			foldoutText = new string[] {"Sort Option", "The sorting of the screen's lists.", ""})]
		public SortOption[] sortOption = new SortOption[0];

		[ORKEditorHelp("Sort Key", "The input key changing the sort option.", "")]
		[ORKEditorInfo(ORKDataType.InputKey, endFoldout = true)]
		public int sortKeyID = 0;

		[ORKEditorArray(false, "Add Menu Part", "Adds a menu part to the screen.", "",
			"Remove", "Removes this menu part.", "", isMove = true, isCopy = true, foldout = true,
			foldoutText = new string[] {"Menu Part", "A part of the menu screen.", ""})]
		public BaseMenuPart[] part = new BaseMenuPart[0];

		private MenuStatus status = MenuStatus.Closed;

		private Combatant combatant;

		private IEventStarter starter;

		private MenuScreen focusOnClose;

		private bool refocus = true;

		private bool blocked = false;

		private int currentSort = 0;

		private GUIBox descriptionBox;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Menu.MenuScreen"/> class.
		/// </summary>
		public MenuScreen()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Menu.MenuScreen"/> class.
		/// </summary>
		/// <param name="name">The name.</param>
		public MenuScreen(string name) : base(name)
		{
		}

		/// <summary>
		/// Gets the status of the screen.
		/// </summary>
		public MenuStatus Status
		{
			get
			{
				return this.status;
			}
		}

		/// <summary>
		/// Gets whether the parts keep their selection when the screen opens again.
		/// </summary>
		public bool RememberSelection
		{
			get
			{
				return this.rememberSelection;
			}
		}

		/// <summary>
		/// Gets or sets the user of the screen; the player is used when none is set.
		/// A change is passed on to the parts.
		/// </summary>
		public Combatant Combatant
		{
			get
			{
				if(this.combatant == null && ORK.Game.ActiveGroup != null)
				{
					this.combatant = ORK.Game.ActiveGroup.Leader;
				}
				return this.combatant;
			}
			set
			{
				if(this.combatant != value)
				{
					Combatant old = this.combatant;
					this.combatant = value;
					if(MenuStatus.Closed != this.status)
					{
						for(int i = 0; i < this.part.Length; i++)
						{
							this.part[i].ChangeCombatant(old);
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets the combatants the user can be changed to.
		/// </summary>
		/// <returns>The combatants.</returns>
		public List<Combatant> GetChangeUsers()
		{
			List<Combatant> list = this.changeOnlyBattle ?
				ORK.Game.ActiveGroup.GetBattle() : ORK.Game.ActiveGroup.GetGroup();
			if(this.aliveUser)
			{
				list.RemoveAll(delegate(Combatant c) { return c.Status.IsDead; });
			}
			return list;
		}

		#region Show and close

		/// <summary>
		/// Shows the screen.
		/// </summary>
		public void Show()
		{
			this.Show(false);
		}

		/// <summary>
		/// Shows the screen.
		/// </summary>
		/// <param name="keepOpenScreens">Other screens stay open, even if this is a single screen.</param>
		public void Show(bool keepOpenScreens)
		{
			if(MenuStatus.Closed != this.status && MenuStatus.Closing != this.status)
			{
				return;
			}
			if(this.singleScreen && !keepOpenScreens)
			{
				ORK.Menu.CloseAllMenus(true);
			}
			this.status = MenuStatus.Opening;
			this.refocus = true;
			ORK.Menu.Add(this);
			if(!this.blocked)
			{
				this.blocked = true;
				if(this.blockControls)
				{
					ORK.Control.SetMenuBlock(1);
				}
				if(this.pauseGame)
				{
					ORK.Game.PauseGame(true, true, false);
				}
			}
			for(int i = 0; i < this.part.Length; i++)
			{
				if(!this.rememberSelection)
				{
					this.part[i].ResetSelection();
				}
				this.part[i].Show(this);
			}
			for(int i = 0; i < this.part.Length; i++)
			{
				if(this.part[i].FocusFirst())
				{
					break;
				}
			}
			for(int i = 0; i < this.part.Length; i++)
			{
				if(this.part[i].ShowFirstDescription())
				{
					break;
				}
			}
		}

		/// <summary>
		/// Shows the screen; the event continues when the screen closes.
		/// </summary>
		/// <param name="starter">The event waiting for the screen, or null.</param>
		public void Show(IEventStarter starter)
		{
			this.starter = starter;
			this.Show(false);
		}

		/// <summary>
		/// Whether the screen has an inventory exchange menu part.
		/// </summary>
		/// <returns><c>true</c> if a part exchanges items between inventories.</returns>
		public bool IsInventoryExchange()
		{
			for(int i = 0; i < this.part.Length; i++)
			{
				if(this.part[i] is InventoryExchangeMenuPart)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Shows the screen exchanging items between two inventories.
		/// </summary>
		/// <param name="starter">The event waiting for the screen, or null.</param>
		/// <param name="inventory">The first inventory.</param>
		/// <param name="inventory2">The second inventory.</param>
		public void ShowInventoryExchange(IEventStarter starter, IInventoryExchange inventory, IInventoryExchange inventory2)
		{
			for(int i = 0; i < this.part.Length; i++)
			{
				if(this.part[i] is InventoryExchangeMenuPart)
				{
					((InventoryExchangeMenuPart)this.part[i]).Init(inventory, inventory2);
				}
			}
			this.Show(starter);
		}

		/// <summary>
		/// Shows the screen; when it closes, another screen gets the focus.
		/// </summary>
		/// <param name="screen">The screen focused on close.</param>
		public void ShowFocusOnClose(MenuScreen screen)
		{
			this.focusOnClose = screen;
			this.Show(true);
		}

		/// <summary>
		/// Closes the screen.
		/// </summary>
		public void Close()
		{
			this.Close(false);
		}

		/// <summary>
		/// Closes the screen without focusing another box.
		/// </summary>
		public void CloseNoFocus()
		{
			this.refocus = false;
			this.Close(false);
		}

		/// <summary>
		/// Closes the screen.
		/// </summary>
		/// <param name="closeImmediately">The parts close without their closing animation.</param>
		public void Close(bool closeImmediately)
		{
			if(MenuStatus.Opening == this.status || MenuStatus.Opened == this.status)
			{
				this.status = MenuStatus.Closing;
				for(int i = 0; i < this.part.Length; i++)
				{
					this.part[i].Close(closeImmediately);
				}
				if(GUIBox.IsActive(this.descriptionBox))
				{
					if(closeImmediately)
					{
						this.descriptionBox.SetOutDone();
					}
					else
					{
						this.descriptionBox.InitOut();
					}
				}
				this.descriptionBox = null;
				this.CheckClosed();
			}
		}

		/// <summary>
		/// Closes the parts and forgets their state, e.g. when the game is cleared.
		/// </summary>
		public void Clear()
		{
			this.Close(true);
			this.combatant = null;
			this.starter = null;
			this.focusOnClose = null;
		}

		/// <summary>
		/// Sets the screen to closed when all parts are closed and releases its blocks.
		/// </summary>
		private void CheckClosed()
		{
			for(int i = 0; i < this.part.Length; i++)
			{
				if(!this.part[i].IsClosed)
				{
					return;
				}
			}
			this.status = MenuStatus.Closed;
			ORK.Menu.Remove(this);
			if(this.blocked)
			{
				this.blocked = false;
				if(this.blockControls)
				{
					ORK.Control.SetMenuBlock(-1);
				}
				if(this.pauseGame)
				{
					ORK.Game.PauseGame(false, true, false);
				}
			}
			if(this.focusOnClose != null)
			{
				MenuScreen screen = this.focusOnClose;
				this.focusOnClose = null;
				if(this.refocus && MenuStatus.Opened == screen.Status)
				{
					screen.FocusFirst();
				}
			}
			else if(this.refocus)
			{
				ORK.GUI.FocusNewestBox();
			}
			if(this.starter != null)
			{
				IEventStarter tmp = this.starter;
				this.starter = null;
				tmp.EventEnded();
			}
		}

		/// <summary>
		/// Gives the focus to the first part taking it.
		/// </summary>
		public void FocusFirst()
		{
			for(int i = 0; i < this.part.Length; i++)
			{
				if(this.part[i].FocusFirst())
				{
					break;
				}
			}
		}

		#endregion

		#region Tick

		/// <summary>
		/// Ticks the screen: opens and closes it with its parts, refreshes marked parts and uses
		/// the sort key.
		/// </summary>
		public void Tick()
		{
			if(MenuStatus.Opening == this.status)
			{
				bool opened = true;
				for(int i = 0; i < this.part.Length; i++)
				{
					if(!this.part[i].IsOpened && !this.part[i].IsClosed)
					{
						opened = false;
						break;
					}
				}
				if(opened)
				{
					this.status = MenuStatus.Opened;
				}
			}
			else if(MenuStatus.Closing == this.status)
			{
				this.CheckClosed();
			}
			if(MenuStatus.Opened == this.status)
			{
				for(int i = 0; i < this.part.Length; i++)
				{
					if(this.part[i].RefreshMarked)
					{
						this.part[i].Refresh();
					}
				}
				if(this.sortOption.Length > 1 && !ORK.GUI.FocusBlocked &&
					ORK.InputKeys.Get(this.sortKeyID).GetButton())
				{
					this.currentSort++;
					if(this.currentSort >= this.sortOption.Length)
					{
						this.currentSort = 0;
					}
					for(int i = 0; i < this.part.Length; i++)
					{
						this.part[i].MarkRefresh();
					}
				}
			}
		}

		#endregion

		#region Description and sorting

		/// <summary>
		/// Shows a description in the description box of the screen; an empty description and
		/// title close the box.
		/// </summary>
		/// <param name="description">The description.</param>
		/// <param name="title">The title.</param>
		/// <param name="content">The described content, or null.</param>
		public void ShowDescription(string description, string title, IContentSimple content)
		{
			if(this.useDescription && MenuStatus.Closed != this.status && MenuStatus.Closing != this.status)
			{
				if(string.IsNullOrEmpty(description) && string.IsNullOrEmpty(title))
				{
					if(GUIBox.IsActive(this.descriptionBox))
					{
						this.descriptionBox.InitOut();
					}
					this.descriptionBox = null;
				}
				else if(GUIBox.IsActive(this.descriptionBox))
				{
					((DialogueContent)this.descriptionBox.Content).Update(description, title, null);
				}
				else
				{
					this.descriptionBox = ORK.GUIBoxes.Create(this.descriptionBoxID);
					this.descriptionBox.inPause = this.pauseGame;
					this.descriptionBox.controlable = false;
					this.descriptionBox.focusable = false;
					this.descriptionBox.Content = new DialogueContent(description, title, null, null);
					this.descriptionBox.InitIn();
				}
			}
		}

		/// <summary>
		/// Gets the current sort option, null if the screen has none.
		/// </summary>
		public SortOption CurrentSortOption
		{
			get
			{
				return this.sortOption.Length > 0 ?
					this.sortOption[Mathf.Clamp(this.currentSort, 0, this.sortOption.Length - 1)] : null;
			}
		}

		/// <summary>
		/// Gets the sorter of the current sort option, or the default sorter of a list.
		/// </summary>
		/// <returns>The sorter.</returns>
		/// <param name="defaultSorter">The default sorter of the list.</param>
		public AdvancedContentSorter GetCurrentSorting(AdvancedContentSorter defaultSorter)
		{
			SortOption option = this.CurrentSortOption;
			return option != null && !option.isDefault && option.sorter != null ? option.sorter : defaultSorter;
		}

		#endregion
	}
}
