// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom
{
	/// <summary>
	/// The types of variables.
	/// </summary>
	public enum VariableType { String, Bool, Int, Float, Vector3, AxisVector3 }
}
