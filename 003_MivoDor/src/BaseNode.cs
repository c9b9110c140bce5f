using UnityEngine;

namespace MivoDor
{
	/// <summary>
	/// A node of a node graph (event, formula, AI behaviour, AI ruleset): the graph itself is the start node,
	/// its steps are the other nodes. Nodes link to other nodes by their index in the graph's step array.
	/// </summary>
	public abstract class BaseNode : BaseIndexData
	{
		[ORKEditorHelp("Active", "This node is active and will be used.\n" +
			"If disabled, the node is skipped and its next node is used.", "")]
		public bool active = true;

		[ORKEditorHelp("Override Node Name", "Use a custom name for this node in the node editor.", "")]
		public bool overrideNodeName = false;

		[ORKEditorHelp("Node Name", "The name of this node in the node editor.", "")]
		[ORKEditorInfo(expandWidth = true)]
		[ORKEditorLayout("overrideNodeName", true, endCheckGroup = true)]
		public string nodeName = "";

		/// <summary>
		/// The index of the next node, -1 ends the graph.
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public int next = -1;

		/// <summary>
		/// The position of the node in the node editor.
		/// </summary>
		[ORKEditorInfo(hide = true)]
		public Vector2 nodePosition = Vector2.zero;


		/// <summary>
		/// Gets a value indicating whether this node is enabled.
		/// </summary>
		public virtual bool IsEnabled
		{
			get { return this.active; }
		}

		/// <summary>
		/// Gets a value indicating whether the node can be removed in the node editor (the start node can't).
		/// </summary>
		public virtual bool IsRemovable()
		{
			return true;
		}

		/// <summary>
		/// Gets the name of the node, added to the node's type name in the node editor.
		/// </summary>
		public virtual string GetNodeName()
		{
			return "";
		}

		/// <summary>
		/// Gets the details of the node shown in the node editor.
		/// </summary>
		public virtual string GetNodeDetails()
		{
			return "";
		}

		/// <summary>
		/// Gets the name of a next slot.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public virtual string GetNextName(int index)
		{
			return index == 0 ? "Next" : "";
		}

		/// <summary>
		/// Gets the number of next slots.
		/// </summary>
		public virtual int GetNextCount()
		{
			return 1;
		}

		/// <summary>
		/// Gets the node index a next slot links to.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		public virtual int GetNext(int index)
		{
			return index == 0 ? this.next : -1;
		}

		/// <summary>
		/// Gets the first next slot that isn't connected, or 0 if all are connected.
		/// </summary>
		public int GetFirstFree()
		{
			for(int i = 0; i < this.GetNextCount(); i++)
			{
				if(this.GetNext(i) < 0)
				{
					return i;
				}
			}
			return 0;
		}

		/// <summary>
		/// Sets the node index a next slot links to.
		/// </summary>
		/// <param name="index">The index of the slot.</param>
		/// <param name="next">The node index.</param>
		public virtual void SetNext(int index, int next)
		{
			if(index == 0)
			{
				this.next = next;
			}
		}
	}
}
