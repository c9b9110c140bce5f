using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The base of portraits.
	/// </summary>
	public class BasePortrait : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BasePortrait"/> class.
		/// </summary>
		public BasePortrait() : base()
		{
		}
	}
}
