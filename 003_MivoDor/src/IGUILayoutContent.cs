using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A content placed by a GUI layout.
	/// </summary>
	public interface IGUILayoutContent
	{
		/// <summary>
		/// The bounds of the content.
		/// </summary>
		Rect Bounds
		{
			get;
		}

		/// <summary>
		/// The anchor of the content in its layout cell.
		/// </summary>
		TextAnchor LayoutAnchor
		{
			get;
		}

		/// <summary>
		/// Sets the position given by the layout.
		/// </summary>
		void SetLayoutPosition(float x, float y);
	}
}
