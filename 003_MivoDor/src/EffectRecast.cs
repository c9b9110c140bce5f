namespace MivoDor
{
	/// <summary>
	/// What happens to the duration when an applied status effect is cast again.
	/// </summary>
	public enum EffectRecast { None, Add, Reset }
}
