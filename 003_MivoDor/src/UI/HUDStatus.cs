using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// A status HUD element of a combatant.
	/// </summary>
	public class HUDStatus : HUDElement
	{
	}
}
