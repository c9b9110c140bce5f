namespace MivoDor
{
	/// <summary>
	/// When a grid cell event starts.
	/// </summary>
	public enum GridCellEventStartType { None, MoveTo, MoveFrom, MoveOver, Any }
}
