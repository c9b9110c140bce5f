using System.Collections.Generic;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// The cells of a range on a battle grid: a distance range or a shape mask around an origin cell.
	/// </summary>
	public class GridRangeSetting : BaseData
	{
		/// <summary>
		/// The shape of the range.
		/// </summary>
		[ORKEditorHelp("Grid Shape", "Select the shape of the range:\n- Range: All cells within the distance.\n- Mask: The selected cells of a mask.", "")]
		[ORKEditorInfo(callbackAfter = "editor:GridShapeMask")]
		public GridShapeType gridShapeType = GridShapeType.Range;

		/// <summary>
		/// The distance range.
		/// </summary>
		public GridRange gridRange = new GridRange();

		/// <summary>
		/// The shape mask.
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public GridShapeMask gridShapeMask = new GridShapeMask();

		/// <summary>
		/// The origin cell is part of the range.
		/// </summary>
		[ORKEditorHelp("Include Origin", "The origin cell is part of the range.", "")]
		public bool includeOrigin = true;

		/// <summary>
		/// The mask turns with the direction the combatant faces.
		/// </summary>
		[ORKEditorHelp("Local Space", "The grid mask turns with the direction the combatant faces.", "")]
		[ORKEditorLayout("gridShapeType", GridShapeType.Mask, endCheckGroup = true)]
		public bool inLocalSpace = false;

		/// <summary>
		/// Creates the settings.
		/// </summary>
		public GridRangeSetting()
		{
		}

		/// <summary>
		/// Gets if the mask turns with the direction the combatant faces.
		/// </summary>
		public bool InLocalSpace
		{
			get { return GridShapeType.Mask == this.gridShapeType && this.inLocalSpace; }
		}

		/// <summary>
		/// Checks if a cell is in range of an origin cell.
		/// </summary>
		/// <returns><c>true</c> if in range.</returns>
		/// <param name="origin">The origin cell.</param>
		/// <param name="cell">The cell.</param>
		/// <param name="direction">The direction the mask is turned by, -1 for none.</param>
		public bool InRange(BattleGridCellComponent origin, BattleGridCellComponent cell, int direction)
		{
			if(origin == null || cell == null)
			{
				return false;
			}
			if(origin == cell)
			{
				return this.includeOrigin;
			}
			if(GridShapeType.Mask == this.gridShapeType)
			{
				CubeCoord relative = new CubeCoord(cell.CubeCoord.x - origin.CubeCoord.x,
					cell.CubeCoord.y - origin.CubeCoord.y, cell.CubeCoord.z - origin.CubeCoord.z);
				if(this.gridShapeMask.CoordCount > 0)
				{
					return this.gridShapeMask.Contains(relative, this.inLocalSpace && direction > 0 ? direction : 0);
				}
				return false;
			}
			return this.gridRange.InRange(origin.CubeCoord, cell.CubeCoord);
		}

		/// <summary>
		/// Gets the cells in range of the cell an origin combatant stands on.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="origin">The origin combatant.</param>
		/// <param name="direction">The direction the mask is turned by, -1 for none.</param>
		/// <param name="list">The list the cells are added to.</param>
		public void GetCells(Combatant user, Combatant origin, int direction, ref List<BattleGridCellComponent> list)
		{
			if(origin != null)
			{
				this.GetCells(user, origin.Grid.Cell, direction, ref list);
			}
		}

		/// <summary>
		/// Gets the cells in range of an origin cell.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="origin">The origin cell.</param>
		/// <param name="direction">The direction the mask is turned by, -1 for none.</param>
		/// <param name="list">The list the cells are added to.</param>
		public void GetCells(Combatant user, BattleGridCellComponent origin, int direction, ref List<BattleGridCellComponent> list)
		{
			if(origin != null && origin.Grid != null)
			{
				List<BattleGridCellComponent> cells = origin.Grid.Cells;
				for(int i = 0; i < cells.Count; i++)
				{
					if(!list.Contains(cells[i]) && this.InRange(origin, cells[i], direction))
					{
						list.Add(cells[i]);
					}
				}
			}
		}

		/// <summary>
		/// Gets the cells in range of an origin cell that pass a check.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="origin">The origin cell.</param>
		/// <param name="direction">The direction the mask is turned by, -1 for none.</param>
		/// <param name="check">Only cells passing the check are added, <c>null</c> adds all.</param>
		/// <param name="excludeOrigin">The origin cell isn't added.</param>
		/// <param name="list">The list the cells are added to.</param>
		public void GetCells(Combatant user, BattleGridCellComponent origin, int direction, GridCellCheck check,
			bool excludeOrigin, ref List<BattleGridCellComponent> list)
		{
			List<BattleGridCellComponent> cells = new List<BattleGridCellComponent>();
			this.GetCells(user, origin, direction, ref cells);
			for(int i = 0; i < cells.Count; i++)
			{
				if((!excludeOrigin || cells[i] != origin) && !list.Contains(cells[i]) &&
					(check == null || check(cells[i])))
				{
					list.Add(cells[i]);
				}
			}
		}

		/// <summary>
		/// Checks if all cells a combatant of this size occupies on a cell exist and pass a check.
		/// </summary>
		/// <returns><c>true</c> if all cells pass.</returns>
		/// <param name="user">The combatant.</param>
		/// <param name="origin">The cell the combatant stands on.</param>
		/// <param name="direction">The direction the combatant faces.</param>
		/// <param name="check">The check.</param>
		public bool CheckSizeCells(Combatant user, BattleGridCellComponent origin, int direction, GridCellCheck check)
		{
			if(origin == null || origin.Grid == null)
			{
				return false;
			}
			List<CubeCoord> coords = new List<CubeCoord>();
			if(GridShapeType.Mask == this.gridShapeType)
			{
				int turns = this.inLocalSpace && direction > 0 ? direction : 0;
				for(int i = 0; i < this.gridShapeMask.CoordCount; i++)
				{
					coords.Add(this.gridShapeMask.GetRotatedCoord(i, turns));
				}
			}
			else
			{
				int max = this.gridRange.maxRange;
				bool square = ORK.BattleSystem.gridSettings.IsSquare;
				CubeCoord zero = new CubeCoord(0, 0, 0);
				for(int x = -max; x <= max; x++)
				{
					for(int y = -max; y <= max; y++)
					{
						CubeCoord coord = square ? new CubeCoord(x, y, 0) : new CubeCoord(x, y, -x - y);
						if(this.gridRange.InRange(zero, coord))
						{
							coords.Add(coord);
						}
					}
				}
			}
			for(int i = 0; i < coords.Count; i++)
			{
				if(coords[i].x != 0 || coords[i].y != 0 || coords[i].z != 0)
				{
					BattleGridCellComponent cell = origin.Grid.GetCell(origin.CubeCoord + coords[i]);
					if(cell == null || (check != null && !check(cell)))
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Gets the combatants on the cells in range of an origin combatant.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="origin">The origin combatant.</param>
		/// <param name="direction">The direction the mask is turned by, -1 for none.</param>
		/// <param name="list">The list the combatants are added to.</param>
		public void GetCellCombatants(Combatant user, Combatant origin, int direction, ref List<Combatant> list)
		{
			if(origin != null)
			{
				this.GetCellCombatants(user, origin, origin.Grid.Cell, direction, ref list);
			}
		}

		/// <summary>
		/// Gets the combatants on the cells in range of an origin cell.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="origin">The origin combatant.</param>
		/// <param name="originCell">The origin cell.</param>
		/// <param name="direction">The direction the mask is turned by, -1 for none.</param>
		/// <param name="list">The list the combatants are added to.</param>
		public void GetCellCombatants(Combatant user, Combatant origin, BattleGridCellComponent originCell, int direction, ref List<Combatant> list)
		{
			List<BattleGridCellComponent> cells = new List<BattleGridCellComponent>();
			this.GetCells(user, originCell, direction, ref cells);
			for(int i = 0; i < cells.Count; i++)
			{
				if(cells[i].Combatant != null && !list.Contains(cells[i].Combatant))
				{
					list.Add(cells[i].Combatant);
				}
			}
		}
	}
}
