using UnityEngine;

namespace MivoDor.UI
{
	/// <summary>
	/// The display of shortcut slots.
	/// </summary>
	public class ShortcutSlotDisplay : BaseData
	{
	}
}
