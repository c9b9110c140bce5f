using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// An area (the bounds of the object's colliders) in which move AIs are allowed to move, or that move AIs avoid.
	/// </summary>
	public class MoveAIArea : BaseColliderZone
	{
		/// <summary>
		/// Move AIs are allowed to move within the area, otherwise they avoid it.
		/// </summary>
		public bool allowMoveAI = true;

		/// <summary>
		/// The area is used outside of battles.
		/// </summary>
		public bool usedInField = true;

		/// <summary>
		/// The area is used in battles.
		/// </summary>
		public bool usedInBattle = true;


		/// <summary>
		/// Registers the area with the scene.
		/// </summary>
		protected virtual void OnEnable()
		{
			ORK.Game.Scene.AddMoveAIArea(this);
		}

		/// <summary>
		/// Removes the area from the scene.
		/// </summary>
		protected virtual void OnDisable()
		{
			ORK.Game.Scene.RemoveMoveAIArea(this);
		}

		/// <summary>
		/// Sets a point to the closest point of the area: a point outside moves into the area,
		/// a point inside moves to the area's closest edge.
		/// </summary>
		/// <param name="point">The point.</param>
		public void ClosestPoint(ref Vector3 point)
		{
			Collider[] colliders = this.GetComponents<Collider>();
			Vector3 closest = point;
			float distance = Mathf.Infinity;
			for(int i = 0; i < colliders.Length; i++)
			{
				if(colliders[i].enabled)
				{
					Bounds bounds = colliders[i].bounds;
					Vector3 tmp = bounds.Contains(point) ? MoveAIArea.ClosestEdge(bounds, point) : bounds.ClosestPoint(point);
					float tmpDistance = Vector3.Distance(point, tmp);
					if(tmpDistance < distance)
					{
						distance = tmpDistance;
						closest = tmp;
					}
				}
			}
			point = closest;
		}

		private static Vector3 ClosestEdge(Bounds bounds, Vector3 point)
		{
			float toMinX = point.x - bounds.min.x;
			float toMaxX = bounds.max.x - point.x;
			float toMinZ = point.z - bounds.min.z;
			float toMaxZ = bounds.max.z - point.z;
			float min = Mathf.Min(Mathf.Min(toMinX, toMaxX), Mathf.Min(toMinZ, toMaxZ));
			if(min == toMinX)
			{
				point.x = bounds.min.x;
			}
			else if(min == toMaxX)
			{
				point.x = bounds.max.x;
			}
			else if(min == toMinZ)
			{
				point.z = bounds.min.z;
			}
			else
			{
				point.z = bounds.max.z;
			}
			return point;
		}
	}
}
