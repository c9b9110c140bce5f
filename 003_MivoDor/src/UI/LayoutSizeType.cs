namespace MivoDor.UI
{
	/// <summary>
	/// How a layout is sized.
	/// </summary>
	public enum LayoutSizeType { Fixed, Children }
}
