// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom
{
	/// <summary>
	/// The base of the framework's settings data (plug-ins, nodes and their settings).
	/// </summary>
	public abstract class BaseData
	{
	}
}
