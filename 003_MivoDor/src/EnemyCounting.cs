namespace MivoDor
{
	/// <summary>
	/// How enemies of the same kind are counted in their names.
	/// </summary>
	public enum EnemyCounting { None, Letters, Numbers }
}
