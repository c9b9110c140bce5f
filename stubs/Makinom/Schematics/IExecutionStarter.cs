// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using UnityEngine;

namespace Makinom.Schematics
{
	/// <summary>
	/// What starts a machine and is told when it ended.
	/// </summary>
	public interface IExecutionStarter
	{
		/// <summary>
		/// Called when the machine ended.
		/// </summary>
		/// <param name="startingObject">The starting object of the machine.</param>
		void ExecutionEnded(GameObject startingObject);
	}
}
