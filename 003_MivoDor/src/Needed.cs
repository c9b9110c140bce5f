namespace MivoDor
{
	/// <summary>
	/// Whether all or one of several checks must be valid.
	/// </summary>
	public enum Needed { All, One }
}
