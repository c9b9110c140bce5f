namespace MivoDor
{
	/// <summary>
	/// Which value of an attribute is used.
	/// </summary>
	public enum AttributeGetValue { CurrentValue, BaseValue, MinValue, MaxValue, StartValue, PreviewValue }
}
