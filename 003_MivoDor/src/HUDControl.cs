using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A control HUD element.
	/// </summary>
	public class HUDControl : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HUDControl"/> class.
		/// </summary>
		public HUDControl() : base()
		{
		}
	}
}
