namespace MivoDor
{
	using System;

	/// <summary>
	/// Type of actor that can assigned to an Actor variable.
	/// </summary>
	public enum ActorType
	{
		/// <summary>
		/// Object in the map.
		/// </summary>
		Object,
		/// <summary>
		/// Game player.
		/// </summary>
		Player,
		/// <summary>
		/// Party member of the player.
		/// </summary>
		Member,
		/// <summary>
		/// Map camera.
		/// </summary>
		Camera,
		/// <summary>
		/// Starting object for player, member and map camera.
		/// </summary>
		StartingObject
	}
}
