using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A question with yes and no buttons about a content.
	/// </summary>
	public class ContentQuestionChoice : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ContentQuestionChoice"/> class.
		/// </summary>
		public ContentQuestionChoice() : base()
		{
		}
	}
}
