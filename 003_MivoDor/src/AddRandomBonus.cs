namespace MivoDor
{
	/// <summary>
	/// How the random bonuses of an equipment level are added.
	/// </summary>
	public enum AddRandomBonus { All, Random, First }
}
