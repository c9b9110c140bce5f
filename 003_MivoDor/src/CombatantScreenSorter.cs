using System.Collections.Generic;
using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Sorts combatants by their distance on the screen.
	/// </summary>
	public class CombatantScreenSorter : IComparer<Combatant>
	{
	}
}
