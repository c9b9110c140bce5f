using MivoDor;
using MivoDor.Menu;
using UnityEngine;

namespace MivoDor.Menu.Parts
{
	/// <summary>
	/// Menu user menu part.
	/// </summary>
	[ORKEditorHelp("Menu User", "Displays status information of the currently active menu combatant.\n" +
		"If the menu screen allows changing the user, displays the group or battle group " +
		"(depending on the menu screen's user change settings), " +
		"optionally placing the current user at a fixed index or in the center " +
		"of the displayed combatants.", "")]
	public class MenuUserMenuPart : BaseMenuPart, IChoice, IChoiceSimple, IChoiceDragSort
	{
		private GUIBox box;
		
		private ButtonListMenuItem menuItem;
		
		private BaseMenuPart menuOrigin;
		
		[ORKEditorHelp("Use Fixed Index", "Place the menu user at a defined index or the center " +
			"of the displayed combatant list.", "")]
		[ORKEditorInfo(label=new string[] {"If the menu screen allows changing the menu user, " +
			"this menu part displays all available combatants for " +
			"changing.\nYou can use 'Display Requirements' in HUD elements " +
			"to show different content for the menu user, e.g. showing a background image or different portrait."})]
		public bool useFixedIndex = false;
		
		[ORKEditorHelp("Menu User Index",
			"The index at which the menu user will be displayed in the list.\n" +
			"Use -1 to place the user at the center of the list.", "")]
		[ORKEditorInfo(indent=true)]
		[ORKEditorLimit(-1, false)]
		[ORKEditorLayout("useFixedIndex", true, endCheckGroup=true)]
		public int menuUserIndex = -1;
		
		[ORKEditorHelp("Limit List Length", "Limit the number of displayed combatants.", "")]
		public bool limitListLength = false;
		
		[ORKEditorHelp("Maximum Lenght", "The maximum number of displayed combatants.", "")]
		[ORKEditorInfo(indent=true)]
		[ORKEditorLimit(1, false)]
		[ORKEditorLayout("limitListLength", true, endCheckGroup=true)]
		public int maximumLength = 5;
		
		[ORKEditorHelp("Show OK Button", "Show the 'Ok' button of the GUI box.\n" +
			"When using 'Accept Next Page', this will toggle to the next combatant page.", "")]
		[ORKEditorInfo(separator=true)]
		public bool showOkButton = false;
		
		[ORKEditorHelp("Show Cancel Button", "Show the 'Cancel' button of the GUI box.\n" +
			"This will close this menu screen.", "")]
		public bool showCancelButton = false;
		
