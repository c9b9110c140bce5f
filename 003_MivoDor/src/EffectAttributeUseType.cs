namespace MivoDor
{
	/// <summary>
	/// How the attributes set by status effects are used.
	/// </summary>
	public enum EffectAttributeUseType { None, Add, Replace, AddReplace }
}
