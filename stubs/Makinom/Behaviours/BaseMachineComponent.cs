// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using Makinom.Schematics;
using UnityEngine;

namespace Makinom.Behaviours
{
	/// <summary>
	/// A component that runs its schematic asset as a machine and tells when the machine ended.
	/// </summary>
	public abstract class BaseMachineComponent : MonoBehaviour, IExecutionStarter
	{
		/// <summary>
		/// The schematic asset that is run.
		/// </summary>
		public MakinomSchematicAsset schematicAsset;

		/// <summary>
		/// How the machine runs (Single and Blocking don't start again while running).
		/// </summary>
		public MachineExecutionType executionType = MachineExecutionType.Single;

		/// <summary>
		/// The frame update in which the machine runs.
		/// </summary>
		public MachineUpdateType updateType = MachineUpdateType.Update;

		private int runningCount = 0;

		private MachineEnded notifyEnd;

		/// <summary>
		/// Starts the machine unless it has no schematic or runs and may only run once at a time.
		/// </summary>
		/// <returns>True if the machine started.</returns>
		/// <param name="machineObject">The machine object, null for this component's game object.</param>
		/// <param name="startingObject">The starting object.</param>
		/// <param name="notifyEnd">Told when the machine ended (can be null).</param>
		protected bool StartMachine(GameObject machineObject, GameObject startingObject, MachineEnded notifyEnd)
		{
			if(this.schematicAsset != null &&
				(this.executionType == MachineExecutionType.Multi || this.runningCount == 0))
			{
				this.runningCount++;
				this.notifyEnd = notifyEnd;
				new Schematic(this.schematicAsset).PlaySchematic(this,
					machineObject != null ? machineObject : this.gameObject, startingObject,
					this.executionType == MachineExecutionType.Blocking, this.updateType, Maki.Control.InputID);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Called when a machine of this component ended: tells the end notice.
		/// </summary>
		/// <param name="startingObject">The starting object of the machine.</param>
		public void ExecutionEnded(GameObject startingObject)
		{
			this.runningCount--;
			if(this.notifyEnd != null)
			{
				this.notifyEnd(this);
			}
		}

		/// <summary>
		/// Removes the end notice.
		/// </summary>
		public void ClearNotifyEnd()
		{
			this.notifyEnd = null;
		}
	}
}
