using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A zone (the bounds of the object's colliders) in which mouse and touch clicks don't move the player.
	/// </summary>
	public class NoClickMove : MonoBehaviour
	{
		/// <summary>
		/// Registers the zone with the scene.
		/// </summary>
		protected virtual void OnEnable()
		{
			ORK.Game.Scene.AddNoClickMove(this);
		}

		/// <summary>
		/// Removes the zone from the scene.
		/// </summary>
		protected virtual void OnDisable()
		{
			ORK.Game.Scene.RemoveNoClickMove(this);
		}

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
