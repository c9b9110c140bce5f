namespace MivoDor.Behaviours
{
	/// <summary>
	/// A zone (the bounds of the object's colliders) in which mouse and touch clicks don't move the player.
	/// </summary>
	public class NoClickMove : BaseColliderZone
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
	}
}
