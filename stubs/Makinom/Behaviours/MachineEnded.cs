// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom.Behaviours
{
	/// <summary>
	/// Called when a machine of a machine component ended.
	/// </summary>
	/// <param name="machineComponent">The machine component.</param>
	public delegate void MachineEnded(BaseMachineComponent machineComponent);
}
