namespace MivoDor
{
	/// <summary>
	/// Fades a float value over time.
	/// </summary>
	public class FloatFader
	{
	}
}
