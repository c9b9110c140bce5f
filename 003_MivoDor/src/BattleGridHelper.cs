using System.Collections.Generic;
using UnityEngine;
using MivoDor.Behaviours;

namespace MivoDor
{
	/// <summary>
	/// Helper functions of battle grid cells: finding cells on objects, highlights, cell types and
	/// rotations snapped to grid directions.
	/// </summary>
	public static class BattleGridHelper
	{
		/// <summary>
		/// Gets the cell of a game object (the cell itself or the cell a combatant stands on).
		/// </summary>
		/// <returns>The cell, or <c>null</c>.</returns>
		/// <param name="gameObject">The game object.</param>
		public static BattleGridCellComponent GetCell(GameObject gameObject)
		{
			if(gameObject != null)
			{
				BattleGridCellComponent cell = gameObject.GetComponent<BattleGridCellComponent>();
				if(cell == null)
				{
					Combatant combatant = ComponentHelper.GetCombatant(gameObject);
					if(combatant != null)
					{
						cell = combatant.Grid.Cell;
					}
				}
				return cell;
			}
			return null;
		}

		/// <summary>
		/// Gets the cell of the first game object that has one.
		/// </summary>
		/// <returns>The cell, or <c>null</c>.</returns>
		/// <param name="list">The game objects.</param>
		public static BattleGridCellComponent GetCell(List<GameObject> list)
		{
			if(list != null)
			{
				for(int i = 0; i < list.Count; i++)
				{
					BattleGridCellComponent cell = GetCell(list[i]);
					if(cell != null)
					{
						return cell;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the cells of game objects.
		/// </summary>
		/// <returns>The cells.</returns>
		/// <param name="list">The game objects.</param>
		public static List<BattleGridCellComponent> GetCells(List<GameObject> list)
		{
			List<BattleGridCellComponent> cells = new List<BattleGridCellComponent>();
			if(list != null)
			{
				for(int i = 0; i < list.Count; i++)
				{
					BattleGridCellComponent cell = GetCell(list[i]);
					if(cell != null && !cells.Contains(cell))
					{
						cells.Add(cell);
					}
				}
			}
			return cells;
		}

		/// <summary>
		/// Highlights a cell.
		/// </summary>
		/// <param name="cell">The cell.</param>
		/// <param name="type">The highlight.</param>
		public static void Highlight(BattleGridCellComponent cell, GridHighlightType type)
		{
			if(cell != null)
			{
				cell.Highlight(type);
			}
		}

		/// <summary>
		/// Highlights cells.
		/// </summary>
		/// <param name="cells">The cells.</param>
		/// <param name="type">The highlight.</param>
		public static void Highlight(List<BattleGridCellComponent> cells, GridHighlightType type)
		{
			if(cells != null)
			{
				for(int i = 0; i < cells.Count; i++)
				{
					Highlight(cells[i], type);
				}
			}
		}

		/// <summary>
		/// Stops a highlight of a cell.
		/// </summary>
		/// <param name="cell">The cell.</param>
		/// <param name="type">The highlight.</param>
		public static void StopHighlight(BattleGridCellComponent cell, GridHighlightType type)
		{
			if(cell != null)
			{
				cell.StopHighlight(type);
			}
		}

		/// <summary>
		/// Stops a highlight of cells.
		/// </summary>
		/// <param name="cells">The cells.</param>
		/// <param name="type">The highlight.</param>
		public static void StopHighlight(List<BattleGridCellComponent> cells, GridHighlightType type)
		{
			if(cells != null)
			{
				for(int i = 0; i < cells.Count; i++)
				{
					StopHighlight(cells[i], type);
				}
			}
		}

		/// <summary>
		/// Checks if a cell is of a cell type.
		/// </summary>
		/// <returns><c>true</c> if the cell is of the type.</returns>
		/// <param name="cell">The cell.</param>
		/// <param name="cellTypeID">The cell type.</param>
		public static bool IsCellType(BattleGridCellComponent cell, int cellTypeID)
		{
			return cell != null && cell.cellTypeID == cellTypeID;
		}

		/// <summary>
		/// Checks if a cell is of one of the cell types.
		/// </summary>
		/// <returns><c>true</c> if the cell is of one of the types.</returns>
		/// <param name="cell">The cell.</param>
		/// <param name="cellTypes">The cell types.</param>
		public static bool IsCellType(BattleGridCellComponent cell, int[] cellTypes)
		{
			if(cell != null && cellTypes != null)
			{
				for(int i = 0; i < cellTypes.Length; i++)
				{
					if(cell.cellTypeID == cellTypes[i])
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Checks if a cell is empty and not blocked.
		/// </summary>
		/// <returns><c>true</c> if empty and not blocked.</returns>
		/// <param name="cell">The cell.</param>
		public static bool IsEmptyCell(BattleGridCellComponent cell)
		{
			return cell != null && cell.IsEmpty && !cell.IsBlocked;
		}

		/// <summary>
		/// Checks if a cell isn't blocked.
		/// </summary>
		/// <returns><c>true</c> if not blocked.</returns>
		/// <param name="cell">The cell.</param>
		public static bool IsUnblockedCell(BattleGridCellComponent cell)
		{
			return cell != null && !cell.IsBlocked;
		}

		/// <summary>
		/// Gets the Y rotation from a combatant towards a position, snapped to a grid direction.
		/// </summary>
		/// <returns>The Y rotation.</returns>
		/// <param name="combatant">The combatant.</param>
		/// <param name="position">The position.</param>
		/// <param name="allowDiagonal">Diagonal directions are allowed on square grids.</param>
		public static float GetPositionRotation(Combatant combatant, Vector3 position, bool allowDiagonal)
		{
			Vector3 origin = combatant.GameObject != null ? combatant.GameObject.transform.position : Vector3.zero;
			Vector3 direction = position - origin;
			float angle = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
			return SnapAngle(angle, allowDiagonal);
		}

		/// <summary>
		/// Gets the Y rotation of an object snapped to the nearest grid direction.
		/// </summary>
		/// <returns>The Y rotation.</returns>
		/// <param name="gameObject">The game object.</param>
		/// <param name="type">How the rotation is snapped.</param>
		/// <param name="allowDiagonal">Diagonal directions are allowed on square grids.</param>
		public static float GetDirectionRotation(GameObject gameObject, GridDirectionRotationType type, bool allowDiagonal)
		{
			return SnapAngle(gameObject.transform.eulerAngles.y, allowDiagonal);
		}

		/// <summary>
		/// Rotates a combatant towards a position, snapped to a grid direction.
		/// </summary>
		/// <param name="combatant">The combatant.</param>
		/// <param name="position">The position.</param>
		/// <param name="allowDiagonal">Diagonal directions are allowed on square grids.</param>
		public static void RotateToPosition(Combatant combatant, Vector3 position, bool allowDiagonal)
		{
			if(combatant != null && combatant.GameObject != null)
			{
				Vector3 rotation = combatant.GameObject.transform.eulerAngles;
				rotation.y = GetPositionRotation(combatant, position, allowDiagonal);
				combatant.GameObject.transform.eulerAngles = rotation;
			}
		}

		private static float SnapAngle(float angle, bool allowDiagonal)
		{
			float step = ORK.BattleSystem.gridSettings.IsSquare ? (allowDiagonal ? 45 : 90) : 60;
			float offset = ORK.BattleSystem.gridSettings.IsSquare ? 0 : 30;
			float snapped = Mathf.Round((angle - offset) / step) * step + offset;
			return (snapped % 360 + 360) % 360;
		}
	}
}
