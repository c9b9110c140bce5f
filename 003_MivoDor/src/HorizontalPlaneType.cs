namespace MivoDor
{
	/// <summary>
	/// The plane used as horizontal plane for movement and distance checks (XZ for 3D, XY for 2D).
	/// </summary>
	public enum HorizontalPlaneType { XZ, XY }
}
