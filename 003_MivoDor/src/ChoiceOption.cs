using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// An option of a dialogue choice.
	/// </summary>
	public class ChoiceOption : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ChoiceOption"/> class.
		/// </summary>
		public ChoiceOption() : base()
		{
		}
	}
}
