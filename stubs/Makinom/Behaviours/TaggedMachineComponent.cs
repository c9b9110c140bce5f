// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using UnityEngine;

namespace Makinom.Behaviours
{
	/// <summary>
	/// A machine component that is started by tags.
	/// </summary>
	public class TaggedMachineComponent : BaseMachineComponent
	{
		/// <summary>
		/// The tags of the machine.
		/// </summary>
		public TagStartSetting startSetting = new TagStartSetting();

		/// <summary>
		/// Starts the machine if the tags match.
		/// </summary>
		/// <returns>True if the machine started.</returns>
		/// <param name="startingObject">The starting object.</param>
		/// <param name="tags">The tags.</param>
		/// <param name="needed">Whether all or one of the tags must be the machine's.</param>
		/// <param name="machineObject">The machine object, null for this component's game object.</param>
		/// <param name="notifyEnd">Told when the machine ended (can be null).</param>
		public bool StartTag(GameObject startingObject, string[] tags, Needed needed, GameObject machineObject, MachineEnded notifyEnd)
		{
			return this.startSetting.CheckTags(tags, needed) && this.StartMachine(machineObject, startingObject, notifyEnd);
		}
	}
}
