using MivoDor.Menu;

namespace MivoDor.Menu.Parts
{
    /// <summary>
    /// The Information Menu Part.<br />
    /// Used to display general information on 1 or multiple pages.
    /// </summary>
    [ORKEditorHelp("Information", "Displays general information, e.g. current game time, " +
                   "current area name, etc.", "")]
    public class InformationMenuPart
        : BaseMenuPart, IChoice, IChoiceSimple
    {
        private GUIBox box = null;

        [ORKEditorHelp("Unfocused Control",
                       "This menu part can't be focused and the input keys can" +
                       "be used unfocused.\nOnly used when having more than 1 page.", "")]
        public bool unfocusedControl = false;

        /// <summary>
        /// The display with all the pages.
        /// </summary>
        public InformationDisplay infoDisplay = new InformationDisplay();

        private int current = 0;


        /// <summary>
        /// Creates a new information menu part.
        /// </summary>
        public InformationMenuPart()
        {
        }

        #region Virtual Properties and Functions

        /// <summary>
        /// Returns true if the menu part is focused.
        /// </summary>
        /// <returns>Returns true if the menu part is focused.</returns>
        public override bool IsFocused()
        {
            return box != null && box.Focused;
        }

        /// <summary>
        /// Checks if the OK button is shown.
        /// </summary>
        /// <param name="origin">The calling box, e.g. to get the target combatant,
        /// which may differ from the main combatant.</param>
        /// <returns>Returns true if the OK button is shown.</returns>
        public bool ShowOKButton(GUIBox origin)
        {
            // No OK or Cancel buttons are drawn; paging and closing go through keys and confirm
            // only.
            return false;
        }

        /// <summary>
        /// Checks if the Cancel button is shown.
        /// </summary>
        /// <param name="origin">The calling box, e.g. to get the target combatant,
        /// which may differ from the main combatant.</param>
        /// <returns>Returns true if the Cancel button is shown.</returns>
        public bool ShowCancelButton(GUIBox origin)
        {
            return false;
        }

        /// <summary>
        /// Returns the value indicating whether the OK button is usable.
        /// </summary>
        /// <param name="origin">The calling box, e.g. to get the target combatant,
        /// which may differ from the main combatant.</param>
        /// <returns>Returns true if the OK button is usable.</returns>
        public bool IsOKButtonActive(GUIBox origin)
        {
            return true;
        }

        /// <summary>
        /// Returns the value indicating whether the Cancel button is usable.
        /// </summary>
        /// <param name="origin">The calling box, e.g. to get the target combatant,
        /// which may differ from the main combatant.</param>
        /// <returns>Returns true if the Cancel button is usable.</returns>
        public bool IsCancelButtonActive(GUIBox origin)
        {
            return true;
        }

        /// <summary>
        /// Returns true if the menu part is opened, that also means that all controls
        /// were initialized.
        /// </summary>
        public override bool IsOpened
        {
            get { return (box != null && box.IsOpened); }
        }

        /// <summary>
        /// Check if the menu part is closed.
        /// </summary>
        public override bool IsClosed
        {
            // A box that is still fading out counts as not closed until Closed or an immediate
            // close drops the reference.
            get { return (box == null); }
        }
        #endregion

        #region Functions

        /// <summary>
        /// Gets ticked when the menu part's controls are enabled.
        /// </summary>
        /// <param name="origin">The GUIBox that is related to this.</param>
        /// <returns>Returns false if nothing would be done.</returns>
        public bool Tick(GUIBox origin)
        {
            // Page keys are checked before cancel, so a tick that flips a page never also closes
            // the screen.
            if(this.UsePageKeys(origin))
                return true;

            if(origin.Controls.CancelKey.GetButton())
            {
                // Passes the stored box rather than origin, so the cancel sound comes from this
                // part's own box.
                Canceled(this.box);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets ticked when the menu part is focused, but the controls are disabled
        /// and the input keys can be used unfocused.
        /// </summary>
        /// <param name="origin">The GUIBox that is related to this.</param>
        /// <returns>Returns false if nothing would be done.</returns>
        public bool UnfocusedTick(GUIBox origin)
        {
            // This and NotControlableTick react only to page keys and only when unfocused control
            // is on; cancel is handled only in the focused Tick.
            return (unfocusedControl && this.UsePageKeys(origin));
        }

        /// <summary>
        /// Gets ticked when the menu part is focused, but the controls are disabled
        /// and the input keys can <b>NOT</b> be used unfocused.
        /// </summary>
        /// <param name="origin">The GUIBox that is related to this.</param>
        /// <returns>Returns false if nothing would be done.</returns>
        public bool NotControlableTick(GUIBox origin)
        {
            return (unfocusedControl && this.UsePageKeys(origin));
        }

        private bool UsePageKeys(GUIBox origin)
        {
            // A single page has nothing to flip to, so page keys are ignored and the key press is
            // left for other handling.
            if(infoDisplay.page.Length > 1 &&
               infoDisplay.pageKeys.UsePageKeys(origin, infoDisplay.page.Length,
                                                new NotifyInt(this.ChangePage)))
                return true;

            return false;
        }

        private void ChangePage(int change)
        {
            // Wraps around in both directions: with 3 pages, stepping back from 0 gives 2 and
            // stepping forward from 2 gives 0.
            this.current += change;

            if(this.current < 0)
            {
                this.current = infoDisplay.page.Length - 1;
            }
            else if(this.current >= infoDisplay.page.Length)
            {
                this.current = 0;
            }

            // Show reuses the open box, so a page flip replaces the content without closing and
            // reopening the box.
            this.Show();
        }

        /// <summary>
        /// Refreshes the menu part.
        /// </summary>
        public override void Refresh()
        {
            // Clearing the flag before showing marks the pending refresh as handled.
            this.markRefresh = false;
            this.Show();
        }
        #endregion

        #region Show, Close and actions

        /// <summary>
        /// Shows the menu part.
        /// </summary>
        /// <param name="s">The menu screen for this menu part.</param>
        public override void Show(MenuScreen s)
        {
            this.screen = s;
            // Every new showing of the screen starts again at the first page.
            this.current = 0;
            this.Show();
        }

        /// <summary>
        /// Shows the menu part display.
        /// </summary>
        public void Show()
        {
            // A box is built when none exists, when the old one is already fading out, or when it
            // has finished closing; otherwise the open box is reused and only its content is
            // swapped below.
            if(!(box != null && !box.IsClosing) || box.IsClosed)
            {
                box = ORK.GUIBoxes.Create(infoDisplay.guiBoxID);
                box.inPause = screen.pauseGame;

                if(infoDisplay.page.Length > 1)
                {
                    // With unfocused control on, the box takes no focus or input of its own and
                    // paging only comes through UnfocusedTick or NotControlableTick.
                    box.controlable = !unfocusedControl;
                    box.focusable = !unfocusedControl;
                }
                else
                {
                    // A single page gives the box nothing to control, so it is never made
                    // focusable, whatever unfocusedControl says.
                    box.controlable = false;
                    box.focusable = false;
                }
                // Disabling choices keeps the page content from showing as selectable entries.
                box.disableChoice = true;

                box.InitIn();
            }

            // Reads the page at current without a bounds check, so page must hold at least one
            // entry and current must already be wrapped into range.
            box.Content = infoDisplay.page[this.current].GetContent(this);
        }

        /// <summary>
        /// Gets called when the current combatant changed.
        /// </summary>
        /// <param name="old">The old combatant.</param>
        public override void ChangeCombatant(Combatant old)
        {
            // Defers the rebuild to the next refresh instead of redrawing at once, since page
            // content may depend on the combatant.
            this.MarkRefresh();
        }

        /// <summary>
        /// Closes the menu part.
        /// </summary>
        /// <param name="closeImmediately">Indicates whether the menu part should be closed
        /// immediately.</param>
        public override void Close(bool closeImmediately)
        {
            if(GUIBox.IsActive(box))
            {
                if(closeImmediately)
                {
                    // Finishes the closing at once and drops the reference, so IsClosed is true
                    // straight away without waiting for Closed.
                    box.SetOutDone();
                    box = null;
                }
                else
                {
                    // Starts the fade out; the reference is cleared later in Closed once the box
                    // reports it is done.
                    box.InitOut();
                }
            }
        }
        #endregion

        #region GUIBox Output/Input functions

        /// <summary>
        /// Gets called when the menu part is closed.
        /// </summary>
        /// <param name="origin">The calling box.</param>
        public void Closed(GUIBox origin)
        {
            // Ignores callbacks from an older box, so a late Closed from a replaced box cannot
            // clear the current one.
            if(box == origin)
            {
                box = null;
            }
        }

        /// <summary>
        /// Gets called when the box got input focus.
        /// </summary>
        /// <param name="origin">The calling box.</param>
        public void FocusGained(GUIBox origin)
        {
        }

        /// <summary>
        /// Gets called when the box lost the input focus.
        /// </summary>
        /// <param name="origin">The calling box.</param>
        public void FocusLost(GUIBox origin)
        {
        }

        /// <summary>
        /// Gets called when the an input was pressed, that was not handled.
        /// </summary>
        /// <param name="origin">The calling box.</param>
        public void OutOfBoxClick(GUIBox origin)
        {
        }

        /// <summary>
        /// Gets called when a choice was selected on this box.
        /// </summary>
        /// <param name="index">The index of the selected choice.</param>
        /// <param name="origin">The calling box.</param>
        public void ChoiceSelected(int index, GUIBox origin)
        {
            if(box == origin)
            {
                // Confirming flips forward only when the page keys allow accept to act as next;
                // otherwise confirm does nothing here.
                if(this.infoDisplay.pageKeys.acceptNext)
                { this.ChangePage(1); }
            }
        }

        /// <summary>
        /// Gets called when a choice was hovered/selected on this box.
        /// </summary>
        /// <param name="index">The index of the hovered/selected choice.</param>
        /// <param name="origin">The calling box.</param>
        public void SelectionChanged(int index, GUIBox origin)
        {
        }

        /// <summary>
        /// Gets called when the cancel key was pressed in this box.
        /// </summary>
        /// <param name="origin">The calling box.</param>
        public void Canceled(GUIBox origin)
        {
            origin.Audio.PlayCancel();
            // Cancel closes the whole menu screen, not only this part.
            screen.Close();
        }
        #endregion
    }
}
