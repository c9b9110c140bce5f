namespace MivoDor
{
	/// <summary>
	/// A line of the console.
	/// </summary>
	public class ConsoleLine
	{
	}
}
