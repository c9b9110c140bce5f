/*
 * Shows a GUI box with one button per configured menu screen, and opens, switches and closes those
 * screens as the selection changes. Show builds the parallel choice and choiceAction arrays from
 * the items, leaving out hidden ones, and picks the starting selection. OpenCurrent then opens the
 * screen behind the selected choice. All three tick handlers go through CheckTick, which re-checks
 * requirements every 10 seconds, handles the previous/next change keys with a timeout, and
 * finishes a pending switch once the old screen has closed. Show must run before ticking, because
 * CheckTick reads the lastCheck, choice and screen values that Show sets.
 */
using UnityEngine;
using MivoDor;
using MivoDor.Menu;
using MivoDor.UI;

namespace MivoDor.Menu.Parts
{
	/// <summary>
	/// Menu list part class.
	/// </summary>
	[ORKEditorHelp("Menu List", "Displays list of menu screens, allowing switching between them.\n" +
		"E.g. use this as a tab-header for menu switching.", "")]
	public class MenuListMenuPart : BaseMenuPart, IChoice, IChoiceSimple
	{
		/// <summary>
		/// Indexed by ORK.Game.Language in Show, and only read when useTitle is enabled.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the button list.", "")]
		[ORKEditorInfo(expandWidth=true)]
		[ORKEditorArray(ORKDataType.Language)]
		[ORKEditorLayout("useTitle", true, endCheckGroup=true, autoInit=true, autoLangSize=true)]
		public string[] title;
		
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the button list.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox, separator=true)]
		public int guiBoxID = 0;
		
		/// <summary>
		/// A null box counts as closed; Show creates a new one when it is null, closing or closed,
		/// and reuses it otherwise.
		/// </summary>
		protected GUIBox box = null;
		
		/// <summary>
		/// Also controls box.focusable in Show, Controlable and FocusFirst.
		/// </summary>
		[ORKEditorHelp("Is Menu", "The menu list is used as a menu, working similar to the 'Button List' part.\n" +
			"If disabled, the menu list is only used as a display, can't be focused " +
			"(i.e. also doesn't display as not focused when other menus have the focus) " +
			"and you can only switch between the menus using the 'Change Keys' or clicking on the buttons.\n" +
			"The initially selected menu screen will be opened automatically " +
			"(unless used in a 'Single Screen' menu screen).", "")]
		public bool isMenu = false;
		
		[ORKEditorHelp("Open Selected", "Open the selected (not accepted) menu screen.\n" +
			"Works similar to the 'Multi' box menu mode available in other menu screen parts " +
			"(e.g. inventory type>list box).\n" +
			"Both this and the selected menu screens need to have 'Single Screen' disabled for " +
			"this to work properly.", "")]
		[ORKEditorInfo(indent=true)]
		[ORKEditorLayout("isMenu", true, endCheckGroup=true)]
		public bool menuOpenSelected = false;
		
		/// <summary>
		/// When true, OpenCurrent only closes the old screen and sets isTransitioning; CheckTick
		/// opens the new screen once the old one reports Closed.
		/// </summary>
		[ORKEditorHelp("Wait For Transition", "Wait for the currently open menu screen to close before " +
			"calling the next menu screen when changing screens.\n" +
			"If disabled, the next screen is opened immediately while the current screen closes.", "")]
		public bool waitForTransition = true;
		
		#region Keys
		
		/// <summary>
		/// Checked before the next key in CheckTick, so if both keys are held, previous wins.
		/// </summary>
		[ORKEditorHelp("Previous Key", "Select the key to change to the previous menu screen.\n" +
			"The change keys can also be used while this menu part is not focused.\n" +
			"Only changes between available menu screens (requirements).", "")]
		public int prevKeyID = 0;
		
		[ORKEditorHelp("Next Key", "Select the key to change to the next menu screen.\n" +
			"The change keys can also be used while this menu part is not focused.\n" +
			"Only changes between available menu screens (requirements).", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		public int nextKeyID = 0;
		
		[ORKEditorHelp("Change Play Audio", "Select which audio clip of the default GUI box clips will be played when using the change keys.", "")]
		public GUIBoxAudioType changeAudioType = GUIBoxAudioType.Cursor;
		
		/// <summary>
		/// Used by SetKeyTimeout for the first change after the keys were released.
		/// </summary>
		[ORKEditorHelp("Key Timeout (s)", "The time in seconds that has to pass between 2 key changes (e.g. when using 'Hold' keys).", "")]
		public float keyTimeout = 0.25f;
		
		/// <summary>
		/// Used by SetKeyTimeout for repeated changes while a change key stays held.
		/// </summary>
		[ORKEditorHelp("Key Hold Timeout (s)", "The time in seconds that has to pass between consecutive key changes when the input is received without a break (e.g. holding a key).", "")]
		public float keyHoldTimeout = 0.25f;
		
		#endregion
		
		#region Layout
		
		[ORKEditorInfo("Button Content Layout", "Define the layout of the buttons.", "", endFoldout=true)]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None);
		
		#endregion
		
		#region Header
		
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "", endFoldout=true)]
		public HeaderTexts headerTexts = new HeaderTexts();
		
		#endregion
		
		#region Options
		
		#region Options -> Title
		
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator=true, labelText="Title Settings")]
		public bool useTitle = false;
		
		#endregion
		
		#region Options -> Back
		
		[ORKEditorInfo( separator=true)]
		public AddBackButton backButton = new AddBackButton();
		
		#endregion
		
		#endregion
		
		#region Menu Items
		
		[ORKEditorArray(false, "Add Menu Screen", "Adds a menu screen button.",
			"", "Remove", "Removes this menu screen.", "", isMove=true, isCopy=true,
			foldout=true, foldoutText=new string[] {"Menu Screen",
			"Define the menu screen and button content.", ""})]
		public MenuListMenuItem[] item = new MenuListMenuItem[0];
		
		#endregion
		
		/// <summary>
		/// Visible buttons in display order, rebuilt by Show; indices into this array are what
		/// current and lastOpened hold.
		/// </summary>
		protected ChoiceContent[] choice = null;
		/// <summary>
		/// Parallel to choice: the item index behind each button. An entry of -1 makes OpenCurrent
		/// close this screen instead of opening one.
		/// </summary>
		protected int[] choiceAction = null;
		/// <summary>
		/// Indexed by item index, not choice index, so hidden items still have an entry.
		/// </summary>
		protected bool[] lastCheck = null;
		
		/// <summary>
		/// Menu screen opened through this part. It is cleared once that screen closes.
		/// </summary>
		protected MenuScreen currentScreen = null;
		protected int current = 0;
		/// <summary>
		/// Choice index of the last opened screen. -1 lets OpenCurrent reopen even the same choice.
		/// </summary>
		protected int lastOpened = -1;
		/// <summary>
		/// Real time of the last requirement check, reset by Show.
		/// </summary>
		protected float lastTime = 0.0f;
		
		protected bool isTransitioning = false;
		/// <summary>
		/// Focus flag to pass to OpenCurrent when a deferred switch completes.
		/// </summary>
		protected bool transitioningKeepFocus = false;
		
		/// <summary>
		/// Real time before which the change keys are ignored.
		/// </summary>
		protected float keyTimestamp = 0.0f;
		/// <summary>
		/// True while a change key is held, so later changes use keyHoldTimeout.
		/// </summary>
		protected bool keyHolding = false;

		#region IChoice implementation

		/// <summary>
		/// The list never shows the GUI box OK or Cancel buttons.
		/// </summary>
		public virtual bool ShowOKButton(GUIBox origin)
		{
			return false;
		}

		public virtual bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}

		public virtual bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		public virtual bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		#endregion

		#region implemented abstract members of BaseMenuPart

		/// <summary>
		/// Determines whether this element should be using the arrow keys or not.
		/// </summary>
		/// <value><c>true</c> if using control; otherwise, <c>false</c>.</value>
		public override bool Controlable
		{
			get
			{
				// Display-only lists (isMenu false) never take arrow-key control.
				return this.isMenu && this.IsOpened;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.MenuListMenuPart"/> is opened.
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
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.MenuListMenuPart"/> is closed.
		/// </summary>
		/// <value><c>true</c> if closed; otherwise, <c>false</c>.</value>
		public override bool IsClosed
		{
			get
			{
				// Only a null box is closed, so a box still fading out counts as neither opened
				// nor closed.
				return this.box == null;
			}
		}

		/// <summary>
		/// Called every tick when focused.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public virtual bool Tick(GUIBox origin)
		{
			// All three tick handlers share CheckTick, which is why the change keys work whether
			// or not the list has focus.
			return this.CheckTick(origin);
		}

		/// <summary>
		/// Called every tick when not focused.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public virtual bool UnfocusedTick(GUIBox origin)
		{
			return this.CheckTick(origin);
		}

		/// <summary>
		/// Called every tick when another screen element is focused.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public virtual bool NotControlableTick(GUIBox origin)
		{
			return this.CheckTick(origin);
		}

		/// <summary>
		/// Checks the tick.
		/// </summary>
		/// <param name="origin">Origin.</param>
		protected virtual bool CheckTick(GUIBox origin)
		{
			// Requirements are polled at most every 10 seconds of real time, not every tick.
			if(Time.realtimeSinceStartup - this.lastTime > 10.0f)
			{
				// Checks each item, hidden or not, against the state stored in lastCheck.
				for(int i = 0; i < this.item.Length; ++i)
				{
					var state = this.item[i].CheckRequirements(this.screen.Combatant);
					if(this.lastCheck[i] != state)
					{
						// A hide-on-fail item changing state changes which buttons exist, so the
						// whole list is rebuilt. Show also rebuilds lastCheck, which is why the
						// loop stops here.
						if(this.item[i].reqHide)
						{
							this.Show();
							break;
						}
						else
						{
							// Maps item index to choice index; -1 means the item has no visible
							// button.
							int index = System.Array.IndexOf(this.choiceAction, i);
							if(index >= 0)
							{
								this.choice[index].Active = state;
							}
							this.lastCheck[i] = state;
						}
					}
				}
				this.lastTime = Time.realtimeSinceStartup;
			}
			if(ORK.InputKeys.Get(this.prevKeyID).GetButton())
			{
				// Example: a change at t=5.0 with keyTimeout 0.25 blocks further changes until
				// after t=5.25.
				if(this.keyTimestamp < Time.realtimeSinceStartup)
				{
					this.UseChangeKeys(origin, this.current, -1);
					this.SetKeyTimeout();
					// Returning true reports the input as used for this tick, and skips the
					// transition handling below until the next tick.
					return true;
				}
			}
			else if(ORK.InputKeys.Get(this.nextKeyID).GetButton())
			{
				if(this.keyTimestamp < Time.realtimeSinceStartup)
				{
					this.UseChangeKeys(origin, this.current, 1);
					this.SetKeyTimeout();
					return true;
				}
			}
			else
			{
				// Releasing both keys resets holding, so the next press waits keyTimeout again.
				this.keyHolding = false;
			}
			if(this.isTransitioning)
			{
				// Finishes a deferred switch: once the old screen is fully closed, the selected
				// screen is opened.
				if(this.currentScreen != null && this.currentScreen.Status == MenuStatus.Closed)
				{
					this.currentScreen = null;
					this.isTransitioning = false;
					this.OpenCurrent(this.transitioningKeepFocus);
				}
			}
			else if(this.currentScreen != null && (this.currentScreen.Status == MenuStatus.Closing
				|| this.currentScreen.Status == MenuStatus.Closed))
			{
				this.currentScreen = null;
				// If the opened screen closes by itself, a display-only list closes its own screen
				// as well; a menu list stays open.
				if(!this.isMenu)
				{
					this.screen.Close();
				}
			}
			// False means no change key was used this tick.
			return false;
		}
		
		/// <summary>
		/// Uses the change keys.
		/// </summary>
		/// <param name="origin">Origin.</param>
		/// <param name="currentIndex">Current index.</param>
		/// <param name="change">Change.</param>
		protected virtual void UseChangeKeys(GUIBox origin, int currentIndex, int change)
		{
			// Wraps around. Example: with 3 choices, index 2 plus 1 gives 3, which becomes 0;
			// index 0 minus 1 becomes 2.
			int pos = currentIndex + change;
			if(pos < 0)
			{
				pos = this.choice.Length - 1;
			}
			else if(!(pos < this.choice.Length))
			{
				pos = 0;
			}
			// The recursion below steps over back and inactive entries one at a time. Coming back
			// round to current plays the fail sound and ends the search.
			if(this.current == pos)
			{
				origin.Audio.PlayFail();
			}
			else if(this.choiceAction[pos] != -1 && this.choice[pos].Active)
			{
				origin.Audio.Play(this.changeAudioType);
				// Moves the box cursor to match before opening the new choice.
				origin.Content.Selection = pos;
				this.ChoiceSelected(pos, origin);
				if(pos >= 0 && pos < this.choice.Length)
				{
					this.current = pos;
					this.OpenCurrent(origin.Focused);
				}
			}
			else
			{
				// Keeps stepping in the same direction from the skipped position.
				this.UseChangeKeys(origin, pos, change);
			}
		}
		
		/// <summary>
		/// Sets the key timeout.
		/// </summary>
		protected virtual void SetKeyTimeout()
		{
			// Picks the timeout before setting keyHolding, so only the first change after a
			// release uses keyTimeout.
			this.keyTimestamp = Time.realtimeSinceStartup + (this.keyHolding
				? this.keyHoldTimeout : this.keyTimeout);
			this.keyHolding = true;
		}

		/// <summary>
		/// Shows the first description.
		/// </summary>
		public override bool ShowFirstDescription()
		{
			if(this.box != null && this.box.Focused && this.choice != null
				&& this.current >= 0 && this.current < this.choice.Length)
			{
				// The button's content text is used as the title; if it is empty, the item's
				// button name for the current language is used.
				this.screen.ShowDescription(this.choice[this.current].description,
					this.choice[this.current].Content.text != ""
					? this.choice[this.current].Content.text
					: this.item[this.choiceAction[this.current]].button.button[ORK.Game.Language].GetName(),
					null);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Resets the selection.
		/// </summary>
		public override void ResetSelection()
		{
			// Resets to the first choice, even when a back button is listed first.
			this.current = 0;
		}

		/// <summary>
		/// Focuses the first element on screen open.
		/// </summary>
		/// <returns><c>true</c>, if first was focused, <c>false</c> otherwise.</returns>
		public override bool FocusFirst()
		{
			if(this.isMenu && this.box != null)
			{
				// Only menu lists take focus; a display-only list returns false so other parts can
				// be focused.
				this.box.SetFocus();
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Determines whether this instance is focused.
		/// </summary>
		/// <returns><c>true</c> if this instance is focused; otherwise, <c>false</c>.</returns>
		public override bool IsFocused()
		{
			return this.box != null && this.box.Focused;
		}
		
		/// <summary>
		/// Focuses the gained.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public virtual void FocusGained(GUIBox origin)
		{
			// Only reacts to its own box, and only when current points at a valid choice.
			if(this.box == origin && GUIBox.IsActive(this.box)
				&& this.choice != null
				&& this.current >= 0 && this.current < this.choice.Length)
			{
				this.screen.ShowDescription(this.choice[this.current].description,
					this.choice[this.current].Content.text != ""
					? this.choice[this.current].Content.text
					: this.item[this.choiceAction[this.current]].button.button[ORK.Game.Language].GetName(),
					null);
			}
		}
		
		/// <summary>
		/// Focuses the lost.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public virtual void FocusLost(GUIBox origin)
		{
		}
		
		/// <summary>
		/// Outs the of box click.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public virtual void OutOfBoxClick(GUIBox origin)
		{
		}
		
		/// <summary>
		/// Refreshs this part.
		/// </summary>
		public override void Refresh()
		{
			// Clears the refresh flag before rebuilding the list.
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
			
			// Without remembered selection, starts on the first item and skips a leading back
			// button (index 1).
			if(!this.screen.RememberSelection)
			{
				this.current = this.backButton.First ? 1 : 0;
				// Clears lastOpened so Show does not restore an earlier selection.
				this.lastOpened = -1;
			}
			
			this.Show();
		}
		
		/// <summary>
		/// Refreshs the display.
		/// </summary>
		public virtual void Show()
		{
			// Clears both arrays until Show has rebuilt them together.
			this.choice = null;
			this.choiceAction = null;
			var list = new System.Collections.Generic.List<ChoiceContent>();
			var actionlist = new System.Collections.Generic.List<int>();
			
			// Sized to all items, because CheckTick indexes it by item index.
			this.lastCheck = new bool[this.item.Length];
			
			var first = -1;
			for(int i = 0; i < this.item.Length; ++i)
			{
				var content = this.contentLayout.GetChoiceContent(this.item[i].button);
				content.Active = this.item[i].CheckRequirements(this.screen.Combatant);
				this.lastCheck[i] = content.Active;
				// An item is listed if it passes its requirements, or if it is shown greyed out
				// rather than hidden.
				if(content.Active || !this.item[i].reqHide)
				{
					list.Add(content);
					actionlist.Add(i);
					// Preselects the first shown item that is this screen itself or is already
					// open. first is a choice index here, not yet counting a leading back button.
					if(first == -1 && (this.item[i].screenID == this.screen.RealID
						|| this.item[i].IsOpen()))
					{
						first = list.Count - 1;
					}
				}
			}
			
			//back button
			this.backButton.AddButton(this.contentLayout, list, actionlist);

			//get first selection
			if(this.backButton.First && first >= 0)
			{
				// Moves the index past a leading back button.
				++first;
			}
			// Selection priority: this screen or an already open one first, then the last opened
			// choice, otherwise current stays as it was.
			if(first >= 0)
			{
				this.current = first;
			}
			else if(this.lastOpened != -1)
			{
				this.current = this.lastOpened;
			}
			// Resetting lastOpened makes the OpenCurrent call below reopen the selected screen.
			this.lastOpened = -1;
			
			this.choice = list.ToArray();
			this.choiceAction = actionlist.ToArray();
			// Restarts the 10-second requirement timer.
			this.lastTime = Time.realtimeSinceStartup;
			
			// A box that is closing cannot be reused, so a new one is created and faded in.
			if(this.box == null || this.box.IsClosing || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = this.screen.pauseGame;
				this.box.focusable = this.isMenu;
				this.box.InitIn();
			}
			
			// Replaces the content on each call; the box cursor starts at current.
			this.box.Content = new DialogueContent("", this.useTitle ? title[ORK.Game.Language] : "",
				this.choice, this, this.current);
			(this.box.Content as DialogueContent).Header = this.headerTexts.GetContent();

			// Display-only lists and open-selected menus open their selection immediately; in a
			// single-screen menu nothing is opened here.
			if(!this.screen.singleScreen && (!this.isMenu || this.menuOpenSelected))
			{
				this.OpenCurrent(true);
			}
		}
		
		/// <summary>
		/// Changes the combatant.
		/// </summary>
		/// <param name="old">Old.</param>
		public override void ChangeCombatant(Combatant old)
		{
		}

		/// <summary>
		/// Close the part.
		/// </summary>
		/// <param name="closeImmediately">If set to <c>true</c> close immediately.</param>
		public override void Close(bool closeImmediately)
		{
			// Closes the opened screen together with the list, either instantly or after the box's
			// out transition.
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
				if(this.currentScreen != null)
				{
					this.currentScreen.CloseNoFocus();
				}
			}
		}

		/// <summary>
		/// Closed the specified origin.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public virtual void Closed(GUIBox origin)
		{
			// Ignores close callbacks from boxes other than this list's own box.
			if(origin != this.box)
			{
				return;
			}
			if(this.currentScreen != null)
			{
				this.currentScreen.CloseNoFocus();
			}
			this.box = null;
		}

		/// <summary>
		/// Opens the current.
		/// </summary>
		/// <param name="keepFocus">If set to <c>true</c> keep focus.</param>
		protected virtual void OpenCurrent(bool keepFocus)
		{
			// Does nothing while choice is unbuilt or current is out of range.
			if(this.choice != null && this.current >= 0 && this.current < this.choice.Length)
			{
				if(this.choiceAction[this.current] == -1)
				{
					this.screen.Close();
				}
				else if(this.screen != this.item[this.choiceAction[this.current]].GetScreen()
					&& (this.lastOpened != this.current
					|| this.currentScreen == null))
				{
					// A new screen is opened only if it is not this screen and the choice changed
					// or nothing is open. With waitForTransition, a screen still open is closed
					// first and the open is deferred.
					if(this.waitForTransition && this.currentScreen != null
						&& this.currentScreen.Status != MenuStatus.Closed)
					{
						this.isTransitioning = true;
						this.transitioningKeepFocus = keepFocus;
						this.currentScreen.CloseNoFocus();
					}
					else
					{
						// Without waiting, the old screen starts closing while the new one opens
						// right away.
						if(!this.waitForTransition && this.currentScreen != null)
						{
							this.currentScreen.CloseNoFocus();
						}
						this.lastOpened = this.current;
						this.currentScreen = this.item[this.choiceAction[this.current]].GetScreen();
						if(this.currentScreen != null)
						{
							// Open-selected mode shows the screen without taking focus from the
							// list; keepFocus gives focus back to the list box.
							if(this.isMenu && this.menuOpenSelected)
							{
								this.currentScreen.ShowFocusOnClose(this.screen);
								if(keepFocus)
								{
									this.box.SetFocus();
								}
							}
							else
							{
								// Other modes show the screen normally.
								this.currentScreen.Show(true);
							}
						}
					}
				}
				else if(this.currentScreen != null)
				{
					// The same choice is already recorded, so the existing screen is shown again
					// instead of a new one being fetched.
					if(this.isMenu && this.menuOpenSelected)
					{
						this.currentScreen.ShowFocusOnClose(this.screen);
						if(keepFocus)
						{
							this.box.SetFocus();
						}
					}
					else
					{
						this.currentScreen.Show(true);
					}
				}
			}
		}

		/// <summary>
		/// Choices the selected.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="origin">Origin.</param>
		public virtual void ChoiceSelected(int index, GUIBox origin)
		{
			// Accepting a button opens it without keeping focus on the list, so the opened screen
			// gets focus.
			if(index >= 0 && index < this.choice.Length)
			{
				this.current = index;
				this.OpenCurrent(false);
			}
		}
		
		/// <summary>
		/// Selections the changed.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="origin">Origin.</param>
		public virtual void SelectionChanged(int index, GUIBox origin)
		{
			if(index >= 0 && index < this.choice.Length)
			{
				this.current = index;
				// The back entry has no item, so the description is cleared.
				if(this.choiceAction[this.current] == -1)
				{
					this.screen.ShowDescription("", "", null);
				}
				else
				{
					this.screen.ShowDescription(this.choice[this.current].description,
						this.choice[this.current].Content.text != ""
						? this.choice[this.current].Content.text
						: this.item[this.choiceAction[this.current]].button.button[ORK.Game.Language].GetName(),
						null);
					// In open-selected mode, moving the cursor already opens the screen while
					// focus stays on the list.
					if(this.isMenu && this.menuOpenSelected)
					{
						this.OpenCurrent(true);
					}
				}
			}
		}

		/// <summary>
		/// Canceleds the specified origin.
		/// </summary>
		/// <param name="origin">Origin.</param>
		public virtual void Canceled(GUIBox origin)
		{
			// Cancel on the list closes the whole menu screen, not just the opened child screen.
			origin.Audio.PlayCancel();
			this.screen.Close();
		}
		
		#endregion
	}
}
