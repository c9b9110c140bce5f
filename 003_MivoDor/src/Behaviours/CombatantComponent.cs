using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Links a game object to its combatant (added to a combatant's spawned game object).
	/// </summary>
	public class CombatantComponent : MonoBehaviour
	{
		/// <summary>
		/// The combatant of the game object.
		/// </summary>
		public Combatant combatant;
	}
}
