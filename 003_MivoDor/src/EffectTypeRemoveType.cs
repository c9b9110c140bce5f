namespace MivoDor
{
	/// <summary>
	/// Which effects of a status effect type are removed.
	/// </summary>
	public enum EffectTypeRemoveType { All, First, Last, Random }
}
