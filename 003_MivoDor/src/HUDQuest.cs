using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A quest HUD element.
	/// </summary>
	public class HUDQuest : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HUDQuest"/> class.
		/// </summary>
		public HUDQuest() : base()
		{
		}
	}
}
