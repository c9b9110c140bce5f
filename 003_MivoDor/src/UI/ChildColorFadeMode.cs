namespace MivoDor.UI
{
	/// <summary>
	/// How the colors of child objects are faded.
	/// </summary>
	public enum ChildColorFadeMode { None, Color, Alpha }
}
