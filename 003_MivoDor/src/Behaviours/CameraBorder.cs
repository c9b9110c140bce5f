using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Limits the camera to the bounds of the object's collider: camera controls keep the followed
	/// position within the border (with padding) while the position is within it.
	/// </summary>
	public class CameraBorder : MonoBehaviour
	{
		/// <summary>
		/// The height of the border is also used.
		/// </summary>
		public bool useBorderHeight = false;

		/// <summary>
		/// The camera gets a fixed Y rotation within the border.
		/// </summary>
		public bool setRotation = false;

		/// <summary>
		/// The Y rotation of the camera.
		/// </summary>
		public float rotation = 0;

		/// <summary>
		/// Rotation input of the camera control is blocked within the border.
		/// </summary>
		public bool blockRotationInput = false;

		/// <summary>
		/// Panning input of the camera control is blocked within the border.
		/// </summary>
		public bool blockPanning = false;

		/// <summary>
		/// Zooming input of the camera control is blocked within the border.
		/// </summary>
		public bool blockZooming = false;

		/// <summary>
		/// A padding is kept to the border's sides.
		/// </summary>
		public bool setPadding = false;

		/// <summary>
		/// The padding to the left (x), right (y), front (z) and back (w) side.
		/// </summary>
		public Vector4 positionPadding = Vector4.zero;


		private static List<CameraBorder> borders = new List<CameraBorder>();


		/// <summary>
		/// Registers the border.
		/// </summary>
		protected virtual void OnEnable()
		{
			CameraBorder.borders.Add(this);
		}

		/// <summary>
		/// Removes the border.
		/// </summary>
		protected virtual void OnDisable()
		{
			CameraBorder.borders.Remove(this);
		}

		/// <summary>
		/// Gets the border a position is within (null if none).
		/// </summary>
		/// <param name="position">The position.</param>
		public static CameraBorder Get(Vector3 position)
		{
			for(int i = 0; i < CameraBorder.borders.Count; i++)
			{
				Collider collider = CameraBorder.borders[i].GetComponent<Collider>();
				if(collider != null)
				{
					Bounds bounds = collider.bounds;
					if(!CameraBorder.borders[i].useBorderHeight)
					{
						position.y = bounds.center.y;
					}
					if(bounds.Contains(position))
					{
						return CameraBorder.borders[i];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Keeps a position within the border (with padding).
		/// </summary>
		/// <param name="position">The position.</param>
		public Vector3 ClampPosition(Vector3 position)
		{
			Collider collider = this.GetComponent<Collider>();
			if(collider != null)
			{
				Bounds bounds = collider.bounds;
				Vector4 padding = this.setPadding ? this.positionPadding : Vector4.zero;
				position.x = Mathf.Clamp(position.x, bounds.min.x + padding.x, bounds.max.x - padding.y);
				position.z = Mathf.Clamp(position.z, bounds.min.z + padding.w, bounds.max.z - padding.z);
				if(this.useBorderHeight)
				{
					position.y = Mathf.Clamp(position.y, bounds.min.y, bounds.max.y);
				}
			}
			return position;
		}
	}
}
