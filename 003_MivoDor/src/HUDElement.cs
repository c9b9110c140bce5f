using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A HUD element.
	/// </summary>
	public class HUDElement : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="HUDElement"/> class.
		/// </summary>
		public HUDElement() : base()
		{
		}
	}
}
