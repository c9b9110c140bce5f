namespace MivoDor
{
	/// <summary>
	/// The trait of an attribute value.
	/// </summary>
	public enum AttributeTraitType { Strength, Weakness, Immunity, Recovery }
}
