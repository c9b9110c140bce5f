namespace MivoDor
{
	/// <summary>
	/// How a GUI box adjusts its height to its content.
	/// </summary>
	public enum BoxHeightAdjustment { None, Auto, Grow, Scroll, Fix, BoxSize }
}