		[ORKEditorHelp("Unfocused Control", "This menu part can't be focused and " +
			"the input keys can be used unfocused.\n" +
			"Only used when having more than 1 page.", "")]
		public bool unfocusedControl = false;

		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the combatant information.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox, separator=true)]
		public int guiBoxID = 0;
		
		public CombatantListInformationDisplay infoDisplay = new CombatantListInformationDisplay();
		
		private int page = 0;
		
		private int selection = 0;

		/// <summary>
		/// Determines whether this instance is focused.
		/// </summary>
		/// <returns><c>true</c> if this instance is focused; otherwise, <c>false</c>.</returns>
		public override bool IsFocused()
		{
			return this.box != null && this.box.Focused;
		}
		
		#region IChoice

		/// <summary>
		/// Determines whether the OK button is shown.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool ShowOKButton(GUIBox origin)
		{
			return this.showOkButton;
		}
		
		/// <summary>
		/// Determines whether the cancel button is shown.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool ShowCancelButton(GUIBox origin)
		{
			return this.showCancelButton;
		}
		
		/// <summary>
		/// Determines whether this instance is OK button active.
		/// </summary>
		/// <returns><c>true</c> if this instance is OK button active; otherwise, <c>false</c>.</returns>
		/// <param name="origin">Origin.</param>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}
		
		/// <summary>
		/// Determines whether this instance is cancel button active.
		/// </summary>
		/// <returns><c>true</c> if this instance is cancel button active; otherwise, <c>false</c>.</returns>
		/// <param name="origin">Origin.</param>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		#endregion

		#region extended virtual members of BaseMenuPart
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.MenuUserMenuPart"/> is opened.
		/// </summary>
		/// <value><c>true</c> if opened; otherwise, <c>false</c>.</value>
		public override bool IsOpened
		{
			get
			{
				return this.box != null && this.box.IsOpened;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.MenuUserMenuPart"/> is closed.
		/// </summary>
		/// <value><c>true</c> if closed; otherwise, <c>false</c>.</value>
		public override bool IsClosed
		{
			get
			{
				return this.box == null;
			}
		}
		
		/// <summary>
		/// Called every tick when focused.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool Tick(GUIBox origin)
		{
			return this.UsePageKeys(origin);
		}
		
		/// <summary>
		/// Called every tick when not focused.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return this.unfocusedControl && this.UsePageKeys(origin);
		}
		
		/// <summary>
		/// Called every tick when another screen element is focused.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public bool NotControlableTick(GUIBox origin)
		{
			return this.unfocusedControl && this.UsePageKeys(origin);
		}
		
		/// <summary>
		/// Uses the page keys.
		/// </summary>
		/// <param name="origin">Origin.</param>
		private bool UsePageKeys(GUIBox origin)
		{
			// Page keys do nothing with a single page.
			if(this.infoDisplay.page.Length > 1)
			{
				// Accept-to-next-page is off while a combatant is being picked for a menu item, so
				// accept chooses the combatant instead.
				if(this.menuItem == null && this.infoDisplay.pageKeys.AcceptNext(origin,
					this.infoDisplay.page.Length, ChangePage))
				{
					return true;
				}
				if(this.infoDisplay.pageKeys.UsePageKeys(origin, this.infoDisplay.page.Length, ChangePage))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Changes the page.
		/// </summary>
		/// <param name="change">Change.</param>
		private void ChangePage(int change)
		{
			// Wraps both ways, e.g. 3 pages: -1 becomes 2, 3 becomes 0.
			this.page += change;
			if(this.page < 0)
			{
				this.page = this.infoDisplay.page.Length - 1;
			}
			else if(!(this.page < this.infoDisplay.page.Length))
			{
				this.page = 0;
			}
			this.Show();
		}
		
		/// <summary>
		/// Refreshs this part.
		/// </summary>
		public override void Refresh()
		{
			this.markRefresh = false;
			this.Show();
		}
		
		/// <summary>
		/// Show the specified menu part on the specified s.
		/// </summary>
		/// <param name="s">S.</param>
		public override void Show(MenuScreen s)
		{
			this.screen = s;					// set the screen
			
			this.page = 0;
			
			this.Show();
		}
		
		/// <summary>
		/// Show this menu part.
		/// </summary>
		public void Show()
		{
			if(this.box == null || this.box.IsClosing || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = this.screen.pauseGame;
				// Only focusable when it has buttons or several pages to control; unfocused
				// control keeps input working without focus.
				if(!(!this.showOkButton && !this.showCancelButton) || this.infoDisplay.page.Length > 1)
				{
					this.box.controlable = !this.unfocusedControl;
					this.box.focusable = !this.unfocusedControl;
				}
				else
				{
					this.box.controlable = false;
					this.box.focusable = false;
				}
				// Choices stay disabled until StartCombatantSelection enables them.
				this.box.disableChoice = true;
				this.box.InitIn();
			}

			System.Collections.Generic.List<Combatant> list = null;

			if(this.screen.allowComChange)
			{
				list = this.screen.GetChangeUsers();
				// With one or no users, the list is shown as returned, without reordering.
				if(list.Count > 1)
				{
					int cur = -1;
					for(int i = 0; i < list.Count; ++i)
					{
						if(list[i] == this.screen.Combatant)
						{
							cur = i;
							break;
						}
					}
					// Number of entries cut from the end after rotating, e.g. 7 users with a
					// maximum of 5 gives start 2.
					int start = 0;
					if(this.limitListLength && list.Count > this.maximumLength)
					{
						start = list.Count - this.maximumLength;
					}
					if(cur != -1)
					{
						// Target index is computed within the shortened length, so the user stays
						// visible after the cut.
						int len = list.Count - start;
						int index = this.useFixedIndex ? this.menuUserIndex : cur;
						if(this.useFixedIndex && index == -1)
						{
							//center user
							if(len % 2 == 0)
							{
								index = len / 2 - 1;
							}
							else
							{
								index = len / 2;
							}
						}
						// Clamps a fixed index beyond the visible range to the last visible slot.
						if(!(index < len))
						{
							index = len - 1;
						}
						if(index != cur)
						{
							// Rotates the list by index - cur, keeping the cyclic order, so the
							// menu user ends up at index.
							int i = index - cur;
							if(i > 0)
							{
								for(int n = 0; n < i; ++n)
								{
									var com = list[list.Count - 1];
									list.RemoveAt(list.Count - 1);
									list.Insert(0, com);
								}
							}
							else if(i < 0)
							{
								i = -i;
								for(int n = 0; n < i; ++n)
								{
									var com = list[0];
									list.RemoveAt(0);
									list.Add(com);
								}
							}
						}
					}
					// Removes from the end after the rotation, so the entries dropped are the ones
					// furthest behind the user.
					if(start > 0)
					{
						for(int i = 0; i < start; ++i)
						{
							list.RemoveAt(list.Count - 1);
						}
					}
				}
			}
			else
			{
				list = new System.Collections.Generic.List<Combatant>();
				list.Add(this.screen.Combatant);
			}

			// Reuses existing content so the current selection and box state survive a refresh.
			if(this.box.Content == null)
			{
				this.box.Content = this.infoDisplay.GetPage(this, this.screen.Combatant,
					list, this.page);
			}
			else
			{
				this.infoDisplay.UpdatePage((DialogueContent)this.box.Content, this.screen.Combatant,
					list, this.page);
			}
			// Stores the selection so a later combatant selection starts where the cursor was.
			this.selection = this.box.Content.Selection;
		}
		
		/// <summary>
		/// Changes the combatant.
		/// </summary>
		/// <param name="old">Old.</param>
		public override void ChangeCombatant(Combatant old)
		{
			this.MarkRefresh();
		}
		
		/// <summary>
		/// Close the part.
		/// </summary>
		/// <param name="closeImmediately">If set to <c>true</c> close immediately.</param>
		public override void Close(bool closeImmediately)
		{
			if(GUIBox.IsActive(this.box))
			{
				if(closeImmediately)
				{
					this.box.SetOutDone();
					this.box = null;
				}
				else
				{
					this.box.InitOut();
				}
			}
		}
		
		/// <summary>
		/// Closed the specified origin.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void Closed(GUIBox origin)
		{
			if(this.box == origin)
			{
				this.box = null;
			}
		}
		
		/// <summary>
		/// Focuses the gained.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void FocusGained(GUIBox origin)
		{
		}
			
		/// <summary>
		/// Focuses the lost.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void FocusLost(GUIBox origin)
		{
		}
		
		/// <summary>
		/// Outs the of box click.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public void OutOfBoxClick(GUIBox origin)
		{
		}

		/// <summary>
		/// Choices the selected.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="origin">Origin.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if(this.box == origin)
			{
				if(this.menuOrigin != null)
				{
					this.selection = index;
					// The screen id is checked against the registry before assigning the picked
					// combatant as that screen's user.
					if(this.menuItem != null && this.menuItem.screenID >= 0 &&
						this.menuItem.screenID < ORK.MenuScreens.Count)
					{
						ORK.MenuScreens.Get(this.menuItem.screenID).Combatant =
							(this.box.Content as DialogueContent).GetChoiceCombatant(this.selection);
					}
					// Restores the idle focus rules from Show(), ignoring unfocusedControl.
					this.box.controlable = !(!this.showOkButton && !this.showCancelButton)
						|| this.infoDisplay.page.Length > 1;
					this.box.focusable = this.box.controlable;
					this.box.disableChoice = true;
					// Notifies the origin before the references are cleared, the order the
					// origin's callback may rely on.
					this.menuOrigin.CombatantChoiceClosed(false);
					this.menuItem = null;
					this.menuOrigin = null;
				}
				//change page on 'next'
				else if(this.infoDisplay.pageKeys.acceptNext)
				{
					this.ChangePage(1);
				}
			}
		}

		/// <summary>
		/// Selections the changed.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="origin">Origin.</param>
		public void SelectionChanged(int index, GUIBox origin)
		{
			if(this.box == origin && this.menuOrigin != null)
			{
				this.selection = index;
			}	
		}
		
		/// <summary>
		/// Cancels this instance.
		/// </summary>
		public void Canceled(GUIBox origin)
		{
			if(this.box == origin)
			{
				origin.Audio.PlayCancel();
				// While picking, cancel ends only the picking; otherwise it closes the whole
				// screen. The references are cleared after notifying the origin.
				if(this.menuOrigin != null)
				{
					this.box.controlable = !(!this.showOkButton && !this.showCancelButton)
						|| this.infoDisplay.page.Length > 1;
					this.box.focusable = this.box.controlable;
					this.box.disableChoice = true;
					this.menuOrigin.CombatantChoiceClosed(true);
					this.menuItem = null;
					this.menuOrigin = null;
				}
				else
				{
					this.screen.Close();
				}
			}
		}
		
		#endregion
		
		/// <summary>
		/// Starts the combatant selection.
		/// </summary>
		/// <param name="menuItem">Menu item.</param>
		/// <param name="menuOrigin">Menu origin.</param>
		public bool StartCombatantSelection(ButtonListMenuItem menuItem,
			BaseMenuPart menuOrigin)
		{
			// Without an open box, no selection can start and the caller gets false.
			if(this.box != null)
			{
				this.menuItem = menuItem;
				this.menuOrigin = menuOrigin;
				this.box.controlable = true;
				this.box.focusable = true;
				this.box.disableChoice = false;
				this.box.Content.Selection = this.selection;
				this.box.SetFocus();
				return true;
			}
			return false;
		}

		#region IChoiceDragSort

		public void ChoiceDragSort(GUIBox origin, int index, int newIndex)
		{
			if(this.box == origin)
			{
				// Reorders only the group's visual sorting, then refreshes so the list shows the
				// new order.
				this.screen.Combatant.Group.ChangeVisualSorting(
					(this.box.Content as DialogueContent).GetChoiceCombatant(index),
					(this.box.Content as DialogueContent).GetChoiceCombatant(newIndex));
				this.MarkRefresh();
			}
		}

		#endregion
	}
}
