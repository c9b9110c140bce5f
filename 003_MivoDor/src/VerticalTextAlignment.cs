namespace MivoDor
{
	/// <summary>
	/// Vertical text alignment methods for number changes.
	/// </summary>
	public enum VerticalTextAlignment
	{
		/// <summary>
		/// The text moves to the top.
		/// </summary>
		Top = 0,
		/// <summary>
		/// The text moves in the middle.
		/// </summary>
		Middle = 1,
		/// <summary>
		/// The text moves to the bottom.
		/// </summary>
		Bottom = 2,
		/// <summary>
		/// The text isn't moved.
		/// </summary>
		None = 3
	}
}
