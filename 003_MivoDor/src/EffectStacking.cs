namespace MivoDor
{
	/// <summary>
	/// How a status effect stacks: not at all, as one effect counting its stacks, or as several effects.
	/// </summary>
	public enum EffectStacking { None, Single, Multi }
}
