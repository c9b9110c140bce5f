namespace MivoDor
{
	/// <summary>
	/// The kinds of values a variable holds, and the kinds of data classes that hold variables.
	/// </summary>
	public enum VariableType { String, Bool, Float, Vector3, Portrait, Party }
}
