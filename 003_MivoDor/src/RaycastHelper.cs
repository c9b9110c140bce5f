using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// Casts rays into the scene.
	/// </summary>
	public static class RaycastHelper
	{
		/// <summary>
		/// Casts a ray against the colliders on the layers.
		/// </summary>
		/// <returns><c>true</c> if a collider was hit.</returns>
		/// <param name="origin">The origin of the ray.</param>
		/// <param name="direction">The direction of the ray.</param>
		/// <param name="output">The hit (null if nothing was hit).</param>
		/// <param name="distance">The maximum distance.</param>
		/// <param name="layerMask">The layers.</param>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastOutput output,
			float distance, int layerMask)
		{
			RaycastHit hit;
			if(Physics.Raycast(origin, direction, out hit, distance, layerMask))
			{
				output = new RaycastOutput(hit);
				return true;
			}
			output = null;
			return false;
		}
	}
}
