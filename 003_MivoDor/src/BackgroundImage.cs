using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A background image of a GUI box or screen.
	/// </summary>
	public class BackgroundImage : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BackgroundImage"/> class.
		/// </summary>
		public BackgroundImage() : base()
		{
		}
	}
}
