using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The content of a console HUD.
	/// </summary>
	public class ConsoleHUDContent : GUIBoxContent
	{
	}
}
