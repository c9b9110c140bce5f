namespace MivoDor
{
	/// <summary>
	/// How a value is combined with a result.
	/// </summary>
	public enum FormulaOperator { Add, Sub, Multiply, Divide, Modulo, PowerOf, Log, Set }
}
