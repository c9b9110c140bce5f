namespace MivoDor
{
	/// <summary>
	/// Which base attacks are selected.
	/// </summary>
	public enum BaseAttackScope { All, Current, Index }
}
