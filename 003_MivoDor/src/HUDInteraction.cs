using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// An interaction HUD element.
	/// </summary>
	public class HUDInteraction : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HUDInteraction"/> class.
		/// </summary>
		public HUDInteraction() : base()
		{
		}
	}
}
