namespace MivoDor
{
	/// <summary>
	/// The horizontal plane of a setting: the default plane of the game settings, or an own plane.
	/// </summary>
	public enum HorizontalPlaneOverrideType { Default, XZ, XY }
}
