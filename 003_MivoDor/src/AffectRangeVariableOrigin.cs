namespace MivoDor
{
	/// <summary>
	/// Where the variables of a conditional affect range come from.
	/// </summary>
	public enum AffectRangeVariableOrigin { Global, User, Target, Local }
}
