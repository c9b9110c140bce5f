using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Sorts combatants by their distance to a position.
	/// </summary>
	public class CombatantPositionDistanceSorter : IComparer<Combatant>
	{
		private Vector3 position;

		private bool ignoreHeightDistance = false;

		private bool invert = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="CombatantPositionDistanceSorter"/> class.
		/// </summary>
		/// <param name="position">The position the distances are measured from.</param>
		/// <param name="ignoreHeightDistance">The height difference is ignored.</param>
		/// <param name="invert">The farthest combatants come first.</param>
		public CombatantPositionDistanceSorter(Vector3 position, bool ignoreHeightDistance, bool invert)
		{
			this.position = position;
			this.ignoreHeightDistance = ignoreHeightDistance;
			this.invert = invert;
		}

		private float Distance(Combatant combatant)
		{
			return combatant.GameObject != null ?
				VectorHelper.Distance(this.position, combatant.GameObject.transform.position, this.ignoreHeightDistance) :
				Mathf.Infinity;
		}

		/// <summary>
		/// Compares the distances of two combatants to the position.
		/// </summary>
		/// <returns>The comparison result.</returns>
		/// <param name="x">The first combatant.</param>
		/// <param name="y">The second combatant.</param>
		public int Compare(Combatant x, Combatant y)
		{
			if(x == null || y == null)
			{
				return 0;
			}
			int result = this.Distance(x).CompareTo(this.Distance(y));
			return this.invert ? -result : result;
		}
	}
}
