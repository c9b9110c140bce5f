using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The settings of a flying text.
	/// </summary>
	public class FlyingTextSettings : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FlyingTextSettings"/> class.
		/// </summary>
		public FlyingTextSettings() : base()
		{
		}
	}
}
