namespace MivoDor
{
	/// <summary>
	/// Which cells of a grid path are used.
	/// </summary>
	public enum GridPathCellSelection { All, Next, Last }
}
