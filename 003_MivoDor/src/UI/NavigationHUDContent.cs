using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The content of a navigation HUD.
	/// </summary>
	public class NavigationHUDContent : GUIBoxContent
	{
	}
}
