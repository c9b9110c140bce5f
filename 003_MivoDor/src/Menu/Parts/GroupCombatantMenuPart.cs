/*
 * Shows status information in a GUI box for a combatant that a group menu part passes in through
 * SetCombatant, filtered by the configured scope. Show creates a box when none is open, then
 * either builds the page content or updates the existing content for the current combatant and
 * page index. Refresh and page changes both go through Show. Page keys, and the OK button when
 * accept-next is set, step the page index and wrap it around the page count. Cancel closes the
 * whole menu screen.
 */
using UnityEngine;

namespace MivoDor.Menu.Parts
{
	[ORKEditorHelp("Group Combatant", "Displays status information of the currently selected combatant of a 'Group' menu part.", "")]
	public class GroupCombatantMenuPart : BaseMenuPart, IChoice
	{
		[ORKEditorHelp("Show OK Button", "Show the 'Ok' button of the GUI box.\nWhen using 'Accept Next Page', this will toggle to the next combatant page.", "")]
		public bool showOkButton = false;
		[ORKEditorHelp("Show Cancel Button", "Show the 'Cancel' button of the GUI box.\nThis will close this menu screen.", "")]
		public bool showCancelButton = false;
		[ORKEditorHelp("Unfocused Control", "This menu part can't be focused and the input keys can be used unfocused.\nOnly used when having more than 1 page.", "")]
		public bool unfocusedControl = false;

		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the combatant information.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox, separator = true)]
		public int guiBoxID = 0;
		[ORKEditorHelp("Combatant Scope", "Select the scope of the combatant info:\n- Battle: The currently selected battle group member.\n" +
						"- Non Battle: The currently selected non-battle group member.\n- Both: The last selected battle group or non-battle group member.", "")]
		public GroupMenuCombatantScope scope = GroupMenuCombatantScope.Both;

		[ORKEditorInfo(separator = true)]
		public BaseCombatantInformationDisplay infoDisplay = new BaseCombatantInformationDisplay();

		private GUIBox box;

		private Combatant combatant;

		private int current = 0;

		public override bool IsFocused()
		{
			return this.box != null && this.box.Focused;
		}

		public void SetCombatant(Combatant combatant, GroupMenuCombatantScope origin)
		{
			// Only a different combatant replaces the shown one and marks a refresh, and only if
			// its origin matches the scope or the scope is Both; passing the same combatant again
			// does nothing.
			if (this.combatant != combatant && 
			    (GroupMenuCombatantScope.Both == this.scope || this.scope == origin))
			{
				this.combatant = combatant;
				this.MarkRefresh();
			}
		}

		public bool ShowOKButton(GUIBox origin)
		{
			return this.showOkButton;
		}

		public bool ShowCancelButton(GUIBox origin)
		{
			return this.showCancelButton;
		}

		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		public override bool IsOpened { get { return this.box != null && this.box.IsOpened; } }

		public override bool IsClosed { get { return this.box == null; } }

		public bool Tick(GUIBox origin)
		{
			return this.UsePageKeys(origin);
		}

        public bool UnfocusedTick(GUIBox origin)
		{
			// Unfocused and not-controllable ticks handle page keys only when unfocused control is
			// on; otherwise they report no input used.
			return this.unfocusedControl && this.UsePageKeys(origin);
		}

		public bool NotControlableTick(GUIBox origin)
		{
			return this.unfocusedControl && this.UsePageKeys(origin);
		}

		private bool UsePageKeys(GUIBox origin)
		{
			// With one page or none there is nothing to flip, so keys are ignored. Accept-next is
			// tried before the regular page keys, and the first that handles input wins.
			if (this.infoDisplay.page.Length > 1)
			{
				if (this.infoDisplay.pageKeys.AcceptNext(origin, this.infoDisplay.page.Length, ChangePage))
				{
					return true;
				}
				if (this.infoDisplay.pageKeys.UsePageKeys(origin, this.infoDisplay.page.Length, ChangePage))
				{
					return true;
				}
			}
			return false;
		}

		private void ChangePage(int change)
		{
			// The index wraps at both ends: with 3 pages, current 0 and change -1 gives -1, which
			// becomes 2; current 2 and change +1 gives 3, which becomes 0.
			this.current += change;
			if (this.current < 0)
			{
				this.current = this.infoDisplay.page.Length - 1;
			}
			else if (this.current >= this.infoDisplay.page.Length)
			{
				this.current = 0;
			}
			this.Show();
		}

		public override void Refresh()
		{
			this.markRefresh = false;
			this.Show();
		}

		public override void Show(MenuScreen s)
		{
			this.screen = s;
			// Opening the screen always starts at the first page.
			this.current = 0;
			this.Show();
		}

		public void Show()
		{
			// A box that is closing is not reused; a new one is created instead.
			if (this.box == null || this.box.IsClosing || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = this.screen.pauseGame;
				// The box takes input only when it has buttons or more than one page. Unfocused
				// control turns control and focus off, so page keys arrive through the unfocused
				// ticks instead.
				if (this.showOkButton || this.showCancelButton || this.infoDisplay.page.Length > 1)
				{
					this.box.controlable = !this.unfocusedControl;
					this.box.focusable = !this.unfocusedControl;
				}
				else
				{
					this.box.controlable = false;
					this.box.focusable = false;
				}
				this.box.disableChoice = true;
				this.box.InitIn();
			}
			// A new box gets its content built once; later calls update that DialogueContent in
			// place.
			if (this.box.Content == null)
			{
				this.box.Content = this.infoDisplay.GetPage(this, this.combatant, this.current);
			}
			else
			{
				this.infoDisplay.UpdatePage((DialogueContent)this.box.Content, this.combatant, this.current);
			}
		}
		
		public override void ChangeCombatant(Combatant old)
		{
		}

		public override void Close(bool closeImmediately)
		{
			if (GUIBox.IsActive(this.box))
			{
				// An immediate close drops the reference now; otherwise the box is kept until it
				// reports back through Closed.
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
		
		public void Closed(GUIBox origin)
		{
			// The reference is cleared only for this part's current box, since Show may already
			// have replaced a closing box with a new one.
			if (this.box == origin)
			{
				this.box = null;
			}
		}

		public void FocusGained(GUIBox origin)
		{
			
		}

		public void FocusLost(GUIBox origin)
		{
			
		}

		public void OutOfBoxClick(GUIBox origin)
		{

		}
		
		public void ChoiceSelected(int index, GUIBox origin)
		{
			if (this.box == origin)
			{
				// OK advances one page only when accept-next is set; otherwise the choice is
				// ignored.
				if (this.infoDisplay.pageKeys.acceptNext)
				{
					this.ChangePage(1);
				}
			}
		}
		
		public void SelectionChanged(int index, GUIBox origin)
		{ }

		public void Canceled(GUIBox origin)
		{
			origin.Audio.PlayCancel();
			this.screen.Close();
		}
	}
}
