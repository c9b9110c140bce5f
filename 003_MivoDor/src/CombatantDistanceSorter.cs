using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Sorts combatants by their distance to a combatant.
	/// </summary>
	public class CombatantDistanceSorter : IComparer<Combatant>
	{
		private Combatant origin;

		private bool ignoreHeightDistance = false;

		private bool ignoreCombatantRadius = false;

		private bool invert = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="CombatantDistanceSorter"/> class.
		/// </summary>
		/// <param name="origin">The combatant the distances are measured from.</param>
		/// <param name="ignoreHeightDistance">The height difference is ignored.</param>
		/// <param name="ignoreCombatantRadius">The combatants' radius is ignored.</param>
		/// <param name="invert">The farthest combatants come first.</param>
		public CombatantDistanceSorter(Combatant origin, bool ignoreHeightDistance,
			bool ignoreCombatantRadius, bool invert)
		{
			this.origin = origin;
			this.ignoreHeightDistance = ignoreHeightDistance;
			this.ignoreCombatantRadius = ignoreCombatantRadius;
			this.invert = invert;
		}

		/// <summary>
		/// Compares the distances of two combatants to the origin.
		/// </summary>
		/// <returns>The comparison result.</returns>
		/// <param name="x">The first combatant.</param>
		/// <param name="y">The second combatant.</param>
		public int Compare(Combatant x, Combatant y)
		{
			if(this.origin == null || x == null || y == null)
			{
				return 0;
			}
			int result = this.origin.Object.DistanceTo(x, this.ignoreHeightDistance,
					this.ignoreCombatantRadius, ORK.GameSettings.horizontalPlane).CompareTo(
				this.origin.Object.DistanceTo(y, this.ignoreHeightDistance,
					this.ignoreCombatantRadius, ORK.GameSettings.horizontalPlane));
			return this.invert ? -result : result;
		}
	}
}
