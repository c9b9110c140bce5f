using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Sorts combatants by their horizontal screen position, starting at a reference position:
	/// combatants at or right of it come first (left to right), followed by those left of it.
	/// </summary>
	public class CombatantScreenSorter : IComparer<Combatant>
	{
		private float referenceX;

		private bool invert = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="CombatantScreenSorter"/> class.
		/// </summary>
		/// <param name="referenceX">The horizontal screen position the order starts at.</param>
		/// <param name="invert">The order is inverted (right to left).</param>
		public CombatantScreenSorter(float referenceX, bool invert)
		{
			this.referenceX = referenceX;
			this.invert = invert;
		}

		private float GetX(Combatant combatant)
		{
			return combatant.GameObject != null ?
				VectorHelper.WorldToScreenPosition(combatant.GameObject.transform.position, true).x :
				Mathf.Infinity;
		}

		/// <summary>
		/// Compares the screen positions of two combatants.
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
			float xPos = this.GetX(x);
			float yPos = this.GetX(y);
			bool xLeft = xPos < this.referenceX;
			bool yLeft = yPos < this.referenceX;
			// left of the reference comes after all right of it
			int result = xLeft != yLeft ? (xLeft ? 1 : -1) : xPos.CompareTo(yPos);
			return this.invert ? -result : result;
		}
	}
}
