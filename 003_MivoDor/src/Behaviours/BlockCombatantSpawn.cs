namespace MivoDor.Behaviours
{
	/// <summary>
	/// A zone (the bounds of the object's colliders) in which no combatants are spawned.
	/// </summary>
	public class BlockCombatantSpawn : BaseColliderZone
	{
		/// <summary>
		/// Registers the zone with the scene.
		/// </summary>
		protected virtual void OnEnable()
		{
			ORK.Game.Scene.AddNoSpawn(this);
		}

		/// <summary>
		/// Removes the zone from the scene.
		/// </summary>
		protected virtual void OnDisable()
		{
			ORK.Game.Scene.RemoveNoSpawn(this);
		}
	}
}
