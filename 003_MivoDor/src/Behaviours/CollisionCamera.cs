using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// Keeps the camera from moving into colliders between the camera and its target: the camera is
	/// moved in front of the first collider hit on the way to the target.
	/// </summary>
	public class CollisionCamera : MonoBehaviour
	{
		/// <summary>
		/// The layers that block the camera.
		/// </summary>
		public LayerMask layerMask = -1;

		/// <summary>
		/// The distance kept to the hit collider.
		/// </summary>
		public float padding = 0.2f;


		/// <summary>
		/// Moves the camera in front of colliders (after the camera controls moved it).
		/// </summary>
		protected virtual void LateUpdate()
		{
			GameObject target = ORK.Control.CameraControlTarget != null ?
				ORK.Control.CameraControlTarget : ORK.Control.ControlledPlayer;
			if(target != null)
			{
				Vector3 start = target.transform.position;
				Vector3 direction = this.transform.position - start;
				float distance = direction.magnitude;
				RaycastOutput output;
				if(distance > 0 && RaycastHelper.Raycast(start, direction / distance, out output,
					distance, this.layerMask) && output.transform.root != target.transform.root)
				{
					this.transform.position = start + direction / distance * Mathf.Max(0, output.distance - this.padding);
				}
			}
		}
	}
}
