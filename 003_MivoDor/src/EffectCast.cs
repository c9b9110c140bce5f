namespace MivoDor
{
	/// <summary>
	/// How a status effect is cast: not at all, added, removed or toggled.
	/// </summary>
	public enum EffectCast { None, Add, Remove, Toggle }
}
