// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Makinom.Schematics
{
	/// <summary>
	/// A running machine: runs the nodes of a schematic asset one after the other, beginning with the
	/// first, and tells its starter when it ended (no next node and no locking node left, or stopped).
	/// </summary>
	public class Schematic
	{
		private BaseSchematicNode[] nodes;

		private IExecutionStarter starter;

		private GameObject machineObject;

		private GameObject startingObject;

		private int priority = 0;

		private bool blocking = false;

		private bool running = false;

		private bool nodesEnded = false;

		private bool dontDestroy = false;

		private List<BaseSchematicNode> lockNodes = new List<BaseSchematicNode>();

		/// <summary>
		/// Creates a machine of the schematic asset (with its own copies of the nodes).
		/// </summary>
		/// <param name="asset">The schematic asset.</param>
		public Schematic(MakinomSchematicAsset asset)
		{
			this.nodes = new BaseSchematicNode[asset.nodes.Length];
			for(int i = 0; i < this.nodes.Length; i++)
			{
				this.nodes[i] = asset.nodes[i] != null ? asset.nodes[i].GetCopy() : null;
			}
		}

		/// <summary>
		/// The machine object.
		/// </summary>
		public GameObject GameObject
		{
			get { return this.machineObject; }
		}

		internal GameObject StartingObject
		{
			get { return this.startingObject; }
		}

		internal int Priority
		{
			get { return this.priority; }
		}

		internal bool Blocking
		{
			get { return this.blocking; }
		}

		internal bool IsDontDestroy
		{
			get { return this.dontDestroy; }
		}

		/// <summary>
		/// Plays the machine with a priority: it starts in the next update, machines with a higher
		/// priority first.
		/// </summary>
		/// <param name="priority">The priority.</param>
		/// <param name="starter">Told when the machine ended (can be null).</param>
		/// <param name="machineObject">The machine object.</param>
		/// <param name="startingObject">The starting object.</param>
		/// <param name="blocking">No other blocking machine runs at the same time.</param>
		/// <param name="updateType">The frame update in which the machine runs.</param>
		/// <param name="inputID">The input ID the machine uses.</param>
		public void PlaySchematic(int priority, IExecutionStarter starter, GameObject machineObject, GameObject startingObject,
			bool blocking, MachineUpdateType updateType, int inputID)
		{
			this.priority = priority;
			this.starter = starter;
			this.machineObject = machineObject;
			this.startingObject = startingObject;
			this.blocking = blocking;
			Maki.Core.Play(this);
		}

		/// <summary>
		/// Plays the machine: it starts in the next update.
		/// </summary>
		/// <param name="starter">Told when the machine ended (can be null).</param>
		/// <param name="machineObject">The machine object.</param>
		/// <param name="startingObject">The starting object.</param>
		/// <param name="blocking">No other blocking machine runs at the same time.</param>
		/// <param name="updateType">The frame update in which the machine runs.</param>
		/// <param name="inputID">The input ID the machine uses.</param>
		public void PlaySchematic(IExecutionStarter starter, GameObject machineObject, GameObject startingObject,
			bool blocking, MachineUpdateType updateType, int inputID)
		{
			this.PlaySchematic(0, starter, machineObject, startingObject, blocking, updateType, inputID);
		}

		/// <summary>
		/// Runs the first node.
		/// </summary>
		internal void Start()
		{
			this.running = true;
			this.NodeFinished(0);
		}

		/// <summary>
		/// Called by a node when it is done: runs the next node, or ends the machine if there is none
		/// and no node is locked.
		/// </summary>
		/// <param name="next">The index of the next node (-1 for none).</param>
		public void NodeFinished(int next)
		{
			if(this.running)
			{
				if(next >= 0 && next < this.nodes.Length && this.nodes[next] != null)
				{
					this.nodes[next].Execute(this);
				}
				else
				{
					this.nodesEnded = true;
					this.CheckEnd();
				}
			}
		}

		/// <summary>
		/// Locks a node that still runs while the next nodes run: the machine doesn't end before it
		/// is removed.
		/// </summary>
		public void AddLockNode(BaseSchematicNode node)
		{
			this.lockNodes.Add(node);
		}

		/// <summary>
		/// Removes a locked node; ends the machine if no other node runs.
		/// </summary>
		public void RemoveLockNode(BaseSchematicNode node)
		{
			this.lockNodes.Remove(node);
			this.CheckEnd();
		}

		/// <summary>
		/// Continues the node after the time (in seconds).
		/// </summary>
		public void StartContinue(float time, BaseSchematicNode node)
		{
			Maki.Core.Wait(this.ContinueAfter(time, node));
		}

		private IEnumerator ContinueAfter(float time, BaseSchematicNode node)
		{
			yield return new WaitForSeconds(time);
			if(this.running)
			{
				node.Continue(this);
			}
		}

		/// <summary>
		/// Keeps the machine running when a scene is loaded.
		/// </summary>
		public void DontDestroy()
		{
			this.dontDestroy = true;
		}

		/// <summary>
		/// Stops the machine.
		/// </summary>
		internal void Stop()
		{
			if(this.running)
			{
				this.End();
			}
		}

		private void CheckEnd()
		{
			if(this.running && this.nodesEnded && this.lockNodes.Count == 0)
			{
				this.End();
			}
		}

		private void End()
		{
			this.running = false;
			this.lockNodes.Clear();
			Maki.Core.Ended(this);
			if(this.starter != null)
			{
				this.starter.ExecutionEnded(this.startingObject);
			}
		}
	}
}
