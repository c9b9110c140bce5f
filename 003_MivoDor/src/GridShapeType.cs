namespace MivoDor
{
	/// <summary>
	/// The shape of a grid range.
	/// </summary>
	public enum GridShapeType { Range, Mask }
}
