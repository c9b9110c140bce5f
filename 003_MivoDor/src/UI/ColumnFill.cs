namespace MivoDor.UI
{
	/// <summary>
	/// How columns are filled.
	/// </summary>
	public enum ColumnFill { Horizontal, Vertical }
}
