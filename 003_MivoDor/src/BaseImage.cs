using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The base of displayed images.
	/// </summary>
	public class BaseImage : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BaseImage"/> class.
		/// </summary>
		public BaseImage() : base()
		{
		}
	}
}
