using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A zone made of the bounds of the object's colliders.
	/// </summary>
	public abstract class BaseColliderZone : MonoBehaviour
	{
		/// <summary>
		/// Checks if a point is within the bounds of the object's colliders.
		/// </summary>
		/// <param name="point">The point.</param>
		public bool IsWithin(Vector3 point)
		{
			Collider[] colliders = this.GetComponents<Collider>();
			for(int i = 0; i < colliders.Length; i++)
			{
				if(colliders[i].enabled && colliders[i].bounds.Contains(point))
				{
					return true;
				}
			}
			return false;
		}
	}
}
