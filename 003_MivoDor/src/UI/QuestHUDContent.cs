using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The content of a quest HUD.
	/// </summary>
	public class QuestHUDContent : GUIBoxContent
	{
	}
}
