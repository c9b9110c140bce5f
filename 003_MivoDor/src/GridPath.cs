using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The path of a grid move: the cells a combatant moves along and the move cost.
	/// </summary>
	public class GridPath
	{
		private Combatant user;

		private List<BattleGridCellComponent> path;

		private float moveCost;

		private bool costConsumed = false;

		/// <summary>
		/// Creates a path.
		/// </summary>
		/// <param name="user">The moving combatant.</param>
		/// <param name="path">The cells of the path (without the start cell).</param>
		/// <param name="moveCost">The move cost of the path.</param>
		public GridPath(Combatant user, List<BattleGridCellComponent> path, float moveCost)
		{
			this.user = user;
			this.path = path != null ? path : new List<BattleGridCellComponent>();
			this.moveCost = moveCost;
		}

		/// <summary>
		/// Gets the moving combatant.
		/// </summary>
		public Combatant User
		{
			get { return this.user; }
		}

		/// <summary>
		/// Checks if the path starts next to the user's cell.
		/// </summary>
		/// <returns><c>true</c> if the path can be used.</returns>
		public bool CheckValidStart()
		{
			return this.user != null && this.user.Grid.Cell != null && this.path.Count > 0 &&
				this.path[0] != null &&
				this.user.Grid.Cell.CubeCoord.Distance(this.path[0].CubeCoord, false) <= 1;
		}

		/// <summary>
		/// Uses up the move range of the user (once).
		/// </summary>
		public void ConsumeMoveCost()
		{
			if(!this.costConsumed && this.user != null)
			{
				this.costConsumed = true;
				this.user.Battle.GridMoveRange -= this.moveCost;
			}
		}

		/// <summary>
		/// Ends the path: the user is placed on the last cell.
		/// </summary>
		public void End()
		{
			if(this.user != null && this.path.Count > 0)
			{
				BattleGridCellComponent last = this.path[this.path.Count - 1];
				if(last != null && (last.IsEmpty || last.Combatant == this.user))
				{
					this.user.Grid.Cell = last;
				}
			}
			this.path.Clear();
		}

		/// <summary>
		/// Gets the next cell of the path.
		/// </summary>
		/// <returns>The cell, or <c>null</c>.</returns>
		/// <param name="remove">The cell is removed from the path.</param>
		public BattleGridCellComponent GetNextPathCell(bool remove)
		{
			if(this.path.Count > 0)
			{
				BattleGridCellComponent cell = this.path[0];
				if(remove)
				{
					this.path.RemoveAt(0);
				}
				return cell;
			}
			return null;
		}

		/// <summary>
		/// Gets the last cell of the path.
		/// </summary>
		/// <returns>The cell, or <c>null</c>.</returns>
		/// <param name="remove">The path is emptied.</param>
		public BattleGridCellComponent GetLastPathCell(bool remove)
		{
			if(this.path.Count > 0)
			{
				BattleGridCellComponent cell = this.path[this.path.Count - 1];
				if(remove)
				{
					this.path.Clear();
				}
				return cell;
			}
			return null;
		}

		/// <summary>
		/// Gets the remaining cells of the path.
		/// </summary>
		/// <returns>The cells.</returns>
		/// <param name="remove">The path is emptied.</param>
		public List<BattleGridCellComponent> GetRemainingPath(bool remove)
		{
			List<BattleGridCellComponent> list = new List<BattleGridCellComponent>(this.path);
			if(remove)
			{
				this.path.Clear();
			}
			return list;
		}

		/// <summary>
		/// Gets the number of remaining cells.
		/// </summary>
		/// <returns>The number of cells.</returns>
		public int GetRemainingPathLength()
		{
			return this.path.Count;
		}

		/// <summary>
		/// Gets the combatants on the next cell.
		/// </summary>
		/// <returns>The combatants.</returns>
		/// <param name="ignoreUser">The user isn't added.</param>
		/// <param name="remove">The cell is removed from the path.</param>
		public List<Combatant> GetNextPathCellCombatants(bool ignoreUser, bool remove)
		{
			List<BattleGridCellComponent> cells = new List<BattleGridCellComponent>();
			BattleGridCellComponent cell = this.GetNextPathCell(remove);
			if(cell != null)
			{
				cells.Add(cell);
			}
			return this.GetCombatants(cells, ignoreUser);
		}

		/// <summary>
		/// Gets the combatants on the last cell.
		/// </summary>
		/// <returns>The combatants.</returns>
		/// <param name="ignoreUser">The user isn't added.</param>
		/// <param name="remove">The path is emptied.</param>
		public List<Combatant> GetLastPathCellCombatants(bool ignoreUser, bool remove)
		{
			List<BattleGridCellComponent> cells = new List<BattleGridCellComponent>();
			BattleGridCellComponent cell = this.GetLastPathCell(remove);
			if(cell != null)
			{
				cells.Add(cell);
			}
			return this.GetCombatants(cells, ignoreUser);
		}

		/// <summary>
		/// Gets the combatants on the remaining cells.
		/// </summary>
		/// <returns>The combatants.</returns>
		/// <param name="ignoreUser">The user isn't added.</param>
		/// <param name="remove">The path is emptied.</param>
		public List<Combatant> GetRemainingPathCombatants(bool ignoreUser, bool remove)
		{
			return this.GetCombatants(this.GetRemainingPath(remove), ignoreUser);
		}

		private List<Combatant> GetCombatants(List<BattleGridCellComponent> cells, bool ignoreUser)
		{
			List<Combatant> list = new List<Combatant>();
			for(int i = 0; i < cells.Count; i++)
			{
				if(cells[i] != null && cells[i].Combatant != null &&
					(!ignoreUser || cells[i].Combatant != this.user) &&
					!list.Contains(cells[i].Combatant))
				{
					list.Add(cells[i].Combatant);
				}
			}
			return list;
		}

		/// <summary>
		/// Removes cells from the path.
		/// </summary>
		/// <param name="selection">The next, last or all cells.</param>
		public void RemoveCell(GridPathCellSelection selection)
		{
			if(this.path.Count > 0)
			{
				if(GridPathCellSelection.Next == selection)
				{
					this.path.RemoveAt(0);
				}
				else if(GridPathCellSelection.Last == selection)
				{
					this.path.RemoveAt(this.path.Count - 1);
				}
				else
				{
					this.path.Clear();
				}
			}
		}
	}
}
