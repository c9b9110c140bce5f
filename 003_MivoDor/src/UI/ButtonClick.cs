namespace MivoDor.UI
{
	/// <summary>
	/// Called when a button of a value input is clicked, with the change it makes.
	/// </summary>
	public delegate void ButtonClick(int change);
}
