/*
 * Lets the player put a shortcut into a combatant's shortcut slot, either straight into one
 * configured slot or through a GUI box that offers one button per configured slot item.
 * Show(shortcut, parent, subMenu, useAction) either writes the single slot and returns false, or
 * stores its arguments, builds the choices, opens the box and returns true. While the box is open,
 * a slot key press, a chosen button or a cancel sets current and starts closing the box. Closed
 * then maps current through action to an item and applies it, or goes back to the sub menu or
 * parent, and finally clears the stored context.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Menu
{
	public class AssignShortcutMenu : BaseData, IChoice, IChoiceSimple
	{
		/// <summary>
		/// Created by Show() and set to null in Closed, so it only refers to a box while the menu
		/// is open.
		/// </summary>
		private GUIBox box;
		/// <summary>
		/// Parallel to action: choice[i] is the button shown and action[i] is the value Closed
		/// reads for it.
		/// </summary>
		private ChoiceContent[] choice;
		private int[] action;
		/// <summary>
		/// Context stored by Show(IShortcut, ...) for use by Show() and Closed; all three are reset
		/// to null in Closed.
		/// </summary>
		private IShortcut shortcut;
		private SubMenu subMenu;
		private MivoDor.Menu.Parts.BaseMenuPart parent;

		/// <summary>
		/// When set, Show writes the slot directly and never opens a box, so the box fields below
		/// are unused.
		/// </summary>
		[ORKEditorHelp("Use Single Slot", "Use a single shortcut slot instead of opening a shortcut menu.", "")]
		public bool useSingleSlot = false;

		[ORKEditorHelp("Remove on 2nd", "Assigning a shortcut a 2nd time with the same action (e.g. item, ability, etc.) will remove the shortcut.", "")]
		public bool remove2ndAssign = false;

		[ORKEditorInfo(separator=true)]
		[ORKEditorLayout("useSingleSlot", true)]
		public ShortcutSlot slot = new ShortcutSlot();

		[ORKEditorHelp("GUI Box", "Select the box used to display the shortcut menu.", "")]
		[ORKEditorInfo(ORKDataType.GUIBox, separator=true)]
		[ORKEditorLayout(elseCheckGroup=true)]
		public int guiBoxID = 0;

		[ORKEditorInfo(separator=true)]
		public MivoDor.UI.AddBackButton backButton = new MivoDor.UI.AddBackButton();

		[ORKEditorInfo("Content Layout", "Define the layout of the buttons.", 
		               "", endFoldout=true)]
		public ContentLayout contentLayout = new ContentLayout(ContentLayoutType.Both, 
		                                                       ContentLayoutInfoType.None);
		
		[ORKEditorInfo("Message", "Define if and what message will be displayed in the shortcut menu.", 
		               "", endFoldout=true)]
		public ChoiceMessage message = new ChoiceMessage();

		[ORKEditorArray(false, "Add Shortcut Item", "Adds a shortcut menu item to this shortcut menu.\nEach shortcut menu item represents one shortcut slot.",
		                "", "Remove",
		                "Removes this shortcut menu item.", "",
		                noRemoveCount=1, isCopy=true, isMove=true, foldout=true,
		                foldoutText=new string[] {"Shortcut Item", "Define the shortcut slot and button of this menu item.", ""})]
		[ORKEditorLayout(endCheckGroup=true)]
		public AssignShortcutMenuItem[] item = new AssignShortcutMenuItem[1]{new AssignShortcutMenuItem()};

		/// <summary>
		/// Position in choice/action of the selected button; Canceled sets -1, which Closed treats
		/// as going back.
		/// </summary>
		private int current = 0;
		/// <summary>
		/// Only handed back to subMenu.Show when the menu is left without assigning.
		/// </summary>
		private bool useAction = true;

		public AssignShortcutMenu()
		{
		}

		/// <summary>
		/// Older data stores the back button as plain "addBack"/"backFirst" values; these are moved
		/// into backButton.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);	
			if(data.Contains<bool>("addBack"))
			{
				this.backButton.DataUpgrade(data, "addBack", "backFirst");
			}
		}
		
		#region IChoice / IChoiceSimple
		/// <summary>
		/// The box shows no OK or Cancel button, but both stay active, so input can still cancel
		/// the menu.
		/// </summary>
		public bool ShowOKButton(GUIBox origin)
		{
			return false;
		}

		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}

		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		public bool IsCancelButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// Each focused frame polls the slot keys, and true is returned once a key has started
		/// closing the box.
		/// </summary>
		public bool Tick(GUIBox origin)
		{
			return this.CheckKeys();
		}
		
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}
		#endregion
		
		/// <summary>
		/// Checks the keys.
		/// </summary>
		/// <returns><c>true</c>, if a slot was assigned.</returns>
		private bool CheckKeys()
		{
			for(int i=0; i<this.item.Length; ++i)
			{
				// The first item whose key is held wins; current receives that item's index i.
				if(this.item[i].CheckKey())
				{
					this.current = i;
					this.box.InitOut();
					return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Item i gets choice position i and action value i; the back button may then add its own
		/// entries.
		/// </summary>
		private void CreateChoices()
		{
			this.choice = null;
			this.action = null;
			
			List<ChoiceContent> temp = new List<ChoiceContent>();
			List<int> tempAction = new List<int>();
			for(int i=0; i<this.item.Length; ++i)
			{
				ChoiceContent button = this.contentLayout.GetChoiceContent(this.item[i].button);
				
				temp.Add(button);
				tempAction.Add(i);
			}
			
			//add back
			this.backButton.AddButton(this.contentLayout, temp, tempAction);			
			
			//set temp
			this.choice = temp.ToArray();
			this.action = tempAction.ToArray();
		}
		
		public bool Show(IShortcut shortcut, MivoDor.Menu.Parts.BaseMenuPart parent,
		                 SubMenu subMenu, bool useAction)
		{
			if(this.useSingleSlot)
			{
				// With no combatant on the screen nothing is assigned, but false is still
				// returned.
				if(parent.Screen.Combatant != null)
				{
					// Placing the same shortcut into its current slot clears the slot, and
					// AutoArrange then reorders the remaining slots.
					if(this.remove2ndAssign && this.slot.IsShortcut(parent.Screen.Combatant, shortcut))
					{
						this.slot.SetShortcut(parent.Screen.Combatant, null);
						this.slot.AutoArrange(parent.Screen.Combatant);
					}
					else
					{
						this.slot.SetShortcut(parent.Screen.Combatant, shortcut);
					}
				}
				// False tells the caller that no box was opened.
				return false;
			}
			this.shortcut = shortcut;
			this.parent = parent;
			this.subMenu = subMenu;
			this.useAction = useAction;

			this.current = 0;
			
			//updated choice
			this.CreateChoices();
			// If no choice results, no box opens and false is returned.
			if(this.choice == null || this.choice.Length == 0)
				return false;
			
			this.Show();
			return true;
		}
		
		/// <summary>
		/// Uses the shortcut, parent and choices stored by the other Show overload, so it must only
		/// run after that overload.
		/// </summary>
		public void Show()
		{
			// Receives the title from GetMessage; it stays "" when the message has no title.
			string m = "";

			//create shortcut menu
			this.box = ORK.GUIBoxes.Create(this.guiBoxID);
			this.box.inPause = this.parent.Screen.pauseGame;
			
			//show message
			//show buttons
			this.box.Content = new DialogueContent(this.message.GetMessage(out m, 
			                                                               this.shortcut.GetName(),
			                                                               this.shortcut.GetShortName(),
			                                                               this.shortcut.GetDescription(),
			                                                               this.shortcut.GetIconTextCode()), 
			                                       m, this.choice, this);
			
			this.box.InitIn();

			// Set after the box is initialised so that other GUI input stays blocked while the
			// menu is open.
			ORK.GUI.FocusBlocked = true;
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
		
		public void Closed(GUIBox origin)
		{
			// For example, with action {0, 1, back} and current 1, item 1 is used; with current -1
			// after a cancel, selected becomes -1.
			int selected = (this.current >= 0 && this.current < this.action.Length) ? 
							this.action[this.current] : -1;
			
			// Any value outside the item range, including -1 and back entries, takes the back path
			// instead.
			if(selected >= 0 && selected < this.item.Length)
			{
				this.item[selected].Use(this.shortcut, this.remove2ndAssign, this.parent);
			}
			else if(this.subMenu != null)
			{
				//go back to choosing action target
				this.subMenu.Show(this.shortcut, this.parent, this.useAction);
			}
			else if(this.parent != null)
			{
				this.parent.SubMenuClosed(true);
			}
			// Clearing the context means a later Closed without a new Show has no shortcut or
			// parent to use.
			this.subMenu = null;
			this.parent = null;
			this.shortcut = null;
			
			this.box = null;
		}
		
		/// <summary>
		/// Selecting a button only records it; the assignment happens in Closed after the box has
		/// gone out.
		/// </summary>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			this.current = index;
			this.box.InitOut();
		}
		
		public void SelectionChanged(int index, GUIBox origin)
		{
			this.current = index;
		}

		public void Canceled(GUIBox origin)
		{
			origin.Audio.PlayCancel();
			
			// Marks the close as a cancel so Closed returns to the sub menu or parent.
			this.current = -1;
			this.box.InitOut();
		}
	}

	/// <summary>
	/// One entry of the shortcut menu, made up of a target slot, its button, and an optional input
	/// key.
	/// </summary>
	public class AssignShortcutMenuItem : BaseData
	{
		[ORKEditorHelp("Use Key", "Use an input key to assign to the defined shortcut slot.\nThe key is used while the assign shortcut menu is opened.", "")]
		public bool useKey = false;
		
		[ORKEditorHelp("Call Key", "Select the input key to assign this shortcut slot.", "")]
		[ORKEditorInfo(ORKDataType.InputKey)]
		[ORKEditorLayout("useKey", true, endCheckGroup = true)]
		public int keyID = 0;
		
		[ORKEditorInfo(separator=true)]
		public ShortcutSlot slot = new ShortcutSlot();
		
		[ORKEditorInfo(separator=true)]
		public ContentButton button = new ContentButton();

		public AssignShortcutMenuItem()
		{
		}
		
		/// <summary>
		/// Older data kept the slot values at this level ("isGroupShortcut") and the button as a
		/// "button" array; both are upgraded here.
		/// </summary>
		public override void SetData(DataObject data)
		{
			base.SetData(data);	
			
			if(data.Contains<bool>("isGroupShortcut"))
			{
				this.slot.SetData(data);
			}
			
			if(data.ContainsArray<DataObject>("button"))
			{
				this.button.DataUpgrade(data.GetFileArray("button"));
			}
		}
		
		/// <summary>
		/// Checks the key.
		/// </summary>
		/// <returns><c>true</c>, if the key is active in the current frame.</returns>
		public bool CheckKey()
		{
			// True only while useKey is set and the chosen input key reports a press in the
			// current frame.
			return (this.useKey && ORK.InputKeys.Get(keyID).GetButton());
		}
		
		/// <summary>
		/// Uses the specified shortcut in the defined slot.
		/// </summary>
		/// <param name="shortcut">The shortcut used.</param>
		/// <param name="remove2nd">If a shortcut placed the 2nd time is removed.</param>
		/// <param name="parent">The parent instance.</param>
		public bool Use(IShortcut shortcut, bool remove2nd, MivoDor.Menu.Parts.BaseMenuPart parent)
		{
			// Uses the same assign-or-remove logic as the single slot path of
			// AssignShortcutMenu.Show.
			if(parent.Screen.Combatant != null)
			{
				if(remove2nd && this.slot.IsShortcut(parent.Screen.Combatant, shortcut))
				{
					this.slot.SetShortcut(parent.Screen.Combatant, null);
					this.slot.AutoArrange(parent.Screen.Combatant);
				}
				else
				{
					this.slot.SetShortcut(parent.Screen.Combatant, shortcut);
				}
			}
			
			// Always returns false, whatever was assigned.
			return false;
		}
	}
}
