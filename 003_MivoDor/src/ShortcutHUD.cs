using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The settings of a shortcut slot display.
	/// </summary>
	public class ShortcutHUD : BaseData
	{
		[ORKEditorHelp("Inactive Color", "The color used to display shortcuts that can't be used.", "")]
		public Color inactiveColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		/// <summary>
		/// Initializes a new instance of the <see cref="ShortcutHUD"/> class.
		/// </summary>
		public ShortcutHUD() : base()
		{
		}
	}
}
