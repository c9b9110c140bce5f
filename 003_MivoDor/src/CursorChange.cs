using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Changes the mouse cursor over an object.
	/// </summary>
	public class CursorChange : BaseData
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CursorChange"/> class.
		/// </summary>
		public CursorChange() : base()
		{
		}
	}
}
