using UnityEngine;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Grid shape mask.
	/// </summary>
	public class GridShapeMask : BaseData
	{
		//
		// Fields
		//
		private List<CubeCoord> enabledCoords;
		/// <summary>
		/// Lookup set of the selected coordinates, built together with enabledCoords so both always
		/// hold the same cells.
		/// </summary>
		private HashSet<CubeCoord> hashCoords;
		/// <summary>
		/// Rotated coordinate lists keyed by turn count, filled lazily the first time each turn
		/// count is asked for.
		/// </summary>
		private Dictionary<int,List<CubeCoord>> rotatedCoords;
		
		/// <summary>
		/// The range.
		/// </summary>
		public int range = 1;
		
		/// <summary>
		/// The cell.
		/// </summary>
		public GridShapeCell[] cell = new GridShapeCell[0];

		//
		// Constructors
		//
		public GridShapeMask()
		{
			this.Create(1);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GridShapeMask"/> class.
		/// </summary>
		/// <param name="range">Range.</param>
		public GridShapeMask(int range)
		{
			this.Create(range);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.GridShapeMask"/> class with the cells of a grid range.
		/// </summary>
		/// <param name="range">Range.</param>
		public GridShapeMask(GridRange range) : this(range.maxRange)
		{
		}
		
		public int CoordCount
		{
			get
			{	
				// The cached lists are built on first read and never rebuilt, so cells selected or
				// created later are not picked up. Read this property before GetRotatedCoord or
				// Contains, which expect the caches to exist.
				if (this.enabledCoords == null)
				{
					this.enabledCoords = new List<CubeCoord>();
					this.hashCoords = new HashSet<CubeCoord>();
					this.rotatedCoords = new Dictionary<int, List<CubeCoord>>();
					
					if (this.cell != null)
					{
						for (int i = 0; i < this.cell.Length; i++)
						{
							if (this.cell[i] != null && this.cell[i].selected)
							{
								this.enabledCoords.Add(this.cell[i].coord);
								this.hashCoords.Add(this.cell[i].coord);
							}
						}
					}
				}
				
				return this.enabledCoords.Count;
			}
		}
		
		//
		// Methods
		//
		public CubeCoord GetRotatedCoord(int index, int turns)
		{
			if (turns == 0)
			{
				// An index must be below CoordCount; zero turns reads the unrotated list directly.
				return this.enabledCoords[index];
			}
			else
			{
				List<CubeCoord> coords;
				if (!this.rotatedCoords.TryGetValue(turns, out coords))
				{
					coords = new List<CubeCoord>();
					
					for (int i = 0; i < this.enabledCoords.Count; i++)
					{
						coords.Add(this.enabledCoords[i].Rotate(turns));
					}
					
					// Each turn count is cached separately, so turns 1 and 7 each build their own
					// list even if they describe the same rotation.
					this.rotatedCoords.Add(turns, coords);
				}
				
				return coords[index];
			}
		}
		
		/// <summary>
		/// Contains the specified coordinate.
		/// </summary>
		/// <param name="coord">Coordinate.</param>
		public bool Contains(CubeCoord coord)
		{
			return this.hashCoords.Contains(coord);
		}
		
		public bool Contains(CubeCoord coord, int turns)
		{
			if (turns == 0)
			{
				return this.hashCoords.Contains(coord);
			}
			else
			{
				List<CubeCoord> coords;
				if (!this.rotatedCoords.TryGetValue(turns, out coords))
				{
					coords = new List<CubeCoord>();
					
					for (int i = 0; i < this.enabledCoords.Count; i++)
					{
						coords.Add(this.enabledCoords[i].Rotate(turns));
					}
					
					this.rotatedCoords.Add(turns, coords);
				}
				
				// Rotated lookups search a list, so they cost time proportional to the number of
				// selected cells rather than a hash lookup.
				return coords.Contains(coord);
			}
		}
		
		/// <summary>
		/// Create the specified range.
		/// </summary>
		/// <param name="range">Range.</param>
		public void Create(int range)
		{
			this.range = range;
			
			if (ORK.BattleSystem.gridSettings.type == BattleGridType.Square)
			{
				// Square grids use a full block around the center, e.g. range 2 gives a width of 5
				// and 25 cells with z always 0.
				int width = this.range * 2 + 1;
				this.cell = new GridShapeCell[width * width];
				int index = 0;
				for (int x = -this.range; x <= this.range; x++)
				{
					for (int y = -this.range; y <= this.range; y++)
					{
						this.cell[index++] = new GridShapeCell(new CubeCoord(x, y, 0));
					}
				}
			}
			else if (BattleGridType.Hexagonal == ORK.BattleSystem.gridSettings.type)
			{
				List<GridShapeCell> cells = new List<GridShapeCell>();
				for (int x = -range; x <= range; x++)
				{
					// Hex grids keep only cells within range in cube distance, where x + y + z =
					// 0. For example, range 1 gives 7 cells and range 2 gives 19.
					int lowY = Mathf.Max(-range, -x - range);
					int highY = Mathf.Min(range, -x + range);
					for (int y = lowY; y <= highY; y++)
					{
						cells.Add(new GridShapeCell(new CubeCoord(x, y, -x -y)));
					}
				}
				
				this.cell = cells.ToArray();
			}
		}
		
		/// <summary>
		/// Selects/Deselects all cells.
		/// </summary>
		/// <param name="state">If set to <c>true</c> selects all, deselect.</param>
		public void SelectAll(bool state)
		{
			for (int i = 0; i < this.cell.Length; i++)
			{
				if (this.cell[i] != null)
				{
					this.cell[i].selected = state;
				}
			}
		}
	}
}
