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

		private List<BattleGridCellComponent> cells = new List<BattleGridCellComponent>();

		private BattleGridCellComponent selectedCell;

		private GridPathFinder pathFinder;

		private GridMoveShortcut gridMoveShortcut;

		private bool gridWasOpen = false;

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
			this.Open(0);
		}

		private void Open(int selection)
		{
			for(int i = 0; i < this.items.Count; i++)
			{
				this.items[i].CreateDrag(this.owner);
				this.items[i].ActiveCheck(this.owner);
			}
			this.isOpen = true;
			bool target = BattleMenuMode.Target == this.mode;
			bool grid = this.IsGridSelection;
			ChoiceContent[] choices = new ChoiceContent[target ? this.targets.Count :
				(grid ? this.cells.Count : this.items.Count)];
			for(int i = 0; i < choices.Length; i++)
			{
				choices[i] = target ? this.GetCombatantChoice(this.targets[i]) :
					(grid ? this.GetCellChoice(this.cells[i]) : this.items[i].content);
			}
			if(this.box == null || this.box.IsClosed)
			{
				this.box = ORK.GUIBoxes.Create(this.Settings.guiBoxID);
				this.box.inPause = false;
				this.box.Content = new DialogueContent("",
					this.Settings.showCombatantName ? this.owner.GetName() : "", choices, this, selection);
				this.box.InitIn();
			}
			else
			{
				this.box.Content = new DialogueContent("",
					this.Settings.showCombatantName ? this.owner.GetName() : "", choices, this, selection);
			}
		}

		/// <summary>
		/// Closes the menu.
		/// </summary>
		public void Close()
		{
			this.EndTargetSelection();
			this.EndGridSelection();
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
			else if(this.IsGridSelection)
			{
				return index >= 0 && index < this.cells.Count && this.AcceptCell(this.cells[index]);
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
			this.TargetPreview(this.targets[0]);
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
				List<Combatant> list = this.GetTargets(target);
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

		/// <summary>
		/// Gets the combatants the target shortcut is used on when a target is accepted: all
		/// possible targets for group targets.
		/// </summary>
		/// <param name="target">The target.</param>
		private List<Combatant> GetTargets(Combatant target)
		{
			List<Combatant> list = new List<Combatant>();
			if(this.targetShortcut is ITargetRange && ((ITargetRange)this.targetShortcut).IsGroupTarget())
			{
				list.AddRange(this.targets);
			}
			else
			{
				list.Add(target);
			}
			return list;
		}

		/// <summary>
		/// Previews the use of the target shortcut on a target for the combatants, if the target
		/// selection previews; it takes the place of the action's preview.
		/// </summary>
		/// <param name="target">The target, <c>null</c> ends the preview.</param>
		private void TargetPreview(Combatant target)
		{
			if(ORK.GUI.Settings.preview.targetSelectionPreview)
			{
				ORK.GUI.Tooltip.ForcedPreview = null;
				List<Combatant> list = target != null ? this.GetTargets(target) : null;
				ORK.GUI.Tooltip.SelectionPreview = target != null && this.targetShortcut is IPreviewable ?
					new PreviewSelection(this.owner, list, list, this.targetShortcut, false, this.box) : null;
			}
		}

		private void EndTargetSelection()
		{
			if(BattleMenuMode.Target == this.mode)
			{
				this.mode = this.storedMode;
			}
			this.TargetPreview(null);
			this.targetHighlight.SelectTarget(null, null);
			this.targetShortcut = null;
			this.targets = new List<Combatant>();
		}


		/************************************************************************************************
		============================================ Grid commands =======================================
		************************************************************************************************/

		/// <summary>
		/// Starts selecting the cell a grid move goes to: the box lists the cells in the move range.
		/// </summary>
		/// <param name="shortcut">The grid move.</param>
		/// <param name="wasOpen">The menu was open before.</param>
		/// <param name="highlight">The move range is highlighted.</param>
		public void StartGridMoveSelection(GridMoveShortcut shortcut, bool wasOpen, bool highlight)
		{
			GridPathFinder finder = new GridPathFinder();
			finder.CreatePaths(this.owner, this.owner.Battle.GridMoveRange);
			List<BattleGridCellComponent> reachable = finder.GetReachableCells();
			if(highlight)
			{
				BattleGridHelper.Highlight(reachable, GridHighlightType.MoveRange);
			}
			this.StartGridSelection(BattleMenuMode.GridMove, wasOpen, reachable, null);
			this.pathFinder = finder;
			this.gridMoveShortcut = shortcut;
			this.GridMovePreview(this.selectedCell);
		}

		/// <summary>
		/// Previews the move range a grid move to a cell uses for the combatants, if the grid move
		/// previews its move cost; it takes the place of the action's preview.
		/// </summary>
		/// <param name="cell">The cell, <c>null</c> ends the preview.</param>
		private void GridMovePreview(BattleGridCellComponent cell)
		{
			if(ORK.GUI.Settings.preview.gridMoveMoveCost)
			{
				PreviewValues values = null;
				if(cell != null && this.pathFinder != null)
				{
					values = new PreviewValues();
					values.gridMoveRangeChange = -this.pathFinder.GetCost(cell);
				}
				ORK.GUI.Tooltip.ForcedPreview = null;
				ORK.GUI.Tooltip.SelectionPreview = values != null ? new PreviewSelection(this.owner, values) : null;
			}
		}

		/// <summary>
		/// Starts selecting the direction the combatant faces on the grid: the box lists the
		/// neighbour cells.
		/// </summary>
		/// <param name="shortcut">The grid orientation.</param>
		/// <param name="wasOpen">The menu was open before.</param>
		public void StartGridOrientationSelection(GridOrientationShortcut shortcut, bool wasOpen)
		{
			List<BattleGridCellComponent> list = new List<BattleGridCellComponent>();
			BattleGridCellComponent cell = this.owner.Grid.Cell;
			if(cell != null && cell.Grid != null)
			{
				list = cell.Grid.GetNeighbours(cell);
				if(ORK.BattleSystem.gridSettings.orientationSelection.blockDiagonalRotation)
				{
					list.RemoveAll(c => this.owner.Grid.CheckDiagonal(c));
				}
			}
			this.StartGridSelection(BattleMenuMode.GridOrientation, wasOpen, list, null);
		}

		/// <summary>
		/// Starts examining the grid from a cell: the box lists the grid's cells.
		/// </summary>
		/// <param name="cell">The cell.</param>
		/// <param name="wasOpen">The menu was open before.</param>
		public void StartGridExamine(BattleGridCellComponent cell, bool wasOpen)
		{
			this.StartGridSelection(BattleMenuMode.GridExamine, wasOpen,
				cell != null && cell.Grid != null ? cell.Grid.Cells : new List<BattleGridCellComponent>(), cell);
		}

		private bool IsGridSelection
		{
			get
			{
				return BattleMenuMode.GridMove == this.mode || BattleMenuMode.GridExamine == this.mode ||
					BattleMenuMode.GridOrientation == this.mode;
			}
		}

		private void StartGridSelection(BattleMenuMode gridMode, bool wasOpen, List<BattleGridCellComponent> list,
			BattleGridCellComponent start)
		{
			this.EndGridSelection();
			if(gridMode != this.mode)
			{
				this.storedMode = this.mode;
				this.mode = gridMode;
			}
			this.gridWasOpen = wasOpen;
			this.cells = new List<BattleGridCellComponent>(list);
			int index = start != null ? this.cells.IndexOf(start) : 0;
			this.Open(index < 0 ? 0 : index);
			if(this.cells.Count > 0)
			{
				this.SelectCell(this.cells[index < 0 ? 0 : index]);
			}
		}

		private ChoiceContent GetCellChoice(BattleGridCellComponent cell)
		{
			return new ChoiceContent(new UnityEngine.GUIContent(cell.CellType.GetName(this.owner) + " " +
				cell.CubeCoord.x + ", " + cell.CubeCoord.y + (cell.Combatant != null ? " " + cell.Combatant.GetName() : "")));
		}

		private GridHighlightType CellHighlight
		{
			get
			{
				return BattleMenuMode.GridMove == this.mode ? GridHighlightType.MoveSelection :
					(BattleMenuMode.GridOrientation == this.mode ? GridHighlightType.OrientationSelection :
					GridHighlightType.ExamineSelection);
			}
		}

		private void SelectCell(BattleGridCellComponent cell)
		{
			if(this.selectedCell != null)
			{
				BattleGridHelper.StopHighlight(this.selectedCell, this.CellHighlight);
			}
			this.selectedCell = cell;
			BattleGridHelper.Highlight(cell, this.CellHighlight);
			if(BattleMenuMode.GridExamine == this.mode)
			{
				ORK.BattleSystem.gridSettings.examine.CloseCombatantInfoBox(true);
				ORK.BattleSystem.gridSettings.examine.cellInfo.Show(this.owner, cell);
				if(ORK.BattleSystem.gridSettings.examine.combatantInfo.autoShow)
				{
					ORK.BattleSystem.gridSettings.examine.ShowCombatantInfo(this.owner, cell);
				}
			}
			else if(BattleMenuMode.GridMove == this.mode)
			{
				this.GridMovePreview(cell);
			}
		}

		private bool AcceptCell(BattleGridCellComponent cell)
		{
			if(BattleMenuMode.GridMove == this.mode)
			{
				GridMoveAction action = null;
				this.gridMoveShortcut.gridMove.GetMoveAction(this.owner, null, cell, this.pathFinder, out action,
					this.gridMoveShortcut);
				if(action != null)
				{
					this.AddAction(action);
					return true;
				}
				return false;
			}
			else if(BattleMenuMode.GridOrientation == this.mode)
			{
				BattleGridHelper.RotateToPosition(this.owner, cell.transform.position,
					!ORK.BattleSystem.gridSettings.orientationSelection.blockDiagonalRotation);
				this.CancelGridSelection();
				return true;
			}
			this.SelectCell(cell);
			GridExamineBestiaryChoice info = ORK.BattleSystem.gridSettings.examine.combatantInfo;
			if(!info.autoShow && !info.useCallKey)
			{
				ORK.BattleSystem.gridSettings.examine.ShowCombatantInfo(this.owner, cell);
			}
			return true;
		}

		/// <summary>
		/// The call key of the examined combatant's info box opens it for the selected cell (or the
		/// cell of the combatant under the cursor), or closes it on a second call.
		/// </summary>
		private bool CheckCombatantInfoCall()
		{
			GridExamineBestiaryChoice info = ORK.BattleSystem.gridSettings.examine.combatantInfo;
			Combatant over = ORK.Battle.CursorOverCombatant;
			if(!info.CheckCall() || (info.callCursorOver && (over == null || !this.cells.Contains(over.Grid.Cell))))
			{
				return false;
			}
			if(info.callCursorOver && over.Grid.Cell != this.selectedCell)
			{
				this.Open(this.cells.IndexOf(over.Grid.Cell));
				this.SelectCell(over.Grid.Cell);
			}
			if(info.CheckCloseCall(this.selectedCell != null ? this.selectedCell.Combatant : null))
			{
				ORK.BattleSystem.gridSettings.examine.CloseCombatantInfoBox(false);
			}
			else
			{
				ORK.BattleSystem.gridSettings.examine.ShowCombatantInfo(this.owner, this.selectedCell);
			}
			return true;
		}

		private void CancelGridSelection()
		{
			bool orientation = BattleMenuMode.GridOrientation == this.mode;
			this.EndGridSelection();
			this.mode = this.storedMode;
			if(this.gridWasOpen)
			{
				this.Open();
			}
			else
			{
				this.Close();
			}
			if(orientation)
			{
				this.owner.Battle.GridOrientationChosen();
			}
		}

		private void EndGridSelection()
		{
			if(this.selectedCell != null)
			{
				BattleGridHelper.StopHighlight(this.selectedCell, this.CellHighlight);
				this.selectedCell = null;
			}
			if(BattleMenuMode.GridMove == this.mode)
			{
				BattleGridHelper.StopHighlight(this.cells, GridHighlightType.MoveRange);
				this.GridMovePreview(null);
			}
			else if(BattleMenuMode.GridExamine == this.mode)
			{
				ORK.BattleSystem.gridSettings.examine.cellInfo.Close();
				ORK.BattleSystem.gridSettings.examine.CloseCombatantInfoBox(false);
			}
			this.cells = new List<BattleGridCellComponent>();
			this.pathFinder = null;
			this.gridMoveShortcut = null;
		}


		/************************************************************************************************
		============================================ IChoice =============================================
		************************************************************************************************/

		/// <summary>
		/// The box is ticked; examining the grid, the call key of the combatant info is checked.
		/// </summary>
		public bool Tick(GUIBox origin)
		{
			return BattleMenuMode.GridExamine == this.mode && this.CheckCombatantInfoCall();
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
		/// The cancel button is active when a sub list, a target or a grid selection is shown.
		/// </summary>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return this.history.Count > 0 || BattleMenuMode.Target == this.mode || this.IsGridSelection;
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
					this.TargetPreview(this.targets[index]);
				}
			}
			else if(this.IsGridSelection)
			{
				if(index >= 0 && index < this.cells.Count)
				{
					this.SelectCell(this.cells[index]);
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
			if(this.IsGridSelection)
			{
				this.CancelGridSelection();
			}
			else if(this.history.Count > 0 || BattleMenuMode.Target == this.mode)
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
