using System.Collections.Generic;
using UnityEngine;
using MivoDor.Menu;

namespace MivoDor
{
	/// <summary>
	/// Opens, closes and ticks the menu screens.
	/// </summary>
	public class MenuHandler
	{
	}
}
