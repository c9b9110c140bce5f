// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom
{
	/// <summary>
	/// An axis of a Vector3.
	/// </summary>
	public enum AxisType { X, Y, Z }
}
