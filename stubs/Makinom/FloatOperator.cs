// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom
{
	/// <summary>
	/// How a number variable is changed (Set: replaced by the value).
	/// </summary>
	public enum FloatOperator { Set }
}
