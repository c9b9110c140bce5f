namespace MivoDor
{
	/// <summary>
	/// How a game object is found: by its name or by its tag.
	/// </summary>
	public enum FindObjectType { Name, Tag }
}
