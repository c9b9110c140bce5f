using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// A label of a shortcut slot.
	/// </summary>
	public class ShortcutLabel : BaseLabel
	{
	}
}
