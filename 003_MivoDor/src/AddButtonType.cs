namespace MivoDor
{
	/// <summary>
	/// Where an added button is placed in a choice list.
	/// </summary>
	public enum AddButtonType { None, First, Last }
}
