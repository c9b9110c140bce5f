using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Sorts combatants by their distance to a position.
	/// </summary>
	public class CombatantPositionDistanceSorter : IComparer<Combatant>
	{
	}
}
