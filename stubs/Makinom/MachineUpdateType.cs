// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom
{
	/// <summary>
	/// The frame update in which a machine runs.
	/// </summary>
	public enum MachineUpdateType { Update }
}
