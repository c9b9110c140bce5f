using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A battle grid in the scene: its cells are created as child objects on a square or
	/// hexagonal layout.
	/// </summary>
	public class BattleGridComponent : MonoBehaviour
	{
		/// <summary>
		/// The number of cells in x direction.
		/// </summary>
		public int width = 8;

		/// <summary>
		/// The number of cells in z direction.
		/// </summary>
		public int length = 8;

		/// <summary>
		/// The size of a cell.
		/// </summary>
		public float cellSize = 1;

		/// <summary>
		/// The cells in the first columns where the player group is placed.
		/// </summary>
		public int playerDeploymentColumns = 2;

		/// <summary>
		/// The cells in the last columns where enemies are placed.
		/// </summary>
		public int enemyDeploymentColumns = 2;

		/// <summary>
		/// The prefab shown on each cell.
		/// </summary>
		public GameObject cellPrefab;

		private List<BattleGridCellComponent> cells = new List<BattleGridCellComponent>();

		private Dictionary<CubeCoord, BattleGridCellComponent> cellMap = new Dictionary<CubeCoord, BattleGridCellComponent>();

		private List<GameObject> prefabs = new List<GameObject>();

		/// <summary>
		/// Creates the cells.
		/// </summary>
		public void Awake()
		{
			this.CreateCells();
		}

		/// <summary>
		/// Gets the cells of the grid.
		/// </summary>
		public List<BattleGridCellComponent> Cells
		{
			get { return this.cells; }
		}

		/// <summary>
		/// Creates the cells of the grid (again).
		/// </summary>
		public void CreateCells()
		{
			for(int i = 0; i < this.cells.Count; i++)
			{
				if(this.cells[i] != null)
				{
					Object.Destroy(this.cells[i].gameObject);
				}
			}
			this.cells.Clear();
			this.cellMap.Clear();
			bool square = ORK.BattleSystem.gridSettings.IsSquare;
			for(int row = 0; row < this.length; row++)
			{
				for(int column = 0; column < this.width; column++)
				{
					CubeCoord coord;
					Vector3 position;
					if(square)
					{
						coord = new CubeCoord(column, row, 0);
						position = new Vector3(column * this.cellSize, 0, row * this.cellSize);
					}
					else
					{
						int x = column - (row - (row & 1)) / 2;
						coord = new CubeCoord(x, row, -x - row);
						position = new Vector3((column + 0.5f * (row & 1)) * this.cellSize, 0,
							row * this.cellSize * 0.866f);
					}
					GameObject cellObject = new GameObject("Cell " + coord.ToString());
					cellObject.transform.SetParent(this.transform);
					cellObject.transform.localPosition = position;
					BattleGridCellComponent cell = cellObject.AddComponent<BattleGridCellComponent>();
					cell.Init(this, coord);
					if(column < this.playerDeploymentColumns)
					{
						cell.deployment = GridDeploymentType.Player;
					}
					else if(column >= this.width - this.enemyDeploymentColumns)
					{
						cell.deployment = GridDeploymentType.Enemy;
					}
					this.cells.Add(cell);
					this.cellMap[coord] = cell;
				}
			}
		}

		/// <summary>
		/// Gets the cell at a coordinate.
		/// </summary>
		/// <returns>The cell, or <c>null</c>.</returns>
		/// <param name="coord">The coordinate.</param>
		public BattleGridCellComponent GetCell(CubeCoord coord)
		{
			BattleGridCellComponent cell = null;
			this.cellMap.TryGetValue(coord, out cell);
			return cell;
		}

		/// <summary>
		/// Gets the neighbour cells of a cell.
		/// </summary>
		/// <returns>The neighbours.</returns>
		/// <param name="cell">The cell.</param>
		public List<BattleGridCellComponent> GetNeighbours(BattleGridCellComponent cell)
		{
			List<BattleGridCellComponent> list = new List<BattleGridCellComponent>();
			CubeCoord[] offsets = ORK.BattleSystem.gridSettings.IsSquare ?
				new CubeCoord[] {
					new CubeCoord(1, 0, 0), new CubeCoord(-1, 0, 0), new CubeCoord(0, 1, 0), new CubeCoord(0, -1, 0),
					new CubeCoord(1, 1, 0), new CubeCoord(-1, -1, 0), new CubeCoord(1, -1, 0), new CubeCoord(-1, 1, 0)} :
				new CubeCoord[] {
					new CubeCoord(1, -1, 0), new CubeCoord(-1, 1, 0), new CubeCoord(1, 0, -1),
					new CubeCoord(-1, 0, 1), new CubeCoord(0, 1, -1), new CubeCoord(0, -1, 1)};
			for(int i = 0; i < offsets.Length; i++)
			{
				BattleGridCellComponent neighbour = this.GetCell(cell.CubeCoord + offsets[i]);
				if(neighbour != null)
				{
					list.Add(neighbour);
				}
			}
			return list;
		}

		/// <summary>
		/// Gets the cell nearest to a position.
		/// </summary>
		/// <returns>The cell, or <c>null</c>.</returns>
		/// <param name="position">The position.</param>
		/// <param name="maxDistance">The maximum distance to the position.</param>
		/// <param name="check">Only cells passing the check are used, <c>null</c> uses all.</param>
		public BattleGridCellComponent GetNearestCell(Vector3 position, float maxDistance, GridCellCheck check)
		{
			BattleGridCellComponent nearest = null;
			float distance = maxDistance;
			for(int i = 0; i < this.cells.Count; i++)
			{
				if(check == null || check(this.cells[i]))
				{
					float d = Vector3.Distance(position, this.cells[i].transform.position);
					if(d <= distance)
					{
						distance = d;
						nearest = this.cells[i];
					}
				}
			}
			return nearest;
		}

		/// <summary>
		/// Gets the empty cell nearest to a combatant.
		/// </summary>
		/// <returns>The cell, or <c>null</c>.</returns>
		/// <param name="combatant">The combatant.</param>
		public BattleGridCellComponent GetNearestFreeCell(Combatant combatant)
		{
			return this.GetNearestCell(this.GetPosition(combatant), Mathf.Infinity,
				cell => !cell.IsBlocked && (cell.IsEmpty || cell.Combatant == combatant));
		}

		/// <summary>
		/// Gets the deployment cell of the combatant's side nearest to it.
		/// </summary>
		/// <returns>The cell, or <c>null</c>.</returns>
		/// <param name="combatant">The combatant.</param>
		/// <param name="onlyEmpty">Only empty cells are used.</param>
		public BattleGridCellComponent GetNearestDeploymentCell(Combatant combatant, bool onlyEmpty)
		{
			GridDeploymentType side = combatant.Group == ORK.Game.ActiveGroup ||
				!combatant.IsEnemy(ORK.Game.ActiveGroup.Leader) ?
				GridDeploymentType.Player : GridDeploymentType.Enemy;
			return this.GetNearestCell(this.GetPosition(combatant), Mathf.Infinity,
				cell => cell.deployment == side && !cell.IsBlocked &&
					(!onlyEmpty || cell.IsEmpty || cell.Combatant == combatant));
		}

		private Vector3 GetPosition(Combatant combatant)
		{
			return combatant.GameObject != null ? combatant.GameObject.transform.position : this.transform.position;
		}

		/// <summary>
		/// Shows the cell prefabs.
		/// </summary>
		public void ShowGridPrefabs()
		{
			this.RemoveGridPrefabs();
			if(this.cellPrefab != null)
			{
				for(int i = 0; i < this.cells.Count; i++)
				{
					GameObject prefab = (GameObject)Object.Instantiate(this.cellPrefab,
						this.cells[i].transform.position, this.cells[i].transform.rotation);
					prefab.transform.SetParent(this.cells[i].transform);
					this.prefabs.Add(prefab);
				}
			}
		}

		/// <summary>
		/// Hides the cell prefabs.
		/// </summary>
		public void HideGridPrefabs()
		{
			for(int i = 0; i < this.prefabs.Count; i++)
			{
				if(this.prefabs[i] != null)
				{
					this.prefabs[i].SetActive(false);
				}
			}
		}

		/// <summary>
		/// Removes the cell prefabs.
		/// </summary>
		public void RemoveGridPrefabs()
		{
			for(int i = 0; i < this.prefabs.Count; i++)
			{
				if(this.prefabs[i] != null)
				{
					Object.Destroy(this.prefabs[i]);
				}
			}
			this.prefabs.Clear();
		}
	}
}
