using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// A page of combatant information.
	/// </summary>
	public class CombatantPage : BaseData
	{
	}
}
