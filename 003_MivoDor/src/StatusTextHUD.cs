using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The text settings of a status HUD element.
	/// </summary>
	public class StatusTextHUD : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StatusTextHUD"/> class.
		/// </summary>
		public StatusTextHUD() : base()
		{
		}
	}
}
