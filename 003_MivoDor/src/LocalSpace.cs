using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Whether positions, rotations and scales are in local space.
	/// </summary>
	public class LocalSpace : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LocalSpace"/> class.
		/// </summary>
		public LocalSpace() : base()
		{
		}
	}
}
