using UnityEngine;

namespace MivoDor.Editor
{
	/// <summary>
	/// Mouse moves of the database editor.
	/// </summary>
	public class EditorDragData
	{
		/// <summary>
		/// If is currently dragging.
		/// </summary>
		public bool isDragging = false;
		
		/// <summary>
		/// Drag rectangle.
		/// </summary>
		public Rect rect = new Rect(0f, 0f, 0f, 0f);
		
		// height value
		
		public float value = 200f;

		/// <summary>
		/// The last move.
		/// </summary>
		public float lastMove = 0f;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Editor.EditorDragData"/> class.
		/// </summary>
		/// <param name="height">Initial height value.</param>
		public EditorDragData(float height)
		{
			// Sets the starting height; it replaces the default of 200.
			value = height;
		}
	}
}
