using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Moves a GUI box (window) that is dragged with the mouse: the box follows the mouse while the
	/// left mouse button is held.
	/// </summary>
	public class DragHandler
	{
		private GUIBox dragWindow;

		private Vector2 lastPosition;

		/// <summary>
		/// Creates the drag handler.
		/// </summary>
		public DragHandler()
		{
		}

		/// <summary>
		/// Gets or sets the GUI box that is dragged (null if none).
		/// </summary>
		public GUIBox DragWindow
		{
			get { return this.dragWindow; }
			set
			{
				this.dragWindow = value;
				this.lastPosition = ORK.Control.MousePosition;
			}
		}

		/// <summary>
		/// Moves the dragged GUI box with the mouse; releasing the mouse button ends the drag.
		/// </summary>
		public void Tick()
		{
			if(this.dragWindow != null)
			{
				if(Input.GetMouseButton(0))
				{
					Vector2 position = ORK.Control.MousePosition;
					this.dragWindow.windowRect.x += position.x - this.lastPosition.x;
					this.dragWindow.windowRect.y += position.y - this.lastPosition.y;
					this.lastPosition = position;
				}
				else
				{
					this.dragWindow = null;
				}
			}
		}
	}
}
