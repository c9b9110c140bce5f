using System.Collections.Generic;
using UnityEngine;
using UnityEditor;

namespace MivoDor.Editor
{
	/// <summary>
	/// Edits a grid shape mask: one toggle for each cell of the mask, in rows by the cells'
	/// y coordinate (hexagonal rows are shifted by half a cell per row).
	/// </summary>
	public class EditorGridShapeMaskControl
	{
		private const float CELL_SIZE = 25;

		/// <summary>
		/// Creates the control.
		/// </summary>
		public EditorGridShapeMaskControl()
		{
		}

		/// <summary>
		/// Shows the cells of the mask; a toggle selects or deselects a cell.
		/// </summary>
		/// <param name="mask">The grid shape mask.</param>
		public void Edit(GridShapeMask mask)
		{
			if(mask == null || mask.cell == null)
			{
				return;
			}
			SortedDictionary<int, List<GridShapeCell>> rows = new SortedDictionary<int, List<GridShapeCell>>();
			for(int i = 0; i < mask.cell.Length; i++)
			{
				if(mask.cell[i] != null)
				{
					if(!rows.ContainsKey(mask.cell[i].coord.y))
					{
						rows.Add(mask.cell[i].coord.y, new List<GridShapeCell>());
					}
					rows[mask.cell[i].coord.y].Add(mask.cell[i]);
				}
			}
			bool hexagonal = BattleGridType.Hexagonal == ORK.BattleSystem.gridSettings.type;
			foreach(KeyValuePair<int, List<GridShapeCell>> row in rows)
			{
				row.Value.Sort(delegate(GridShapeCell a, GridShapeCell b) { return a.coord.x.CompareTo(b.coord.x); });
				EditorGUILayout.BeginHorizontal();
				if(hexagonal)
				{
					GUILayout.Space(Mathf.Abs(row.Key) * CELL_SIZE / 2);
				}
				for(int i = 0; i < row.Value.Count; i++)
				{
					GridShapeCell cell = row.Value[i];
					bool center = cell.coord.x == 0 && cell.coord.y == 0 && cell.coord.z == 0;
					cell.selected = GUILayout.Toggle(cell.selected, center ? "C" : "",
						GUI.skin.button, GUILayout.Width(CELL_SIZE), GUILayout.Height(CELL_SIZE));
				}
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
			}
		}
	}
}
