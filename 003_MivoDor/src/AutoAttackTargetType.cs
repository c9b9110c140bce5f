namespace MivoDor
{
	/// <summary>
	/// Which selected targets an auto attack uses.
	/// </summary>
	public enum AutoAttackTargetType { All, GroupTargets, IndividualTargets, GroupAndIndividual }
}
