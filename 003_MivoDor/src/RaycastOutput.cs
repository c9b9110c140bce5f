using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// The result of a raycast: the hit transform, point, normal and distance.
	/// </summary>
	public class RaycastOutput
	{
		/// <summary>
		/// The transform that was hit.
		/// </summary>
		public Transform transform;

		/// <summary>
		/// The point that was hit.
		/// </summary>
		public Vector3 point;

		/// <summary>
		/// The distance from the ray's origin to the hit point.
		/// </summary>
		public float distance;

		/// <summary>
		/// Creates the output of a raycast hit.
		/// </summary>
		/// <param name="hit">The raycast hit.</param>
		public RaycastOutput(RaycastHit hit)
		{
			this.transform = hit.transform;
			this.point = hit.point;
			this.distance = hit.distance;
		}
	}
}
