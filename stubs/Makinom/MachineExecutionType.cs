// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
namespace Makinom
{
	/// <summary>
	/// How a machine runs: Single (not again while it runs), Multi (several at once), Blocking (single, and no other blocking machine runs at the same time).
	/// </summary>
	public enum MachineExecutionType { Single, Multi, Blocking }
}
