using UnityEngine;

namespace MivoDor.Menu.Parts
{
	/// <summary>
	/// A part of a menu screen.
	/// </summary>
	public abstract class BaseMenuPart : BaseData
	{
	}
}
