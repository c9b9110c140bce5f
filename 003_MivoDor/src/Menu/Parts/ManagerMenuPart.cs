using System;
using System.Collections.Generic;

using UnityEngine;

using MivoDor.UI;

namespace MivoDor.Menu.Parts
{
	/// <summary>
	/// Manager menu part type.
	/// </summary>
	[ORKEditorHelp("Manager", "Allows changing the default actions or displayed types of other menu parts, " +
		"shortcut slot assignments and other things.", "")]
	public class ManagerMenuPart : BaseMenuPart, IChoice, IChoiceSimple, IChoiceDrop
	{
		#region Variables
		
		#region Inspector

		/// <summary>
		/// The ID of the box used on this page.
		/// </summary>
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display the manager button list.", "")]
		[ORKEditorInfo(dataType=ORKDataType.GUIBox)]
		public int guiBoxID = 0;

		/// <summary>
		/// The time in seconds between the requirement checks on the menu items.
		/// </summary>
		[ORKEditorHelp("Check Timeout (s)", "The time in seconds between 2 requirement checks for the menu items.", "")]
		[ORKEditorLimit(0, false)]
		public float checkTimeout = 1f;
		
		/// <summary>
		/// The content layout.
		/// </summary>
		[ORKEditorInfo("Button Content Layout", "Define the layout of the buttons.", "", endFoldout=true)]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None);
		
		/// <summary>
		/// The content layout.
		/// </summary>
		[ORKEditorInfo("Assigned Slot Content Layout",
			"Define the layout of the assigned shortcut slot buttons.", "", endFoldout=true)]
		public ContentLayout assignedSlotLayout = new ContentLayout(ContentLayoutType.Both, ContentLayoutInfoType.None);

		/// <summary>
		/// The header texts displayed above the choices.
		/// </summary>
		[ORKEditorInfo("Header Texts", "The header texts displayed above the choices.", "", endFoldout=true)]
		public HeaderTexts headerTexts = new HeaderTexts();

		/// <summary>
		/// Shows the title of the GUI Box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator=true, labelText="Title Settings")]
		public bool useTitle = false;

		/// <summary>
		/// The titles of the buttons. One entry for each language.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the button list.", "")]
		[ORKEditorInfo(expandWidth=true)]
		[ORKEditorArray(ORKDataType.Text), ORKEditorLayout("useTitle", true, endCheckGroup=true, autoInit=true, autoLangSize=true)]
		public string[] title;

		/// <summary>
		/// The manager item.
		/// </summary>
		[ORKEditorArray(false, "Add Manager Item", "Adds a manager item.", "", "Remove", "Removes this manager item.", "",
			isMove=true, isCopy=true, foldout=true, foldoutText=new string[]{"Manager Item",
			"Define the content and action of this manager item.", ""})]
		public ManagerMenuItem[] item = new ManagerMenuItem[0];

		/// <summary>
		/// Shows an additional information box while having a shortcut slot selected.
		/// </summary>
		[ORKEditorHelp("Show Slot Info Box", "Show an information box while having a shortcut slot selected.", "")]
		[ORKEditorInfo("Shortcut Slot Info Box",
			"Optionally show an information box while having a shortcut slot selected.", "")]
		public bool showSlotInfo = false;

		/// <summary>
		/// The info box.
		/// </summary>
		[ORKEditorHelp("GUI Box", "Select the GUI box used to display each individual loot item.", "")]
		[ORKEditorInfo(dataType=ORKDataType.GUIBox)]
		[ORKEditorLayout("showSlotInfo", true)]
		public int slotInfoBoxID = 0;
		
		/// <summary>
		/// The used HUD ID.
		/// </summary>
		[ORKEditorHelp("HUD","Select the HUD that will be used as template.\nOnly 'Tooltip' type HUDs are allowed.", "")]
		public int slotInfoHudID = 0;
		
		/// <summary>
		/// Show the tooltip for this HUD.
		/// </summary>
		[ORKEditorHelp("Show Tooltip", "Show a tooltip when the cursor is over a info box.", "")]
		public bool slotInfoShowTooltip = false;
		
