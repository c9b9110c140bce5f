namespace MivoDor
{
	/// <summary>
	/// How several attributes are combined.
	/// </summary>
	public enum AttributeCalculationType { Continuously, Highest, Lowest, PerAttributeDivided }
}
