namespace MivoDor.Events
{
	/// <summary>
	/// Where an event Vector3 value comes from.
	/// </summary>
	public enum EventVector3ValueType { Value, GameVariable, ScenePosition, PlayerPosition, Random, GameObjectPosition, GameObjectRotation, GameObjectScale }
}
