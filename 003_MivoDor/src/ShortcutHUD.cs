using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The settings of a shortcut slot display.
	/// </summary>
	public class ShortcutHUD : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShortcutHUD"/> class.
		/// </summary>
		public ShortcutHUD() : base()
		{
		}
	}
}
