using System;
using System.Collections.Generic;
using MivoDor;
using MivoDor.Menu;
using MivoDor.UI;

namespace MivoDor.Menu.Parts
{
	/// <summary>
	/// Parts used by the Menu GUI to display a crafting list.
	/// </summary>
	[ORKEditorHelpAttribute("Crafting List", "Displays the items, equipment and currency added to a combatant's crafting list.\n" +
        "When using the crafting list for crafting, the first crafting recipe that matches the items added to the list will be used.\n" +
        "Either uses only known crafting recipes or checks all recipes and learns unknown recipes upon successful creation.", "")]
	public class CraftingListMenuPart : BaseMenuPart, IChoice, IChoiceSimple, IChoiceDrop
	{
        //settings (mcd = generated settings mark)
        /***mcd***/ //container

		// box id
		[ORKEditorHelpAttribute("GUI Box", "Select the GUI box used to display the crafting list.", "")]
		[ORKEditorInfoAttribute(ORKDataType.GUIBox)]
		public int guiBoxID = 0;

		[ORKEditorHelpAttribute("Creation Type", "Select how new items can be created:\n" +
			"- Exact: The items in the crafting list must match the crafting recipe's ingredients.\n" +
			"- One: Uses the first crafting recipe possible with the added items.\n" +
			"- Multi: Uses as many crafting recipes as possible with the added items.", "")]
		[ORKEditorInfoAttribute(separator = true)]
		public CraftingListCreationType creationType = CraftingListCreationType.Exact;
		
		[ORKEditorHelpAttribute("Consume Unused", "Items not used by crafting recipes will be consumed (i.e. they're lost).\n" +
			"If disabled, unused items will be returned to the user's inventory.", "")]
		public bool consumeUnused = false;

		[ORKEditorHelpAttribute("Only Known Recipes", "Only crafting recipes that are already known will be checked.\n" +
			"If disabled, all crafting recipes will be checked. An unknown recipe will be learned when it was used successfully.", "")]
		public bool onlyKnownRecipes = false;
		
		// drop
		[ORKEditorHelpAttribute("Receive Drops", "Items, equipment and currency can be dropped on the crafting list box to add items to the list.", "")]
		public bool receiveDrops = false;

		[ORKEditorInfoAttribute(separator = true, labelText = "Drop Quantity Selection")]
		[ORKEditorLayoutAttribute("receiveDrops", true, endCheckGroup = true, autoInit = true)]
		public QuantityCall addQuantity;

		// close
		[ORKEditorHelpAttribute("Close After Use", "Close this menu screen after creating.", "")]
		public bool closeAfter = false;

		[ORKEditorHelpAttribute("Don't Return", "Don't return to previously opened menu screens when closing the screen after creating.", "")]
		[ORKEditorLayoutAttribute("closeAfter", true)]
		public bool closeAfterNoReturn = false;

		[ORKEditorHelpAttribute("Close All", "Close all currently opened menu screens.", "")]
		[ORKEditorLayoutAttribute("closeAfterNoReturn", true, endCheckGroup = true, endGroups = 2)]
		public bool closeAfterAll = false;

