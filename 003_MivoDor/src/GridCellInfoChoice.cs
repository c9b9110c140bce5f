namespace MivoDor
{
	using System;
	using UnityEngine;
	using MivoDor.Behaviours;

	/// <summary>
	/// Grid cell info box, displays information about a grid cell.
	/// </summary>
	public class GridCellInfoChoice : BaseData, IChoice, IChoiceSimple
	{
		/// <summary>
		/// Title of the info box.
		/// </summary>
		[ORKEditorHelp("Title", "The title of the box.", "")]
		[ORKEditorInfo(expandWidth = true,
			label = new string[] { "%un = user name, %usn = user short name, %ud = user description, %ui = user icon",
				"%n = cell name, %sn = cell short name, %d = cell description, %i = cell icon",
				"%cn = cell combatant name, %csn = cell combatant short name, %cd = cell combatant description, %ci = cell combatant icon",
				"% = move cost (0), %1 = move cost (0.0), %2 = move cost (0.00)",
				"%a = action cost (0), %a1 = action cost (0.0), %a2 = action cost (0.00)",
				"%mcn = marked combatant name, %mcsn = marked combatant short name, %mcd = marked combatant description, %mci = marked combatant icon",
				"The marked combatant of a cell is e.g. set when the cell is the target of a combatant's move command."}
		)]
		[ORKEditorArray(ORKDataType.TextLanguage)]
		[ORKEditorLayout("useTitle", true, endCheckGroup = true, autoInit = true, autoLangSize = true)]
		public string[] title;
		/// <summary>
		/// The box used to display this content.
		/// </summary>
		private GUIBox box;

		/// <summary>
		/// Current combatant.
		/// </summary>
		private Combatant combatant;
		/// <summary>
		/// Current grid cell.
		/// </summary>
		private BattleGridCellComponent gridCell;

		/// <summary>
		/// GUI box ID.
		/// </summary>
		[ORKEditorHelp("GUI Box", "The GUI box used to display the information.", "")]
		[ORKEditorInfo(dataType = ORKDataType.GUIBox)]
		public int guiBoxID = 0;
		/// <summary>
		/// UI hides box.
		/// </summary>
		[ORKEditorHelp("UI Hides Box", "Hide the GUI box while the cursor is over a GUI box.", "")]
		public bool uiHidesBox = false;
		/// <summary>
		/// The toggle key setting.
		/// </summary>
		[ORKEditorInfo(separator = true, labelText = "Toggle Key")]
		public ToggleKeySetting toggleKey = new ToggleKeySetting();

		/// <summary>
		/// Show the box for empty cells.
		/// </summary>
		[ORKEditorHelp("Show Empty Cells", "Show this information box for empty grid cells (i.e. without a combatant).", "")]
		[ORKEditorInfo(separator = true, labelText = "Show For Cells")]
		public bool showForEmpty = true;
		/// <summary>
		/// Show the box for occupied cells.
		/// </summary>
		[ORKEditorHelp("Show Occupied Cells", "Show this information box for grid cells occupied by a combatant.", "")]
		public bool showForOccupied = true;
		/// <summary>
		/// Show the box for marked cells.
		/// </summary>
		[ORKEditorHelp("Show Marked Cells", "Show this information box for grid cells marked for a combatant (e.g. target of a grid move).", "")]
		public bool showForMarked = true;
		/// <summary>
		/// Show the box for cells with guests.
		/// </summary>
		[ORKEditorHelp("Show Guest Cells", "Show this information box for grid cells with guest combatants.", "")]
		public bool showForGuests = true;

		/// <summary>
		/// Place the box at the position of the cell.
		/// </summary>
		[ORKEditorHelp("At Cell Position", "Display the dialogue at the position of the cell's game object.", "")]
		[ORKEditorInfo(separator = true, labelText = "Position")]
		public bool atCellObject = false;
		/// <summary>
		/// The name of the child, the box will be placed on.
		/// </summary>
		[ORKEditorHelp("Path to Child", "The dialogue is positioned at a child object of the cell." +
			"\nLeave empty if no child object should be used.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("atCellObject", true)]
		public string childName = "";
		/// <summary>
		/// Additional offset.
		/// </summary>
		[ORKEditorHelp("Offset",
			"Offset added to the game object's position.", "")]
		[ORKEditorLayout(endCheckGroup = true)]
		public Vector2 positionOffset = Vector2.zero;

		/// <summary>
		/// Use a name plate for the box.
		/// </summary>
		[ORKEditorHelp("Show Title", "Display a title in the name box of the used GUI box.", "")]
		[ORKEditorInfo(separator = true, labelText = "Title Settings")]
		public bool useTitle = false;

		/// <summary>
		/// The info text displayed on the screen.
		/// </summary>
		[ORKEditorHelp("Info Text", "The information text that will be displayed.", "")]
		[ORKEditorInfo(separator = true, isTextArea = true,
			label = new string[] { "%un = user name, %usn = user short name, %ud = user description, %ui = user icon",
				"%n = cell name, %sn = cell short name, %d = cell description, %i = cell icon",
				"%cn = cell combatant name, %csn = cell combatant short name, %cd = cell combatant description, %ci = cell combatant icon",
				"% = move cost (0), %1 = move cost (0.0), %2 = move cost (0.00)",
				"%a = action cost (0), %a1 = action cost (0.0), %a2 = action cost (0.00)",
				"%mcn = marked combatant name, %mcsn = marked combatant short name, %mcd = marked combatant description, %mci = marked combatant icon",
				"The marked combatant of a cell is e.g. set when the cell is the target of a combatant's move command."}
		)]
		[ORKEditorArray(ORKDataType.TextLanguage,
			foldout = true, languageFoldout = true)]
		public string[] infoText = ArrayHelper.CreateArray(ORK.Languages.Count, "");

		/// <summary>
		/// Is the box visible when unfocused.
		/// </summary>
		private bool toggleState = true;


		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			base.SetData(data);

			// The visibility after loading comes from the toggle key's start state, so the box can
			// begin hidden until the key is pressed.
			this.toggleState = this.toggleKey.toggleStartState;
		}

		/// <summary>
		/// Replace for cell info.
		/// </summary>
		/// <returns>The replaced text.</returns>
		/// <param name="text">Text.</param>
		/// <param name="cell">Battle grid cell script.</param>
		/// <param name="combatant">Combatant.</param>
		public static string CellInfoReplace(string text, BattleGridCellComponent cell, Combatant combatant)
		{
			if (cell != null
				&& combatant != null)
			{
				// Both costs are worked out for the user combatant entering this cell. The "%2"
				// code shows a move cost of 1.5 as "1.50", "%1" shows "1.5", and "%" shows it with
				// no decimals.
				var moveCost = cell.Settings.GetMoveCost(combatant, cell, null);
				var actionCost = cell.Settings.GetActionCost(combatant, cell, null);

				// Replacement is plain substring matching, so longer codes must go before the
				// codes they start with: "%mcn" before "%n", "%csn" before "%sn", "%a2" before
				// "%a". The bare "%" comes last and turns every remaining percent sign into the
				// move cost.
				return text
					.Replace("%un", combatant.GetName())
					.Replace("%usn", combatant.GetShortName())
					.Replace("%ud", combatant.GetDescription())
					.Replace("%ui", combatant.GetIconTextCode())
					.Replace("%mcn", cell.MarkedForCombatant != null ? cell.MarkedForCombatant.GetName() : "")
					.Replace("%mcsn", cell.MarkedForCombatant != null ? cell.MarkedForCombatant.GetShortName() : "")
					.Replace("%mcd", cell.MarkedForCombatant != null ? cell.MarkedForCombatant.GetDescription() : "")
					.Replace("%mci", cell.MarkedForCombatant != null ? cell.MarkedForCombatant.GetIconTextCode() : "")
					.Replace("%cn", cell.Combatant != null ? cell.Combatant.GetName() : "")
					.Replace("%csn", cell.Combatant != null ? cell.Combatant.GetShortName() : "")
					.Replace("%cd", cell.Combatant != null ? cell.Combatant.GetDescription() : "")
					.Replace("%ci", cell.Combatant != null ? cell.Combatant.GetIconTextCode() : "")
					.Replace("%n", cell.CellType.GetName(combatant))
					.Replace("%sn", cell.CellType.GetShortName(combatant))
					.Replace("%d", cell.CellType.GetDescription(combatant))
					.Replace("%i", cell.CellType.GetIconTextCode())
					.Replace("%a2", actionCost.ToString("0.00"))
					.Replace("%a1", actionCost.ToString("0.0"))
					.Replace("%a", actionCost.ToString("0"))
					.Replace("%2", moveCost.ToString("0.00"))
					.Replace("%1", moveCost.ToString("0.0"))
					.Replace("%", moveCost.ToString("0"))
					;
			}
			else
			{
				// With no cell or no combatant every placeholder is removed, so the box never
				// shows raw codes such as "%cn".
				return text
					.Replace("%un", "")
					.Replace("%usn", "")
					.Replace("%ud", "")
					.Replace("%ui", "")
					.Replace("%mcn", "")
					.Replace("%mcsn", "")
					.Replace("%mcd", "")
					.Replace("%mci", "")
					.Replace("%cn", "")
					.Replace("%csn", "")
					.Replace("%cd", "")
					.Replace("%ci", "")
					.Replace("%n", "")
					.Replace("%sn", "")
					.Replace("%d", "")
					.Replace("%i", "")
					.Replace("%a2", "")
					.Replace("%a1", "")
					.Replace("%a", "")
					.Replace("%2", "")
					.Replace("%1", "")
					.Replace("%", "")
					;
			}
		}
				
		#region IChoice
		/// <inheritdoc/>
		public bool Tick(GUIBox origin)
		{
			return this.CheckTick(origin);
		}

		/// <inheritdoc/>
		public bool UnfocusedTick(GUIBox origin)
		{
			return this.CheckTick(origin);
		}

		/// <inheritdoc/>
		public bool NotControlableTick(GUIBox origin)
		{
			return this.CheckTick(origin);
		}
		
		/// <summary>
		/// Checks the tick.
		/// </summary>
		/// <returns>Always false.</returns>
		/// <param name="origin">Origin.</param>
		private bool CheckTick(GUIBox origin)
		{
			// The box never consumes input, so all three tick variants return false and visibility
			// is updated only through TickToggle.
			return false;
		}
		#endregion


		#region Toggle
		/// <summary>
		/// Toggles the toggle state and boxes visibility.
		/// </summary>
		public void TickToggle()
		{
			// GetToggleState may flip toggleState by reference. Visibility is then applied right
			// away, while the cursor check below is only re-read when this runs again.
			this.toggleKey.GetToggleState(ref this.toggleState);

			this.SetBoxVisibility();
		}

		/// <summary>
		/// Sets the box visibility.
		/// </summary>
		private void SetBoxVisibility()
		{
			if (this.box != null)
			{
				if (this.uiHidesBox == true)
				{
					// With uiHidesBox, the box is hidden when toggled off or while the cursor is
					// over any GUI box. Otherwise only the toggle state counts.
					this.box.Hidden = !this.toggleState
						|| ORK.GUI.IsCursorOver;
				}
				else
				{
					this.box.Hidden = !this.toggleState;
				}
			}
		}
		#endregion


		#region IChoiceSimple
		/// <inheritdoc/>
		public bool ShowOKButton(GUIBox origin)
		{
			return false;
		}

		/// <inheritdoc/>
		public bool ShowCancelButton(GUIBox origin)
		{
			return false;
		}

		/// <inheritdoc/>
		public bool IsOKButtonActive(GUIBox origin)
		{
			return false;
		}

		/// <inheritdoc/>
		public bool IsCancelButtonActive(GUIBox origin)
		{
			return false;
		}
		#endregion


		/// <summary>
		/// Show the specified combatant and gridCell.
		/// </summary>
		/// <param name="combatant">Combatant.</param>
		/// <param name="gridCell">Grid cell.</param>
		public void Show(Combatant combatant, BattleGridCellComponent gridCell)
		{
			// The box is shown if at least one enabled category matches. A cell that fits none of
			// them closes a box that is already open, which keeps stale information off the
			// screen.
			if ((this.showForEmpty == true && gridCell.IsEmpty == true)
				|| (this.showForOccupied == true && gridCell.Combatant != null)
				|| (this.showForMarked == true && gridCell.MarkedForCombatant != null)
				|| (this.showForGuests == true && gridCell.HasGuests == true))
			{
				this.combatant = combatant;
				this.gridCell = gridCell;

				this.Show();
			}
			else
			{
				this.Close();
			}
		}

		/// <summary>
		/// Show this info box.
		/// </summary>
		public void Show()
		{
			// show box
			if (this.box != null
				&& this.box.IsClosing == false
				&& this.box.IsClosed == false)
			{
				// An open box is reused and only its text is updated, which avoids a close and
				// reopen animation when the cursor moves between cells.
				this.SetBoxVisibility();

				// update content
				((DialogueContent)this.box.Content).Update(
					CellInfoReplace(this.infoText[ORK.Game.Language], this.gridCell, this.combatant),
					this.useTitle == true ? CellInfoReplace(this.title[ORK.Game.Language], this.gridCell, this.combatant) : "",
					null, 0, null, true);
			}
			else
			{
				// create new box
				this.box = ORK.GUIBoxes.Create(this.guiBoxID);
				// The box is not controlable, so it never takes input or focus away from the
				// battle.
				this.box.controlable = false;
				// Visibility is set before InitIn so a box that is toggled off does not flash up
				// while it opens.
				this.SetBoxVisibility();

				// set content
				this.box.Content = new DialogueContent(CellInfoReplace(this.infoText[ORK.Game.Language], this.gridCell, this.combatant),
					this.useTitle == true ? CellInfoReplace(this.title[ORK.Game.Language], this.gridCell, this.combatant) : "",
					null, this);
				this.box.InitIn();
			}

			// The position is set again on every Show, so a reused box follows the newly hovered
			// cell.
			if (this.atCellObject == true && this.gridCell != null)
			{
				this.box.BaseOffset = this.positionOffset;
				this.box.AtObject = TransformHelper.GetChildObject(this.childName, this.gridCell.gameObject);
			}
		}

		/// <inheritdoc/>
		public void FocusGained(GUIBox origin)
		{

		}

		/// <inheritdoc/>
		public void FocusLost(GUIBox origin)
		{

		}

		/// <inheritdoc/>
		public void OutOfBoxClick(GUIBox origin)
		{

		}

		/// <summary>
		/// Close this info box.
		/// </summary>
		public void Close()
		{
			// close
			if (this.box != null
				&& this.box.IsClosing == false
				&& this.box.IsClosed == false)
			{
				// Calls while the box is already closing or closed are ignored, so Close can be
				// called repeatedly.
				this.box.InitOut();
			}
		}

		/// <inheritdoc/>
		public void Closed(GUIBox origin)
		{
			// clear
			this.combatant = null;
			// Closed drops the references but keeps the box field. Show then finds it closed and
			// creates a new one.
			this.gridCell = null;
		}
															
		/// <inheritdoc/>
		public void ChoiceSelected(int index, GUIBox origin)
		{

		}

		/// <inheritdoc/>
		public void SelectionChanged(int index, GUIBox origin)
		{

		}
							
		/// <inheritdoc/>
		public void Canceled(GUIBox origin)
		{

		}
	}
}