		/// <summary>
		/// Optionally show an info box when having a unassigned shortcut slot selected.
		/// </summary>
		[ORKEditorHelp("Show Empty Slot", "Show the info box for empty/unassigned slots.", "")]
		[ORKEditorInfo("Empty Slot", "Optionally show the info box for unassigned/empty shortcut slots.", "")]
		public bool slotInfoShowEmptySlot = false;

		/// <summary>
		/// Gets or sets the slot info content.
		/// </summary>
		/// <value>The slot info content.</value>
		[ORKEditorInfo(separator=true, endFoldout=true, 
			label=new string[]{"%n = button text, %d = button description"})]
		[ORKEditorArray(foldout=true, languageFoldout=true, dataType=ORKDataType.Text)]
		[ORKEditorLayout("slotInfoShowEmptySlot", true, endCheckGroup=true, 
			autoInit=true, autoLangSize=true)]
		public TextImageDescriptionContent[] slotInfoEmptySlotContent;
		
		/// <summary>
		/// Optionally show an info box when having a shortcut slot that does not store a shortcut selected selected.
		/// </summary>
		[ORKEditorHelp("Show Other Buttons", "Show the info box for other buttons.", "")]
		[ORKEditorInfo("Other Buttons", "Optionally show the info box for other buttons.", "")]
		public bool slotInfoShowOtherButtons = false;

		/// <summary>
		/// Gets or sets the slot info content.
		/// </summary>
		/// <value>The slot info content.</value>
		[ORKEditorInfo(separator=true, endFoldout=true, endFolds=2, 
			label=new string[]{"%n = button text, %d = button description"})]
		[ORKEditorArray(foldout=true, languageFoldout=true, dataType=ORKDataType.Text)]
		[ORKEditorLayout("slotInfoShowOtherButtons", true, endCheckGroup=true, endGroups=2, 
			autoInit=true, autoLangSize=true)]
		public TextImageDescriptionContent[] slotInfoOtherButtonContent;
		#endregion
		
		private GUIBox box;
		private GUIBox slotInfoBox;
		
		private ChoiceContent[] choice;
		/// <summary>
		/// choiceAction runs parallel to choice: choiceAction[n] is the index into item for button
		/// n. For example, if item 1 is hidden, the buttons map to { 0, 2 }.
		/// </summary>
		private int[] choiceAction;
		/// <summary>
		/// lastCheck is indexed by item, not by button. It also holds the state of hidden items,
		/// which is how Tick notices when one becomes available again.
		/// </summary>
		private bool[] lastCheck;

		/// <summary>
		/// current is an index into choice, not into item.
		/// </summary>
		private int current = 0;
		/// <summary>
		/// The start value -1 lets the first Tick run a check before Show() sets a real time.
		/// </summary>
		private float checkTimestamp = -1;
		
		#endregion
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Menu.Parts.ManagerMenuPart"/> class.
		/// </summary>
		public ManagerMenuPart()
		{
			
		}
		
		#endregion

		#region Functions

		#region IChoice / IChoiceSimple Methods

		/// <summary>
		/// Shows the ok button.
		/// </summary>
		/// <returns><c>false</c>, if the ok button should be hidden, <c>true</c> otherwise.</returns>
		/// <param name="origin">Source GUIBox.</param>
		public bool ShowOKButton(GUIBox origin)
		{
			// The button list shows no OK or Cancel buttons; accepting and cancelling go through
			// the list itself.
			return false;
		}
		
		/// <summary>
		/// Shows the cancel button.
		/// </summary>
		/// <returns><c>false</c>, if the cancel button should be hidden, <c>true</c> otherwise.</returns>
		/// <param name="origin">Source GUIBox.</param>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}
		
		/// <summary>
		/// Determines whether the ok button is active.
		/// </summary>
		/// <returns><c>true</c> if the ok button is active; otherwise, <c>false</c>.</returns>
		/// <param name="origin">Source GUIBox.</param>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}
		
