using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Finds the cheapest paths of a combatant on the battle grid (the move costs of the cells' types).
	/// </summary>
	public class GridPathFinder
	{
		private Combatant user;

		private Dictionary<BattleGridCellComponent, BattleGridCellComponent> previous = new Dictionary<BattleGridCellComponent, BattleGridCellComponent>();

		private Dictionary<BattleGridCellComponent, float> cost = new Dictionary<BattleGridCellComponent, float>();

		/// <summary>
		/// Creates a path finder.
		/// </summary>
		public GridPathFinder()
		{
		}

		/// <summary>
		/// Finds the paths from the user's cell to all cells it can reach within a move cost.
		/// </summary>
		/// <param name="user">The combatant.</param>
		/// <param name="maxCost">The maximum move cost, negative for no limit.</param>
		public void CreatePaths(Combatant user, float maxCost)
		{
			this.user = user;
			this.previous.Clear();
			this.cost.Clear();
			BattleGridCellComponent start = user != null ? user.Grid.Cell : null;
			if(start == null || start.Grid == null)
			{
				return;
			}
			Queue<BattleGridCellComponent> queue = new Queue<BattleGridCellComponent>();
			this.cost[start] = 0;
			queue.Enqueue(start);
			while(queue.Count > 0)
			{
				BattleGridCellComponent cell = queue.Dequeue();
				List<BattleGridCellComponent> neighbours = start.Grid.GetNeighbours(cell);
				for(int i = 0; i < neighbours.Count; i++)
				{
					BattleGridCellComponent next = neighbours[i];
					if(!next.IsBlocked &&
						(next.IsEmpty || next.Combatant == user || !next.Combatant.IsEnemy(user)))
					{
						float nextCost = this.cost[cell] + next.Settings.GetMoveCost(user, next, null);
						float oldCost;
						if((maxCost < 0 || nextCost <= maxCost) &&
							(!this.cost.TryGetValue(next, out oldCost) || nextCost < oldCost))
						{
							this.cost[next] = nextCost;
							this.previous[next] = cell;
							queue.Enqueue(next);
						}
					}
				}
			}
		}

		/// <summary>
		/// Finds the path from the user's cell to a cell.
		/// </summary>
		/// <param name="user">The combatant.</param>
		/// <param name="target">The cell.</param>
		public void CreatePathTo(Combatant user, BattleGridCellComponent target)
		{
			this.CreatePaths(user, -1);
		}

		/// <summary>
		/// Gets the cells reached (that a combatant can stand on), without the start cell.
		/// </summary>
		/// <returns>The cells.</returns>
		public List<BattleGridCellComponent> GetReachableCells()
		{
			List<BattleGridCellComponent> list = new List<BattleGridCellComponent>();
			foreach(BattleGridCellComponent cell in this.previous.Keys)
			{
				if(cell.IsEmpty)
				{
					list.Add(cell);
				}
			}
			return list;
		}

		/// <summary>
		/// Gets the move cost to a cell.
		/// </summary>
		/// <returns>The cost, -1 if the cell can't be reached.</returns>
		/// <param name="cell">The cell.</param>
		public float GetCost(BattleGridCellComponent cell)
		{
			float value = -1;
			if(cell != null && !this.cost.TryGetValue(cell, out value))
			{
				value = -1;
			}
			return value;
		}

		/// <summary>
		/// Adds the path to a cell (without the start cell) to a list.
		/// </summary>
		/// <param name="target">The cell.</param>
		/// <param name="list">The list.</param>
		public void GetPath(BattleGridCellComponent target, ref List<BattleGridCellComponent> list)
		{
			List<BattleGridCellComponent> path = new List<BattleGridCellComponent>();
			BattleGridCellComponent cell = target;
			while(cell != null && this.previous.ContainsKey(cell))
			{
				path.Insert(0, cell);
				cell = this.previous[cell];
			}
			for(int i = 0; i < path.Count; i++)
			{
				if(!list.Contains(path[i]))
				{
					list.Add(path[i]);
				}
			}
		}

		/// <summary>
		/// Adds the combatants on the path to a cell to a list.
		/// </summary>
		/// <param name="target">The cell.</param>
		/// <param name="list">The list.</param>
		public void GetCombatantsOnPath(BattleGridCellComponent target, ref List<Combatant> list)
		{
			List<BattleGridCellComponent> path = new List<BattleGridCellComponent>();
			this.GetPath(target, ref path);
			for(int i = 0; i < path.Count; i++)
			{
				if(path[i].Combatant != null && path[i].Combatant != this.user && !list.Contains(path[i].Combatant))
				{
					list.Add(path[i].Combatant);
				}
			}
		}
	}
}
