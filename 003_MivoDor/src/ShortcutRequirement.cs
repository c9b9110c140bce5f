using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The requirements of a shortcut slot.
	/// </summary>
	public class ShortcutRequirement : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ShortcutRequirement"/> class.
		/// </summary>
		public ShortcutRequirement() : base()
		{
		}
	}
}
