using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A tooltip HUD element.
	/// </summary>
	public class HUDTooltip : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HUDTooltip"/> class.
		/// </summary>
		public HUDTooltip() : base()
		{
		}
	}
}
