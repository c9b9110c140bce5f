using UnityEngine;

namespace MivoDor.Behaviours
{
	/// <summary>
	/// A zone that sets the levels of combatants spawned within it (the bounds of the object's colliders, or the whole scene without colliders).
	/// </summary>
	public class LevelZone : BaseColliderZone
	{
		/// <summary>
		/// The level of combatants spawned within the zone.
		/// </summary>
		public int level = 1;

		/// <summary>
		/// The class level of combatants spawned within the zone.
		/// </summary>
		public int classLevel = 1;


		/// <summary>
		/// Registers the zone with the scene.
		/// </summary>
		protected virtual void OnEnable()
		{
			ORK.Game.Scene.AddLevelZone(this);
		}

		/// <summary>
		/// Removes the zone from the scene.
		/// </summary>
		protected virtual void OnDisable()
		{
			ORK.Game.Scene.RemoveLevelZone(this);
		}

		/// <summary>
		/// The zone has colliders (otherwise it covers the whole scene).
		/// </summary>
		public bool HasCollider
		{
			get { return this.GetComponent<Collider>() != null; }
		}
	}
}
