using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The content of a bestiary page.
	/// </summary>
	public class BestiaryHUDContent : GUIBoxContent
	{
	}
}
