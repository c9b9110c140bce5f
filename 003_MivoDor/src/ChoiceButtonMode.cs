namespace MivoDor
{
	/// <summary>
	/// How the choices of a GUI box are shown.
	/// </summary>
	public enum ChoiceButtonMode { Button, List }
}
