using System.Collections.Generic;
using MivoDor.UI;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The battle menu of a combatant (<c>combatant.Battle.BattleMenu</c>): the entries of its
	/// battle menu settings shown in a GUI box, sub lists, target selection and grid commands.
	/// </summary>
	public class BattleMenuCall : IChoice
	{
		private Combatant owner;

		private int battleMenuID = 0;

		private List<BMItem> items = new List<BMItem>();

		private BattleMenuMode mode = BattleMenuMode.List;

		private Stack<BattleMenuMode> modeHistory = new Stack<BattleMenuMode>();

		private Stack<List<BMItem>> history = new Stack<List<BMItem>>();

		private BattleMenuMode storedMode = BattleMenuMode.List;

		private GUIBox box;

		private bool isOpen = false;

		private IShortcut targetShortcut;

		private List<Combatant> targets = new List<Combatant>();

		private TargetHighlight targetHighlight = new TargetHighlight();

		/// <summary>
		/// The combatant commanding this combatant through the menu, or <c>null</c>.
		/// </summary>
		public Combatant CommandedBy;

		/// <summary>
		/// The GUI box a target selection was started from (e.g. a shortcut HUD).
		/// </summary>
		public GUIBox targetOriginBox;

		/// <summary>
		/// Creates the battle menu of a combatant.
		/// </summary>
		/// <param name="owner">The combatant.</param>
		/// <param name="battleMenuID">The battle menu settings used.</param>
		public BattleMenuCall(Combatant owner, int battleMenuID)
		{
			this.owner = owner;
			this.battleMenuID = battleMenuID;
		}

		/// <summary>
		/// Gets the battle menu settings.
		/// </summary>
		public BattleMenu Settings
		{
			get { return ORK.BattleMenus.Get(this.battleMenuID); }
		}

		/// <summary>
		/// Gets what the menu shows.
		/// </summary>
		public BattleMenuMode Mode
		{
			get { return this.mode; }
		}

		/// <summary>
		/// Gets if the menu is open.
		/// </summary>
		public bool IsOpen
		{
			get { return this.isOpen; }
		}

		/// <summary>
		/// Gets the GUI box of the menu.
		/// </summary>
		public GUIBox Box
		{
			get { return this.box; }
		}

		/// <summary>
		/// Gets the entries shown.
		/// </summary>
		public List<BMItem> Items
		{
			get { return this.items; }
		}

		/// <summary>
		/// Gets the highlight of the selected target.
		/// </summary>
		public TargetHighlight TargetHighlight
		{
			get { return this.targetHighlight; }
		}


		/************************************************************************************************
		============================================ Show ================================================
		************************************************************************************************/

		/// <summary>
		/// Shows the menu's main list.
		/// </summary>
		/// <param name="reset">The main list is built anew.</param>
		public void Show(bool reset)
		{
			if(reset || this.items.Count == 0)
			{
				this.history.Clear();
				this.modeHistory.Clear();
				this.items = this.Settings.GetItems(this.owner);
				this.mode = BattleMenuMode.List;
			}
			this.Open();
		}

		/// <summary>
		/// Shows a sub list; back returns to the current list.
		/// </summary>
		/// <param name="list">The entries.</param>
		/// <param name="index">The selected entry.</param>
		/// <param name="listMode">What the list shows.</param>
		public void Show(List<BMItem> list, int index, BattleMenuMode listMode)
		{
			this.history.Push(this.items);
			this.modeHistory.Push(this.mode);
			this.items = list;
			this.mode = listMode;
			this.Open();
			if(index >= 0 && index < this.items.Count)
			{
				this.items[index].Selected(this.owner);
			}
		}

		/// <summary>
		/// Shows the main list of another battle menu.
		/// </summary>
		/// <param name="otherBattleMenuID">The other battle menu.</param>
		public void ShowOther(int otherBattleMenuID)
		{
			this.Show(ORK.BattleMenus.Get(otherBattleMenuID).GetItems(this.owner), 0, BattleMenuMode.List);
		}

		/// <summary>
		/// Goes back to the previous list, from a target selection to the list it started from.
		/// </summary>
		public void Back()
		{
			bool target = BattleMenuMode.Target == this.mode;
			this.EndTargetSelection();
			if(target && this.items.Count > 0)
			{
				this.Open();
			}
			else if(this.history.Count > 0)
			{
				this.items = this.history.Pop();
				this.mode = this.modeHistory.Pop();
				this.Open();
			}
			else
			{
				this.Show(true);
			}
		}

		private void Open()
		{
			for(int i = 0; i < this.items.Count; i++)
			{
				this.items[i].CreateDrag(this.owner);
				this.items[i].ActiveCheck(this.owner);
			}
			this.isOpen = true;
			bool target = BattleMenuMode.Target == this.mode;
			ChoiceContent[] choices = new ChoiceContent[target ? this.targets.Count : this.items.Count];
			for(int i = 0; i < choices.Length; i++)
			{
				choices[i] = target ? this.GetCombatantChoice(this.targets[i]) : this.items[i].content;
			}
			if(this.box == null || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.Settings.guiBoxID);
				this.box.inPause = false;
				this.box.Content = new DialogueContent("",
					this.Settings.showCombatantName ? this.owner.GetName() : "", choices, this);
				this.box.InitIn();
			}
			else
			{
				this.box.Content = new DialogueContent("",
					this.Settings.showCombatantName ? this.owner.GetName() : "", choices, this);
			}
		}

		/// <summary>
		/// Closes the menu.
		/// </summary>
		public void Close()
		{
			this.EndTargetSelection();
			this.isOpen = false;
			if(this.box != null)
			{
				GUIBox tmp = this.box;
				this.box = null;
				tmp.InitOut();
			}
		}

		/// <summary>
		/// Remembers the current mode before a command is started from outside the menu.
		/// </summary>
		/// <param name="newMode">The mode of the command.</param>
		public void ExternalStoreCurrent(BattleMenuMode newMode)
		{
			this.storedMode = this.mode;
			this.mode = newMode;
		}

		/// <summary>
		/// Gets the choice content of a combatant entry.
		/// </summary>
		/// <returns>The content.</returns>
		/// <param name="combatant">The combatant.</param>
		public ChoiceContent GetCombatantChoice(Combatant combatant)
		{
			return this.Settings.combatantChoice.GetChoiceContent(combatant);
		}


		/************************************************************************************************
		============================================ Accept ==============================================
		************************************************************************************************/

		/// <summary>
		/// Accepts an entry of the shown list.
		/// </summary>
		/// <returns><c>true</c> if the entry handled the accept.</returns>
		/// <param name="index">The entry.</param>
		public bool Accept(int index)
		{
			if(BattleMenuMode.Target == this.mode)
			{
				if(index >= 0 && index < this.targets.Count)
				{
					return this.AcceptTarget(this.targets[index]);
				}
				return false;
			}
			if(index >= 0 && index < this.items.Count &&
				this.items[index].content != null && this.items[index].content.Active)
			{
				return this.items[index].Accepted(this.owner);
			}
			return false;
		}

		/// <summary>
		/// Adds an action of the owner and closes the menu.
		/// </summary>
		/// <param name="action">The action.</param>
		public void AddAction(BaseAction action)
		{
			this.Close();
			this.mode = BattleMenuMode.List;
			this.owner.Actions.AddAccess(action);
		}

		/// <summary>
		/// Changes the level of the selected ability.
		/// </summary>
		/// <param name="change">The level change.</param>
		public void ChangeAbilityLevel(int change)
		{
			if(this.targetShortcut is AbilityShortcut)
			{
				((AbilityShortcut)this.targetShortcut).ChangeUseLevel(change, false);
			}
		}


		/************************************************************************************************
		============================================ Target selection ====================================
		************************************************************************************************/

		/// <summary>
		/// Starts selecting the target of an ability or item.
		/// </summary>
		/// <returns><c>true</c> if targets can be selected.</returns>
		/// <param name="shortcut">The ability or item.</param>
		/// <param name="keepOpen">The list stays open while selecting.</param>
		public bool StartTargetSelection(IShortcut shortcut, bool keepOpen)
		{
			List<Combatant> possible = shortcut.GetPossibleTargets(this.owner, null);
			if(possible == null || possible.Count == 0)
			{
				return false;
			}
			this.targetShortcut = shortcut;
			this.targets = possible;
			this.storedMode = this.mode;
			this.mode = BattleMenuMode.Target;
			this.isOpen = true;
			this.targetHighlight.TooltipAction(shortcut);
			this.targetHighlight.SelectTarget(this.targets[0], shortcut);
			this.Open();
			return true;
		}

		/// <summary>
		/// Uses the selected ability or item on a target.
		/// </summary>
		/// <returns><c>true</c> if the target was accepted.</returns>
		/// <param name="target">The target.</param>
		public bool AcceptTarget(Combatant target)
		{
			if(BattleMenuMode.Target == this.mode && this.targetShortcut != null &&
				this.targets.Contains(target))
			{
				IShortcut shortcut = this.targetShortcut;
				List<Combatant> list = new List<Combatant>();
				if(shortcut is ITargetRange && ((ITargetRange)shortcut).IsGroupTarget())
				{
					list.AddRange(this.targets);
				}
				else
				{
					list.Add(target);
				}
				this.EndTargetSelection();
				this.Close();
				this.mode = BattleMenuMode.List;
				return shortcut.Use(this.owner, list, true);
			}
			return false;
		}

		/// <summary>
		/// Selects a clicked combatant as target.
		/// </summary>
		/// <returns><c>true</c> if the click was used.</returns>
		/// <param name="combatant">The clicked combatant.</param>
		public bool CombatantClicked(Combatant combatant)
		{
			if(BattleMenuMode.Target == this.mode)
			{
				return this.AcceptTarget(combatant);
			}
			return false;
		}

		private void EndTargetSelection()
		{
			if(BattleMenuMode.Target == this.mode)
			{
				this.mode = this.storedMode;
			}
			this.targetHighlight.SelectTarget(null, null);
			this.targetShortcut = null;
			this.targets = new List<Combatant>();
		}


		/************************************************************************************************
		============================================ Grid commands =======================================
		************************************************************************************************/

		/// <summary>
		/// Starts selecting the cell a grid move goes to.
		/// </summary>
		/// <param name="shortcut">The grid move.</param>
		/// <param name="wasOpen">The menu was open before.</param>
		/// <param name="highlight">The move range is highlighted.</param>
		public void StartGridMoveSelection(GridMoveShortcut shortcut, bool wasOpen, bool highlight)
		{
			this.mode = BattleMenuMode.GridMove;
			this.isOpen = true;
			if(highlight)
			{
				this.owner.Grid.HighlightCells(GridHighlightType.MoveRange);
			}
		}

		/// <summary>
		/// Starts selecting the direction the combatant faces on the grid.
		/// </summary>
		/// <param name="shortcut">The grid orientation.</param>
		/// <param name="wasOpen">The menu was open before.</param>
		public void StartGridOrientationSelection(GridOrientationShortcut shortcut, bool wasOpen)
		{
			this.mode = BattleMenuMode.GridOrientation;
			this.isOpen = true;
		}

		/// <summary>
		/// Starts examining the grid from a cell.
		/// </summary>
		/// <param name="cell">The cell.</param>
		/// <param name="wasOpen">The menu was open before.</param>
		public void StartGridExamine(BattleGridCellComponent cell, bool wasOpen)
		{
			this.mode = BattleMenuMode.GridExamine;
			this.isOpen = true;
			if(cell != null)
			{
				BattleGridHelper.Highlight(cell, GridHighlightType.ExamineSelection);
			}
		}


		/************************************************************************************************
		============================================ IChoice =============================================
		************************************************************************************************/

		/// <summary>
		/// The box is ticked; no own input.
		/// </summary>
		public bool Tick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The box is ticked while unfocused; no own input.
		/// </summary>
		public bool UnfocusedTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The box is ticked while not controlable; no own input.
		/// </summary>
		public bool NotControlableTick(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The menu has no ok button.
		/// </summary>
		public bool ShowOKButton(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The menu has no cancel button.
		/// </summary>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}

		/// <summary>
		/// The ok button is active.
		/// </summary>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return true;
		}

		/// <summary>
		/// The cancel button is active when a sub list is shown.
		/// </summary>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return this.history.Count > 0;
		}

		/// <summary>
		/// An entry was chosen in the box.
		/// </summary>
		/// <param name="index">The entry.</param>
		/// <param name="origin">The box.</param>
		public void ChoiceSelected(int index, GUIBox origin)
		{
			this.Accept(index);
		}

		/// <summary>
		/// The selected entry changed.
		/// </summary>
		/// <param name="index">The entry.</param>
		/// <param name="origin">The box.</param>
		public void SelectionChanged(int index, GUIBox origin)
		{
			if(BattleMenuMode.Target == this.mode)
			{
				if(index >= 0 && index < this.targets.Count)
				{
					this.targetHighlight.SelectTarget(this.targets[index], this.targetShortcut);
				}
			}
			else if(index >= 0 && index < this.items.Count)
			{
				this.items[index].Selected(this.owner);
			}
		}

		/// <summary>
		/// Cancel goes back to the previous list.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void Canceled(GUIBox origin)
		{
			if(this.history.Count > 0 || BattleMenuMode.Target == this.mode)
			{
				this.Back();
			}
		}

		/// <summary>
		/// The box was closed.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void Closed(GUIBox origin)
		{
			if(this.box == origin)
			{
				this.box = null;
			}
		}

		/// <summary>
		/// The box got focus.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void FocusGained(GUIBox origin)
		{
			ORK.GUI.Tooltip.ForcedPreview = null;
		}

		/// <summary>
		/// The box lost focus.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void FocusLost(GUIBox origin)
		{
			ORK.GUI.Tooltip.ForcedPreview = null;
		}

		/// <summary>
		/// A click outside the box goes back in target selection.
		/// </summary>
		/// <param name="origin">The box.</param>
		public void OutOfBoxClick(GUIBox origin)
		{
			if(BattleMenuMode.Target == this.mode)
			{
				this.Back();
			}
		}
	}
}