		/// <summary>
		/// Determines whether the cancel button is active.
		/// </summary>
		/// <returns><c>true</c> if the cancel button is active; otherwise, <c>false</c>.</returns>
		/// <param name="origin">Source GUIBox.</param>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}
		
		#endregion
		
		#region BaseMenuPart Properties

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.MenuPart"/> is controlable.
		/// </summary>
		/// <value><c>true</c> if controlable; otherwise, <c>false</c>.</value>
		public override bool Controlable
		{
			get
			{
				// The part is controllable exactly while its box is open.
				return this.IsOpened;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.MenuPart"/> is opened.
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
		/// Gets a value indicating whether this <see cref="MivoDor.Menu.Parts.MenuPart"/> is closed.
		/// </summary>
		/// <value><c>true</c> if closed; otherwise, <c>false</c>.</value>
		public override bool IsClosed
		{
			get
			{
				// Only a null box counts as closed; a box that is still closing does not.
				return this.box == null;
			}
		}

		#endregion

		#region IInteractionBox / IInteractionBox2 Properties

		/// <summary>
		/// Checks the timeout.
		/// </summary>
		/// <returns><c>true</c>, if timeout was checked, <c>false</c> otherwise.</returns>
		/// <param name="origin">Source GUIBox.</param>
		public bool Tick(GUIBox origin)
		{
			// Realtime is used so the requirement checks keep running while the game is paused or
			// time-scaled. With checkTimeout 1, a check runs at most once per second; with 0, it
			// runs on every tick.
			if (this.box == origin && this.checkTimestamp <= Time.realtimeSinceStartup)
			{
				for (int i = 0; i < this.item.Length; ++i)
				{
					// An item without a requirement always counts as passing.
					bool check = !this.item[i].useReq || ORK.Requirements.Get(this.item[i].reqID).Check();
					if (this.lastCheck[i] != check)
					{
						// A hidden item that changes state means a button has to be added or
						// removed, so the whole list is rebuilt. Show() also refills lastCheck,
						// and the loop stops here because it would otherwise keep reading from the
						// old arrays.
						if (this.item[i].reqHide)
						{
							this.Show();
							break;
						}
						else
						{
							// Buttons are indexed by choice position, not item position, so the
							// item index has to be mapped back first. A result of -1 means the
							// item has no button in the current list.
							int index = Array.IndexOf(this.choiceAction, i);
							if (index >= 0)
							{
								this.choice[index].Active = check;
							}
							// lastCheck is only updated for items that stay in the list; after a
							// rebuild, Show() sets it for every item.
							this.lastCheck[i] = check;
						}
					}
				}

				this.checkTimestamp = Time.realtimeSinceStartup + this.checkTimeout;
			}
			return false;
		}

		/// <summary>
		/// Unfocused this instance (GUI).
		/// </summary>
		/// <param name="origin">Source GUIBox.</param>
		public bool UnfocusedTick(GUIBox origin)
		{
			// Requirement checks continue while the box is unfocused or not controllable.
			return this.Tick(origin);
		}
		
		/// <summary>
		/// Nots the controlable tick (GUI).
		/// </summary>
		/// <param name="origin">Source GUIBox.</param>
		public bool NotControlableTick(GUIBox origin)
		{
			return this.Tick(origin);
		}

		#endregion
		
		#region BaseMenuPart Methods
		
		/// <summary>
		/// Shows the description of the current choice.
		/// </summary>
		/// <returns><c>true</c>, if first description was shown, <c>false</c> otherwise.</returns>
		public override bool ShowFirstDescription()
		{
			if (this.box != null && this.box.Focused && this.choice != null && this.current >= 0 &&
				this.current < this.choice.Length)
			{
				// If the button has no text, the button's name in the current language is shown as
				// the description title instead.
				this.screen.ShowDescription(this.choice[this.current].description,
					(this.choice[this.current].Content.text != "" ? this.choice[this.current].Content.text :
						this.item[this.choiceAction[this.current]].button.button[ORK.Game.Language].GetName()), null);
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Resets the current selection.
		/// </summary>
		public override void ResetSelection()
		{
			this.current = 0;
		}
		
		/// <summary>
		/// Focuses the part, setting the focus on the first element of the part.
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
		/// Determines whether this instance is focused.
		/// </summary>
		/// <returns><c>true</c> if this instance is focused; otherwise, <c>false</c>.</returns>
		public override bool IsFocused()
		{
			return this.box != null && this.box.Focused;
		}
		
		#endregion
		
		#region IInteractionBox / IInteractionBox2 Methods

		/// <summary>
		/// The GUIBox gained the focus.
		/// </summary>
		/// <param name="origin">Source GUIBox.</param>
		public void FocusGained(GUIBox origin)
		{
			if (this.box == origin && GUIBox.IsActive(this.box) && this.choice != null && this.current >= 0 &&
				this.current < this.choice.Length)
			{
				// The description is shown again when the list regains focus, since another part
				// may have replaced it in the meantime.
				this.screen.ShowDescription(this.choice[this.current].description,
					(this.choice[this.current].Content.text != "" ? this.choice[this.current].Content.text :
						this.item[this.choiceAction[this.current]].button.button[ORK.Game.Language].GetName()), null);
			}
		}
		
		/// <summary>
		/// The GUIBox lost the focus.
		/// </summary>
		/// <param name="origin">Source GUIBox.</param>
		public void FocusLost(GUIBox origin)
		{

		}

		/// <summary>
		/// Sets the box out done.
		/// </summary>
		/// <param name="origin">Source GUIBox.</param>
		public void OutOfBoxClick(GUIBox origin)
		{

		}
		
		#endregion
		
		#region BaseMenuPart Methods

		/// <summary>
		/// Refresh this instance.
		/// </summary>
		public override void Refresh()
		{
			// The flag is cleared before rebuilding so that a refresh marked during Show() is not
			// lost.
			this.markRefresh = false;
			this.Show();
		}

		/// <summary>
		/// Show the MenuScreen s.
		/// </summary>
		/// <param name="s">The screen.</param>
		public override void Show(MenuScreen s)
		{
			this.screen = s;
			
			if (!this.screen.RememberSelection)
			{
				this.current = 0;
			}
			
			// Shortcut changes rebuild the list on the next refresh, because slot buttons show
			// their assigned shortcut. The matching removal happens in Close and ChangeCombatant.
			this.screen.Combatant.UI.ShortcutsChanged += this.MarkRefresh;

			this.Show();
		}
		
		/// <summary>
		/// Show this MenuPart.
		/// </summary>
		public void Show()
		{
			//create buttons
			this.choice = null;
			this.choiceAction = null;
			
			List<ChoiceContent> choiceList = new List<ChoiceContent>();
			List<int> choiceActionList = new List<int>();
			this.lastCheck = new bool[this.item.Length];

			for (int i = 0; i < this.item.Length; ++i)
			{
				ChoiceContent content = this.item[i].CreateButton(this, this.contentLayout, this.assignedSlotLayout);
				// The result is recorded even for buttons that end up hidden, so Tick can detect
				// when they change.
				this.lastCheck[i] = content.Active;
				// Failing items stay in the list as inactive buttons unless they are set to be
				// hidden.
				if (content.Active || !this.item[i].reqHide)
				{
					choiceList.Add(content);
					choiceActionList.Add(i);
				}
			}
			
			this.choice = choiceList.ToArray();
			this.choiceAction = choiceActionList.ToArray();
			if (this.current >= this.choice.Length && this.choice.Length > 0)
			{
				this.current = this.choice.Length - 1;
			}
			
			//setting timers etc.
			this.checkTimestamp = Time.realtimeSinceStartup + this.checkTimeout;

			//change or create box
			if (this.box == null || this.box.IsClosing || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				this.box.inPause = this.screen.pauseGame;
				this.box.InitIn();
			}
						
			// New content goes through SelectionChanged so that the description, the item's
			// selection action and the slot info all start on the current button. Existing content
			// is only updated, and the selection action is not re-run.
			if (this.box.Content == null)
			{
				this.box.Content = new DialogueContent("", (this.useTitle ? this.title[ORK.Game.Language] : ""),
					this.choice, this, this.current);
				
				((DialogueContent)this.box.Content).Header = this.headerTexts.GetContent();

				this.SelectionChanged(this.current, this.box);
			}
			else
			{
				((DialogueContent)this.box.Content).Update("",
					(this.useTitle ? this.title[ORK.Game.Language] : ""), this.choice,
					this.current, null, false);
				
				this.ShowFirstDescription();

				this.ShowSlotInfo();
			}
		}
		
		/// <summary>
		/// Change the combatant.
		/// </summary>
		/// <param name="old">The old combatant.</param>
		public override void ChangeCombatant(Combatant old)
		{
			// The subscription moves from the old combatant to the new one, so changes to the old
			// combatant's shortcuts no longer refresh this part.
			old.UI.ShortcutsChanged -= this.MarkRefresh;
			this.screen.Combatant.UI.ShortcutsChanged += this.MarkRefresh;

			this.MarkRefresh();
		}

		/// <summary>
		/// Close this MenuPart.
		/// </summary>
		/// <param name="closeImmediately">If set to <c>true</c> close immediately.</param>
		public override void Close(bool closeImmediately)
		{
			if (this.screen != null && this.screen.Combatant != null)
			{
				this.screen.Combatant.UI.ShortcutsChanged -= this.MarkRefresh;
			}

			// An immediate close drops the box at once. Otherwise the box stays set until its
			// Closed callback runs, so IsClosed remains false while it fades out.
			if (GUIBox.IsActive(this.box))
			{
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

			if (GUIBox.IsActive(this.slotInfoBox))
			{
				if (closeImmediately)
				{
					this.slotInfoBox.SetOutDone();
					this.slotInfoBox = null;
				}
				else
				{
					this.slotInfoBox.InitOut();
				}
			}
		}

		/// <summary>
		/// Closes this the GUI box.
		/// </summary>
		/// <param name="origin">Source GUIBox.</param>
		public void Closed(GUIBox origin)
		{
			if (this.box == origin)
			{
				this.box = null;
			}
		}
		
		#endregion
		
		#region IChoice / IChoiceDrop / IChoiceSimple Methods
		
		/// <summary>
		/// Choice has been selected.
		/// </summary>
		/// <param name="index">Selected index.</param>
		/// <param name="origin">Source GUIBox.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			// Indexes outside the list are ignored.
			if (index >= 0 && index < this.choice.Length)
			{
				this.current = index;
				// true marks an explicit accept; SelectionChanged passes false for actions that
				// are triggered just by moving onto a button.
				this.item[this.choiceAction[this.current]].Selected(this, true);
			}
		}
		
		/// <summary>
		/// The selection changed to index i.
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="origin">Source GUIBox.</param>
		public void SelectionChanged(int index, GUIBox origin)
		{
			if (this.box == origin)
			{
				if (index >= 0 && index < this.choice.Length)
				{
					this.current = index;
					
					//generic description
					this.screen.ShowDescription(this.choice[this.current].description,
						(this.choice[this.current].Content.text != "" ? this.choice[this.current].Content.text :
							this.item[this.choiceAction[this.current]].button.button[ORK.Game.Language].GetName()), null);

					// Inactive buttons never run their selection action, even when useOnSelection
					// is set.
					if (this.item[this.choiceAction[this.current]].useOnSelection &&
						this.choice[this.current].Active)
					{
						this.item[this.choiceAction[this.current]].Selected(this, false);
					}
					else
					{
						// Clear resets whatever a previous selection action applied.
						ManagerMenuItem.Clear(this, true);
					}

					this.ShowSlotInfo();
				}
			}
		}
		
		/// <summary>
		/// Choice has been canceled.
		/// </summary>
		/// <param name="origin">Source GUIBox.</param>
		public void Canceled(GUIBox origin)
		{
			if (this.box == origin)
			{
				// Cancelling closes the whole menu screen, not just this part.
				origin.Audio.PlayCancel();
				this.screen.Close();
			}
		}
		
		/// <summary>
		/// A drag & drop item has been dropped onto the current choice.
		/// </summary>
		/// <param name="index">Selected index.</param>
		/// <param name="origin">Source GUIBox.</param>
		/// <param name="drag">Drag info.</param>
		/// <param name="playDropAudio">Audio type that will be played.</param>
		public void ChoiceDropped(int index, GUIBox origin, DragInfo drag, ref GUIBoxAudioType playDropAudio)
		{
			ShortcutHUDWrapper shortcut;
			// Drags that are not shortcuts are ignored and leave the drop audio unchanged.
			if (drag != null && drag.IsShortcut(out shortcut))
			{
				// A shortcut can only be dropped onto a shortcut slot button, and only if the
				// combatant is allowed to assign it. Every other drop plays the fail sound.
				if (this.box == origin && index >= 0 && index < this.choice.Length &&
					ManagerMenuItemType.ShortcutSlot == this.item[this.choiceAction[index]].type &&
					ShortcutHelper.CanAssignShortcutSlot(this.screen.Combatant, shortcut.Shortcut))
				{
					this.item[this.choiceAction[index]].slot.SetShortcut(this.screen.Combatant, shortcut.Shortcut);
				}
				else
				{
					playDropAudio = GUIBoxAudioType.Fail;
				}
			}
		}
		#endregion

		#region New Methods

		/// <summary>
		/// Shows the slot info.
		/// </summary>
		public void ShowSlotInfo()
		{
			if (this.showSlotInfo)
			{
				// Non-null means the selected slot holds a shortcut.
				IContentSimple iSimple = this.item[this.choiceAction[this.current]].GetSlotShortcut(this);
				// An empty shortcut slot gets the empty-slot content, or nothing when that option
				// is off.
				if (iSimple == null && ManagerMenuItemType.ShortcutSlot ==
					this.item[this.choiceAction[this.current]].type)
				{
					if (this.slotInfoShowEmptySlot)
					{
						DummyContentSimple simple =
							new DummyContentSimple(this.slotInfoEmptySlotContent[ORK.Game.Language]);
						// %n becomes the button text and %d becomes the button description.
						simple.Replace("%n", this.choice[this.current].Content.text);
						simple.Replace("%d", this.choice[this.current].description);
						iSimple = simple;
					}
				}
				else if (iSimple == null && this.slotInfoShowOtherButtons)
				{
					DummyContentSimple simple = new DummyContentSimple(this.slotInfoOtherButtonContent
						[ORK.Game.Language]);
					simple.Replace("%n", this.choice[this.current].Content.text);
					simple.Replace("%d", this.choice[this.current].description);
					iSimple = simple;
				}

				if (iSimple != null)
				{
					HUDSetting hud = ORK.HUDs.Get(this.slotInfoHudID);
					// setting is null when the HUD is not found or is not a tooltip HUD.
					TooltipHUDSetting setting = hud != null ? hud.settings as TooltipHUDSetting : null;
					if (this.slotInfoBox == null || this.slotInfoBox.IsClosing || this.slotInfoBox.IsClosed)
					{
						this.slotInfoBox = ORK.GUIBoxes.Create(this.slotInfoBoxID);
						this.slotInfoBox.inPause = this.screen.pauseGame;
						// The info box takes no input and no focus, so the button list keeps
						// control.
						this.slotInfoBox.controlable = false;
						this.slotInfoBox.focusable = false;
						this.slotInfoBox.InitIn();
					}

					if (this.slotInfoBox.Content == null)
					{
						this.slotInfoBox.Content = new TooltipHUDContent(hud, setting, iSimple, this.slotInfoShowTooltip,
							null);
					}
					else
					{
						((TooltipHUDContent)this.slotInfoBox.Content).OverrideTooltip = iSimple;
					}
				}
				else if (GUIBox.IsActive(this.slotInfoBox))
				{
					this.slotInfoBox.InitOut();
				}
			}
		}

		#endregion
		#endregion
	}
}
