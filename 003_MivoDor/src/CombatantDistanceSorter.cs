using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Sorts combatants by their distance to a combatant.
	/// </summary>
	public class CombatantDistanceSorter : IComparer<Combatant>
	{
	}
}
