using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// How a combatant moves on the battle grid: the cell an AI moves to and moving onto own cells.
	/// </summary>
	public class GridMoveSettings : BaseData
	{
		/// <summary>
		/// Where an AI controlled combatant moves.
		/// </summary>
		[ORKEditorHelp("Move Type", "Select where the combatant moves:\n- Move Toward Target: Next to the target.\n- Flee From Target: Away from the target.\n- Random: A random cell.", "")]
		public BattleAIGridMove moveType = BattleAIGridMove.MoveTowardTarget;

		/// <summary>
		/// Combatants can move onto cells they already occupy.
		/// </summary>
		[ORKEditorHelp("Move To Own Cells", "Combatants can move onto the cells they occupy.", "")]
		public bool moveToOwnCells = false;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public GridMoveSettings()
		{
		}

		/// <summary>
		/// Creates the grid move action of a combatant toward, away from its targets or to a random cell.
		/// </summary>
		/// <param name="user">The combatant.</param>
		/// <param name="targets">The targets.</param>
		/// <param name="cell">The cell to move to, <c>null</c> finds it by the move type.</param>
		/// <param name="pathFinder">The paths of the combatant, <c>null</c> finds them.</param>
		/// <param name="action">The action, <c>null</c> if no cell is found.</param>
		/// <param name="shortcut">The grid move shortcut.</param>
		public void GetMoveAction(Combatant user, List<Combatant> targets, BattleGridCellComponent cell,
			GridPathFinder pathFinder, out GridMoveAction action, GridMoveShortcut shortcut)
		{
			action = null;
			if(user == null || user.Grid.Cell == null)
			{
				return;
			}
			if(pathFinder == null)
			{
				pathFinder = new GridPathFinder();
				pathFinder.CreatePaths(user, user.Battle.GridMoveRange);
			}
			if(cell == null)
			{
				List<BattleGridCellComponent> cells = pathFinder.GetReachableCells();
				if(cells.Count == 0)
				{
					return;
				}
				if(BattleAIGridMove.Random == this.moveType || targets == null || targets.Count == 0)
				{
					cell = cells[UnityWrapper.Range(0, cells.Count)];
				}
				else
				{
					BattleGridCellComponent targetCell = targets[0] != null ? targets[0].Grid.Cell : null;
					if(targetCell == null)
					{
						return;
					}
					bool toward = BattleAIGridMove.MoveTowardTarget == this.moveType;
					int best = toward ? int.MaxValue : int.MinValue;
					for(int i = 0; i < cells.Count; i++)
					{
						int distance = cells[i].CubeCoord.Distance(targetCell.CubeCoord, false);
						if(toward ? distance < best : distance > best)
						{
							best = distance;
							cell = cells[i];
						}
					}
				}
			}
			List<BattleGridCellComponent> path = new List<BattleGridCellComponent>();
			pathFinder.GetPath(cell, ref path);
			if(path.Count > 0)
			{
				action = new GridMoveAction(user, new GridPath(user, path, pathFinder.GetCost(cell)), shortcut);
			}
		}
	}
}
