using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// The layout of a combatant choice.
	/// </summary>
	public class CombatantChoiceLayout : BaseData
	{
	}
}
