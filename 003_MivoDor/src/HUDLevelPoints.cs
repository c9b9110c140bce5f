using System.Collections.Generic;
using UnityEngine;
using MivoDor.UI;

namespace MivoDor
{
	/// <summary>
	/// A HUD element showing level points.
	/// </summary>
	public class HUDLevelPoints : HUDElement
	{
	}
}
