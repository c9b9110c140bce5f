using System;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Class for distance-calculations.
	/// </summary>
	public static class DistanceHelper
	{
		/// <summary>
		/// Gets the average distance from the user to the list of combatants.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="list">Combatant list.</param>
		/// <param name="ignoreHeightDistance">Ignores the height distance?</param>
		/// <param name="ignComRad">Noramlly ignore the walk radius.</param>
		/// <param name="horizontalPlane">Calculate distance on these axis.</param>
		/// <returns>Returns the average distance.</returns>
		public static float GetAverage(Combatant user,
		                               List<Combatant> list,
		                               bool ignoreHeightDistance,
		                               bool ignComRad,
		                               HorizontalPlaneType horizontalPlane)
		{
			float value = 0;
			int i = 0;

			// The user needs a game object; combatants without one are left out of both the sum
			// and the count.
			if (user != null && user.GameObject != null && list != null)
			{
				for (int c2 = 0; c2 < list.Count; ++c2)
				{
					if (list[c2] != null && list[c2].GameObject != null)
					{
						value += user.Object.DistanceTo(list[c2],
						                                ignoreHeightDistance,
						                                ignComRad,
						                                horizontalPlane);
						++i;
					}
				}
			}
			// Returns 0 when no valid combatant was measured, which avoids a division by zero;
			// e.g. distances 2 and 4 average to 3.
			return (i > 0 ? value / i : 0);
		}

		/// <summary>
		/// Gets the average distance from the user to the list of combatants on the battle-grid.
		/// </summary>
		/// <returns>The average.</returns>
		/// <param name="user">User.</param>
		/// <param name="list">List.</param>
		/// <param name="blockDiagonalDistance1">Determines if the diagonal distance of 1 should be blocked.</param>
		/// <param name="ignoreSizeCells">Ignore cell size?</param>
		public static float GetAverageGrid(Combatant user,
		                                   List<Combatant> list,
		                                   bool blockDiagonalDistance1,
		                                   bool ignoreSizeCells)
		{
			float value = 0;
			int i = 0;

			// Both the battle grid and the user's cell are needed; combatants without a cell are
			// skipped.
			if (ORK.Battle.Grid != null && user != null && user.Grid.Cell != null && list != null)
			{
				for (int c2 = 0; c2 < list.Count; ++c2)
				{
					if (list[c2] != null && list[c2].Grid.Cell != null)
					{
						// With ignoreSizeCells only the origin cells are compared; otherwise the
						// user's grid data averages over the cells it covers.
						value += (ignoreSizeCells ? 
						          user.Grid.Cell.CubeCoord.Distance(list[c2].Grid.Cell.CubeCoord, blockDiagonalDistance1) : 
						          user.Grid.GetAverageDistance(list[c2], blockDiagonalDistance1));
						++i;
					}
				}
			}
			return (i > 0 ? value / i : 0);
		}
		
		/// <summary>
		/// Gets the nearest distance of a combatant in the list to the user.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="list">Combatant list.</param>
		/// <param name="ignoreHeightDistance">Ignores the height distance?</param>
		/// <param name="ignComRad">Noramlly ignore the walk radius.</param>
		/// <param name="horizontalPlane">Calculate distance on these axis.</param>
		/// <returns>Returns the nearest distance.</returns>
		public static float GetNearest(Combatant user,
		                               List<Combatant> list,
		                               bool ignoreHeightDistance,
		                               bool ignComRad,
		                               HorizontalPlaneType horizontalPlane)
		{
			// Returns positive infinity when no valid combatant is found, so callers must handle
			// that value.
			float value = Mathf.Infinity;
			
			if (user != null && user.GameObject != null && list != null)
			{
				for (int c2 = 0; c2 < list.Count; ++c2)
				{
					if (list[c2] != null && list[c2].GameObject != null)
					{
						float d = user.Object.DistanceTo(list[c2],
						                                 ignoreHeightDistance,
						                                 ignComRad,
						                                 horizontalPlane);
						if (d < value)
						{
							value = d;
						}
					}
				}
			}
			return value;
		}
		
		/// <summary>
		/// Gets the nearest distance of a combatant in the list to the user on the battle-grid.
		/// </summary>
		/// <returns>The nearest.</returns>
		/// <param name="user">User.</param>
		/// <param name="list">List.</param>
		/// <param name="blockDiagonalDistance1">Determines if the diagonal distance of 1 should be blocked.</param>
		/// <param name="ignoreSizeCells">Ignore cell size?</param>
		public static int GetNearestGrid(Combatant user,
		                                 List<Combatant> list,
		                                 bool blockDiagonalDistance1,
		                                 bool ignoreSizeCells)
		{
			// Returns Int32.MaxValue when no combatant on the grid was measured.
			int value = Int32.MaxValue;
			
			if (ORK.Battle.Grid != null && user != null && user.Grid.Cell != null && list != null)
			{
				for (int c2 = 0; c2 < list.Count; ++c2)
				{
					if (list[c2] != null && list[c2].Grid.Cell != null)
					{
						int d = (ignoreSizeCells ? 
						         user.Grid.Cell.CubeCoord.Distance(list[c2].Grid.Cell.CubeCoord, blockDiagonalDistance1) : 
						         user.Grid.GetLowestDistance(list[c2], blockDiagonalDistance1));
						if (d < value)
						{
							value = d;
						}
					}
				}
			}
			return value;
		}
		
		/// <summary>
		/// Gets the farthest distance of a combatant in the list to the user.
		/// </summary>
		/// <param name="user">User.</param>
		/// <param name="list">Combatant list.</param>
		/// <param name="ignoreHeightDistance">Ignores the height distance?</param>
		/// <param name="ignComRad">Noramlly ignore the walk radius.</param>
		/// <param name="horizontalPlane">Calculate distance on these axis.</param>
		/// <returns>Returns the farthest distance.</returns>
		public static float GetFarthest(Combatant user,
		                                List<Combatant> list,
		                                bool ignoreHeightDistance,
		                                bool ignComRad,
		                                HorizontalPlaneType horizontalPlane)
		{
			// Starts at 0, so an empty or invalid list gives 0, the same as a combatant at zero
			// distance.
			float value = 0;
			
			if (user != null && user.GameObject != null && list != null)
			{
				for (int c2 = 0; c2 < list.Count; ++c2)
				{
					if (list[c2] != null && list[c2].GameObject != null)
					{
						float d = user.Object.DistanceTo(list[c2],
						                                 ignoreHeightDistance,
						                                 ignComRad,
						                                 horizontalPlane);
						if (value < d)
						{
							value = d;
						}
					}
				}
			}
			return value;
		}

		/// <summary>
		/// Gets the farthest distance of a combatant in the list to the user on the battle-grid.
		/// </summary>
		/// <returns>The farthest.</returns>
		/// <param name="user">User.</param>
		/// <param name="list">List.</param>
		/// <param name="blockDiagonalDistance1">Determines if the diagonal distance of 1 should be blocked.</param>
		/// <param name="ignoreSizeCells">Ignore cell size?</param>
		public static float GetFarthestGrid(Combatant user,
		                                    List<Combatant> list,
		                                    bool blockDiagonalDistance1,
		                                    bool ignoreSizeCells)
		{
			// The grid distances are integers, but the result is returned as a float and is 0 when
			// nothing was measured.
			float value = 0;
			
			if (ORK.Battle.Grid != null && user != null && user.Grid.Cell != null && list != null)
			{
				for (int c2 = 0; c2 < list.Count; ++c2)
				{
					if (list[c2] != null && list[c2].Grid.Cell != null)
					{
						float d = (ignoreSizeCells ? 
						           user.Grid.Cell.CubeCoord.Distance(list[c2].Grid.Cell.CubeCoord, blockDiagonalDistance1) : 
						           user.Grid.GetFarthestDistance(list[c2], blockDiagonalDistance1));
						if (value < d)
						{
							value = d;
						}
					}
				}
			}
			return value;
		}
	}
}
