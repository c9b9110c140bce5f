using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The settings of a value bar.
	/// </summary>
	public class ValueBar : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ValueBar"/> class.
		/// </summary>
		public ValueBar() : base()
		{
		}
	}
}
