using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// An information HUD element.
	/// </summary>
	public class HUDText : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HUDText"/> class.
		/// </summary>
		public HUDText() : base()
		{
		}
	}
}
