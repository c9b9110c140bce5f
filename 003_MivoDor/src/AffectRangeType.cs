namespace MivoDor
{
	/// <summary>
	/// When an affect range limits the targets of an action.
	/// </summary>
	public enum AffectRangeType { None, Calculation, Execution }
}
