using System.Collections.Generic;
using UnityEngine;
using MivoDor.Menu.Parts;

namespace MivoDor.Menu
{
	/// <summary>
	/// A menu screen: shows its menu parts.
	/// </summary>
	public class MenuScreen : BaseLanguageData
	{
	}
}
