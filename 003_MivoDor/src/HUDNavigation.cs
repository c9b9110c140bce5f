using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A navigation HUD element.
	/// </summary>
	public class HUDNavigation : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HUDNavigation"/> class.
		/// </summary>
		public HUDNavigation() : base()
		{
		}
	}
}
