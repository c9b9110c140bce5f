using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Drags with the mouse: a GUI box (window) follows the mouse while the left mouse button is
	/// held, a dragged choice or HUD content is dropped on the GUI box it is released over.
	/// </summary>
	public class DragHandler
	{
		private GUIBox dragWindow;

		private Vector2 lastPosition;

		private DragInfo drag;

		private Vector2 dragStart;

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
			else if(this.drag != null)
			{
				if(!Input.GetMouseButton(0))
				{
					DragInfo drag = this.drag;
					this.drag = null;
					// released where it started, it was a click
					if(ORK.Control.MousePosition != this.dragStart)
					{
						this.Drop(drag);
					}
				}
			}
			else if(Input.GetMouseButtonDown(0))
			{
				this.drag = ORK.GUI.GetDrag(ORK.Control.MousePosition);
				this.dragStart = ORK.Control.MousePosition;
			}
		}

		/// <summary>
		/// Drops a drag on the GUI box under the mouse; the drag's origin is told when a box took it.
		/// </summary>
		/// <param name="drag">The drag.</param>
		private void Drop(DragInfo drag)
		{
			GUIBox box;
			GUIBoxAudioType audio = GUIBoxAudioType.None;
			if(ORK.GUI.CheckDrop(drag, out box, ref audio))
			{
				box.Audio.Play(audio);
				if(drag.Origin != null)
				{
					drag.Origin.Dropped(drag);
				}
			}
		}
	}
}
