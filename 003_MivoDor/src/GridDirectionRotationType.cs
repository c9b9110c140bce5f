namespace MivoDor
{
	/// <summary>
	/// How a rotation is snapped to a grid direction.
	/// </summary>
	public enum GridDirectionRotationType { Nearest, Target }
}
