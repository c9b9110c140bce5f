using UnityEngine;
using UnityEngine.UI;
using System;

namespace MivoDor
{
	/// <summary>
	/// Choice placing bestiary content on a GUI box.
	/// </summary>
	public class BestiaryChoice : BaseData, IChoice, IChoiceSimple
	{
		protected GUIBox box;
		protected Combatant combatant;
		protected NotifyBool callback;
		protected NotifyCheck customTick;
		protected int current = 0;
		protected bool isAcceptDialogue = false;
		protected bool canCancel = true;
		protected bool canceled = false;
		
		/// <summary>Gets the combatant.</summary>
		public Combatant Combatant
		{
			get { return this.combatant; }
		}
		
		/// <summary>Is the box open?</summary>
		public bool IsOpen
		{
			get { return (this.box != null && !this.box.IsClosing && !this.box.IsClosed); }
		}
		
		/// <summary>
		/// The GUI box used to display the dialogue.
		/// </summary>
		[ORKEditorHelp("GUI Box", "The GUI box used to display the dialogue.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox)]
		public int guiBoxID = 0;
		
		/// <summary>
		/// Hide the GUI box while the cursor is over a GUI box.
		/// </summary>
		[ORKEditorHelp("UI Hides Box", "Hide the GUI box while the cursor is over a GUI box.", "")]
		public bool uiHidesBox = false;
		
		/// <summary>
		/// Show the OK button.
		/// When using 'Accept Next Page', this will toggle to the next combatant page.
		/// </summary>
		[ORKEditorHelp("Show OK Button", "Show the 'Ok' button of the GUI box.\nWhen using 'Accept Next Page', this will toggle to the next combatant page.", "")]
		public bool showOkButton = false;
		
		/// <summary>
		/// Show the cancel button.
		/// This will close the dialogue.
		/// </summary>
		[ORKEditorHelp("Show Cancel Button", "Show the 'Cancel' button of the GUI box.\nThis will close the dialogue.", "")]
		public bool showCancelButton = false;
		
		/// <summary>
		/// Display the combatant's status information based on the bestiary.
		/// If disabled, the full status information of the combatant will be displayed.
		/// </summary>
		[ORKEditorHelp("Use Bestiary Information", "Display the combatant's status information based on the bestiary.\nIf disabled, the full status information of the combatant will be displayed, regardless of what the player learned in the bestiary.", "")]
		public bool useBestiaryInfo = true;
		
		/// <summary>
		/// Display at the combatants position.
		/// </summary>
		[ORKEditorHelp("At Combatant Position", "Display the dialogue at the position of the combatant's game object (when available).", ""), ORKEditorInfo(separator = true)]
		public bool atCombatantObject = false;
		
		/// <summary>
		/// The name of the child object of the combatant, to be used to display the dialogue.
		/// Can be empty to just use the combatant's object.
		/// </summary>
		[ORKEditorHelp("Path to Child", "The dialogue is positioned at a child object of the combatant.\nLeave empty if no child object should be used.", ""), ORKEditorInfo(expandWidth = true), ORKEditorLayout("atCombatantObject", true)]
		public string childName = "";

		/// <summary>
		/// Offset added to the game object's position.
		/// </summary>
		[ORKEditorHelp("Offset", "Offset added to the game object's position.", ""), ORKEditorLayout(endCheckGroup = true)]
		public Vector2 positionOffset = Vector2.zero;
		
		/// <summary>
		/// Show the portrait of the combatant.
		/// </summary>
		[ORKEditorHelp("Show Portrait", "Display a portrait of the combatant (if available).", ""), ORKEditorInfo(separator = true)]
		public bool showPortrait = false;
		
		/// <summary>
		/// The portrait type to be used.
		/// </summary>
		[ORKEditorHelp("Portrait Type", "Select the portrait type that will be used.", ""), ORKEditorInfo(ORKDataType.PortraitType), ORKEditorLayout("showPortrait", true, endCheckGroup=true)]
		public int portraitType = 0;
		
		/// <summary>
		/// Entry information.
		/// </summary>
		[ORKEditorInfo(separator=true)] public Menu.BaseCombatantInformationDisplay entryInfo = new Menu.BaseCombatantInformationDisplay();

		/// <summary>
		/// Shows the bestiary information of a combatant.
		/// </summary>
		public virtual void Show(Combatant combatant,
		                         bool isAcceptDialogue,
		                         bool canCancel,
		                         NotifyBool callback,
		                         NotifyCheck customTick)
		{
			this.combatant = combatant;
			this.isAcceptDialogue = isAcceptDialogue;
			this.canCancel = canCancel;
			this.callback = callback;
			this.customTick = customTick;
			this.canceled = false;
			
			if(this.combatant != null)
			{
				// Looks up the bestiary entry before any page is built from it.
				this.combatant.FindBestiaryEntry(); // find a bestiary entry
				
				// A new combatant always starts on the first page.
				this.current = 0;
				
				this.Show();
			}
			else if (this.callback != null)
			{
				// With no combatant nothing is shown, and the caller gets a cancel result straight
				// away.
				this.callback(false);
			}
		}
		
		/// <summary>
		/// Shows the GUI box.
		/// </summary>
		public void Show()
		{
			// A box that is closing or closed is never reused. A new box is created from guiBoxID;
			// an open box keeps its content and only its control state is refreshed.
			if (this.box == null || this.box.IsClosing || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.controlable = this.isAcceptDialogue;
				this.box.InitIn();
			}
			else
			{
				this.box.controlable = this.isAcceptDialogue;
				if (this.isAcceptDialogue)
				{
					this.box.SetFocus();
				}
			}
			
			// A new box has no content, so the page is built once. Later page changes update the
			// existing BestiaryHUDContent in place.
			if (this.box.Content == null)
			{
				// Passing -1 as the portrait type is how no portrait is requested. The last
				// argument tells the page whether the OK or Cancel button is shown.
				var content = this.entryInfo.GetBestiaryPage(this, this.combatant, (showPortrait ? portraitType : -1), this.current, (this.showOkButton || this.showCancelButton));
				content.UseBestiaryInfo = this.useBestiaryInfo;
				this.box.Content = content;
			}
			else
			{
				// update
				this.entryInfo.UpdateBestiaryPage(this.box.Content as BestiaryHUDContent, this, this.combatant, (showPortrait ? portraitType : -1), this.current);
			}
			
			if (atCombatantObject)
			{
				if (this.combatant.GameObject != null)
				{
					this.box.BaseOffset = positionOffset;
					this.box.AtObject = TransformHelper.GetChildObject(childName, this.combatant.GameObject);
				}
			}
		}
		
		#region Methods
		
		/// <summary>
		/// Tick if the box has focus.
		/// Handles input of the active box.
		/// </summary>
		public bool Tick(GUIBox origin)
		{
			return this.CheckTick(origin);
		}
		
		/// <summary>
		/// Tick if the box had focus.
		/// Handles input if box has been closing, but got focus back.
		/// </summary>
		public bool UnfocusedTick(GUIBox origin)
		{
			return this.CheckTick(origin);
		}
		
		/// <summary>
		/// Tick if box is not usable.
		/// Handles input if not controlable.
		/// </summary>
		public bool NotControlableTick(GUIBox origin)
		{
			return this.CheckTick(origin);
		}
		
		/// <summary>
		/// Checks the tick.
		/// </summary>
		protected virtual bool CheckTick(GUIBox origin)
		{
			if (this.box == origin)
			{
				if (this.atCombatantObject)
				{
					// Runs every tick for as long as AtObject is unset, so the box attaches once
					// the combatant's game object exists even if it was missing when Show() ran.
					if (this.combatant.GameObject != null && this.box.AtObject == null)
					{
						this.box.BaseOffset = positionOffset;
						this.box.AtObject = TransformHelper.GetChildObject(childName, this.combatant.GameObject);
					}
				}

				// hides the box, if the UI has the focus
				if (this.uiHidesBox)
				{
					// Checked every tick, so the box appears again as soon as the cursor leaves
					// the UI.
					this.box.Hidden = ORK.GUI.IsCursorOver;
				}
				
				// use page keys
				if (this.entryInfo.pageKeys.UsePageKeys(origin, this.entryInfo.page.Length, this.ChangeEntryPage))
				{
					return true;
				}

				// Runs after the page keys but before accept, so a custom tick that returns true
				// consumes the frame and blocks accept, accept-next and cancel for that tick.
				if(this.customTick != null && this.customTick())
				{
					return true;
				}
				else if (this.isAcceptDialogue &&
				         origin.Controls.AcceptKey.GetButton() &&
				         (!this.entryInfo.pageKeys.acceptNext || this.current == this.entryInfo.page.Length - 1))
				{
					if (ORK.Control.CheckAcceptAllowed())
					{
						origin.Audio.PlayAccept();
						this.ChoiceSelected(0, origin);
						return true;
					}
				}
				else if (this.entryInfo.pageKeys.AcceptNext(origin, this.entryInfo.page.Length, this.ChangeEntryPage))
				{
					// accept next (and next one is available)
					return true;
				}
				
				if (origin.Controls.CancelKey.GetButton())
				{
					if (this.canCancel)
					{
						// Clears the input axes so the cancel press does not also reach whatever
						// takes focus after this box.
						ORK.InputKeys.ResetInputAxes(true);
						this.Canceled(origin);
					}
					// A cancel press is consumed even when cancelling is not allowed, so it does
					// not fall through to other handlers.
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Changes the page.
		/// </summary>
		protected void ChangeEntryPage(int change)
		{
			// Page changes wrap around both ways. With 3 pages, 0 - 1 becomes 2 and 2 + 1 becomes
			// 0. Any change that goes out of range lands on the opposite end, not on a modulo
			// result.
			this.current += change;
			if (this.current < 0)
			{
				this.current = this.entryInfo.page.Length - 1;
			}
			else if (this.current >= this.entryInfo.page.Length)
			{
				this.current = 0;
			}
			
			this.Show();
		}
		
		/// <summary>
		/// Should the 'Ok' button be shown?
		/// </summary>
		public bool ShowOKButton(GUIBox origin)
		{
			return this.showOkButton;
		}
		/// <summary>
		/// Should the 'Cancel' button be shown?
		/// </summary>
		public bool ShowCancelButton(GUIBox origin)
		{
			return this.showCancelButton;
		}
		
		/// <summary>
		/// Should the 'Ok' button be active?
		/// </summary>
		public bool IsOKButtonActive(GUIBox origin)
		{
			// Active on a plain display too when there is more than one page, since OK can then
			// turn pages.
			return this.isAcceptDialogue ||
				this.entryInfo.page.Length > 1;
		}
		/// <summary>
		/// Should the 'Cancel' button be active?
		/// </summary>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return this.canCancel;
		}
		
		/// <summary>
		/// The GUI box gained the focus.
		/// </summary>
		public void FocusGained(GUIBox origin)
		{
		}
		
		/// <summary>
		/// The GUI box lost the focus.
		/// </summary>
		public void FocusLost(GUIBox origin)
		{
		}
		
		/// <summary>
		/// The GUI box received a click that is not over it.
		/// </summary>
		public void OutOfBoxClick(GUIBox origin)
		{
		}
		
		/// <summary>
		/// Closes the bestiary information.
		/// </summary>
		public virtual void Close()
		{
			if (this.box != null && !this.box.IsClosing && !this.box.IsClosed)
			{
				this.box.InitOut();
				// Dropping the reference makes the next Show() create a fresh box instead of
				// reusing the one that is closing out.
				this.box = null;
			}
		}
		
		/// <summary>
		/// The GUI box closed.
		/// </summary>
		public virtual void Closed(GUIBox origin)
		{
			// Closed events from a box this choice has let go of are ignored. Close() clears 'box'
			// before the closing box reports back, so a Close() call never reaches the callback.
			if (this.box == origin)
			{
				this.combatant = null;
				this.box = null;

				if (this.callback != null)
				{
					// The result is reported only here, once the box has finished closing, not
					// when accept or cancel starts the close. 'canceled' stays false unless
					// Canceled ran, so a close that was neither accepted nor cancelled reports
					// true.
					this.callback(!this.canceled);
				}
			}
		}
		
		/// <summary>
		/// A choice got selected.
		/// </summary>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			// Repeats the last-page rule from CheckTick because the OK button calls this directly.
			// Otherwise, with more than one page, the OK button turns to the next page and the box stays open.
			if (this.isAcceptDialogue && (!this.entryInfo.pageKeys.acceptNext || this.current == this.entryInfo.page.Length - 1))
			{
				this.canceled = false;
				this.box.InitOut();
			}
			else if (this.entryInfo.page.Length > 1)
			{
				this.ChangeEntryPage(1);
			}
		}
		
		/// <summary>
		/// The selected choice changed.
		/// </summary>
		public void SelectionChanged(int index, GUIBox origin)
		{
		}
		
		/// <summary>
		/// The dialogue got canceled.
		/// </summary>
		public virtual void Canceled(GUIBox origin)
		{
			// GUIBox.IsActive guards against a second cancel while the box is already going out.
			if (this.canCancel && GUIBox.IsActive(this.box))
			{
				this.canceled = true;
				
				origin.Audio.PlayCancel();
				
				this.box.InitOut();
			}
		}
		
		#endregion
	}
}
