// Replaces the scripting framework (namespace Makinom) on these machines: only what 002_MivoDor calls.
using UnityEngine;

namespace Makinom.Schematics
{
	/// <summary>
	/// A node of a schematic: executed by the machine, it goes on with 'NodeFinished' of the machine.
	/// </summary>
	public abstract class BaseSchematicNode : BaseData
	{
		/// <summary>
		/// The index of the next node, -1 ends the schematic.
		/// </summary>
		public int next = -1;

		/// <summary>
		/// Executes the node.
		/// The node must call 'NodeFinished' on the machine (now or later) to go on.
		/// </summary>
		/// <param name="schematic">The machine.</param>
		public abstract void Execute(Schematic schematic);

		/// <summary>
		/// Continues a node that waited with 'StartContinue' of the machine; by default the machine
		/// goes on with the next node.
		/// </summary>
		/// <param name="schematic">The machine.</param>
		public virtual void Continue(Schematic schematic)
		{
			schematic.NodeFinished(this.next);
		}

		/// <summary>
		/// The details the editor shows on the node.
		/// </summary>
		public abstract string GetNodeDetails();

		/// <summary>
		/// The colour of the node in the editor.
		/// </summary>
		public abstract Color EditorColor
		{
			get;
		}

		/// <summary>
		/// A copy of the node for one machine, so machines of the same asset don't share their state.
		/// </summary>
		internal BaseSchematicNode GetCopy()
		{
			return (BaseSchematicNode)this.MemberwiseClone();
		}
	}
}
