namespace MivoDor
{
	/// <summary>
	/// The level an experience status value raises: none, the base level or the class level.
	/// </summary>
	public enum ExperienceType { None, Level, ClassLevel }
}