		// name
		[ORKEditorHelpAttribute("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfoAttribute(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;

		[ORKEditorHelpAttribute("Title", "The title of the crafting list.", "")]
		[ORKEditorInfoAttribute(expandWidth = true)]
		[ORKEditorArrayAttribute(ORKDataType.Text)]
		[ORKEditorLayoutAttribute("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;

		[ORKEditorInfoAttribute("Button Content Layout", "Define the layout of the buttons except the buttons for the items.", "", endFoldout = true)]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None); // layout
		
		[ORKEditorInfoAttribute("Type Header Texts", "The header texts displayed above the choices.", "", endFoldout = true)]
		public HeaderTexts headerTexts = new HeaderTexts();
		
		// menu items
		[ORKEditorArrayAttribute(false, "Add Menu Item", "Adds a menu item.", "",
			"Remove", "Removes this menu item.", "", isMove = true, isCopy = true,
			foldout = true, foldoutText = new string[] {"Menu Item", "Define the content and action of this menu item.", ""})]
		public CraftingListMenuItem[] button = new CraftingListMenuItem[0];
		
		/***mcd***/ //endcontainer
        //end/settings
		
		/// <summary>
		/// The current selected choice.
		/// </summary>
		private int current = 0;

		/// <summary>
		/// The GUI box used to display the crafting list.
		/// </summary>
		private GUIBox box;

		/// <summary>
		/// The displayed choices.
		/// </summary>
		private ChoiceContent[] choices;

		/// <summary>
		/// The actions of the displayed choices.
		/// </summary>
		private List<int> actions;

		/// <summary>
		/// The items in the crafting list.
		/// </summary>
		private List<IShortcut> items;
		
		
		/// <summary>
		/// Shows the OK button.
		/// </summary>
		/// <returns><c>true</c>, if the OK button is shown, <c>false</c> otherwise.</returns>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public bool ShowOKButton(GUIBox origin)
		{
			// The part draws its own OK/cancel equivalents through the configured menu items, so
			// the GUI box's built-in buttons stay hidden.
			return false;
		}
		
		/// <summary>
		/// Shows the cancel button.
		/// </summary>
		/// <returns><c>true</c>, if the cancel button is shown, <c>false</c> otherwise.</returns>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// Determines whether the OK button is active.
		/// </summary>
		/// <returns>If the OK button is active or not.</returns>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}
		
		/// <summary>
		/// Determines whether the cancel button is active.
		/// </summary>
		/// <returns><c>true</c>, if the cancel button is active, <c>false</c> otherwise.</returns>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}
		
		/// <summary>
		/// Gets the controlable.
		/// </summary>
		/// <value>The controlable.</value>
		public override bool Controlable
		{
			get
			{
				// Input is only accepted while the box is fully opened, not while it is still
				// fading in or out.
				return this.IsOpened;
			}
		}
		
		/// <summary>
		/// Closes after use.
		/// </summary>
		public void CloseAfterUse()
		{
			// Three levels: no return plus close all closes every menu, no return alone clears the
			// screen's history before closing, otherwise the screen closes and may return to the
			// previous one.
			if (this.closeAfter)
			{
				if (this.closeAfterNoReturn)
				{
					if (this.closeAfterAll)
					{
						ORK.Menu.CloseAllMenus(true);
					}
					else
					{
						// Clearing first keeps Close from falling back to a previously opened menu
						// screen.
						this.screen.Clear();
						this.screen.Close();
					}
				}
				else
				{
					this.screen.Close();
				}
			}
		}
		
		/// <summary>
		/// Determines whether this part is opened.
		/// </summary>
		/// <returns><c>true</c> if this instance is opened; otherwise, <c>false</c>.</returns>
		public override bool IsOpened
		{
			get
			{
				// A box that exists but is still opening or closing counts as not opened.
				return (this.box != null && this.box.IsOpened);
			}
		}
		
		/// <summary>
		/// Determines whether this part is closed.
		/// </summary>
		/// <returns><c>true</c> if this instance is closed; otherwise, <c>false</c>.</returns>
		public override bool IsClosed
		{
			get
			{
				// Closed only once the box reference is dropped, which happens in Closed or an
				// immediate Close, so a box fading out is neither opened nor closed.
				return (this.box == null);
			}
		}

		/// <summary>
		/// Tick the specified origin.
		/// </summary>
		/// <returns><c>true</c>, if tick was ticked, <c>false</c> otherwise.</returns>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public bool Tick(GUIBox origin)
		{
			// Key shortcuts are checked in button order and only the first pressed key is handled
			// per tick.
			for (int rb = 0; rb < this.button.Length; rb++)
			{
				if (this.button[rb].useKey &&
					ORK.InputKeys.Get(this.button[rb].keyID).GetButton())
				{
					origin.Audio.PlayAccept();

					// back and cancel, close menu screen
					if (CraftingListMenuItemType.Back == this.button[rb].type ||
						CraftingListMenuItemType.Cancel == this.button[rb].type)
					{
						this.screen.Close();
					}
					else if (CraftingListMenuItemType.Create == this.button[rb].type)
					{
						// The refresh callback is skipped when closing after use, since the screen
						// is about to go away.
						ORK.Access.Inventory.CreateFromCraftingList(this.screen.Combatant,
							this.creationType, this.consumeUnused, this.onlyKnownRecipes,
							closeAfter ? null : new Notify(this.MarkRefresh));

						this.CloseAfterUse();
					}
					else if (CraftingListMenuItemType.Clear == this.button[rb].type)
					{
						ORK.Access.Inventory.ClearCraftingList(this.screen.Combatant);
					}
					
					// Returning true marks the input as consumed for this tick.
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Unfocuseds the tick.
		/// </summary>
		/// <returns><c>true</c>, if tick was unfocuseded, <c>false</c> otherwise.</returns>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// Nots the controlable tick.
		/// </summary>
		/// <returns><c>true</c>, if controlable tick was noted, <c>false</c> otherwise.</returns>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}
		
		#region menu
		
		/// <summary>
		/// Shows the description.
		/// </summary>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		private void ShowDescription(GUIBox origin)
		{
			if (this.box == origin)
			{
				// With no valid selection an empty description is shown instead of keeping the old
				// one.
				if (this.choices != null && this.current >= 0 && this.current < this.choices.Length)
				{
					this.screen.ShowDescription(this.choices[this.current].description,
						this.choices[this.current].Content.text,
						this.GetSelectedItem());
				}
				else
				{
					this.screen.ShowDescription("", "", null);
				}
			}
		}

		/// <summary>
		/// Shows the first description.
		/// </summary>
		/// <returns><c>true</c>, if first description was shown, <c>false</c> otherwise.</returns>
		public override bool ShowFirstDescription()
		{
			// This checks items but then reads choices.Length, so it relies on choices being set
			// whenever items is set, as Show does.
			if (this.box != null && this.box.Focused && this.items != null &&
				this.current >= 0 && this.current < this.choices.Length)
			{
				this.ShowDescription(this.box);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Focuses the first.
		/// </summary>
		/// <returns><c>true</c>, if first was focused, <c>false</c> otherwise.</returns>
		public override bool FocusFirst()
		{
			if (this.box != null)
			{
				this.box.SetFocus();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Determines whether this part is focused.
		/// </summary>
		/// <returns><c>true</c> if this instance is focused; otherwise, <c>false</c>.</returns>
		public override bool IsFocused()
		{
			return (this.box != null && this.box.Focused);
		}

		private IShortcut GetSelectedItem()
		{
			// Only item choices map to a list index; button choices carry negative actions and
			// yield null.
			if (this.items != null && this.current >= 0 && this.current < this.actions.Count &&
				this.actions[this.current] >= 0 && this.actions[this.current] < this.items.Count)
			{
				return this.items[this.actions[this.current]];
			}
			return null;
		}

		/// <summary>
		/// Refresh sub call used by the menu.
		/// </summary>
		public override void Refresh()
		{
			// The flag is reset before rebuilding so a change raised during Show marks a new
			// refresh.
			this.markRefresh = false;
			this.Show();
		}
		
		/// <summary>
		/// Shows the specified menu part in the specified GUI box.
		/// </summary>
		/// <param name="s">the menu screen.</param>
		public override void Show(MenuScreen s)
		{
			// Subscribed here and removed in Close, Closed and ChangeCombatant; each
			// Show(MenuScreen) call adds one more handler.
			this.screen = s;
			// refresh menu screen when inventory changed
			this.screen.Combatant.Inventory.Crafting.CraftingListChanged += this.MarkRefresh;

			// Starts fresh: selection at the first choice and item list unknown until an Items
			// button loads it.
			this.current = 0;
			this.items = null;
			this.Show();
		}

		/// <summary>
		/// Shows the specified menu.
		/// </summary>
		public void Show()
		{
			// actions runs parallel to choices: -1 back or cancel, -2 create, -3 clear, 0 or more
			// an index into items.
			List<ChoiceContent> list = new List<ChoiceContent>();
			this.actions = new List<int>();

			// add back buttons
			for (int i = 0; i < this.button.Length; i++)
			{
				if (this.button[i].type == CraftingListMenuItemType.Back)
				{
					ChoiceContent content = (this.button[i].ownContent ?
						this.contentLayout.GetChoiceContent(this.button[i].button) :
						this.contentLayout.GetChoiceContent(ORK.GUI.Settings.defaultButtons.backButton));

					this.button[i].customSkin.SetSkin(content);

					list.Add(content);
					this.actions.Add(-1);
				}
				else if (CraftingListMenuItemType.Cancel == this.button[i].type)
				{
					ChoiceContent content = (this.button[i].ownContent ?
						this.contentLayout.GetChoiceContent(this.button[i].button) :
						this.contentLayout.GetChoiceContent(ORK.GUI.Settings.defaultButtons.cancelButton));

					this.button[i].customSkin.SetSkin(content);

					list.Add(content);
					this.actions.Add(-1);
				}
				else if (CraftingListMenuItemType.Create == this.button[i].type)
				{
					ChoiceContent content = this.contentLayout.GetChoiceContent(this.button[i].button);
					
					this.button[i].customSkin.SetSkin(content);

					list.Add(content);
					this.actions.Add(-2);
				}
				else if (CraftingListMenuItemType.Clear == this.button[i].type)
				{
					ChoiceContent content = this.contentLayout.GetChoiceContent(this.button[i].button);
					
					this.button[i].customSkin.SetSkin(content);
					
					list.Add(content);
					this.actions.Add(-3);
				}
				else if (CraftingListMenuItemType.Items == this.button[i].type)
				{
					// Each Items button reloads the list, so the last Items button decides what
					// items holds.
					this.items = this.screen.Combatant.Inventory.Crafting.GetCraftingItemList();
					
					for (int j = 0; j < this.items.Count; j++)
					{
						ChoiceContent content = this.button[i].contentLayout
							.GetChoiceContent(this.items[j], this.screen.Combatant);

						// The item layout's button-list flag overrides the content's isButton for
						// each item row.
						content.isButton = this.button[i].isButtonList;

						list.Add(content);
						this.actions.Add(j);
					}
				}
			}

			// set the choices
			this.choices = list.ToArray();
			
			// init box
			if (!(this.box != null && !this.box.IsClosing) || this.box.IsClosed)
			{
				// create box
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = this.screen.pauseGame;
				this.box.InitIn();
			}
			if (this.box.Content == null)
			{
				// The title array is indexed by the current language, so it must have one entry
				// per language when useTitle is on.
				this.box.Content = new DialogueContent("", (this.useTitle ? this.title[ORK.Game.Language] : ""), 
														this.choices, this, this.current);

				((DialogueContent)this.box.Content).Header = this.headerTexts.GetContent();
			}
			else
			{
				((DialogueContent)this.box.Content).Update("", (this.useTitle ? this.title[ORK.Game.Language] : ""), 
															this.choices, this.current, null, false);

				((DialogueContent)this.box.Content).Header = this.headerTexts.GetContent();
			}
		}

		/// <summary>
		/// Changes the combatant.
		/// </summary>
		/// <param name="old">Old combatant.</param>
		public override void ChangeCombatant(Combatant old)
		{
			// Switching users empties both crafting lists, so items never carry over between
			// combatants.
			if (old != null)
			{
				old.Inventory.Crafting.CraftingListChanged -= this.MarkRefresh;
				ORK.Access.Inventory.ClearCraftingList(old);
			}
			if (this.screen.Combatant != null)
			{
				// refresh menu screen when inventory changed
				this.screen.Combatant.Inventory.Crafting.CraftingListChanged += this.MarkRefresh;
				ORK.Access.Inventory.ClearCraftingList(this.screen.Combatant);
			}
		}

		/// <summary>
		/// Close the menu part.
		/// </summary>
		/// <param name="closeImmediately">If set to <c>true</c> close immediately.</param>
		public override void Close(bool closeImmediately)
		{
			if (this.screen != null && this.screen.Combatant != null)
			{
				// clear crafting list
				this.screen.Combatant.Inventory.Crafting.CraftingListChanged -= this.MarkRefresh;
				// Closing always empties the combatant's crafting list and stops listening for
				// changes.
				ORK.Access.Inventory.ClearCraftingList(this.screen.Combatant);
			}

			// close box
			if (GUIBox.IsActive(this.box))
			{
				// Immediate close drops the box at once; otherwise the box fades out and Closed
				// clears the reference later.
				if (closeImmediately)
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
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public void Closed(GUIBox origin)
		{
			// Repeats the cleanup of Close for boxes closed by other paths; removing an absent
			// handler is harmless.
			if (this.box == origin)
			{
				if (this.screen != null && this.screen.Combatant != null)
				{
					// clear crafting list
					this.screen.Combatant.Inventory.Crafting.CraftingListChanged -= this.MarkRefresh;
					ORK.Access.Inventory.ClearCraftingList(this.screen.Combatant);
				}

				this.box = null;
			}
		}

		#region choice

		/// <summary>
		/// Determines whether the choice was selected.
		/// </summary>
		/// <param name="index">the index of the choice.</param>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if (this.box == origin && this.choices != null && index >= 0 && index < this.choices.Length)
			{
				this.current = index;

				// The action codes match those written in Show; selecting an item row removes that
				// item from the list.
				if (this.actions[this.current] == -1) // back, cancel
				{
					this.screen.Close();
				}
				else if (this.actions[this.current] == -2) // create
				{
					ORK.Access.Inventory.CreateFromCraftingList(this.screen.Combatant,
						this.creationType, this.consumeUnused, this.onlyKnownRecipes,
						closeAfter ? null : new Notify(this.MarkRefresh));

					this.CloseAfterUse();
				}
				else if (this.actions[this.current] == -3) // clear
				{
					ORK.Access.Inventory.ClearCraftingList(this.screen.Combatant);
				}
				else if (this.items != null && this.actions[this.current] >= 0 &&
					this.actions[this.current] < this.items.Count)
				{
					ORK.Access.Inventory.RemoveFromCraftingList(this.screen.Combatant, this.items[this.actions[this.current]]);
				}
			}
		}

		/// <summary>
		/// Determines whether the selection changed for the specified index.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public void SelectionChanged(int index, GUIBox origin)
		{
			if (this.box == origin && this.choices != null && index >= 0 && index < this.choices.Length)
			{
				this.current = index;
				this.ShowDescription(origin);
			}
		}

		/// <summary>
		/// Determines whether the choice was canceled the specified origin.
		/// </summary>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public void Canceled(GUIBox origin)
		{
			if (this.box == origin)
			{
				origin.Audio.PlayCancel();

				this.screen.Close();
			}
		}

		/// <summary>
		/// Determines whether the choice gained focus.
		/// </summary>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public void FocusGained(GUIBox origin)
		{
			if (this.box == origin && this.choices != null && this.current >= 0 && this.current < this.choices.Length)
			{
				this.ShowDescription(origin);
			}
		}

		/// <summary>
		/// Determines whether the choice lost focus.
		/// </summary>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public void FocusLost(GUIBox origin)
		{
			// nothing to do here
		}
		
		/// <summary>
		/// Clicked the specified origin outside of the box.
		/// </summary>
		/// <param name="origin">the GUI box this Interface is called from.</param>
		public void OutOfBoxClick(GUIBox origin)
		{
			// nothing to do here
		}

		#endregion
		
		#endregion

		/// <summary>
		/// Determines whether a choice was dropped.
		/// </summary>
		/// <param name="index">the index of the choice.</param>
		/// <param name="origin">the GUI box.</param>
		/// <param name="drag">the drag info.</param>
		/// <param name="playDropAudio">the audio type to play.</param>
		public void ChoiceDropped(int index, GUIBox origin, DragInfo drag, ref GUIBoxAudioType playDropAudio)
		{
			ShortcutHUDWrapper wrapper;

			// Only inventory shortcuts (items, equipment, currency) dropped on this box are
			// accepted, if it receives drops.
			if (this.receiveDrops && this.box == origin && this.screen.Combatant != null && drag != null &&
				drag.IsShortcut(out wrapper) && ShortcutHelper.IsInventoryShortcut(wrapper.Shortcut))
			{
				// add item
				this.addQuantity.Call(new QuantityData(this.screen.Combatant, this.screen.pauseGame,
					null, // format
					wrapper.Shortcut, wrapper.Shortcut.Quantity, // from
					wrapper.User.Inventory.GetCount(wrapper.Shortcut), 0, 
					wrapper.User.Inventory.GetMoney(0),
					wrapper.Shortcut.BuyPrice(this.screen.Combatant), 
					QuantitySelectionMode.Give,
					this.screen.Combatant.Inventory.Crafting.AddCraftingItemDelegate));
			}
		}
	}
}
