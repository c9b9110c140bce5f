namespace MivoDor
{
	/// <summary>
	/// The kind of a grid cell highlight.
	/// </summary>
	public enum GridHighlightType { None, Selection, PlayerCell, AllyCell, EnemyCell, PlacementSelection, MoveRange, MoveSelection, MovePath, OrientationSelection, UseRange, AffectRange, ExamineSelection, FormationPosition }
}
