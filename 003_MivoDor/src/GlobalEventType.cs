namespace MivoDor
{
	/// <summary>
	/// How a global event starts: only when called, after a scene was loaded or timed (repeating after a time).
	/// </summary>
	public enum GlobalEventType { Call, Scene, Timed }
}
