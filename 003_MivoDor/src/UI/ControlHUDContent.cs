using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The content of a control HUD.
	/// </summary>
	public class ControlHUDContent : GUIBoxContent
	{
	}
}
