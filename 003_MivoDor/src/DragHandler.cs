using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Drags with the mouse: a GUI box (window) follows the mouse while the left mouse button is
	/// held, a dragged choice or HUD content is dropped where it is released, a choice clicked as
	/// often as its click count is dropped where the next click is.
	/// </summary>
	public class DragHandler
	{
		private GUIBox dragWindow;

		private Vector2 lastPosition;

		private DragInfo drag;

		private Vector2 dragStart;

		private DragInfo clickDrag;

		private int clickCount = 0;

		private float lastClickTime = -1;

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
					// released where it started, it was a click: enough clicks start a click drag
					if(ORK.Control.MousePosition == this.dragStart)
					{
						bool clickUsed = false;
						if(drag.CheckClick(ref clickUsed, ref this.clickCount, ref this.lastClickTime))
						{
							this.clickDrag = drag;
							this.SetPreview(drag);
						}
					}
					else if(drag.IsDragable())
					{
						this.Drop(drag);
					}
				}
				else if(ORK.Control.MousePosition != this.dragStart && this.drag.IsDragable())
				{
					this.SetPreview(this.drag);
				}
			}
			else if(Input.GetMouseButtonDown(0))
			{
				if(this.clickDrag != null)
				{
					// the next click drops a click drag
					DragInfo drag = this.clickDrag;
					this.clickDrag = null;
					this.Drop(drag);
				}
				else
				{
					this.drag = ORK.GUI.GetDrag(ORK.Control.MousePosition);
					this.dragStart = ORK.Control.MousePosition;
				}
			}
		}

		/// <summary>
		/// Shows the preview of a dragged shortcut for the combatants, if dragging previews (null ends it).
		/// </summary>
		/// <param name="drag">The drag, or null.</param>
		private void SetPreview(DragInfo drag)
		{
			ShortcutHUDWrapper wrapper;
			if(ORK.GUI.Settings.preview.dragPreview)
			{
				ORK.GUI.Tooltip.ForcedPreview = drag != null && drag.IsShortcut(out wrapper) &&
					wrapper.Shortcut is IPreviewable ?
					new PreviewSelection(wrapper.User, null, wrapper.Shortcut, false, drag.BoxOrigin) :
					null;
			}
		}

		/// <summary>
		/// Drops a drag on the GUI box under the mouse, else on the interactions, the combatant or the
		/// world under it; the drag's origin is told when one took it.
		/// </summary>
		/// <param name="drag">The drag.</param>
		private void Drop(DragInfo drag)
		{
			this.SetPreview(null);
			GUIBox box;
			GUIBoxAudioType audio = GUIBoxAudioType.None;
			bool onBox = ORK.GUI.CheckDrop(drag, out box, ref audio);
			if(onBox)
			{
				box.Audio.Play(audio);
			}
			if((onBox || ORK.Game.Interactions.Drop(drag) || this.DropToWorld(drag)) &&
				drag.Origin != null)
			{
				drag.Origin.Dropped(drag);
			}
		}

		/// <summary>
		/// Drops a drag into the world: on the combatant under the mouse, or at the position under it.
		/// </summary>
		/// <returns><c>true</c> if the drag's origin took the drop.</returns>
		/// <param name="drag">The drag.</param>
		private bool DropToWorld(DragInfo drag)
		{
			if(drag.Origin == null)
			{
				return false;
			}
			Vector3 position = Vector3.zero;
			RaycastOutput output;
			if(ORK.Game.Camera != null)
			{
				Ray ray = ORK.Game.Camera.ScreenPointToRay(Input.mousePosition);
				if(RaycastHelper.Raycast(ray.origin, ray.direction, out output,
					ORK.GameControls.interaction.clickRayDistance,
					ORK.GameControls.interaction.clickLayerMask))
				{
					Combatant combatant = ComponentHelper.GetCombatant(output.transform.gameObject);
					if(combatant != null)
					{
						return drag.Origin.DroppedOnCombatant(combatant, drag);
					}
					position = output.point;
				}
			}
			return drag.Origin.DroppedToWorld(position, drag);
		}
	}
}
