using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A custom text code and its replacement.
	/// </summary>
	public class CustomTextCode : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CustomTextCode"/> class.
		/// </summary>
		public CustomTextCode() : base()
		{
		}
	}
}
