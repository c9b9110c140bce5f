namespace MivoDor
{
	/// <summary>
	/// Which side is placed on a battle grid cell at the start of a battle.
	/// </summary>
	public enum GridDeploymentType { None, Player, Enemy }
}
