namespace MivoDor
{
	/// <summary>
	/// How the ground is found: not at all, by a raycast or by a character controller.
	/// </summary>
	public enum FindGroundType { None, Raycast, CharacterController }
}
