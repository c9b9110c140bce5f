using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// A grid formation of the project: the cells the members stand on relative to the leader.
	/// </summary>
	public class BattleGridFormation : BaseLanguageData
	{
		/// <summary>
		/// The positions relative to the leader's cell.
		/// </summary>
		[ORKEditorArray(false, "Add Position", "Adds a formation position.", "",
			"Remove", "Removes the formation position.", "", foldout = true,
			foldoutText = new string[] {"Position", "A cell relative to the leader's cell.", ""})]
		public GridShapeCell[] position = new GridShapeCell[0];

		/// <summary>
		/// Creates a grid formation.
		/// </summary>
		public BattleGridFormation()
		{
		}

		/// <summary>
		/// Creates a grid formation with a name.
		/// </summary>
		/// <param name="name">The name.</param>
		public BattleGridFormation(string name) : base(name)
		{
		}

		/// <summary>
		/// Gets the cell of a formation position around a leader's cell.
		/// </summary>
		/// <returns>The cell, or <c>null</c>.</returns>
		/// <param name="leaderCell">The leader's cell.</param>
		/// <param name="index">The position.</param>
		public BattleGridCellComponent GetPositionCell(BattleGridCellComponent leaderCell, int index)
		{
			if(leaderCell != null && leaderCell.Grid != null && index >= 0 && index < this.position.Length)
			{
				return leaderCell.Grid.GetCell(leaderCell.CubeCoord + this.position[index].coord);
			}
			return null;
		}

		/// <summary>
		/// Checks if the formation fits around a leader: all position cells exist and are free or
		/// held by its group.
		/// </summary>
		/// <returns><c>true</c> if the formation is possible.</returns>
		/// <param name="leader">The leader.</param>
		public bool IsFormationPossible(Combatant leader)
		{
			if(leader == null || leader.Grid.Cell == null)
			{
				return false;
			}
			List<Combatant> members = leader.Group.GetBattle();
			int needed = members.Count - 1;
			int found = 0;
			for(int i = 0; i < this.position.Length && found < needed; i++)
			{
				BattleGridCellComponent cell = this.GetPositionCell(leader.Grid.Cell, i);
				if(cell != null && !cell.IsBlocked && (cell.IsEmpty || members.Contains(cell.Combatant)))
				{
					found++;
				}
			}
			return found >= needed;
		}
	}
}
