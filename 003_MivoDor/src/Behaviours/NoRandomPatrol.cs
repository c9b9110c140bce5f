namespace MivoDor.Behaviours
{
	/// <summary>
	/// A zone (the bounds of the object's colliders) that random patrols of move AIs avoid.
	/// </summary>
	public class NoRandomPatrol : BaseColliderZone
	{
		/// <summary>
		/// Registers the zone with the scene.
		/// </summary>
		protected virtual void OnEnable()
		{
			ORK.Game.Scene.AddNoRandomPatrol(this);
		}

		/// <summary>
		/// Removes the zone from the scene.
		/// </summary>
		protected virtual void OnDisable()
		{
			ORK.Game.Scene.RemoveNoRandomPatrol(this);
		}
	}
}
