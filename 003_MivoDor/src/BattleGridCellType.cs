using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// A battle grid cell type of the project: if it blocks, its move and action costs and its cell events.
	/// </summary>
	public class BattleGridCellType : BaseLanguageData
	{
		/// <summary>
		/// Combatants can't stand on or pass the cell.
		/// </summary>
		[ORKEditorHelp("Blocked", "Combatants can't stand on or move over cells of this type.", "")]
		[ORKEditorInfo("Base Settings", "The base settings of the cell type.", "")]
		public bool blocked = false;

		/// <summary>
		/// The move cost of entering the cell.
		/// </summary>
		[ORKEditorHelp("Move Cost", "The grid move range used to move onto the cell.", "")]
		public FloatValue moveCost = new FloatValue(1);

		/// <summary>
		/// The added action cost of actions on the cell.
		/// </summary>
		[ORKEditorHelp("Action Cost", "The action cost of moving onto the cell.", "")]
		[ORKEditorInfo(endFoldout = true)]
		public FloatValue actionCost = new FloatValue(0);

		/// <summary>
		/// The cell events of cells of this type.
		/// </summary>
		[ORKEditorArray(false, "Add Cell Event", "Adds a cell event.", "",
			"Remove", "Removes the cell event.", "", foldout = true,
			foldoutText = new string[] {"Cell Event", "A game event started on cells of this type.", ""})]
		public GridCellEvent[] cellEvent = new GridCellEvent[0];

		/// <summary>
		/// Creates a cell type.
		/// </summary>
		public BattleGridCellType()
		{
		}

		/// <summary>
		/// Creates a cell type with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public BattleGridCellType(string name) : base(name)
		{
		}

		/// <summary>
		/// Gets the name of the cell type shown to a combatant.
		/// </summary>
		/// <returns>The name.</returns>
		/// <param name="combatant">The combatant.</param>
		public string GetName(Combatant combatant)
		{
			return this.GetName();
		}

		/// <summary>
		/// Gets the short name of the cell type shown to a combatant.
		/// </summary>
		/// <returns>The short name.</returns>
		/// <param name="combatant">The combatant.</param>
		public string GetShortName(Combatant combatant)
		{
			return this.GetShortName();
		}

		/// <summary>
		/// Gets the description of the cell type shown to a combatant.
		/// </summary>
		/// <returns>The description.</returns>
		/// <param name="combatant">The combatant.</param>
		public string GetDescription(Combatant combatant)
		{
			return this.GetDescription();
		}

		/// <summary>
		/// Gets the move cost of a combatant moving onto a cell.
		/// </summary>
		/// <returns>The move cost.</returns>
		public float GetMoveCost(Combatant combatant, BattleGridCellComponent cell, SelectedDataHandler selectedData)
		{
			return this.moveCost.GetValue(combatant, combatant, null, selectedData);
		}

		/// <summary>
		/// Gets the action cost of a combatant moving onto a cell.
		/// </summary>
		/// <returns>The action cost.</returns>
		public float GetActionCost(Combatant combatant, BattleGridCellComponent cell, SelectedDataHandler selectedData)
		{
			return this.actionCost.GetValue(combatant, combatant, null, selectedData);
		}
	}
}
