namespace MivoDor
{
	/// <summary>
	/// What a content layout shows as info.
	/// </summary>
	public enum ContentLayoutInfoType { None, Info, LevelUpCost }
}
